using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using GALRARIX.CommonClasses;
using GALRARIX.DALs;
using GALRARIX.DataContracts;
using GALRARIX.ServiceFacade;
using Server;
using Xunit;

namespace GALRARIX.Tests
{
	/// <summary>
	/// GALRARIX_SERVICE_URL and Persistents are process-wide, so these tests run alone.
	/// </summary>
	[CollectionDefinition("Service", DisableParallelization = true)]
	public class ServiceCollection
	{
	}

	/// <summary>
	/// The web service client, the DALs and AuthHelper against the stand-in on a free loopback port.
	/// </summary>
	[Collection("Service")]
	public class ServerTests : IDisposable
	{
		private readonly ServiceStandIn service = new ServiceStandIn();

		public ServerTests()
		{
			service.Start();
			Environment.SetEnvironmentVariable("GALRARIX_SERVICE_URL", service.BaseUrl);
			Persistents.AccessToken = null;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GALRARIX_SERVICE_URL", null);
			Persistents.AccessToken = null;
			service.Stop();
		}

		/// <summary>Registers an account through the DAL and uses its token, as registration does.</summary>
		private static async Task<RegisterAccountContract> Register(string name)
		{
			var account = await new RegisterAccountDAL().GetData(new RegisterAccountRequestContract
			{
				UserName = name, Email = name + "@example.org", Password = MD5.GetMd5String("secret"), Phone = "+79990000000",
				LegalType = 1, TaxetionSystem = new List<int> { (int)TaxetionSystem.USN }
			});
			Persistents.AccessToken = account.AccessToken;
			return account;
		}

		private static async Task<int> ErrorOf(Func<Task> call)
		{
			return (await Assert.ThrowsAsync<ServerErrorException>(call)).ServerErrorCode;
		}

		[Fact]
		public async Task SigningInFillsPersistentsWithTheStandInsToken()
		{
			var registered = await Register("anna");
			Persistents.AccessToken = null;

			var token = await AuthHelper.AuthenticateAsync("anna", "secret", WebServiceClient.GetHeaders());

			Assert.False(string.IsNullOrEmpty(token.AccessToken));
			Assert.NotEqual(registered.AccessToken, token.AccessToken);
			Assert.Equal(token.AccessToken, Persistents.AccessToken);
			Assert.Equal(token.RefreshToken, Persistents.RefreshToken);
			Assert.Equal(registered.FirmId, Persistents.FirmId);
			// The new token is the one the service now knows the user by.
			var firm = await new FirmAccountInfoDAL().GetData();
			Assert.Equal(registered.FirmId, firm.FirmAccountInfo.FirmId);
			Assert.False(firm.FirmAccountInfo.ChatEnabled);
		}

		[Fact]
		public async Task WrongCredentialsGiveServerErrorException()
		{
			await Register("boris");

			Assert.Equal((int)ServerErrorCodes.IncorrectLoginOrPassword,
				await ErrorOf(() => AuthHelper.AuthenticateAsync("boris", "wrong", WebServiceClient.GetHeaders())));
		}

		[Fact]
		public async Task ContractorsRoundTripWithPagingAndHash()
		{
			await Register("vera");
			foreach (var name in new[] { "Гамма", "Альфа", "Бета" })
				await new SaveContractorDAL().GetData(new SaveContractorRequestContract { ContractorInfo = new ContractorInfo { Name = name } });

			var page = await new ContractorsDAL().GetData(new ContractorsRequestContract { RecOffset = 1, RecOnPage = 1, SortingType = 1 });
			Assert.Equal(3, page.TotalCount);
			Assert.Equal("Бета", page.Items.Single().Name);
			var again = await new ContractorsDAL().GetData(new ContractorsRequestContract { RecOffset = 0, RecOnPage = 2, SortingType = 1 });
			Assert.Equal(page.Hash, again.Hash);

			var saved = await new SaveContractorDAL().GetData(new SaveContractorRequestContract { ContractorInfo = new ContractorInfo { Name = "Дельта" } });
			var got = await new GetContractorDAL().GetData(new GetContractorRequestContract { Id = saved.ContractorInfo.Id });
			Assert.Equal("Дельта", got.ContractorInfo.Name);
			var changed = await new ContractorsDAL().GetData(new ContractorsRequestContract { RecOnPage = 10, SortingType = 1 });
			Assert.Equal(4, changed.TotalCount);
			Assert.NotEqual(page.Hash, changed.Hash);

			await new DeleteContractorDAL().GetData(new DeleteContractorRequestContract { Id = saved.ContractorInfo.Id });
			Assert.Equal((int)ServerErrorCodes.ContractorNotFound,
				await ErrorOf(() => new GetContractorDAL().GetData(new GetContractorRequestContract { Id = saved.ContractorInfo.Id })));
		}

		[Fact]
		public async Task BillIsNumberedSavedAndReadBack()
		{
			await Register("gleb");
			var contractor = await new SaveContractorDAL().GetData(new SaveContractorRequestContract { ContractorInfo = new ContractorInfo { Name = "Покупатель" } });

			var number = await new GetNewNumberDAL().GetData(new GetNewNumberRequestContract { DocType = (int)DocType.Bill });
			var bill = new BillInfo
			{
				Name = number.NewNumber, BillDate = new DateTime(2024, 3, 1), ContractorId = contractor.ContractorInfo.Id, SumWithNDS = 150,
				DocItems = new List<DocItem> { new DocItem { Name = "Доставка", Type = DocItemType.Service, Count = 1, Price = 150, SumWithNDS = 150 } }
			};
			var saved = await new SaveBillDAL().GetData(new SaveBillRequestContract { BillInfo = bill });
			var got = await new GetBillDAL().GetData(new GetBillRequestContract { Id = saved.Id });

			Assert.Equal("1", got.BillInfo.Name);
			Assert.Equal("Покупатель", got.BillInfo.ContractorName);
			Assert.Equal(saved.Id, got.BillInfo.DocItems.Single().ParentDocumentId);
			Assert.Equal("2", (await new GetNewNumberDAL().GetData(new GetNewNumberRequestContract { DocType = (int)DocType.Bill })).NewNumber);
			// A contractor with documents can't be deleted; the code of the refusal reaches the caller.
			Assert.Equal((int)ServerErrorCodes.ContractorCanNotBeDeleted,
				await ErrorOf(() => new DeleteContractorDAL().GetData(new DeleteContractorRequestContract { Id = contractor.ContractorInfo.Id })));
		}

		[Fact]
		public async Task BadTokenIsRefused()
		{
			await Register("dina");
			Persistents.AccessToken = "not-a-token";

			Assert.Equal((int)ServerErrorCodes.NotAuthorized, await ErrorOf(() => new UserInfoDAL().GetData()));
		}
	}
}
