using Org.Brinonex.UI.Data;
using Xunit;

namespace GALRARIX.Tests
{
	public class BindingsTests
	{
		// The facade's CampaignDetailsData field goes through the JNI field table and back to the
		// managed peer: the object read back is the one that was set.
		[Fact]
		public void AppFacadeKeepsCampaignDetailsData()
		{
			var facade = new AppFacade();
			var details = new CampaignDetailsData();
			Assert.Null(facade.CampaignDetailsData);

			facade.CampaignDetailsData = details;

			Assert.Same(details, facade.CampaignDetailsData);
		}
	}
}
