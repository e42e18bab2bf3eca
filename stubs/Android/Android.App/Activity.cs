// Stand-in for Android.App.Activity and ActivityAttribute (Mono.Android).
// The host runs the lifecycle with PerformCreate, which calls OnCreate on the main thread.
// SetContentView(layoutId) inflates the app's own layout: the app's Resource designer class (named
// by [assembly: ResourceDesigner(..., IsApplication=true)] in the activity's assembly) gives the
// layout's name (the field of Resource.Layout holding layoutId); the file
// Resources/layout/<name>.axml beside that assembly is read, and each element becomes a view of the
// Android.Widget/Android.Views class of that name (a plain View when there is none), with the id
// that android:id="@+id/x" names in Resource.Id and the text of android:text.
// FindViewById finds exactly those views.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public class Activity : Context
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly Dictionary<int, View> views = new Dictionary<int, View>();

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
			// The base activity has no state of its own to set up here; subclasses do their work.
		}

		// How the host starts the activity: OnCreate runs on the main thread; returns when it is done.
		public void PerformCreate(Bundle savedInstanceState)
		{
			RunOnUiThreadAndWait(() => OnCreate(savedInstanceState));
		}

		// Runs at once when called on the main thread, else is queued to it.
		public void RunOnUiThread(Action action)
		{
			if (MainThread.IsCurrent)
				action();
			else
				MainThread.Post(action);
		}

		// For the host: runs the action on the main thread and waits for it; its exception is
		// rethrown here.
		public void RunOnUiThreadAndWait(Action action)
		{
			if (MainThread.IsCurrent)
			{
				action();
				return;
			}
			ExceptionDispatchInfo error = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				MainThread.Post(() => {
					try { action(); }
					catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
					finally { done.Set(); }
				});
				done.Wait();
			}
			if (error != null)
				error.Throw();
		}

		public T FindViewById<T>(int id) where T : View
		{
			View view;
			views.TryGetValue(id, out view);
			return (T)view;
		}

		public void SetContentView(int layoutResID)
		{
			Assembly app = GetType().Assembly;
			ResourceDesignerAttribute designer = app.GetCustomAttributes<ResourceDesignerAttribute>().Single(a => a.IsApplication);
			Type resource = app.GetType(designer.FullName, true);
			Type layouts = resource.GetNestedType("Layout");
			Type ids = resource.GetNestedType("Id");
			string layoutName = layouts.GetFields(BindingFlags.Public | BindingFlags.Static)
				.Single(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == layoutResID).Name;
			string path = Path.Combine(Path.GetDirectoryName(app.Location), "Resources", "layout", layoutName + ".axml");

			views.Clear();
			foreach (XElement element in XDocument.Load(path).Root.DescendantsAndSelf())
			{
				Type viewType = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName)
					?? typeof(View).Assembly.GetType("Android.Views." + element.Name.LocalName)
					?? typeof(View);
				View view = (View)Activator.CreateInstance(viewType);
				TextView textView = view as TextView;
				if (textView != null && element.Attribute(android + "text") != null)
					textView.Text = (string)element.Attribute(android + "text");
				string id = (string)element.Attribute(android + "id");
				if (id != null)
				{
					view.Id = (int)ids.GetField(id.Substring(id.IndexOf('/') + 1), BindingFlags.Public | BindingFlags.Static).GetValue(null);
					views[view.Id] = view;
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public bool NoHistory { get; set; }
	}
}
