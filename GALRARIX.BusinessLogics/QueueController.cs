/*
 * Routes request events from the UI to job controllers and one shared job queue. InitController
 * registers a controller instance for each request event type once and subscribes the singleton to
 * HandlerOperator; until then, Instance throws. HandleAppEvent finds the registration for the
 * event's exact type and rejects null models, duplicates of queued requests and, until Initialized
 * is called, every type not allowed without init, reporting each rejection through
 * ErrorNoExecution. Accepted requests are queued, or started at once for a cancel. CancelJobs
 * removes a view's unfinished cancelable jobs and can remember the view id as dead, so later jobs
 * from it are dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EventsAndModels;
using Miretra.EventManager;
using GALRARIX.CommonClasses;
using Miretra.Logger;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Класс, выполняющий обработку событий-запросов, поступающих от формы
	/// Т.е. этот класс в ответ на запрос, пришедший из формы, конструирует ообъект JpQueueItem, описывающий данный заказ
	/// и передает его классу JobQueue на выполнение
	/// Объект JobQueue отвечает за хранение, очередность и выполнение заказов
	/// Сам выполнением заказов занимается наследник класса JobController, на который указвает поле SomeJob объекта JpQueueItem
	/// Последние действия этого объекта - создание события-ответа и отсылка его на форму через HandlerOperator
	/// </summary>
	public class QueueController : ControllerBase, IEvHandler
	{
		/// <summary>
		/// One registration: the exact event type, a single controller instance reused for every
		/// request of that type, and whether the request may run before Initialized is called.
		/// </summary>
		private class EventHandlerInfo
		{
		    public Type EventType;
		    public IJobController Handler;

			public bool AllowWithoutInit;
		}

		/// <summary>
		/// Searched in registration order and the first match wins, so registering a type twice
		/// leaves the second entry unused.
		/// </summary>
		static List<EventHandlerInfo> _known_events = new List<EventHandlerInfo>();

		/// <summary>
		/// Protected, so the only instance is _instance.
		/// </summary>
		protected QueueController()
		{
		}

		/// <summary>
		/// Отмена всех заданий с переданным viewId
		/// </summary>
		/// <param name="viewId">ViewId в модели</param>
		/// <param name="isViewIdDead">Признак, что форма закрылась и данный viewId больше не встретится</param>
		public void CancelJobs(uint viewId, bool isViewIdDead)
		{
		    int count = 0;
			
			// The id is recorded before the scan, so any cancelable job from this view that
			// arrives afterwards is dropped in QueueControllerJobItem. The list does not guard
			// against the same id being added twice.
			if (isViewIdDead)
			       _canceled_view_ids.Add (viewId);


		    LinkedList<JobQueueItem> queue = null;

		    lock (_job_queue.SyncRoot)
		    {
		        queue = _job_queue.Queue;

		        foreach (var item in queue)
		        {
		            // A job is removed only if all three checks hold. For view 7, a non-cancelable
		            // login with view 7 stays, a finished job of view 7 stays, and an unfinished
		            // cancelable job of view 7 is removed.
		            if (item.Cancelable)
		            {
		                if (item.ModelInfo.ViewId == viewId)
		                {
		                    if (item.FinishedDate == null)
		                    {
		                        count++;
		                        // Called while SyncRoot is held, so HandleAppEvent cannot scan the
		                        // queue for duplicates at the same moment.
		                        _job_queue.RmFromQueueSync(item);
		                    }
		                }
		            }
		        }
		    }

			// Walks the same snapshot again outside the lock and marks every matching item as
			// cancelled, so one a worker already took does not start.
			foreach (var item in queue)
			{
				if (item.Cancelable)
				{
				    if (item.ModelInfo.ViewId == viewId)
				    {
				        if (item.FinishedDate == null)
				        {
				            // Runs outside the lock, after removal, with the same three conditions
				            // as the first pass.
				            _job_queue.CancelJob(item);
				        }
				    }
				}
			}
		}

		/// <summary>
		/// allowedWithoutInit defaults to false; of the registrations below, only the one for
		/// EvGetInit passes true.
		/// </summary>
		private static void AddHandlerInfo(IJobController handler, Type eventType, bool allowedWithoutInit = false )
		{
		    var info = new EventHandlerInfo {EventType = eventType, Handler = handler, AllowWithoutInit = allowedWithoutInit};

			_known_events.Add (info);
		}

		private static void FillScreenBounds()
		{
		}

		private static void SystemInit()
		{

		}

		/// <summary>
		/// Создание и подготовка к запуску контроллера
		/// </summary>
		public static void InitController()
		{
			// The outer check skips the lock once setup is done. The inner check stops a thread
			// that waited on the lock from registering every handler a second time.
			if (!initFlag)
			{
				lock (_lock_object)
				{
					if (!initFlag)
					{
						// SystemInit has an empty body, so this call has no effect.
						SystemInit();

						// EvGetInit is the only request allowed to run before Initialized has been
						// called; every other type gets NotInitializedException until then.
						AddHandlerInfo (new InitController(), typeof(EvGetInit), true);
						AddHandlerInfo (new CancelController(), typeof(EvGetCancel));
						AddHandlerInfo (new PictureController(), typeof(EvGetPicture));
						AddHandlerInfo (new AuthenticateController(), typeof(EvGetAuthenticate));
						AddHandlerInfo (new GetSettingsController(), typeof(EvGetGetSettings));
						AddHandlerInfo (new LogoutController(), typeof(EvGetLogout));
						AddHandlerInfo (new GetContractorsController(), typeof(EvGetGetContractors));
						AddHandlerInfo (new DemoAuthenticateController(), typeof(EvGetDemoAuthenticate));
						AddHandlerInfo (new ContractorController(), typeof(EvGetContractor));
						AddHandlerInfo (new ContractorModifyController(), typeof(EvGetContractorModify));
						AddHandlerInfo (new ContractorDeleteController(), typeof(EvGetContractorDelete));
						AddHandlerInfo (new GetBanksController(), typeof(EvGetGetBanks));
						AddHandlerInfo (new GetMeasureUnitsController(), typeof(EvGetGetMeasureUnits));
						AddHandlerInfo (new GetSettlementAccountsController(), typeof(EvGetGetSettlementAccounts));
						AddHandlerInfo (new UserInfoController(), typeof(EvGetUserInfo));
						AddHandlerInfo (new FirmAccountInfoController(), typeof(EvGetFirmAccountInfo));
						AddHandlerInfo (new GetProjectsListController(), typeof(EvGetGetProjectsList));
						AddHandlerInfo (new GetBillsController(), typeof(EvGetGetBills));
						AddHandlerInfo (new GetBillController(), typeof(EvGetGetBill));
						AddHandlerInfo (new GetAllBankStatementController(), typeof(EvGetAllBankStatement));
						AddHandlerInfo (new SaveBillController(), typeof(EvGetSaveBill));
						AddHandlerInfo (new DeleteBillController(), typeof(EvGetDeleteBill));
						AddHandlerInfo (new CreateBillDraftController(), typeof(EvGetCreateBillDraft));
						AddHandlerInfo (new SaveDocItemController(), typeof(EvGetSaveDocItem));
						AddHandlerInfo (new DeleteDocItemController(), typeof(EvGetDeleteDocItem));
						AddHandlerInfo (new GoodsCatalogController(), typeof(EvGetGoodsCatalog));
						AddHandlerInfo (new ServicesCatalogController(), typeof(EvGetServicesCatalog));
						AddHandlerInfo (new StockGoodsCatalogController(), typeof(EvGetStockGoodsCatalog));
						AddHandlerInfo (new SetBillStatusController (), typeof(EvGetSetBillStatus));
						AddHandlerInfo (new DocShareController (), typeof(EvGetDocShare));
						AddHandlerInfo (new DocumentSumsController (), typeof(EvGetDocumentSums));
						AddHandlerInfo (new DocItemSumsController (), typeof(EvGetDocItemSums));
						AddHandlerInfo (new ContractorSalesController (), typeof(EvGetContractorSales));
						AddHandlerInfo (new GetLastDocumentsInfoController (), typeof(EvGetGetLastDocumentsInfo));
						AddHandlerInfo (new GetSettlementAccountsWithBalanceController (), typeof(EvGetGetSettlementAccountsWithBalance));
						AddHandlerInfo (new RequestBankStatementForSettlementAccountController (), typeof(EvGetRequestBankStatementForSettlementAccount));
						AddHandlerInfo (new GetStocksController (), typeof(EvGetGetStocks));
                        AddHandlerInfo(new GetSettlementAccountOperationsController(), typeof(EvGetGetSettlementAccountOperations));
						AddHandlerInfo (new GetStatementsController (), typeof(EvGetGetStatements));
						AddHandlerInfo (new SaveStatementController (), typeof(EvGetSaveStatement));
						AddHandlerInfo (new CreateStatementDraftController (), typeof(EvGetCreateStatementDraft));
						AddHandlerInfo (new DeleteStatementController (), typeof(EvGetDeleteStatement));
						AddHandlerInfo (new GetStatementController (), typeof(EvGetGetStatement));
						AddHandlerInfo (new GetWaybillsController (), typeof(EvGetGetWaybills));
						AddHandlerInfo (new GetWaybillController (), typeof(EvGetGetWaybill));
						AddHandlerInfo (new CreateWaybillDraftController (), typeof(EvGetCreateWaybillDraft));
						AddHandlerInfo (new DeleteWaybillController (), typeof(EvGetDeleteWaybill));
						AddHandlerInfo (new SaveWaybillController (), typeof(EvGetSaveWaybill));
						AddHandlerInfo (new RegisterAccountController (), typeof(EvGetRegisterAccount));
						AddHandlerInfo (new GetCityListController (), typeof(EvGetGetCityList));
						AddHandlerInfo (new GetStreetListController (), typeof(EvGetGetStreetList));
						AddHandlerInfo (new GetPostIndexController (), typeof(EvGetGetPostIndex));
						AddHandlerInfo (new GetFirmRequisitesController (), typeof(EvGetGetFirmRequisites));
						AddHandlerInfo (new SaveFirmRequisitesController (), typeof(EvGetSaveFirmRequisites));
						AddHandlerInfo (new ShareFirmRequisitesController (), typeof(EvGetShareFirmRequisites));
						AddHandlerInfo (new SaveSettlementAccountController (), typeof(EvGetSaveSettlementAccount));
						AddHandlerInfo (new DeleteSettlementAccountController (), typeof(EvGetDeleteSettlementAccount));

						AddHandlerInfo (new HelloController(), typeof(EvGetHello));
						AddHandlerInfo (new GetKayakoChatsController(), typeof(EvGetKayakoChats));
						AddHandlerInfo (new CreateKayakoChatController(), typeof(EvGetCreateKayakoChat));
						AddHandlerInfo (new CreateKayakoPostController(), typeof(EvGetCreateKayakoPost));
						AddHandlerInfo (new CreateKayakoAttachmentController(), typeof(EvGetCreateKayakoAttachment));
						AddHandlerInfo (new GetKayakoSettingsController(), typeof(EvGetGetKayakoSettings));
						AddHandlerInfo (new GetKayakoChatController(), typeof(EvGetKayakoChat));

						AddHandlerInfo (new SetPinController(), typeof(EvGetSetPin));
						AddHandlerInfo (new AuthenticateByPinController(), typeof(EvGetAuthenticateByPin));

						// Subscribes the singleton so UI events reach HandleAppEvent. initFlag is
						// set only after this, so Instance never hands out the object before every
						// handler is registered.
						HandlerOperator.Instance.AddHandler(_instance);
						initFlag = true;
					}
				}
			}
		}

		/// <summary>
		/// Created when the type is initialized, before InitController runs; Instance guards access
		/// until registration is done.
		/// </summary>
		private static readonly QueueController _instance = new QueueController();

		public static QueueController Instance
		{
			get 
			{
				// Throws NotInitializedException until InitController has finished.
				if (!initFlag)
				{
					throw new NotInitializedException();
				}

				return _instance;
			}
		}

		public void TestFunc()
		{
			;
		}

		/// <summary>
		/// Флаг, что запросы от UI можно передавать на обработку
		/// </summary>
		private static bool initFlag = false;
		private static object _lock_object = new object();

		/// <summary>
		/// One queue shared by all controllers; SyncRoot guards the scans in CancelJobs and
		/// HandleAppEvent.
		/// </summary>
		private static JobQueue _job_queue = new JobQueue();

		/// <summary>
		/// Separate from initFlag. initFlag means handlers are registered, while initialized means
		/// requests that are not allowed without init may now run.
		/// </summary>
		public void Initialized()
		{
			initialized = true;
		}

		/// <summary>
		/// Обработка событий, приходящих от формы
		/// </summary>
		/// <param name="appEvent">Событие</param>
		public void HandleAppEvent(EvBase appEvent)
		{
			// Matching uses the exact runtime type, so a subclass of a registered event does not
			// match. An event with no registration falls through and gets no reply.
			foreach (var info in _known_events)
			{
				if (appEvent.GetType () == info.EventType)
				{
					bool duplicated = false;

					// A null model is answered at once with a NullReferenceException reply and
					// never reaches the queue.
					if (appEvent._requestData == null)
					{
						var job = info.Handler.GetWorkItem (appEvent._requestData);
						job.ErrorNoExecution (new NullReferenceException ("Model is null"));
						return;
					}

					Log.Warning("EV-BL", "Serializing parameter " + (appEvent._requestData ?? new object()));
					// The serialized form of the model is the key compared against each queued
					// job's RequestParams to detect a repeated request.
					var request_params = SerializeParameter(appEvent._requestData);

					lock (_job_queue.SyncRoot)
					{
						var queue = _job_queue.Queue;

						foreach (var job in queue)
						{
							// Only queued jobs with a nonzero ViewId count. A request identical to
							// a queued job whose ViewId is 0 is still accepted.
							if (job.ModelInfo.RequestParams == request_params &&
							    job.ModelInfo.ViewId != 0)
							{
								duplicated = true;

								Log.Info("ErrorLog", "Duplicate request: " + request_params);
								break;
							}
						}
					}

					LogManager.AddLogRecord("EV-BL: Got event of type "+appEvent.GetType().Name, Log.LogLevel.ERROR);

					// A duplicate takes precedence. Duplicated gives DuplicateRequestException;
					// otherwise a type not allowed without init, sent before Initialized, gives
					// NotInitializedException; any other request goes on to be queued.
					if ((!info.AllowWithoutInit && !initialized) || duplicated)
					{
						var job = info.Handler.GetWorkItem(appEvent._requestData);
						if (duplicated)
						{
							job.ErrorNoExecution (new DuplicateRequestException ("Duplicate request"));
						}
						else
						{
							job.ErrorNoExecution (new NotInitializedException ());
						}
					}
					else
					{
						// startNow is true only for EvGetCancel, so a cancel goes to StartJob
						// rather than QueueJob and is not placed behind the jobs it targets.
						QueueControllerJobItem (info.Handler, new []{appEvent._requestData}, appEvent is EvGetCancel);
					}
					// Stops after the first matching registration.
					return;
				}
			}
		}

		private static bool initialized = false;

		/// <summary>
		/// Builds the job through the controller, so its Cancelable flag and ModelInfo come from
		/// that controller's GetWorkItem.
		/// </summary>
		private static void QueueControllerJobItem(IJobController controller, object[] args, bool startNow)
		{
		    JobQueueItem item = controller.GetWorkItem (args);

			if (item.Cancelable)
			{
			    // A cancelable job from a dead view is dropped with only a verbose log and no
			    // reply to the UI. Non-cancelable jobs, such as login, still run.
			    if (_canceled_view_ids.Contains (item.ModelInfo.ViewId))
			    {
			        Miretra.Logger.Log.Verbose("QueueController", "Ignored cancelled request of type " + args[0].GetType());
			        return;
			    }
			}

			if (startNow)
				_job_queue.StartJob (item);
			else
				_job_queue.QueueJob (item);
		}

		/// <summary>
		/// Grows with each dead view until ClearCanceledViewIds is called; Contains scans it
		/// linearly.
		/// </summary>
		private static List<uint> _canceled_view_ids = new List<uint>();

		public static void ClearCanceledViewIds()
		{
		    // After clearing, jobs from previously dead view ids are accepted again.
		    _canceled_view_ids.Clear();
		}
	}
}
