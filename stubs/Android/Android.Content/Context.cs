// Stand-in for Android.Content.Context (Mono.Android): the app's package name, package manager and
// application context.
// The first two come from the app's manifest, AndroidManifest.xml beside the assembly that declares the
// concrete context (the activity), as an APK carries it at its root.
using System.IO;
using Android.Content.PM;

namespace Android.Content
{
	public abstract class Context
	{
		PackageManager packageManager;

		public virtual PackageManager PackageManager
		{
			get
			{
				if (packageManager == null)
					packageManager = new PackageManager(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "AndroidManifest.xml"));
				return packageManager;
			}
		}

		public virtual string PackageName
		{
			get { return PackageManager.ManifestPackage; }
		}

		// No Application object runs here: a context stands for its application's own.
		public virtual Context ApplicationContext
		{
			get { return this; }
		}
	}
}
