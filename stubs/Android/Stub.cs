// Stand-in for the Android host (Mono.Android), which these machines lack: the namespaces the core names.
namespace Android.App { internal class Namespace { } }
namespace Android.Content { internal class Namespace { } }
namespace Android.OS { internal class Namespace { } }
namespace Android.Views { internal class Namespace { } }
namespace Android.Widget { internal class Namespace { } }
namespace Android.Runtime
{
	/// <summary>Xamarin rewrites library resource ids at start-up; here the ids stay as generated.</summary>
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}
}
