namespace GALRARIX.CommonClasses
{
    /// <summary>
    /// Kind of a cached entry. The number is stored in the Type column of GenericCacheEntity,
    /// PageEntity and HashEntity, so members keep their numbers. Clearing the caches keeps types 4
    /// and 5: the banks and the measure-units dictionaries, which are the same for every user
    /// (signed with the device id only) and are refreshed by their hashes at start-up.
    /// </summary>
    public enum GenericEntityType
    {
        User = 1,
        TradeFirmInfo = 2,
        FirmRequisites = 3,
        BanksDictionary = 4,
        MesuareUnitsDictionary = 5,
        UserMesuareUnitsDictionary = 6,
        Contractor = 7,
        Bill = 8,
        BillList = 9,
        Statement = 14,
        StatementInfo = 15,
        Statements = 16,
        Waybill = 18,
        WaybillFull = 19,
        ReceiptWaybill = 22,
        SettlementAccountInfo = 26,
        SettlementAccountWithBalance = 27,
        SettlementAccountOperations = 28,
        TradeSettlementAccount = 29,
        ServiceGoodInfo = 30,
        SERVICE_GOOD = 31,
        STOCK_GOOD = 32,
        Stocks = 33,
        Projects = 34
    }
}
