/*
 * Generated Android resource ID table. Each static constructor calls
 * ResourceIdManager.UpdateIdValues so that the runtime can refresh these ID fields before they are
 * read.
 */
namespace GALRARIX.LocalStorage.Android {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource () {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
		}
		public class Attribute {
			static Attribute () {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			private Attribute () {
			}
		}
		public class String {
			
			public static int library_name = 2130837504;
			static String () {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			private String () {
			}
		}
	}
}
