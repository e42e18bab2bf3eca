// Stand-in for Java.Lang.Object and Java.Interop.TypeManager (Mono.Android): the managed peer of a
// Java object, and the table of Java-to-managed type mappings. The Java objects themselves live in
// the table of Android.Runtime.JNIEnv (no Java VM here).
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	public class Object
	{
		internal static IntPtr java_class_handle;
		IntPtr handle;

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				SetHandle(handle, transfer);
		}

		public IntPtr Handle
		{
			get { return handle; }
		}

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			handle = value == IntPtr.Zero ? IntPtr.Zero : JNIEnv.Bind(this, value, transfer);
		}

		// The Java class and the managed type where a binding's own members stop (see the bindings).
		protected virtual IntPtr ThresholdClass
		{
			get { return JNIEnv.FindClass("java/lang/Object", ref java_class_handle); }
		}

		protected virtual Type ThresholdType
		{
			get { return typeof(Object); }
		}

		// The managed peer of a Java reference: the existing one, else a new wrapper of type T made
		// with T's (IntPtr, JniHandleOwnership) constructor. IntPtr.Zero (Java null) gives null.
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : Object
		{
			if (handle == IntPtr.Zero)
				return null;
			Object peer = JNIEnv.PeerOf(handle);
			if (peer != null)
			{
				if (transfer == JniHandleOwnership.TransferLocalRef)
					JNIEnv.DeleteLocalRef(handle);
				return (T)peer;
			}
			return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
		}

		// The form Java callbacks use; the JNI environment pointer plays no part here.
		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : Object
		{
			return GetObject<T>(handle, transfer);
		}
	}
}

namespace Java.Interop
{
	public static class TypeManager
	{
		static readonly Dictionary<string, Converter<string, Type>> packageLookups = new Dictionary<string, Converter<string, Type>>();

		// packages[i] is looked up with lookups[i].
		public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
		{
			lock (packageLookups)
				for (int i = 0; i < packages.Length; i++)
					packageLookups[packages[i]] = lookups[i];
		}

		// Each mapping reads "<java/type/Name>:<managed type name>"; null when javaType has none.
		public static string LookupTypeMapping(string[] mappings, string javaType)
		{
			foreach (string mapping in mappings)
			{
				int colon = mapping.IndexOf(':');
				if (mapping.Substring(0, colon) == javaType)
					return mapping.Substring(colon + 1);
			}
			return null;
		}
	}
}
