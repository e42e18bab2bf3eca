/*
 * Declares enumerations for the accounting data contracts, with EnumMember on every member so the
 * data contract serializer writes them by name. Every enum gives 0 to an Unknown member, so a
 * field left at its default value, or never sent, reads as Unknown rather than as a real choice. A
 * member without an explicit number takes the previous value plus one, so inserting a member in
 * the middle shifts the numbers of all members after it.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Members count on from 0, so FilesWithSign is 1, FilesWithoutSign 2 and Links 3.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum AttachType
    {
        [EnumMember]
        UnknownAttachType = 0,
        [EnumMember]
        FilesWithSign,
        [EnumMember]
        FilesWithoutSign,
        [EnumMember]
        Links
    }

    /// <summary>
    /// IntegrationOn is 1, IntegrationOff 2 and IntegrationImpossible 3 by counting on from 0.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum BankIntegrationStatus
    {
        [EnumMember]
        UnknownBankIntegrationStatus = 0,
        [EnumMember]
        IntegrationOn,
        [EnumMember]
        IntegrationOff,
        [EnumMember]
        IntegrationImpossible
    }

    [Serializable]
    [DataContract]
    public enum BankStatementRequestStatus
    {
        [EnumMember]
        UnknownBankStatementRequestStatus = 0,
        [EnumMember]
        NoBankRequest,
        [EnumMember]
        BankRequestPending,
        [EnumMember]
        BankRequestComplete
    }

    /// <summary>
    /// NotPaid is pinned to 4, so PayPartly is 5 and Paid is 6, and the values 1 to 3 match no
    /// member.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum BillPaymentStatus
    {
        [EnumMember]
        UnknownBillStatus = 0,
        [EnumMember]
        NotPaid = 4,
        [EnumMember]
        PayPartly,
        [EnumMember]
        Paid
    }

    /// <summary>
    /// BillDefault is set to 1, and the next member follows as 2.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum BillType
    {
        [EnumMember]
        UnknownBillType = 0,
        [EnumMember]
        BillDefault = 1,
        [EnumMember]
        BiilContract
    }

    [Serializable]
    [DataContract]
    public enum BuildingName
    {
        [EnumMember]
        UnknownBuildingName = 0,
        [EnumMember]
        Housing = 1,
        [EnumMember]
        Building = 2,
        [EnumMember]
        Construction = 3,
        [EnumMember]
        Liter = 4
    }

    /// <summary>
    /// Contractor, Client and Partner take 1, 2 and 3 in declaration order.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum ContractorType
    {
        [EnumMember]
        UnknownContractorType = 0,
        [EnumMember]
        Contractor,
        [EnumMember]
        Client,
        [EnumMember]
        Partner
    }

    [Serializable]
    [DataContract]
    public enum DirectionType
    {
        [EnumMember]
        UnknownDirectionType = 0,
        [EnumMember]
        DirectionOutcome = 1,
        [EnumMember]
        DirectionIncome = 2


    }

    [Serializable]
    [DataContract]
    public enum DocItemType
    {
        [EnumMember]
        UnknownDocItemType = 0,
        [EnumMember]
        Good,
        [EnumMember]
        Service
    }

    /// <summary>
    /// Values are sparse: WayBill is 1 by counting on, Invoice 2, then the list jumps to 6, 13 and
    /// 14 before ReturnWaybill continues at 15, so a number in a gap, such as 3, matches no member.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum DocType
    {
        [EnumMember]
        UnknownDocType = 0,
        [EnumMember]
        WayBill,
        [EnumMember]
        Invoice = 2,
        [EnumMember]
        Statement = 6,
        [EnumMember]
        Bill = 13,
        [EnumMember]
        Project = 14,
        /// <summary>
        /// Document kinds the item and sum jobs tell apart but no earlier member names: a return
        /// waybill, a proforma invoice and an expenditure bill. Numbers follow Project.
        /// </summary>
        [EnumMember]
        ReturnWaybill = 15,
        [EnumMember]
        ProformaInvoice = 16,
        [EnumMember]
        BILL_EXPENDITURE = 17

    }

    /// <summary>
    /// Business is 1, Professional 2 and Outsourcing 3 by counting on from 0.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum EditionType
    {
        [EnumMember]
        UnknownEdition = 0,
        [EnumMember]
        Business,
        [EnumMember]
        Professional,
        [EnumMember]
        Outsourcing
    }

    [Serializable]
    [DataContract]
    public enum FlatName
    {
        [EnumMember]
        UnknownFlatName = 0,
        [EnumMember]
        Flat = 1,
        [EnumMember]
        Room = 2,
        [EnumMember]
        Office = 3
    }

    [Serializable]
    [DataContract]
    public enum HouseName
    {
        [EnumMember]
        UnknownHouseName = 0,
        [EnumMember]
        Demesne = 1,
        [EnumMember]
        House = 2,
        [EnumMember]
        HouseAndGrounds = 3
    }

    /// <summary>
    /// Individual is 1 and Company 2.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum LegalType
    {
        [EnumMember]
        UnknownLegalType = 0,
        [EnumMember]
        Individual,
        [EnumMember]
        Company
    }

    [Serializable]
    [DataContract]
    public enum NdsMode
    {
        [EnumMember]
        UnknownNdsMode = 0,
        [EnumMember]
        NdsNone = 1,
        [EnumMember]
        NdsTop = 2,
        [EnumMember]
        NdsInside = 3

    }

    /// <summary>
    /// Every member is numbered explicitly, from 1 to 4, so reordering the lines does not change
    /// the values.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum NdsType
    {
        [EnumMember]
        UnknownNds = 0,
        [EnumMember]
        WithoutNds = 1,
        [EnumMember]
        NdsZero = 2,
        [EnumMember]
        Nds10 = 3,
        [EnumMember]
        Nds18 = 4
    }

    [Serializable]
    [DataContract]
    public enum OperationType
    {
        [EnumMember]
        UnknownOperation = 0,
        [EnumMember]
        IncomeOperation = 1,
        [EnumMember]
        OutcomeOperation = 2,
        [EnumMember]
        MoveOperation = 3
    }

    /// <summary>
    /// Coordination is set to 1, so OnSigning is 2, Signed 3 and Suspended 4.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum ProjectStatus
    {
        [EnumMember]
        UnknownProjectStatus = 0,
        [EnumMember]
        Coordination = 1,
        [EnumMember]
        OnSigning,
        [EnumMember]
        Signed,
        [EnumMember]
        Suspended
    }


    /// <summary>
    /// StatementDefault is set to 1, so StatementOnSigning is 2 and StatementSigned 3.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum StatementStatus
    {
        [EnumMember]
        UnknownStatementStatus = 0,
        [EnumMember]
        StatementDefault = 1,
        [EnumMember]
        StatementOnSigning,
        [EnumMember]
        StatementSigned
    }

    [Serializable]
    [DataContract]
    public enum StatementType
    {
        [EnumMember]
        UnknownStatementType = 0,
        [EnumMember]
        StatementOutcome = 1,
        [EnumMember]
        StatementIncome = 2
    }

    [Serializable]
    [DataContract]
    public enum StockType
    {
        [EnumMember]
        UnknownStockType = 0,
        [EnumMember]
        Wholesale = 1,
        [EnumMember]
        Retail = 2
    }

    /// <summary>
    /// USN is 1, ENVD 2 and OSNO 3 by counting on from 0.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum TaxetionSystem
    {
        [EnumMember]
        UnknownTaxetionSystem = 0,
        [EnumMember]
        USN,
        [EnumMember]
        ENVD,
        [EnumMember]
        OSNO
    }

    /// <summary>
    /// BillReason is 1, ProjectReason 2, OrderReason 3 and InvoiceReason 4.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum WaybillReason
    {
        [EnumMember]
        UnknownWaybillReason = 0,
        [EnumMember]
        BillReason,
        [EnumMember]
        ProjectReason,
        [EnumMember]
        OrderReason,
        [EnumMember]
        InvoiceReason,
        /// <summary>
        /// Implicitly 5. The only reason that keeps its ReasonNumber on save.
        /// </summary>
        [EnumMember]
        OwnPower
    }

    /// <summary>
    /// WaybillDefault is set to 1, so WaybillOnSigning is 2 and WaybillSigned 3.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum WaybillStatus
    {
        [EnumMember]
        UnknownWaybillStatus = 0,
        [EnumMember]
        WaybillDefault = 1,
        [EnumMember]
        WaybillOnSigning,
        [EnumMember]
        WaybillSigned
    }

    /// <summary>
    /// Buy members sit at 100 to 103 and sale-related ones at 200 to 202; an unnumbered member
    /// added after ReturnFromClient would take 203.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum WaybillType
    {
        [EnumMember]
        UnknownWaybillType = 0,
        [EnumMember]
        Buy = 100,
        [EnumMember]
        BuyDonation = 101,
        [EnumMember]
        BuyWithoutDocuments = 102,
        [EnumMember]
        ReturnToSupplier = 103,
        [EnumMember]
        Sale = 200,
        [EnumMember]
        SaleDonation = 201,
        [EnumMember]
        ReturnFromClient = 202
    }
}
