/*
 * Gathers 66 model types into one protobuf contract, one field each under tags 1 to 66, so a
 * single type reaches every model listed here. Only attributes and fields appear: nothing in this
 * class reads or writes these members. protobuf-net treats each field type as a nested message, so
 * the RequestHeader and ResponseHeader that the models embed, and the contracts inside them,
 * belong to this one contract too. Field names just echo their tag numbers and carry no meaning of
 * their own.
 */
using ProtoBuf;

namespace EventsAndModels
{
    [ProtoContract]
    public class ModelJustForProtoGenerating
    {
        /// <summary>
        /// Tags run in listed order from 1 with no gaps or repeats; protobuf-net raises an error
        /// for a duplicate field number within one contract, so a new member needs a number not yet
        /// used here.
        /// </summary>
        [ProtoMember(1)]
        public ModelInit model1;   
        [ProtoMember(2)]
        public ModelCancel model2;   
        [ProtoMember(3)]
        public ModelPicture model3;   
        [ProtoMember(4)]
        public ModelAuthenticate model4;   
        [ProtoMember(5)]
        public ModelGetSettings model5;   
        [ProtoMember(6)]
        public ModelLogout model6;   
        [ProtoMember(7)]
        public ModelGetContractors model7;   
        [ProtoMember(8)]
        public ModelDemoAuthenticate model8;   
        [ProtoMember(9)]
        public ModelContractor model9;   
        [ProtoMember(10)]
        public ModelContractorModify model10;   
        [ProtoMember(11)]
        public ModelContractorDelete model11;   
        [ProtoMember(12)]
        public ModelBanksList model12;   
        [ProtoMember(13)]
        public ModelMeasureUnitsList model13;   
        [ProtoMember(14)]
        public ModelGetSettlementAccounts model14;   
        [ProtoMember(15)]
        public ModelUserInfo model15;   
        [ProtoMember(16)]
        public ModelFirmAccountInfo model16;   
        [ProtoMember(17)]
        public ModelGetProjectsList model17;   
        [ProtoMember(18)]
        public ModelGetBills model18;   
        [ProtoMember(19)]
        public ModelGetBill model19;   
        [ProtoMember(20)]
        public ModelSaveBill model20;   
        [ProtoMember(21)]
        public ModelDeleteBill model21;   
        [ProtoMember(22)]
        public ModelCreateBillDraft model22;   
        [ProtoMember(23)]
        public ModelSaveDocItem model23;   
        [ProtoMember(24)]
        public ModelDeleteDocItem model24;   
        [ProtoMember(25)]
        public ModelGoodsCatalog model25;   
        [ProtoMember(26)]
        public ModelServicesCatalog model26;   
        [ProtoMember(27)]
        public ModelStockGoodsCatalog model27;   
        [ProtoMember(28)]
        public ModelSetBillStatus model28;   
        [ProtoMember(29)]
        public ModelDocShare model29;   
        [ProtoMember(30)]
        public ModelDocumentSums model30;   
        [ProtoMember(31)]
        public ModelDocItemSums model31;   
        [ProtoMember(32)]
        public ModelContractorSales model32;   
        [ProtoMember(33)]
        public ModelGetSettlementAccountsWithBalance model33;   
        [ProtoMember(34)]
        public ModelGetLastDocumentsInfo model34;   
        [ProtoMember(35)]
        public ModelRequestBankStatementForSettlementAccount model35;   
        [ProtoMember(36)]
        public ModelGetStocks model36;   
        [ProtoMember(37)]
        public ModelGetSettlementAccountOperations model37;   
        [ProtoMember(38)]
        public ModelGetStatements model38;   
        [ProtoMember(39)]
        public ModelSaveStatement model39;   
        [ProtoMember(40)]
        public ModelCreateStatementDraft model40;   
        [ProtoMember(41)]
        public ModelDeleteStatement model41;   
        [ProtoMember(42)]
        public ModelGetStatement model42;   
        [ProtoMember(43)]
        public ModelGetWaybills model43;   
        [ProtoMember(44)]
        public ModelGetWaybill model44;   
        [ProtoMember(45)]
        public ModelCreateWaybillDraft model45;   
        [ProtoMember(46)]
        public ModelDeleteWaybill model46;   
        [ProtoMember(47)]
        public ModelSaveWaybill model47;   
        [ProtoMember(48)]
        public ModelRegisterAccount model48;   
        [ProtoMember(49)]
        public ModelGetCityList model49;   
        [ProtoMember(50)]
        public ModelGetStreetList model50;   
        [ProtoMember(51)]
        public ModelGetPostIndex model51;   
        [ProtoMember(52)]
        public ModelGetFirmRequisites model52;   
        [ProtoMember(53)]
        public ModelSaveFirmRequisites model53;   
        [ProtoMember(54)]
        public ModelShareFirmRequisites model54;   
        [ProtoMember(55)]
        public ModelSaveSettlementAccount model55;   
        [ProtoMember(56)]
        public ModelDeleteSettlementAccount model56;   
        /// <summary>
        /// ModelGetAllBankStatement has no Ev event class among these files; this field is the only
        /// place here that refers to it.
        /// </summary>
        [ProtoMember(57)]
        public ModelGetAllBankStatement model57;   
        [ProtoMember(58)]
        public ModelGetKayakoChats model58;   
        [ProtoMember(59)]
        public ModelHello model59;   
        [ProtoMember(60)]
        public ModelCreateKayakoChat model60;   
        [ProtoMember(61)]
        public ModelCreateKayakoPost model61;   
        [ProtoMember(62)]
        public ModelGetKayakoChat model62;   
        [ProtoMember(63)]
        public ModelCreateKayakoAttachment model63;   
        [ProtoMember(64)]
        public ModelGetKayakoSettings model64;   
        [ProtoMember(65)]
        public ModelSetPin model65;   
        /// <summary>
        /// Tag 66 is the highest in use, so another model would take 67; renumbering or reusing a
        /// tag changes how bytes already serialized with this contract are read back.
        /// </summary>
        [ProtoMember(66)]
        public ModelAuthenticateByPin model66;   
    }
}
