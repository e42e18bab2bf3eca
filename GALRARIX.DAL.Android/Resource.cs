/*
 * Holds this library's Android resource IDs. The outer class and each nested class call
 * ResourceIdManager.UpdateIdValues from a static constructor, so the runtime can update the IDs
 * before any static field is first read.
 */
#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("GALRARIX.DAL.Android.Resource", IsApplication=false)]

namespace GALRARIX.DAL.Android
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public Resource()
		{
		}
		
		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f020000
			public static int library_name = 2130837504;
			
			/// <summary>
			/// Runs after the library_name initializer above and before other code can read that
			/// field.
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
#pragma warning restore 1591
