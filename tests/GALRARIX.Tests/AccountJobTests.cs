using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EventsAndModels;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.DataContracts;
using GALRARIX.LocalStorage;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>
	/// Initialization, sign-in and the account: init, authenticate, register, logout, demo sign-in,
	/// hello, settings, PIN, user and firm info, the bank and measure-unit dictionaries, pictures.
	/// ModelCancel is left to QueueTests (the queue's cancel mechanics).
	/// </summary>
	public class AccountJobTests
	{
		/// <summary>
		/// The app-side code for a request that needs a session and has none; Hello and
		/// Authenticate with an empty password both come back with it.
		/// </summary>
		const int NotAuthorized = (int)ErrorCode.NotAuthorized;

		/// <summary>
		/// The reply's IsDataActual depends on whether these hashes match the stored ones, so a
		/// test picks hashes to force a refetch of one dictionary, of both, or of neither.
		/// </summary>
		static ModelInit InitWith(string banksHash, string unitsHash)
		{
			return App.Ok(new ModelInit { DictionaryHashes = new DictionaryHashesContract { BanksHash = banksHash, MeasureUnitsHash = unitsHash } });
		}

		/// <summary>
		/// Key 1 is the key the marker entries below are written under, so this reads exactly what
		/// init or the test stored.
		/// </summary>
		static T Cached<T>(GenericEntityType type) where T : class
		{
			using (var cache = new GenericCache())
				return cache.GetValue<T>(type, 1);
		}

		[Fact]
		public void Init_LoadsConfigurationAndKeepsDictionariesByHash()
		{
			App.SignInServer();
			string b = Guid.NewGuid().ToString("N"), m = Guid.NewGuid().ToString("N");
			var init = InitWith(b, m);
			Assert.True(init.IsUserAuthenticated);
			Assert.False(init.IsDataActual);
			Assert.StartsWith(App.Service.BaseUrl, new ConfigurationDAL().GetStoredConfigurationWithoutDirecories().AllDictionaries.ChatConfig.KayakoAPIURL);
			Assert.Equal(3, Cached<BanksContract>(GenericEntityType.BanksDictionary).Items.Count);
			Assert.Equal(6, Cached<MeasureUnitsContract>(GenericEntityType.MesuareUnitsDictionary).Items.Count);
			using (var hashes = new HashesCache())
				Assert.Equal(b, hashes.Get(GenericEntityType.BanksDictionary).Hash);

			// A marker in place of the cached dictionaries: an init with the same hashes keeps it,
			// one with a new banks hash fetches the banks again (and only them).
			using (var cache = new GenericCache())
			{
				cache.AddOrUpdateEntry(GenericEntityType.BanksDictionary, 1, new BanksContract { Items = new List<BankInfo> { new BankInfo { Name = "marker" } } });
				cache.AddOrUpdateEntry(GenericEntityType.MesuareUnitsDictionary, 1, new MeasureUnitsContract { Items = new List<MeasureUnitInfo> { new MeasureUnitInfo { Name = "marker" } } });
			}
			// Both hashes unchanged: the data counts as actual and the banks marker is not
			// overwritten.
			Assert.True(InitWith(b, m).IsDataActual);
			Assert.Equal("marker", Cached<BanksContract>(GenericEntityType.BanksDictionary).Items.Single().Name);
			Assert.False(InitWith(b + "2", m).IsDataActual);
			Assert.Equal(3, Cached<BanksContract>(GenericEntityType.BanksDictionary).Items.Count);
			Assert.Equal("marker", Cached<MeasureUnitsContract>(GenericEntityType.MesuareUnitsDictionary).Items.Single().Name);
		}

		[Fact]
		public void Init_AfterRestartSignsInWithStoredRefreshToken_UntilLogout()
		{
			App.SignInServer();
			for (int restart = 0; restart < 2; restart++)
			{
				Persistents.AccessToken = null;
				Assert.True(App.Ok(new ModelInit()).IsUserAuthenticated);
				App.Ok(new ModelHello());
			}
			// Logging out removes the stored session, so the next init reports no user and Hello
			// is refused.
			App.Ok(new ModelLogout());
			Assert.False(App.Ok(new ModelInit()).IsUserAuthenticated);
			Assert.Equal(NotAuthorized, App.Error(new ModelHello()));
			// Signed-out inits leave no storage open (the pool has 10 connections).
			for (int i = 0; i < 12; i++)
				App.Ok(new ModelInit(), 10);
		}

		[Fact]
		public void Init_FailingLeavesDemoSignInWorking()
		{
			App.SignInServer();
			// With the listener closed the init cannot reach the service, so it must come back
			// with some error.
			App.Service.Stop();
			try
			{
				Assert.NotEqual(0, App.Error(new ModelInit { DictionaryHashes = new DictionaryHashesContract { BanksHash = Guid.NewGuid().ToString("N") } }));
			}
			finally
			{
				// Restarting on the same prefix keeps the URL the app uses valid for later tests;
				// in finally so a failed assert cannot leave the service down.
				App.Service.Start(App.Service.BaseUrl);
			}
			// Demo sign-in still works after the failed init; the longer wait allows for copying
			// the demo database.
			App.Ok(new ModelDemoAuthenticate(), 10);
			App.Ok(new ModelLogout());
		}

		[Fact]
		public void Authenticate_ChecksCredentialsAndCachesProfile()
		{
			string user = App.SignInServer();
			Assert.Equal(NotAuthorized, App.Error(new ModelAuthenticate { UserName = user, Password = "" }));
			// A wrong password reaches the service, whose IncorrectLoginOrPassword code shows up
			// in the header's ServerErrorCode.
			var wrong = App.Send(new ModelAuthenticate { UserName = user, Password = "wrong" });
			Assert.Equal((int)ServerErrorCodes.IncorrectLoginOrPassword, wrong.responseHeader.ServerErrorCode);
			// A stored chat attachment whose folder is gone is dropped by the sign-in, not stopping it.
			using (var attachments = new AttachmentStorage())
				attachments.Add(new AttachmentEntity { Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "a.png") });
			// The attachment added above points into a folder that does not exist, and the sign-in
			// drops it without failing.
			Assert.False(string.IsNullOrEmpty(App.Ok(new ModelAuthenticate { UserName = user, Password = "secret" }).AccessToken));
			using (var attachments = new AttachmentStorage())
				Assert.Empty(attachments.GetAll());
			App.Ok(new ModelHello());
			var settings = App.Ok(new ModelGetSettings());
			Assert.Equal(user, settings.LastLoginName);
			// The paging and version values come from the configuration init stored.
			Assert.Equal(new object[] { "1", 20, 10 }, new object[] { settings.APIVersion, settings.ItemsOnPage, settings.MaxPagesLoad });

			// A forced read fetches and caches; a cached read returns the same.
			Assert.Equal(user, App.Ok(new ModelUserInfo()).UserInfo.UserName);
			// fromCache reads the entry that the forced read just stored.
			Assert.Equal(user, App.Ok(new ModelUserInfo { requestHeader = new RequestHeader { fromCache = true } }).UserInfo.UserName);
			int firm = App.Ok(new ModelFirmAccountInfo()).FirmAccountInfo.FirmId;
			// Persistents.FirmId is set at sign-in, so firm info must name the same firm.
			Assert.Equal(Persistents.FirmId, firm);
			Assert.Equal(firm, App.Ok(new ModelFirmAccountInfo { requestHeader = new RequestHeader { fromCache = true } }).FirmAccountInfo.FirmId);

			// Another account signed in without a sign-out gets its own helpdesk user, not these chats.
			App.Service.SetChatEnabled(user, true);
			// A chat is created under the first account, then a second account signs in without a
			// logout; its chat list must be null, not the first account's chat.
			App.Ok(new ModelCreateKayakoChat { Chat = new NewKayakoChat { Subject = "a", Content = "b" } });
			string other = "other" + Guid.NewGuid().ToString("N").Substring(0, 8);
			App.Service.AddAccount(other, other + "@example.org", "secret", "+79990000000");
			App.Service.SetChatEnabled(other, true);
			App.Ok(new ModelAuthenticate { UserName = other, Password = "secret" });
			Assert.Null(App.Ok(new ModelGetKayakoChats()).Items);
		}

		[Fact]
		public void RegisterAccount_ValidatesAndSignsIn()
		{
			// Registered while another account with the chat is signed in.
			string paid = App.SignInServer();
			App.Service.SetChatEnabled(paid, true);
			App.Ok(new ModelCreateKayakoChat { Chat = new NewKayakoChat { Subject = "a", Content = "b" } });
			App.Ok(new ModelGetKayakoChats());
			string user = "reg" + Guid.NewGuid().ToString("N").Substring(0, 8), email = user + "@example.org";
			var model = new ModelRegisterAccount { UserName = user, Email = email, Password = "pw", LegalType = LegalType.Company, TaxetionSystem = TaxetionSystem.USN, IsENVD = true };
			// No phone yet: the app rejects the model with InvalidArgument.
			Assert.Equal((int)ErrorCode.InvalidArgument, App.Error(model));
			model.Phone = "+7 (999) 111-22-33";
			Assert.False(string.IsNullOrEmpty(App.Ok(model).AccessToken));
			Assert.Equal(email, App.Ok(new ModelGetSettings()).LastLoginName);
			// IsENVD adds ENVD after the chosen USN, giving the firm two taxation systems.
			Assert.Equal(new[] { TaxetionSystem.USN, TaxetionSystem.ENVD }, App.Ok(new ModelFirmAccountInfo()).FirmAccountInfo.TaxetionSystem);
			// The chat flag is still off for the new account, so the reply carries server code
			// 1400; App.Ok would fail here, hence App.Send.
			Assert.Equal(1400, App.Response(App.Send(new ModelGetKayakoChats())).ServerErrorCode);   // no helpdesk user of its own
			App.Service.SetChatEnabled(user, true);
			Assert.Null(App.Ok(new ModelGetKayakoChats()).Items);   // not the other account's chats
			// Registering the same user a second time must fail with some error.
			Assert.NotEqual(0, App.Error(model));   // the account exists now
			App.Ok(new ModelLogout());
			App.Ok(new ModelAuthenticate { UserName = email, Password = "pw" });
		}

		[Fact]
		public void Logout_EndsTheServerSession()
		{
			App.SignInServer();
			// The token is kept so the server side can be checked after the app has forgotten it.
			string token = Persistents.AccessToken;
			App.Ok(new ModelLogout());
			Assert.Equal(NotAuthorized, App.Error(new ModelHello()));
			// The old token no longer opens the account on the server.
			Persistents.AccessToken = token;
			try
			{
				Assert.NotEqual(0, App.Error(new ModelUserInfo()));
			}
			finally
			{
				// In finally so later tests never start with this stale token.
				Persistents.AccessToken = null;
			}
		}

		[Fact]
		public void DemoAuthenticate_WorksOnTheDemoDatabase()
		{
			App.SignInDemo();
			App.Ok(new ModelHello());
			var settings = App.Ok(new ModelGetSettings());
			Assert.True(settings.IsDemoMode);
			Assert.Equal(new object[] { "1", 20, 10 }, new object[] { settings.APIVersion, settings.ItemsOnPage, settings.MaxPagesLoad });
			Assert.NotEqual(default(DateTime), settings.ConfigDate);
			Assert.Equal("Демо-пользователь", App.Ok(new ModelUserInfo()).UserInfo.UserName);
			Assert.NotEqual(0, App.Ok(new ModelFirmAccountInfo()).FirmAccountInfo.FirmId);
			Assert.Equal(3, App.Ok(new ModelBanksList { PageFrom = 1, PageTo = 1 }).Items.Count);
			Assert.Equal("кг", App.Ok(new ModelMeasureUnitsList { PageFrom = 1, PageTo = 1, TextFilter = "кг" }).Items.Single().NationalSymbol);
			App.Ok(new ModelLogout());
			// The logout leaves demo mode as well as the session.
			Assert.False(App.Ok(new ModelGetSettings()).IsDemoMode);
			Assert.Equal(NotAuthorized, App.Error(new ModelHello()));
		}

		[Fact]
		public void Dictionaries_FilterAndPage()
		{
			App.SignInServer();
			// This filter matches all 3 banks, so one page holds them and TotalPages is 1.
			var banks = App.Ok(new ModelBanksList { PageFrom = 1, PageTo = 1, TextFilter = "0499990", requestHeader = new RequestHeader { forceUpdate = true } });
			Assert.Equal(3, banks.Items.Count);
			Assert.Equal(1, banks.TotalPages);
			Assert.Equal("Речной кредит", App.Ok(new ModelBanksList { PageFrom = 1, PageTo = 1, TextFilter = "речной" }).Items.Single().Name);
			// No match yields a null Items, not an empty list.
			Assert.Null(App.Ok(new ModelBanksList { PageFrom = 1, PageTo = 1, TextFilter = "nothing" }).Items);
			Assert.Equal(6, App.Ok(new ModelMeasureUnitsList { PageFrom = 1, PageTo = 1 }).Items.Count);
			Assert.Equal("Литр", App.Ok(new ModelMeasureUnitsList { PageFrom = 1, PageTo = 1, TextFilter = "л" }).Items.Single().Name);
		}

		[Fact]
		public void Pin_SetAndSignInByPin()
		{
			App.SignInServer();
			using (var settings = new SettingsStorage())
			{
				// The stored PIN is cleared first, since an earlier test may have set one.
				var entity = settings.Get();
				entity.Pin = null;
				settings.Set(entity);
			}
			// With no PIN set, PIN sign-in reports false rather than an error.
			Assert.False(App.Ok(new ModelAuthenticateByPin { Pin = "4321" }).IsAuthenticated);   // no PIN set yet
			Assert.Equal((int)ErrorCode.InvalidArgument, App.Error(new ModelSetPin { Pin = "" }));
			App.Ok(new ModelSetPin { Pin = "4321" });
			Assert.True(App.Ok(new ModelAuthenticateByPin { Pin = "4321" }).IsAuthenticated);
			Assert.False(App.Ok(new ModelAuthenticateByPin { Pin = "1234" }).IsAuthenticated);
		}

		[Fact]
		public void Picture_FetchedOnceThenReadFromCache()
		{
			App.SignInServer();
			string name = Guid.NewGuid().ToString("N") + ".png";
			string url = App.Service.AddPicture(name, new byte[] { 1, 2, 3 });
			// Without ForceLoad the picture is only read from the cache, which does not have it
			// yet.
			Assert.Equal((int)ErrorCode.ServerError, App.Error(new ModelPicture { Url = url, ForceLoad = false }));   // not cached yet
			string path = App.Ok(new ModelPicture { Url = url, ForceLoad = true }).Path;
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
			// The server's bytes change, yet a forced load returns the same path holding the first
			// bytes: a picture already stored for this URL is reused.
			App.Service.AddPicture(name, new byte[] { 9 });
			Assert.Equal(path, App.Ok(new ModelPicture { Url = url, ForceLoad = true }).Path);
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
			// Another URL gets a file of its own.
			Assert.NotEqual(path, App.Ok(new ModelPicture { Url = App.Service.AddPicture("b" + name, new byte[] { 4 }), ForceLoad = true }).Path);
			Assert.NotEqual(0, App.Error(new ModelPicture { Url = url + "x.png", ForceLoad = true }));
		}
	}
}
