/*
 * Carries data both ways between the app's internal event queue and a platform message channel
 * that is named by strings and carries byte arrays. InitController stores the platform controller
 * and, on its first call only, registers the shared instance as a handler and adds one receiver
 * per model type. Each receiver turns the protobuf bytes arriving on "Connectivity" + "Get" +
 * model name into that model, wraps it in the paired Get event and queues it. HandleAppEvent goes
 * the other way: for each Put event it recognizes, it serializes the event's response data and
 * sends it on "Connectivity" + "Put" + model name. Both directions use the static platform
 * controller, which is null until InitController has set it.
 */
using System;
using System.IO;

using EventsAndModels;

// Библиотека событий
using Miretra.EventManager;

namespace EventsAndModels
{
	/// <summary>
	/// InitController registers only the static instance below. Other instances can still be built
	/// through the public constructor, but this code never wires them to the platform or to the
	/// handler list.
	/// </summary>
	public class ConnectivityEventsController : IEvHandler
	{
		/// <summary>
		/// This is the one object that owns every receiver added in InitController. Its hash code
		/// is the value each incoming Get event gets as its third constructor argument.
		/// </summary>
		private static readonly ConnectivityEventsController instance = new ConnectivityEventsController();
		/// <summary>
		/// Once this is true, later InitController calls only replace the platform controller.
		/// Receivers added earlier stay registered with whichever controller was current on the
		/// first call.
		/// </summary>
		private static bool initFlag = false;

		/// <summary>
		/// This is the prefix of every channel name. Joined with the Get or Put part and the model
		/// type name, it gives names such as "ConnectivityPutModelLogout".
		/// </summary>
		public const string CECHeader_String = "Connectivity";
		/// <summary>
		/// This part marks traffic from the platform to the app, where receivers listen and turn
		/// bytes into Get events.
		/// </summary>
		public const String CECEventGet_String = "Get";
		/// <summary>
		/// This part marks traffic from the app to the platform, sent through SendEvent by
		/// ConvertGSEventToPlatformEventForPutting.
		/// </summary>
		public const String CECEventPut_String = "Put";

		/// <summary>
		/// Both directions read this field. Until InitController assigns it, any send or
		/// registration dereferences null.
		/// </summary>
		private static ConnectivityPlatfromEventsInterface platfromEventsController;

		public ConnectivityEventsController()
		{
		}

