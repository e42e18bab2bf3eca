using System;
using System.IO;
using Android.Widget;
using EventsAndModels;
using GALRARIX.Mono.Android;
using Xunit;

namespace GALRARIX.Tests
{
	public class AppTests
	{
		// The launcher activity, started once per test process as the device starts it; what its
		// screen showed right after OnCreate is kept before any test touches it.
		class StartedApp
		{
			public readonly SplashScreenActivity Activity = new SplashScreenActivity();
			public string ButtonText;
			public bool ButtonEnabled;
			public int ListItems = -1;

			public StartedApp()
			{
				Activity.PerformCreate(null);
				Activity.RunOnUiThreadAndWait(() => {
					Button button = Activity.FindViewById<Button>(GALRARIX.Android.Resource.Id.runTestScenario1);
					ListView list = Activity.FindViewById<ListView>(GALRARIX.Android.Resource.Id.resultListView);
					ButtonText = button.Text;
					ButtonEnabled = button.Enabled;
					if (list.Adapter != null)
						ListItems = list.Adapter.Count;
				});
			}
		}

		static readonly Lazy<StartedApp> app = new Lazy<StartedApp>(() => new StartedApp());

		// OnCreate lays out the app's screen and starts the test scenario on it: the button
		// offers step 0 and the result list is bound to an empty adapter.
		[Fact]
		public void StartShowsTheTestScenarioScreen()
		{
			StartedApp started = app.Value;

			Assert.Equal("Run test scenario (step 0)", started.ButtonText);
			Assert.True(started.ButtonEnabled);
			Assert.Equal(0, started.ListItems);
		}

		// OnCreate wires the core to the broadcasts: a request sent as ConnectivityGetModelHello
		// comes back, answered by the core, as ConnectivityPutModelHello carrying the same request.
		[Fact]
		public void StartWiresTheCoreToTheBroadcasts()
		{
			StartedApp started = app.Value;
			ModelHello reply = App.Send(new ModelHello(), 20);

			Assert.NotNull(reply.responseHeader);
		}

		// The start, as a person runs it: a request typed as "<ModelName> <json>" comes back as its
		// reply line, and "click" runs the scenario's next step.
		[Fact]
		public void StartAnswersARequestTypedAtIt()
		{
			var start = new System.Diagnostics.ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"))
			{
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
			};
			start.Environment["GALRARIX_SERVICE_URL"] = App.Service.BaseUrl;
			start.Environment["HOME"] = Directory.CreateTempSubdirectory().FullName;
			using (var host = System.Diagnostics.Process.Start(start))
			{
				host.ErrorDataReceived += (o, e) => { };
				host.BeginErrorReadLine();
				host.StandardInput.WriteLine("ModelInit {\"requestHeader\":{\"Tag\":\"init\"}}");
				host.StandardInput.WriteLine("ModelInit {\"requestHeader\":{\"Tag\":\"init\"}}");
				host.StandardInput.WriteLine("ModelDemoAuthenticate {\"requestHeader\":{\"Tag\":\"demo\"}}");
				host.StandardInput.WriteLine("ModelHello {\"requestHeader\":{\"Tag\":\"typed\"}}");
				host.StandardInput.WriteLine("click");
				host.StandardInput.Close();
				string output = host.StandardOutput.ReadToEnd();
				Assert.True(host.WaitForExit(60000));
				Assert.Contains("ConnectivityPutModelHello {\"requestHeader\":{\"viewID\":0,\"requestID\":0,\"fromCache\":false,\"Tag\":\"typed\",\"forceUpdate\":false},\"responseHeader\":{\"errorCode\":0,", output);
				// Init and the demo sign-in typed above moved the scenario on to its step 2.
				Assert.Contains("ListView [\"GetBills complete\"]", output);
			}
		}
	}
}
