// Stand-in for Android.Runtime.RegisterAttribute and JniHandleOwnership (Mono.Android), used by the
// Java bindings (013): the Java name (and signature and connector) a managed member is bound to, and
// who owns a JNI reference handed over.
using System;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public RegisterAttribute(string name, string signature, string connector)
		{
			Name = name;
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; private set; }
		public string Signature { get; private set; }
		public string Connector { get; private set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public enum JniHandleOwnership
	{
		// The caller keeps its reference; the receiver makes its own.
		DoNotTransfer = 0,
		// The receiver takes the caller's local reference over (and frees it when done).
		TransferLocalRef = 1,
	}
}
