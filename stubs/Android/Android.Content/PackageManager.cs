// Stand-in for Android.Content.PM.PackageManager and PackageInfo (Mono.Android): the only package
// installed here is the app itself, described by its AndroidManifest.xml (<manifest package=...
// android:versionName=...>).
using System;
using System.Xml.Linq;

namespace Android.Content.PM
{
	public class PackageManager
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly string manifestPath;

		internal PackageManager(string manifestPath)
		{
			this.manifestPath = manifestPath;
		}

		internal string ManifestPackage
		{
			get { return (string)XDocument.Load(manifestPath).Root.Attribute("package"); }
		}

		// flags select extra parts of the package info (activities, signatures, ...); the code
		// passes 0, the plain info.
		public PackageInfo GetPackageInfo(string packageName, int flags)
		{
			XElement manifest = XDocument.Load(manifestPath).Root;
			if ((string)manifest.Attribute("package") != packageName)
				throw new ArgumentException("Package not installed: " + packageName, "packageName");
			return new PackageInfo { VersionName = (string)manifest.Attribute(android + "versionName") };
		}
	}

	public class PackageInfo
	{
		public string VersionName { get; set; }
	}
}
