using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace GALRARIX.DataContracts
{
    [Serializable]
    [DataContract]
    public enum AttachType
    {
        /// <summary>
        /// Zero is the default for any unset enum field, so each enum keeps an Unknown member at 0.
        /// </summary>
        UnknownAttachType = 0,
        /// <summary>
        /// The members after 0 are numbered implicitly (1, 2, 3). Inserting or reordering them
        /// shifts the values already stored or sent.
        /// </summary>
        FilesWithSign,
        FilesWithoutSign,
        Links
    }

    [Serializable]
    [DataContract]
    public enum BankIntegrationStatus
    {
        UnknownBankIntegrationStatus = 0,
        IntegrationOn,
        IntegrationOff,
        IntegrationImpossible
    }

    [Serializable]
    [DataContract]
    public enum BankStatementRequestStatus
    {
        UnknownBankStatementRequestStatus = 0,
        NoBankRequest,
        BankRequestPending,
        BankRequestComplete
    }

    [Serializable]
    [DataContract]
    public enum BillPaymentStatus
    {
        UnknownBillStatus = 0,
        /// <summary>
        /// NotPaid is pinned to 4, so PayPartly is 5 and Paid is 6.
        /// </summary>
        NotPaid = 4,
        PayPartly,
        Paid
    }

    [Serializable]
    [DataContract]
    public enum BillType
    {
        UnknownBillType = 0,
        BillDefault = 1,
        /// <summary>
        /// This member is implicitly 2, following BillDefault = 1.
        /// </summary>
        BiilContract
    }

    [Serializable]
    [DataContract]
    public enum BuildingName
    {
        UnknownBuildingName = 0,
        Housing = 1,
        Building = 2,
        Construction = 3,
        Liter = 4
    }

    [Serializable]
    [DataContract]
    public enum ContractorType
    {
        UnknownContractorType = 0,
        Contractor,
        Client,
        Partner
    }

    [Serializable]
    [DataContract]
    public enum DirectionType
    {
        UnknownDirectionType = 0,
        DirectionOutcome = 1,
        DirectionIncome = 2


    }

    [Serializable]
    [DataContract]
    public enum DocItemType
    {
        UnknownDocItemType = 0,
        Good,
        Service
    }

    [Serializable]
    [DataContract]
    public enum DocType
    {
        UnknownDocType = 0,
        /// <summary>
        /// WayBill is implicitly 1. The other values are explicit and sparse, so new members need
        /// explicit numbers.
        /// </summary>
        WayBill,
        Invoice = 2,
        Statement = 6,
        Bill = 13,
        Project = 14,
        /// <summary>
        /// Document kinds the item and sum jobs tell apart but no earlier member names: a return
        /// waybill, a proforma invoice and an expenditure bill. Numbers follow Project.
        /// </summary>
        ReturnWaybill = 15,
        ProformaInvoice = 16,
        BILL_EXPENDITURE = 17

    }

    [Serializable]
    [DataContract]
    public enum EditionType
    {
        UnknownEdition = 0,
        Business,
        Professional,
        Outsourcing
    }

    [Serializable]
    [DataContract]
    public enum FlatName
    {
        UnknownFlatName = 0,
        Flat = 1,
        Room = 2,
        Office = 3
    }

    [Serializable]
    [DataContract]
    public enum HouseName
    {
        UnknownHouseName = 0,
        Demesne = 1,
        House = 2,
        HouseAndGrounds = 3
    }

    [Serializable]
    [DataContract]
    public enum LegalType
    {
        UnknownLegalType = 0,
        Individual,
        Company
    }

    [Serializable]
    [DataContract]
    public enum NdsMode
    {
        UnknownNdsMode = 0,
        /// <summary>
        /// These are the VAT calculation modes, one per document.
        /// </summary>
        NdsNone = 1,
        NdsTop = 2,
        NdsInside = 3

    }

    [Serializable]
    [DataContract]
    public enum NdsType
    {
        /// <summary>
        /// These are the VAT rates, kept separate from NdsMode.
        /// </summary>
        UnknownNds = 0,
        WithoutNds = 1,
        NdsZero = 2,
        Nds10 = 3,
        Nds18 = 4
    }

    [Serializable]
    [DataContract]
    public enum OperationType
    {
        UnknownOperation = 0,
        IncomeOperation = 1,
        OutcomeOperation = 2,
        MoveOperation = 3
    }

    [Serializable]
    [DataContract]
    public enum ProjectStatus
    {
        UnknownProjectStatus = 0,
        Coordination = 1,
        /// <summary>
        /// Coordination is pinned to 1, so OnSigning is 2, Signed is 3 and Suspended is 4.
        /// </summary>
        OnSigning,
        Signed,
        Suspended
    }


    [Serializable]
    [DataContract]
    public enum StatementStatus
    {
        UnknownStatementStatus = 0,
        StatementDefault = 1,
        StatementOnSigning,
        StatementSigned
    }

    [Serializable]
    [DataContract]
    public enum StatementType
    {
        UnknownStatementType = 0,
        StatementOutcome = 1,
        StatementIncome = 2
    }

    [Serializable]
    [DataContract]
    public enum StockType
    {
        UnknownStockType = 0,
        Wholesale = 1,
        Retail = 2
    }

    [Serializable]
    [DataContract]
    public enum TaxetionSystem
    {
        UnknownTaxetionSystem = 0,
        /// <summary>
        /// The implicit values are USN 1, ENVD 2 and OSNO 3.
        /// </summary>
        USN,
        ENVD,
        OSNO
    }

    [Serializable]
    [DataContract]
    public enum WaybillReason
    {
        UnknownWaybillReason = 0,
        /// <summary>
        /// The implicit values run from BillReason 1 to InvoiceReason 4.
        /// </summary>
        BillReason,
        ProjectReason,
        OrderReason,
        InvoiceReason,
        /// <summary>
        /// Implicitly 5. The only reason that keeps its ReasonNumber on save.
        /// </summary>
        OwnPower
    }

    [Serializable]
    [DataContract]
    public enum WaybillStatus
    {
        UnknownWaybillStatus = 0,
        WaybillDefault = 1,
        WaybillOnSigning,
        WaybillSigned
    }

    [Serializable]
    [DataContract]
    public enum WaybillType
    {
        UnknownWaybillType = 0,
        /// <summary>
        /// Incoming types use the 100 range and outgoing types the 200 range, so the hundreds digit
        /// groups the direction. New members should stay inside their range.
        /// </summary>
        Buy = 100,
        BuyDonation = 101,
        BuyWithoutDocuments = 102,
        ReturnToSupplier = 103,
        Sale = 200,
        SaleDonation = 201,
        ReturnFromClient = 202
    }
}
