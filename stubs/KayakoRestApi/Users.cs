// Stand-in for the user data type of the third-party helpdesk REST client library
// (assembly KayakoRestApi, namespace KayakoRestApi.Core.Users), which is not available here.
// Only the members the project's code reads.
namespace KayakoRestApi.Core.Users
{
	public class User
	{
		public int Id { get; set; }
		public string FullName { get; set; }
	}
}
