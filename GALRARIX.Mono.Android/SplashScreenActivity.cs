/*
 * Runs a launcher activity that records the app version, sets up the connectivity and queue
 * controllers, and then drives a step-by-step test scenario from a single button. A click calls
 * TestScenarion1Subscriber.RunNextStep, which sends the request chosen by Step. The reply comes
 * back through HandleAppEvent, which advances Step, rewrites the list adapter and re-enables the
 * button. BillDraft carries the bill created at step 3 through the later item, tax and save steps.
 * TestUISubscriber is a second handler that keeps the latest replies in static fields and lists
 * their contents, using a lock-guarded count of awaited events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using GALRARIX.CommonClasses;
using GALRARIX.ServiceFacade;
using Miretra.EventManager;
using EventsAndModels;
using GALRARIX.DataContracts;

namespace GALRARIX.Mono.Android
{
    [Activity (Label = "GALRARIX.Mono.Android", MainLauncher = true, Icon = "@drawable/icon"
               , NoHistory=true
              )]			
    public partial class SplashScreenActivity : Activity
    {
		protected override void OnCreate (Bundle bundle)
		{
            base.OnCreate (bundle);
            SetContentView (GALRARIX.Android.Resource.Layout.Main);
            // GetPackageInfo with flags 0 returns the basic package info, and its VersionName is
            // stored in Persistents.AppVersion.
            global::Android.Content.PM.PackageInfo version = PackageManager.GetPackageInfo(PackageName,0);
            Persistents.AppVersion = version.VersionName;
            Console.WriteLine("Mono: SplashScreenActivity.OnCreate");
            
            // Both calls get null arguments. Any exception they throw is only logged, so startup
            // still goes on to InitBL and the test UI.
            try 
            {
                ModernHttpClient.AwaitableOkHttp.EnqueueAsync(null);
                ModernHttpClient.NativeCookieHandler handler = new ModernHttpClient.NativeCookieHandler();
                handler.SetCookies(null);
            }
            catch(Exception e)
            {
                Console.WriteLine("Mono modernhttpclient enqueue async error");
            }

            // The controllers are set up before RunTestScenario1 wires the button, so they exist
            // before a click can send any request event.
            InitBL();
            RunTestScenario1();
		}

        /// <summary>
        /// Counts events sent and not yet answered. EventSent adds one and EventReceived removes
        /// one, both under _lock_object, so zero means the calls balance. Example: two EventSent
        /// calls and one EventReceived leave 1.
        /// </summary>
        public static int numEventsAwaited = 0;
        static object _lock_object = new object();
        public static void EventSent() {
            lock(_lock_object) {
                ++numEventsAwaited;
            }
        }

        public static void EventReceived() {
            lock(_lock_object) {
                --numEventsAwaited;
            }
        }

        /// <summary>
        /// Reads the counter under the same lock as the updates, so the comparison never sees a
        /// half-finished increment or decrement.
        /// </summary>
        public static bool IsAllReceived() {
            lock(_lock_object)
                return (numEventsAwaited == 0);
        }


        /// <summary>
        /// Creates the Android connectivity controller bound to this activity and passes it to
        /// ConnectivityEventsController.InitController, then initializes QueueController. The two
        /// BL MDRT lines are console markers around these steps.
        /// </summary>
        protected void InitBL()
        {
            System.Console.WriteLine("BL MDRT 1");
            var connectivityController = new ConnectivityLayerAndroid.ConnectivityAndroidEventsController(this);
			ConnectivityEventsController.InitController(connectivityController);
            
            GALRARIX.BusinessLogics.QueueController.InitController();

            System.Console.WriteLine("BL MDRT 2");
        }

        
        public partial class TestUISubscriber : IEvHandler
        {
            public bool Initialized { get; private set; }

            /// <summary>
            /// These static fields hold the most recent reply of each kind and are shared by all
            /// instances. HandleAppEvent overwrites the matching field and never clears it.
            /// </summary>
            public static ContractorInfo SavedContractor = null;
            public static BillInfo SavedBill = null;
            public static BillInfo BillDraft = null;
            
            public static StatementInfo SavedStatement = null;
            public static StatementInfo StatementDraft = null;

            public static WaybillInfo SavedWaybill = null;
            public static WaybillInfo WaybillDraft = null;

            /// <summary>
            /// When true, ERRORS! is put at the top of the list on each refresh.
            /// </summary>
            public static bool HadErrors = false;
            
            public TestUISubscriber() {
                }
            
            /// <summary>
            /// Activity, Adapter and Button must be set before any reply whose type name contains
            /// EvPut arrives, because HandleAppEvent uses all three.
            /// </summary>
            public Activity Activity { get; set; }
            public ArrayAdapter<string> Adapter { get; set; }
            public Button Button { get; set; }
            
            public void Subscribe() {
                // Passes this object to HandlerOperator.Instance.AddHandler. HandleAppEvent is the
                // IEvHandler method through which events reach it.
                HandlerOperator.Instance.AddHandler(this);
                }
            
            public void HandleAppEvent(EvBase appEvent) {
// The type checks are separate ifs, not else-if. One event can therefore update a stored field and
// also fall through to the EvPut list refresh below.
if (appEvent is EvPutInit) {
  Initialized = true;
  }

if (appEvent is EvPutContractor) {
    // The cast expects an EvPutContractor to carry a ModelContractor; any other response type
    // throws InvalidCastException. The branches below follow the same rule for their own models.
    var m = (ModelContractor)appEvent._responseData;
    SavedContractor = m.Contractor;
    }

if (appEvent is EvPutGetBill) {
    var m = (ModelGetBill)appEvent._responseData;
    SavedBill = m.Bill;
    }

if (appEvent is EvPutCreateBillDraft) {
    var m = (ModelCreateBillDraft)appEvent._responseData;
    BillDraft = m.Bill;
    }

if (appEvent is EvPutGetStatement) {
    var m = (ModelGetStatement)appEvent._responseData;
    SavedStatement = m.Statement;
    }

if (appEvent is EvPutCreateStatementDraft) {
    var m = (ModelCreateStatementDraft)appEvent._responseData;
    StatementDraft = m.Statement;
    }

if (appEvent is EvPutGetWaybill) {
    var m = (ModelGetWaybill)appEvent._responseData;
    SavedWaybill = m.Waybill;
    }

if (appEvent is EvPutCreateWaybillDraft) {
    var m = (ModelCreateWaybillDraft)appEvent._responseData;
    WaybillDraft = m.Waybill;
    }

// Matching is on the text of the type name. Any event class whose name contains EvPut refreshes
// the list, including classes with no branch above. The UI work is posted with RunOnUiThread
// because Android views may only be changed on the UI thread.
if (appEvent.GetType().Name.Contains("EvPut")) { 
  Activity.RunOnUiThread(() => {  

// EventReceived runs inside the posted action, so the counter drops when the UI update runs, not
// when the event arrives. Example: with 3 events awaited, this reply lowers the count to 2 and the
// list shows Remains: 2.
EventReceived();
object responseData = appEvent._responseData;
IEnumerable<string> items = Model2Items(responseData);

Adapter.Clear();
if (HadErrors) {
  Adapter.Add("ERRORS!");
  }

if (IsAllReceived())
  Adapter.Add("ALL DONE!");
else Adapter.Add("Remains: " + numEventsAwaited.ToString());

// The header row names the response model type, or the event type when the reply carries no data.
if (responseData != null)
  Adapter.Add(responseData.GetType().Name + " response:");
else Adapter.Add(appEvent.GetType().Name + " response:");

  
  foreach (var s in items)
    Adapter.Add(s);
  
  
  Button.Enabled = true;
  } )
  ;}
}
  
        /// <summary>
        /// Builds one line from an object's public fields and then its public properties, each
        /// written as name = value; and with null shown as (null). A string comes back as indent
        /// plus the string itself. Example: an object with field A = 1 and property B = null gives
        /// indent + "A = 1; B = (null); ".
        /// </summary>
        static string Object2String(object o, string indent) {
            string res = indent; 
            if (o is string) return res + (o as string);
            
            foreach (FieldInfo fi in o.GetType().GetFields()) {
                var v = fi.GetValue(o);
                if (v == null)
                  res += fi.Name + " = (null); "; 
                else res += fi.Name + " = " + v + "; "; 
            
                }
            foreach (PropertyInfo pi in o.GetType().GetProperties()) {
                var v = pi.GetValue(o, null);
                if (v == null)
                  res += pi.Name + " = (null); ";
                else res += pi.Name + " = " + v + "; ";
            
                }
                
            return res;
            }
            
        /// <summary>
        /// Looks for the header with a case-insensitive match on public field names only. A model
        /// that exposes it as a property gives null, as does a null model. The first matching field
        /// is cast to ResponseHeader.
        /// </summary>
        internal static ResponseHeader GetResponseHeader(object model) {
            if (model == null) return null;
            
            foreach (FieldInfo fi in model.GetType().GetFields()) {
                if (fi.Name.ToLower() == "responseheader") return (ResponseHeader)fi.GetValue(model);
                }
                
            return null;
            }
            
        /// <summary>
        /// Starts GenericModel2Items with an empty indent. The strings it yields are the rows
        /// HandleAppEvent adds under the response header row.
        /// </summary>
        IEnumerable<string> Model2Items(object model) {
            return GenericModel2Items(model, "");
            }

            }; // TestUISubscriber
        
        /// <summary>
        /// Drives the scenario as a state machine in which Step names the next request RunNextStep
        /// sends, and only a successful reply moves it on. Sequence: 0 init, 1 demo authenticate, 2
        /// bill list, 3 create draft, 4 and 5 add two items, 6 edit item 1, 7 change tax mode, 8
        /// edit item 2, 9 save, 10 bill list again, 11 stop.
        /// </summary>
        public class TestScenarion1Subscriber : IEvHandler
        {
            public int Step { get; private set; }
            /// <summary>
            /// Set from the create-draft reply, then patched in place by the item and sums replies.
            /// Later requests read its Id and DocItems.
            /// </summary>
            public BillInfo BillDraft { get; private set; }
            public bool Initialized { get; private set; }
            
            public TestScenarion1Subscriber() {
                }
            
            public Activity Activity { get; set; }
            public ArrayAdapter<string> Adapter { get; set; }
            public Button Button { get; set; }
            
            public void Subscribe() {
                HandlerOperator.Instance.AddHandler(this);
                }
            
            public void HandleAppEvent(EvBase appEvent) {
// An error reply leaves Step as it was: the error is shown and the same step can be run again.
ResponseHeader header = TestUISubscriber.GetResponseHeader(appEvent._responseData);
if (header != null && header.errorCode != EntitiesCommonNames.Ok) {
  Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add(appEvent.GetType().Name + " error " + header.errorCode + ": " + header.errorDescription);
Button.Enabled = true;
 } );
  return;
  }

// Each successful reply sets Step to the number of the next request, and the button text shows
// which step the next click will run.
if (appEvent is EvPutInit) {
  Initialized = true;
  Step = 1;
  
  Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("Initialization complete");
Button.Text = "Run test scenario (step 1)";
Button.Enabled = true;
 } );
  }
  
else if (appEvent is EvPutDemoAuthenticate) {
  Step = 2;
  
  Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("Demo Authenticate complete");
Button.Text = "Run test scenario (step 2)";
Button.Enabled = true;
 } );
  }
  
else if (appEvent is EvPutCreateBillDraft) {
var m = (ModelCreateBillDraft)appEvent._responseData;
  BillDraft = m.Bill;
  Step = 4;
  
  Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("CreateBillDraft complete");
Button.Text = "Run test scenario (step 4)";
Button.Enabled = true;
 } );
  }

else if (appEvent is EvPutSaveDocItem) {
var m = (ModelSaveDocItem)appEvent._responseData;
  // Every item reply copies the recalculated totals and item list into BillDraft before Step is
  // checked. EditDocItem1 and EditDocItem2 then read the list returned by the latest save.
  BillDraft.Sum = m.Sum;
  BillDraft.SumNDS = m.SumNDS;
  BillDraft.SumWithNDS = m.SumWithNDS;
  BillDraft.DocItems = m.Items;
  
  // The same reply type ends four different steps, so the current Step decides which one just
  // finished: 4 → 5, 5 → 6, 6 → 7, 8 → 9. At any other Step the totals are still updated, but Step
  // and the button stay as they were.
  if (Step == 4) {
    Step = 5;
    Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("CreateDocItem1 complete");
Button.Text = "Run test scenario (step 5)";
Button.Enabled = true;
 } );
    return;
    }
  else if (Step == 5) {
    Step = 6;
    Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("CreateDocItem2 complete");
Button.Text = "Run test scenario (step 6)";
Button.Enabled = true;
 } );
    return;
    }
  else if (Step == 6) {
    Step = 7;
    Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("EditDocItem1 complete");
Button.Text = "Run test scenario (step 7)";
Button.Enabled = true;
 } );
    return;
    }
  else if (Step == 8) {
    Step = 9;
    Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("EditDocItem2 complete");
Button.Text = "Run test scenario (step 9)";
Button.Enabled = true;
 } );
    return;
    }
  }
  
else if (appEvent is EvPutDocumentSums) {
// This reply also carries NdsMode, which is copied along with the totals. It ends step 7 by
// setting Step to 8.
var m = (ModelDocumentSums)appEvent._responseData;
  BillDraft.Sum = m.Sum;
  BillDraft.SumNDS = m.SumNDS;
  BillDraft.SumWithNDS = m.SumWithNDS;
  BillDraft.DocItems = m.Items;
  BillDraft.NdsMode = m.NdsMode;
  Step = 8;
  
  Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("ChangeBillNds complete");
Button.Text = "Run test scenario (step 8)";
Button.Enabled = true;
 } );
  }

else if (appEvent is EvPutSaveBill) {
var m = (ModelSaveBill)appEvent._responseData;
  // The bill returned in the reply replaces the draft object that SaveBill sent.
  BillDraft = m.Bill;
  Step = 10;
  
  Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("SaveBill complete");
Button.Text = "Run test scenario (step 10)";
Button.Enabled = true;
 } );
  }

else if (appEvent is EvPutGetBills) {
var m = (ModelGetBills)appEvent._responseData;
  // The bill list is requested at steps 2 and 10, so Step tells which request this reply answers.
  // At any other step the reply changes nothing.
  if (Step == 2) {
    Step = 3;
    Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("GetBills complete");
Button.Text = "Run test scenario (step 3)";
Button.Enabled = true;
 } );
    }
  else if (Step == 10) {
    Step = 11;
    Activity.RunOnUiThread(() => { 
Adapter.Clear();
Adapter.Add("GetBills complete");
Button.Text = "Run test scenario (step 11)";
Button.Enabled = true;
 } );
    }
  }
                }
            
            /// <summary>
            /// Only sends a request; HandleAppEvent advances Step later, when the reply arrives.
            /// Steps 2 and 10 both call GetBills, and step 11 sends nothing, which ends the
            /// scenario.
            /// </summary>
            public void RunNextStep() {
                switch(Step) {
                    case 0: Initialize(); break;
                    
                    case 1: DemoAuthenticate(); break;
                    
                    case 2: GetBills(); break;
                    
                    case 3: CreateBillDraft(); break;
                    case 4: CreateDocItem1(); break;
                    case 5: CreateDocItem2(); break;
                    case 6: EditDocItem1(); break;
                    case 7: ChangeBillNds(); break;
                    case 8: EditDocItem2(); break;
                    
                    case 9: SaveBill(); break;
                    case 10: GetBills(); break;
                    
                    case 11: break;
                    }
                }
            
            public void Initialize() {
                ModelInit m = new ModelInit() {
                    requestHeader = new RequestHeader()
                    };
                    
                // Each request event is built from null, 0, 0 and the model, then handed to
                // EvOperator.Instance.AddEvent with false. The other request methods follow the
                // same pattern.
                EvGetInit ev = new EvGetInit(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
                
            public void DemoAuthenticate() {
                ModelDemoAuthenticate m = new ModelDemoAuthenticate() {
                    requestHeader = new RequestHeader()
                    };
                    
                EvGetDemoAuthenticate ev = new EvGetDemoAuthenticate(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
                
            void CreateBillDraft() {
                ModelCreateBillDraft m = new ModelCreateBillDraft() {
                    requestHeader = new RequestHeader()
                    };
                    
                EvGetCreateBillDraft ev = new EvGetCreateBillDraft(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
            /// <summary>
            /// Requests saving a new item with Id, LocalId and ParentDocumentId 0 and DocId taken
            /// from BillDraft, so it must run after the create-draft reply. The price pair matches
            /// Price × 1.18 for Nds18 (100 → 118), with Count 10.
            /// </summary>
            void CreateDocItem1() {
                ModelSaveDocItem m = new ModelSaveDocItem() {
                    requestHeader = new RequestHeader(),
                    DocId = BillDraft.Id,
                    DocType = DocType.Bill,
                    DocItem = new DocItem() {
                        Id = 0,
                        LocalId = 0,
                        Price = 100,
                        PriceWithNDS = 118,
                        Count = 10,
                        NdsType = NdsType.Nds18,
                        Type = DocItemType.Good,
                        Name = "iPhone 6",
                        UnitName = "шт.",
                        ParentDocumentType = DocType.Bill,
                        ParentDocumentId = 0,
                        }
                    };
                    
                EvGetSaveDocItem ev = new EvGetSaveDocItem(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
            /// <summary>
            /// Second new item at Nds10: 135 × 1.10 = 148.5, with Count 22. Its reply moves Step
            /// from 5 to 6.
            /// </summary>
            void CreateDocItem2() {
                ModelSaveDocItem m = new ModelSaveDocItem() {
                    requestHeader = new RequestHeader(),
                    DocId = BillDraft.Id,
                    DocType = DocType.Bill,
                    DocItem = new DocItem() {
                        Id = 0,
                        LocalId = 0,
                        Price = 135,
                        PriceWithNDS = 148.5,
                        Count = 22,
                        NdsType = NdsType.Nds10,
                        Type = DocItemType.Good,
                        Name = "Nexus 6",
                        UnitName = "шт.",
                        ParentDocumentType = DocType.Bill,
                        ParentDocumentId = 0,
                        }
                    };
                    
                EvGetSaveDocItem ev = new EvGetSaveDocItem(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
            /// <summary>
            /// Changes the first item of the list from the last save to Count 33 in place and sends
            /// it back. With an empty list nothing is sent and Step stays at 6.
            /// </summary>
            void EditDocItem1() {
                if (BillDraft.DocItems.Count < 1) 
                    return;
                var item = BillDraft.DocItems[0];
                item.Count = 33;
                ModelSaveDocItem m = new ModelSaveDocItem() {
                    requestHeader = new RequestHeader(),
                    DocId = BillDraft.Id,
                    DocType = DocType.Bill,
                    DocItem = item
                    };
                    
                EvGetSaveDocItem ev = new EvGetSaveDocItem(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
            /// <summary>
            /// Requests recalculated sums for the draft with NDS on in NdsTop mode. The
            /// EvPutDocumentSums reply updates BillDraft and sets Step to 8.
            /// </summary>
            void ChangeBillNds() {
                ModelDocumentSums m = new ModelDocumentSums() {
                    requestHeader = new RequestHeader(),
                    DocId = BillDraft.Id,
                    DocType = DocType.Bill,
                    NdsOn = true,
                    NdsMode = NdsMode.NdsTop
                    };
                    
                EvGetDocumentSums ev = new EvGetDocumentSums(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
            /// <summary>
            /// Changes the second item's NdsType to Nds18 in place. With fewer than two items
            /// nothing is sent and Step stays at 8.
            /// </summary>
            void EditDocItem2() {
                if (BillDraft.DocItems.Count < 2) 
                    return;
                var item = BillDraft.DocItems[1];
                item.NdsType = NdsType.Nds18;
                ModelSaveDocItem m = new ModelSaveDocItem() {
                    requestHeader = new RequestHeader(),
                    DocId = BillDraft.Id,
                    DocType = DocType.Bill,
                    DocItem = item
                    };
                    
                EvGetSaveDocItem ev = new EvGetSaveDocItem(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
            /// <summary>
            /// Totals and the item list are cleared on the draft object itself before it is sent.
            /// The reply's bill then replaces BillDraft.
            /// </summary>
            void SaveBill() {
                BillDraft.Sum = 0;
                BillDraft.SumNDS = 0;
                BillDraft.SumWithNDS = 0;
                BillDraft.DocItems = null;
                ModelSaveBill m = new ModelSaveBill() {
                    requestHeader = new RequestHeader(),
                    Bill = BillDraft
                    };
                    
                EvGetSaveBill ev = new EvGetSaveBill(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
                
            /// <summary>
            /// Asks for page 1 only, across all bills, with no text filter and fromCache set in the
            /// request header. Contractor and project ids are 0.
            /// </summary>
            void GetBills() {
                ModelGetBills m = new ModelGetBills() {
                    requestHeader = new RequestHeader {fromCache = true},
                    PageFrom = 1,
                    PageTo = 1,
                    TextFilter = null,
                    PaymentStatus = BillListStatus.AllBills,
                    ContractorId = 0,
                    ProjectId = 0
                    };

                EvGetGetBills ev = new EvGetGetBills(null, 0, 0, m);
                EvOperator.Instance.AddEvent(ev, false);
                }
            }; // TestScenarion1Subscriber

        /// <summary>
        /// Binds the result list to a new ArrayAdapter and wires the scenario subscriber to the
        /// same adapter and button. The subscriber is registered before the click handler exists,
        /// so a handler is already in place when the first request goes out.
        /// </summary>
        void RunTestScenario1() {
            Button button = FindViewById<Button>(GALRARIX.Android.Resource.Id.runTestScenario1);
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, GALRARIX.Android.Resource.Layout.Item6);
            ListView resultListView = FindViewById<ListView>(GALRARIX.Android.Resource.Id.resultListView);
            resultListView.Adapter = adapter;
            
            var subscriber = new TestScenarion1Subscriber() { 
                Activity = this, 
                Adapter = adapter, 
                Button = button 
                } ;
            subscriber.Subscribe();
            
            button.Text = "Run test scenario (step 0)";
            button.Click += (o, a) => {
                adapter.Clear();
                
                // After step 0, a click without a completed initialization only shows Not
                // initialized. Otherwise the button is disabled until the reply handler enables it
                // again, so the same Step cannot be sent twice while a reply is pending.
                if (subscriber.Step > 0 && subscriber.Initialized == false) {
                    adapter.Add("Not initialized");
                    }
                else {        
                    button.Enabled = false;
                    subscriber.RunNextStep();
                    }
                }; // on click event
                
            } // RunTestScenario1
    }
}
