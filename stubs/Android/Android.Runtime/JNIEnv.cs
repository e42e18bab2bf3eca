// Stand-in for Android.Runtime.JNIEnv, JValue and JNINativeWrapper (Mono.Android), used by the Java
// bindings (013). There is no Java VM here. JNIEnv keeps a plain table instead: class handles by
// name, method and field ids by (class, name, signature), and references (handles) to Java objects,
// each object with its field values, its string value when it is a Java string, and its managed
// peer. So creating a bound object, setting and reading its fields, and mapping a handle back to
// its managed object work as with a VM.
// No Java code exists to run: FinishCreateInstance (the Java constructor) and CallVoidMethod /
// CallNonvirtualVoidMethod do nothing, and CallStaticObjectMethod returns Java null (IntPtr.Zero).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
	public struct JValue
	{
		internal readonly IntPtr Reference;

		public JValue(IntPtr reference)
		{
			Reference = reference;
		}
	}

	public static class JNIEnv
	{
		sealed class JavaObject
		{
			public IntPtr Class;
			public string StringValue;
			public Java.Lang.Object Peer;
			public readonly Dictionary<IntPtr, JavaObject> Fields = new Dictionary<IntPtr, JavaObject>();
		}

		static readonly object tableLock = new object();
		static long lastHandle;
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();
		static readonly Dictionary<string, IntPtr> memberIds = new Dictionary<string, IntPtr>();
		static readonly Dictionary<IntPtr, JavaObject> references = new Dictionary<IntPtr, JavaObject>();

		static IntPtr NextHandle()
		{
			return new IntPtr(++lastHandle);
		}

		static IntPtr NewReference(JavaObject obj)
		{
			IntPtr handle = NextHandle();
			references.Add(handle, obj);
			return handle;
		}

		static JavaObject Target(IntPtr handle)
		{
			JavaObject obj;
			if (!references.TryGetValue(handle, out obj))
				throw new ArgumentException("Not a live Java reference: " + handle, "handle");
			return obj;
		}

		static IntPtr MemberId(IntPtr jclass, string name, string signature)
		{
			lock (tableLock)
			{
				string key = jclass + " " + name + " " + signature;
				IntPtr id;
				if (!memberIds.TryGetValue(key, out id))
				{
					id = NextHandle();
					memberIds.Add(key, id);
				}
				return id;
			}
		}

		public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle != IntPtr.Zero)
				return cachedJniClassHandle;
			lock (tableLock)
			{
				IntPtr jclass;
				if (!classes.TryGetValue(classname, out jclass))
				{
					jclass = NextHandle();
					classes.Add(classname, jclass);
				}
				cachedJniClassHandle = jclass;
				return jclass;
			}
		}

		public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
		{
			return MemberId(kls, name, signature);
		}

		public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string signature)
		{
			return MemberId(jclass, name, signature);
		}

		public static IntPtr GetFieldID(IntPtr jclass, string name, string sig)
		{
			return MemberId(jclass, name, sig);
		}

		// Allocates a new Java object of the class and returns a local reference to it.
		public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
		{
			lock (tableLock)
				return NewReference(new JavaObject { Class = jclass });
		}

		// The Java class of a managed type is the one its [Register] names (else its own full name).
		public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters)
		{
			RegisterAttribute register = type.GetCustomAttributes(typeof(RegisterAttribute), false).Cast<RegisterAttribute>().FirstOrDefault();
			IntPtr jclass = IntPtr.Zero;
			FindClass(register != null ? register.Name : type.FullName.Replace('.', '/'), ref jclass);
			return StartCreateInstance(jclass, GetMethodID(jclass, "<init>", jniCtorSignature), constructorParameters);
		}

		public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
		{
			// The Java constructor would run here; there is no Java code, so the object stays as
			// StartCreateInstance made it (no field set).
		}

		public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
		{
			// As above: no Java constructor to run.
		}

		// A new local reference to the object the field holds, or IntPtr.Zero for a null field.
		public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID)
		{
			lock (tableLock)
			{
				JavaObject value;
				if (!Target(jobject).Fields.TryGetValue(jfieldID, out value) || value == null)
					return IntPtr.Zero;
				return NewReference(value);
			}
		}

		public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val)
		{
			lock (tableLock)
				Target(jobject).Fields[jfieldID] = val == IntPtr.Zero ? null : Target(val);
		}

		public static IntPtr ToLocalJniHandle(Java.Lang.Object value)
		{
			if (value == null || value.Handle == IntPtr.Zero)
				return IntPtr.Zero;
			lock (tableLock)
				return NewReference(Target(value.Handle));
		}

		public static void DeleteLocalRef(IntPtr jobject)
		{
			lock (tableLock)
				references.Remove(jobject);
		}

		public static IntPtr NewString(string text)
		{
			if (text == null)
				return IntPtr.Zero;
			lock (tableLock)
				return NewReference(new JavaObject { StringValue = text });
		}

		public static string GetString(IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			string text;
			lock (tableLock)
				text = Target(value).StringValue;
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef(value);
			return text;
		}

		public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod)
		{
			// No Java method body to run: the call answers Java null.
			return IntPtr.Zero;
		}

		public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			// No Java method body to run: the call does nothing.
		}

		public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			// No Java method body to run: the call does nothing.
		}

		// The managed peer of the object a reference points to (null when none was made yet).
		internal static Java.Lang.Object PeerOf(IntPtr handle)
		{
			lock (tableLock)
				return Target(handle).Peer;
		}

		// Binds a managed peer to a Java object: with TransferLocalRef the peer keeps the given
		// reference, with DoNotTransfer it makes its own. Returns the peer's reference.
		internal static IntPtr Bind(Java.Lang.Object peer, IntPtr handle, JniHandleOwnership transfer)
		{
			lock (tableLock)
			{
				JavaObject obj = Target(handle);
				obj.Peer = peer;
				return transfer == JniHandleOwnership.TransferLocalRef ? handle : NewReference(obj);
			}
		}
	}

	public static class JNINativeWrapper
	{
		// On a device the wrapper catches a managed exception so that it can be raised in Java;
		// with no Java caller here, the exception goes to the managed caller, so the delegate is
		// handed back as it is.
		public static Delegate CreateDelegate(Delegate dlg)
		{
			return dlg;
		}
	}
}
