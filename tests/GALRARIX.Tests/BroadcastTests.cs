using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using EventsAndModels;
using Miretra.EventManager;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>The broadcast layer (001) as the app wires it: ConnectivityGet in, ConnectivityPut out.</summary>
	public class BroadcastTests
	{
		class Recorder : IEvHandler
		{
			public readonly BlockingCollection<EvBase> Seen = new BlockingCollection<EvBase>();
			public void HandleAppEvent(EvBase appEvent)
			{
				if (appEvent.GetType().Name.StartsWith("EvGet"))
					Seen.Add(appEvent);
			}
		}

		static readonly Recorder recorder = new Recorder();
		static bool added;

		static Recorder Events()
		{
			App.Start();
			lock (recorder)
			{
				if (!added)
					HandlerOperator.Instance.AddHandler(recorder);
				added = true;
			}
			while (recorder.Seen.TryTake(out _)) { }
			return recorder;
		}

		static EvBase Next(Recorder r, Func<EvBase, bool> match)
		{
			EvBase ev;
			while (r.Seen.TryTake(out ev, TimeSpan.FromSeconds(10)))
				if (match(ev))
					return ev;
			return null;
		}

		static string TagOf(object model)
		{
			RequestHeader h = (RequestHeader)model?.GetType().GetField("requestHeader").GetValue(model);
			return h?.Tag;
		}

		// Every request event takes its model in its constructor; each such pair must be registered,
		// and the model must arrive equal to the one sent (its request header: the rest of the model
		// is the reply, which the job may already be filling in).
		[Fact]
		public void EveryGetBroadcastBecomesItsEventWithAnEqualModel()
		{
			Recorder r = Events();
			var pairs = typeof(ModelInit).Assembly.GetTypes()
				.Where(t => t.Namespace == "EventsAndModels" && t.Name.StartsWith("EvGet"))
				.Select(t => new { Event = t, Model = t.GetConstructors().Single().GetParameters()[3].ParameterType })
				.ToList();
			Assert.Equal(66, pairs.Count);

			// Sent in demo mode, so the jobs these requests start touch no server session.
			App.SignInDemo();
			// The cancel goes last: it drops what is still queued for the view and closes it.
			foreach (var pair in pairs.Where(p => p.Model != typeof(ModelLogout) && p.Model != typeof(ModelDemoAuthenticate)
				&& p.Model != typeof(ModelAuthenticate) && p.Model != typeof(ModelRegisterAccount))
				.OrderBy(p => p.Model == typeof(ModelCancel)))
			{
				object model = Activator.CreateInstance(pair.Model);
				string tag = Guid.NewGuid().ToString("N");
				var header = new RequestHeader { Tag = tag, viewID = 77, requestID = 5, fromCache = true };
				pair.Model.GetField("requestHeader").SetValue(model, header);
				App.Post(pair.Model.Name, App.Bytes(model));

				EvBase ev = Next(r, e => TagOf(e._requestData) == tag);
				Assert.True(ev != null, pair.Model.Name + " raised no event");
				Assert.Equal(pair.Event, ev.GetType());
				Assert.IsType(pair.Model, ev._requestData);
				Assert.Equal(App.Bytes(header), App.Bytes(pair.Model.GetField("requestHeader").GetValue(ev._requestData)));
			}
		}

		// An empty or unreadable payload still raises the event, with a null model, and the core
		// answers it with an error instead of leaving the sender waiting.
		[Fact]
		public void EmptyOrUnreadablePayloadRaisesTheEventWithNoModel()
		{
			Recorder r = Events();
			var replies = new App.Receiver();
			var broadcasts = global::Android.Support.V4.Content.LocalBroadcastManager.GetInstance(App.Start());
			broadcasts.RegisterReceiver(replies, new global::Android.Content.IntentFilter("ConnectivityPutModelHello"));
			try
			{
				foreach (byte[] payload in new[] { null, new byte[0], new byte[] { 0xFF, 0xFF, 0xFF, 0x07 } })
				{
					App.Post("ModelHello", payload);
					EvBase ev = Next(r, e => e is EvGetHello);
					Assert.NotNull(ev);
					Assert.Null(ev._requestData);
					Assert.True(replies.Received.TryTake(out _, TimeSpan.FromSeconds(10)), "no reply to a request without a model");
				}
			}
			finally
			{
				broadcasts.UnregisterReceiver(replies);
			}
		}

		// A reply event posted on the queue goes out as the model's ConnectivityPut broadcast,
		// carrying that model's bytes.
		[Fact]
		public void PutEventGoesOutAsItsBroadcast()
		{
			App.Start();
			var model = new ModelGetBills { requestHeader = new RequestHeader { Tag = Guid.NewGuid().ToString("N") }, TextFilter = "Ромашка", PageFrom = 2 };
			using (var replies = new App.Replies<ModelGetBills>())
			{
				EvOperator.Instance.AddEvent(new EvPutGetBills(null, 0, 0, model), false);
				ModelGetBills got = replies.Next(model.requestHeader.Tag, 10);
				Assert.NotNull(got);
				Assert.Equal(App.Bytes(model), App.Bytes(got));
			}
		}

		// The data contracts declare two formats, [ProtoContract(UseProtoMembersOnly)] and
		// [DataContract]: every member of a request that the JSON to the service carries must come
		// through protobuf too, and every value of a [DataContract] enum must be writable by the
		// data contract serializer.
		[Fact]
		public void ContractsKeepEveryMemberInBothFormatsTheyDeclare()
		{
			var types = typeof(GALRARIX.DataContracts.GetBillsRequestContract).Assembly.GetTypes().Where(t => t.Namespace == "GALRARIX.DataContracts").ToList();
			foreach (Type t in types.Where(t => t.Name.EndsWith("RequestContract") && t.IsDefined(typeof(ProtoBuf.ProtoContractAttribute), false)))
			{
				object request = Activator.CreateInstance(t);
				foreach (PropertyInfo p in t.GetProperties().Where(p => p.CanWrite))
				{
					Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
					p.SetValue(request, type == typeof(int) ? 7 : type == typeof(bool) ? true : type == typeof(string) ? "7" : type.IsGenericType ? null : Activator.CreateInstance(type));
				}
				object got = ProtoBuf.Serializer.NonGeneric.Deserialize(t, new MemoryStream(App.Bytes(request)));
				Func<object, string> json = o => t.Name + " " + Newtonsoft.Json.JsonConvert.SerializeObject(o, GALRARIX.CommonClasses.NetHelper.JsonSettings);
				Assert.Equal(json(request), json(got));
			}
			foreach (Type t in types.Where(t => t.IsEnum && t.IsDefined(typeof(DataContractAttribute), false)))
				foreach (object value in Enum.GetValues(t))
					new DataContractSerializer(t).WriteObject(new MemoryStream(), value);
		}
	}
}
