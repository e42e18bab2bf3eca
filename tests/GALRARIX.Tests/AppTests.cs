using System;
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

		// OnCreate wires the core to the broadcasts: once signed in, a request sent as
		// ConnectivityGetModelHello comes back, answered by the core without an error, as
		// ConnectivityPutModelHello.
		[Fact]
		public void StartWiresTheCoreToTheBroadcasts()
		{
			StartedApp started = app.Value;
			App.SignInDemo();
			ModelHello reply = App.Send(new ModelHello(), 20);

			Assert.NotNull(reply.responseHeader);
			Assert.Equal(0, reply.responseHeader.errorCode);
			Assert.Null(reply.responseHeader.ExceptionMessage);
		}
	}
}
