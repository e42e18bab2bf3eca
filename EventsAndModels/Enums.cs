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
        NotPaidBills = 4,
        /// <summary>
        /// Bills not issued yet (drafts). Neither the paid nor the unpaid list means the same.
        /// </summary>
        Draft = 1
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
        NotSignedStatements = 3,
        /// <summary>
        /// Payment-state lists of statements, apart from the signing-state lists above.
        /// </summary>
        Pending = 4,
        Paid = 5,
        Overdue = 6
    }

    public enum UnsortedSortingType
    {
        DontCare = 0,
        /// <summary>
        /// Orders used as part of the list hash keys of bills, waybills and statements.
        /// </summary>
        CreationDate = 1,
        Date = 2,
        StatementIdDesc = 3
    }

    public enum WaybillListStatus
    {
        UnknownWaybillListStatus = 0,
        AllWaybills = 1,
        WithScanWaybills = 2,
        NotSignedWaybills = 3,
        /// <summary>
        /// End states of a waybill, apart from the signing-state lists above.
        /// </summary>
        Canceled = 4,
        Executed = 5
    }
}