		/// <summary>
		/// The platform controller must be passed in before any Put event reaches HandleAppEvent,
		/// or sending will fail.
		/// </summary>
		public static void InitController(ConnectivityPlatfromEventsInterface controller)
		{
			// This is reassigned on every call, even after the one-time setup. Later sends and
			// later registrations therefore go to the newest controller.
			platfromEventsController = controller;

			// Инициализация библиотеки событий
			if (!initFlag)
			{
				// The shared instance is added as a handler before the receivers below exist. This
				// happens only inside the guarded block, so repeated calls do not add it twice.
				HandlerOperator.Instance.AddHandler(instance);

				// The flag is set before the registrations below run. If one of them throws, later
				// calls skip the whole block and do not retry it.
				initFlag = true;

				//SomeEvents
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelInit, EvGetInit>();
				// Each line pairs a model type with the Get event that is built from it. Only the
				// model's type name picks the channel, so each model here gets its own receiver.
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelCancel, EvGetCancel>();
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelPicture, EvGetPicture>();

				//LoginService
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelAuthenticate, EvGetAuthenticate>();
				// The order of these registrations does not matter. Every receiver reacts only to
				// messages on its own channel name.
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetSettings, EvGetGetSettings>();
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelLogout, EvGetLogout>();

				//Contractors
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetContractors, EvGetGetContractors>();
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDemoAuthenticate, EvGetDemoAuthenticate>();
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelContractor, EvGetContractor>();
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelContractorModify, EvGetContractorModify>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelContractorDelete, EvGetContractorDelete>();

                //Catalogs
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelBanksList, EvGetGetBanks>();
				// Event and model names need not match. ModelMeasureUnitsList feeds
				// EvGetGetMeasureUnits, and HandleAppEvent sends EvPutGetMeasureUnits back as
				// ModelMeasureUnitsList, so both directions use the same "ModelMeasureUnitsList"
				// name part.
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelMeasureUnitsList, EvGetGetMeasureUnits>();
				instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetSettlementAccounts, EvGetGetSettlementAccounts>();

                //Info
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelUserInfo, EvGetUserInfo>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelFirmAccountInfo, EvGetFirmAccountInfo>();

                //Invoices
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetProjectsList, EvGetGetProjectsList>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetBills, EvGetGetBills>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetBill, EvGetGetBill>();
                // Its outgoing counterpart, EvPutAllBankStatement, is tested near the end of
                // HandleAppEvent rather than with the other invoice events. It still maps back to
                // ModelGetAllBankStatement.
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetAllBankStatement, EvGetAllBankStatement>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSaveBill, EvGetSaveBill>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDeleteBill, EvGetDeleteBill>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelCreateBillDraft, EvGetCreateBillDraft>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSaveDocItem, EvGetSaveDocItem>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDeleteDocItem, EvGetDeleteDocItem>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGoodsCatalog, EvGetGoodsCatalog>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelServicesCatalog, EvGetServicesCatalog>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelStockGoodsCatalog, EvGetStockGoodsCatalog>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSetBillStatus, EvGetSetBillStatus>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDocShare, EvGetDocShare>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDocumentSums, EvGetDocumentSums>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDocItemSums, EvGetDocItemSums>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelContractorSales, EvGetContractorSales>();

                //App
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetSettlementAccountsWithBalance, EvGetGetSettlementAccountsWithBalance>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetLastDocumentsInfo, EvGetGetLastDocumentsInfo>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelRequestBankStatementForSettlementAccount, EvGetRequestBankStatementForSettlementAccount>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetStocks, EvGetGetStocks>();

                // This registration belongs to no labelled group. Its Put counterpart in
                // HandleAppEvent is likewise unlabelled.
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetSettlementAccountOperations, EvGetGetSettlementAccountOperations>();

                //Statements
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetStatements, EvGetGetStatements>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSaveStatement, EvGetSaveStatement>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelCreateStatementDraft, EvGetCreateStatementDraft>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDeleteStatement, EvGetDeleteStatement>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetStatement, EvGetGetStatement>();

                //Waybills
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetWaybills, EvGetGetWaybills>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetWaybill, EvGetGetWaybill>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDeleteWaybill, EvGetDeleteWaybill>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelCreateWaybillDraft, EvGetCreateWaybillDraft>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSaveWaybill, EvGetSaveWaybill>();

                //Register
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelRegisterAccount, EvGetRegisterAccount>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetCityList, EvGetGetCityList>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetStreetList, EvGetGetStreetList>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetPostIndex, EvGetGetPostIndex>();

                //Requisites
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetFirmRequisites, EvGetGetFirmRequisites>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSaveFirmRequisites, EvGetSaveFirmRequisites>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelShareFirmRequisites, EvGetShareFirmRequisites>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSaveSettlementAccount, EvGetSaveSettlementAccount>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelDeleteSettlementAccount, EvGetDeleteSettlementAccount>();

                // A model added here gets only the incoming direction. HandleAppEvent needs its
                // own matching line for the Put event to reach the platform.
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelHello, EvGetHello>();

                // Kayako
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetKayakoChats, EvGetKayakoChats>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelCreateKayakoChat, EvGetCreateKayakoChat>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelCreateKayakoPost, EvGetCreateKayakoPost>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelCreateKayakoAttachment, EvGetCreateKayakoAttachment>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetKayakoSettings, EvGetGetKayakoSettings>();
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelGetKayakoChat, EvGetKayakoChat>();

                //Pin
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelSetPin, EvGetSetPin>();
                // This is the last registration. A new model needs a line in this block and a line
                // in HandleAppEvent, or only one direction will work.
                instance.AddConverterFromPlatformEventToGSEventForGetting<ModelAuthenticateByPin, EvGetAuthenticateByPin>();
            }
		}

