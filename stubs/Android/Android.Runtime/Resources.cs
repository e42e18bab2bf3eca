// Stand-in for Android.Runtime.ResourceIdManager and ResourceDesignerAttribute (Mono.Android).
// A library's Resource designer holds provisional resource ids; the application's designer (the
// assembly attribute with IsApplication=true) knows the final ones. UpdateIdValues, called by
// every designer's static constructor, runs the application designer's static UpdateIdValues()
// once per process, if an application designer with that method is loaded.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		static readonly object updateLock = new object();
		static bool updated;

		public static void UpdateIdValues()
		{
			lock (updateLock)
			{
				if (updated)
					return;
				updated = true;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				ResourceDesignerAttribute designer = assembly.GetCustomAttributes<ResourceDesignerAttribute>().FirstOrDefault(a => a.IsApplication);
				if (designer == null)
					continue;
				MethodInfo update = assembly.GetType(designer.FullName, true).GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
				if (update != null)
					update.Invoke(null, null);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; private set; }

		public bool IsApplication { get; set; }
	}
}
