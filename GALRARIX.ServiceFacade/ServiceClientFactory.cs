/*
 * Builds the web service client with an endpoint taken from an environment variable or a built-in
 * default, and holds Android resource ids that are refreshed by static constructors.
 */
using System;

namespace GALRARIX.ServiceFacade
{
	public class ServiceClientFactory
	{	
		public static WebServiceClient CreateClient()
		{
			// Trailing slashes are stripped and one is added back, so the endpoint always ends in
			// exactly one slash: a value ending in two slashes yields the same address with one;
			// each call returns a new client.
			return new WebServiceClient
			{
				// GALRARIX_SERVICE_URL (e.g. a local stand-in) overrides the service address.
				Endpoint = (Environment.GetEnvironmentVariable("GALRARIX_SERVICE_URL")?.TrimEnd('/') ?? "https://m.service.example") + "/",
			};
		}
	}
}
namespace GALRARIX.ServiceFacade.Android
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		public Resource()
		{
		}
		public class Attribute
		{
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Attribute()
			{
			}
		}
		public class String
		{
			public static int library_name = 2130837504;
			/// <summary>
			/// Runs once before first use of this class, updating its id values.
			/// </summary>
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}
	}
}