		// This package just adds the simplest converters
		public object AddConverterFromPlatformEventToGSEventForGetting<T, E>(bool priority = false) where T : class where E : EvBase
		{
			// Returns the registered receiver. It is needed to unregister later through
			// RemoveEventObserver, but every caller in this file ignores it.
			// Builds the channel name, e.g. "ConnectivityGetModelInit" for ModelInit. It must
			// match the sender's name exactly or the receiver never fires.
			return platfromEventsController.AddEventObserver(CECHeader_String + CECEventGet_String + typeof(T).Name, (buffer) =>
				{
					// The model stays null for a null buffer, an empty buffer or a failed decode.
					// The Get event below is still created and queued, so handlers receive null
					// instead of no event.
					T model = null;

					// An empty buffer is skipped rather than decoded. A model whose fields all
					// hold protobuf defaults serializes to zero bytes on the sending side, so it
					// arrives here as null rather than as an empty instance.
					if (buffer != null && buffer.Length > 0)
					{
						try
						{
							// The stream wraps the received array without copying it, and it is
							// disposed as soon as decoding ends.
							using (var ms = new MemoryStream(buffer))
							{
								// The whole stream is read as one T. The wire layout must be the
								// one the sender produced with Serialize of the same type.
								model = ProtoBuf.Serializer.Deserialize<T>(ms);
							}
						}
						catch (System.Exception exception)
						{
							// A decode failure is only written to the console and then swallowed.
							// The code goes on with a null model.
							Console.WriteLine("Deserialization error: " + exception);
						}
					}

					// E is built by reflection with four arguments in this order: null, 0, this
					// instance's hash code, and the model. If E lacks a matching public
					// constructor, CreateInstance throws inside the receiver callback.
					var ev = (E)System.Activator.CreateInstance(typeof(E), new object[] {null, 0, this.GetHashCode(), model});
					// The priority flag is the one given when the converter was registered,
					// captured by the lambda. Every call in InitController leaves it at the
					// default false.
					EvOperator.Instance.AddEvent(ev, priority);
				});
		}

		/// <summary>
		/// Callers choose T, and it must be the runtime type of the event's _responseData.
		/// Otherwise the cast below throws InvalidCastException before anything is sent.
		/// </summary>
		public void ConvertGSEventToPlatformEventForPutting<T>(EvBase appEvent) where T : class
		{
			byte[] buffer;

			// The stream grows as needed, and it is disposed only after the bytes have been copied
			// out.
			using (var ms = new MemoryStream())
			{
				ProtoBuf.Serializer.Serialize<T>(ms, (T)appEvent._responseData);
				// After writing, Position equals the number of bytes written. GetBuffer returns
				// the internal array, which may be longer than that.
				buffer = new byte [ms.Position];
				var fullBuffer = ms.GetBuffer();
				// Only the written bytes are copied. For example, 10 bytes written into a 256-byte
				// internal array give a 10-byte buffer without 246 trailing zeros that the
				// receiver would try to decode.
				Array.Copy(fullBuffer, buffer, buffer.Length);
			}

			// The name is, for example, "ConnectivityPutModelInit". The platform side must listen
			// on exactly this string to get the data.
			platfromEventsController.SendEvent(CECHeader_String + CECEventPut_String + typeof(T).Name, buffer);
		}

