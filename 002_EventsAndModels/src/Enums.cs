namespace EventsAndModels
{
    public enum BillListStatus
    {
        /// <summary>
        /// Zero is the default value, so a field left unset reads as this member.
        /// </summary>
        UnknownBillListStatus = 0,
        /// <summary>
        /// The values are neither sequential nor ordered (this one is 456), so never treat the
        /// members as a range.
        /// </summary>
        AllBills = 456,
        PaidBills = 6,
        NotPaidBills = 4
    }

    public enum ContractorSortingType
    {
        UnknownSorting = 0,
        Default = 1,
        ByBills = 2,
        ByActs = 3,
        ByWayBill = 4,
        ByDebitOperation = 5,
        ByCreditOperation = 6
    }

    public enum ItemStatusNone
    {
        DontCare = 0
    }

    public enum StatementListStatus
    {
        UnknownStatementListStatus = 0,
        AllStatements = 1,
        WithScanStatements = 2,
        NotSignedStatements = 3
    }

    public enum UnsortedSortingType
    {
        DontCare = 0
    }

    public enum WaybillListStatus
    {
        UnknownWaybillListStatus = 0,
        AllWaybills = 1,
        WithScanWaybills = 2,
        NotSignedWaybills = 3
    }
}
