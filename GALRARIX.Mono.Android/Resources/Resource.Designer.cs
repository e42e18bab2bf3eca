#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("GALRARIX.Android.Resource", IsApplication=true)]

namespace GALRARIX.Android
{
	/// <summary>
	///  The application's resource ids: one field per file in Resources/drawable and
	///  Resources/layout, and per android:id="@+id/..." declared in those layouts.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int icon = 2130837504;
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f050001
			public const int resultListView = 2131034113;
			
			// aapt resource value: 0x7f050000
			public const int runTestScenario1 = 2131034112;
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int Item6 = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Main = 2130903041;
			
			private Layout()
			{
			}
		}
	}
}
#pragma warning restore 1591