		/// <summary>
		/// Each test is a separate if, not else-if, and "is" also matches subclasses. An event that
		/// passes several tests is sent once per match, and an event that passes none is ignored.
		/// </summary>
		public void HandleAppEvent(EvBase appEvent)
		{
			//SomeEvents
			if (appEvent is EvPutInit) ConvertGSEventToPlatformEventForPutting<ModelInit>(appEvent);
			// Each match takes the model type from the paired Get registration in InitController,
			// so both directions share one channel name part.
			if (appEvent is EvPutCancel) ConvertGSEventToPlatformEventForPutting<ModelCancel>(appEvent);
			if (appEvent is EvPutPicture) ConvertGSEventToPlatformEventForPutting<ModelPicture>(appEvent);

			//LoginService
			if (appEvent is EvPutAuthenticate) ConvertGSEventToPlatformEventForPutting<ModelAuthenticate>(appEvent);
			if (appEvent is EvPutGetSettings) ConvertGSEventToPlatformEventForPutting<ModelGetSettings>(appEvent);
			if (appEvent is EvPutLogout) ConvertGSEventToPlatformEventForPutting<ModelLogout>(appEvent);

			//Contractors
			if (appEvent is EvPutGetContractors) ConvertGSEventToPlatformEventForPutting<ModelGetContractors>(appEvent);
            // The demo login reply goes out on the ModelDemoAuthenticate channel, together with
            // the contractor events.
            if (appEvent is EvPutDemoAuthenticate) ConvertGSEventToPlatformEventForPutting<ModelDemoAuthenticate>(appEvent);
			if (appEvent is EvPutContractor) ConvertGSEventToPlatformEventForPutting<ModelContractor>(appEvent);
			if (appEvent is EvPutContractorModify) ConvertGSEventToPlatformEventForPutting<ModelContractorModify>(appEvent);
			if (appEvent is EvPutContractorDelete) ConvertGSEventToPlatformEventForPutting<ModelContractorDelete>(appEvent);

			//Catalogs
			if (appEvent is EvPutGetBanks) ConvertGSEventToPlatformEventForPutting<ModelBanksList>(appEvent);
			if (appEvent is EvPutGetMeasureUnits) ConvertGSEventToPlatformEventForPutting<ModelMeasureUnitsList>(appEvent);
			if (appEvent is EvPutGetSettlementAccounts) ConvertGSEventToPlatformEventForPutting<ModelGetSettlementAccounts>(appEvent);

			//Info
			if (appEvent is EvPutUserInfo) ConvertGSEventToPlatformEventForPutting<ModelUserInfo>(appEvent);
			if (appEvent is EvPutFirmAccountInfo) ConvertGSEventToPlatformEventForPutting<ModelFirmAccountInfo>(appEvent);

			//Invoices
			if (appEvent is EvPutGetProjectsList) ConvertGSEventToPlatformEventForPutting<ModelGetProjectsList>(appEvent);
			if (appEvent is EvPutGetBills) ConvertGSEventToPlatformEventForPutting<ModelGetBills>(appEvent);
			if (appEvent is EvPutGetBill) ConvertGSEventToPlatformEventForPutting<ModelGetBill>(appEvent);
			// Save and delete replies use their own models and channels, separate from the list
			// and single-item fetches above.
			if (appEvent is EvPutSaveBill) ConvertGSEventToPlatformEventForPutting<ModelSaveBill>(appEvent);
			if (appEvent is EvPutDeleteBill) ConvertGSEventToPlatformEventForPutting<ModelDeleteBill>(appEvent);
			if (appEvent is EvPutCreateBillDraft) ConvertGSEventToPlatformEventForPutting<ModelCreateBillDraft>(appEvent);
			if (appEvent is EvPutSaveDocItem) ConvertGSEventToPlatformEventForPutting<ModelSaveDocItem>(appEvent);
			if (appEvent is EvPutDeleteDocItem) ConvertGSEventToPlatformEventForPutting<ModelDeleteDocItem>(appEvent);
			if (appEvent is EvPutGoodsCatalog) ConvertGSEventToPlatformEventForPutting<ModelGoodsCatalog>(appEvent);
			if (appEvent is EvPutServicesCatalog) ConvertGSEventToPlatformEventForPutting<ModelServicesCatalog>(appEvent);
			if (appEvent is EvPutStockGoodsCatalog) ConvertGSEventToPlatformEventForPutting<ModelStockGoodsCatalog>(appEvent);
			if (appEvent is EvPutSetBillStatus) ConvertGSEventToPlatformEventForPutting<ModelSetBillStatus>(appEvent);
			if (appEvent is EvPutDocShare) ConvertGSEventToPlatformEventForPutting<ModelDocShare>(appEvent);
			if (appEvent is EvPutDocumentSums) ConvertGSEventToPlatformEventForPutting<ModelDocumentSums>(appEvent);
			if (appEvent is EvPutDocItemSums) ConvertGSEventToPlatformEventForPutting<ModelDocItemSums>(appEvent);
			if (appEvent is EvPutContractorSales) ConvertGSEventToPlatformEventForPutting<ModelContractorSales>(appEvent);

			//App
			if (appEvent is EvPutGetSettlementAccountsWithBalance) ConvertGSEventToPlatformEventForPutting<ModelGetSettlementAccountsWithBalance>(appEvent);
			if (appEvent is EvPutGetLastDocumentsInfo) ConvertGSEventToPlatformEventForPutting<ModelGetLastDocumentsInfo>(appEvent);
			if (appEvent is EvPutRequestBankStatementForSettlementAccount) ConvertGSEventToPlatformEventForPutting<ModelRequestBankStatementForSettlementAccount>(appEvent);
			if (appEvent is EvPutGetStocks) ConvertGSEventToPlatformEventForPutting<ModelGetStocks>(appEvent);

			// This is the unlabelled counterpart of the unlabelled registration in InitController.
			if (appEvent is EvPutGetSettlementAccountOperations) ConvertGSEventToPlatformEventForPutting<ModelGetSettlementAccountOperations>(appEvent);

			//Statements
			if (appEvent is EvPutGetStatements) ConvertGSEventToPlatformEventForPutting<ModelGetStatements>(appEvent);
			if (appEvent is EvPutSaveStatement) ConvertGSEventToPlatformEventForPutting<ModelSaveStatement>(appEvent);
			if (appEvent is EvPutCreateStatementDraft) ConvertGSEventToPlatformEventForPutting<ModelCreateStatementDraft>(appEvent);
			if (appEvent is EvPutDeleteStatement) ConvertGSEventToPlatformEventForPutting<ModelDeleteStatement>(appEvent);
			if (appEvent is EvPutGetStatement) ConvertGSEventToPlatformEventForPutting<ModelGetStatement>(appEvent);

			//Waybills
			if (appEvent is EvPutGetWaybills) ConvertGSEventToPlatformEventForPutting<ModelGetWaybills>(appEvent);
			if (appEvent is EvPutGetWaybill) ConvertGSEventToPlatformEventForPutting<ModelGetWaybill>(appEvent);
			if (appEvent is EvPutDeleteWaybill) ConvertGSEventToPlatformEventForPutting<ModelDeleteWaybill>(appEvent);
			if (appEvent is EvPutCreateWaybillDraft) ConvertGSEventToPlatformEventForPutting<ModelCreateWaybillDraft>(appEvent);
			if (appEvent is EvPutSaveWaybill) ConvertGSEventToPlatformEventForPutting<ModelSaveWaybill>(appEvent);

			//Register
			if (appEvent is EvPutRegisterAccount) ConvertGSEventToPlatformEventForPutting<ModelRegisterAccount>(appEvent);
			if (appEvent is EvPutGetCityList) ConvertGSEventToPlatformEventForPutting<ModelGetCityList>(appEvent);
			if (appEvent is EvPutGetStreetList) ConvertGSEventToPlatformEventForPutting<ModelGetStreetList>(appEvent);
			if (appEvent is EvPutGetPostIndex) ConvertGSEventToPlatformEventForPutting<ModelGetPostIndex>(appEvent);

			// These requisites and settlement account events are sent without a group label,
			// unlike their registrations, which sit under Requisites.
			if (appEvent is EvPutGetFirmRequisites) ConvertGSEventToPlatformEventForPutting<ModelGetFirmRequisites>(appEvent);
			if (appEvent is EvPutSaveFirmRequisites) ConvertGSEventToPlatformEventForPutting<ModelSaveFirmRequisites>(appEvent);
			if (appEvent is EvPutShareFirmRequisites) ConvertGSEventToPlatformEventForPutting<ModelShareFirmRequisites>(appEvent);
			if (appEvent is EvPutSaveSettlementAccount) ConvertGSEventToPlatformEventForPutting<ModelSaveSettlementAccount>(appEvent);
			if (appEvent is EvPutDeleteSettlementAccount) ConvertGSEventToPlatformEventForPutting<ModelDeleteSettlementAccount>(appEvent);

            // A hello reply is serialized like every other reply. If its response data is null or
            // of the wrong type, the send fails the same way.
            if (appEvent is EvPutHello) ConvertGSEventToPlatformEventForPutting<ModelHello>(appEvent);

			// This event is tested here, apart from the invoice group. It maps to
			// ModelGetAllBankStatement, which is also the model whose incoming channel feeds
			// EvGetAllBankStatement.
			if (appEvent is EvPutAllBankStatement) ConvertGSEventToPlatformEventForPutting<ModelGetAllBankStatement>(appEvent);

            //Kayako
            if (appEvent is EvPutGetKayakoChats) ConvertGSEventToPlatformEventForPutting<ModelGetKayakoChats>(appEvent);
            if (appEvent is EvPutCreateKayakoChat) ConvertGSEventToPlatformEventForPutting<ModelCreateKayakoChat>(appEvent);
            if (appEvent is EvPutCreateKayakoPost) ConvertGSEventToPlatformEventForPutting<ModelCreateKayakoPost>(appEvent);
            if (appEvent is EvPutCreateKayakoAttachment) ConvertGSEventToPlatformEventForPutting<ModelCreateKayakoAttachment>(appEvent);
            if (appEvent is EvPutGetKayakoSettings) ConvertGSEventToPlatformEventForPutting<ModelGetKayakoSettings>(appEvent);
            if (appEvent is EvPutGetKayakoChat) ConvertGSEventToPlatformEventForPutting<ModelGetKayakoChat>(appEvent);

            //Pin
            if (appEvent is EvPutSetPin) ConvertGSEventToPlatformEventForPutting<ModelSetPin>(appEvent);
            // Adding a Put event means adding a line to this chain. Without one, the event is
            // dropped and nothing reaches the platform.
            if (appEvent is EvPutAuthenticateByPin) ConvertGSEventToPlatformEventForPutting<ModelAuthenticateByPin>(appEvent);
	    }
	}
}
