/*
 * Binds the Java class org/brinonex/ui/data/CampaignDetailsData and lets Java code call back into
 * managed code for its removeOnUpdate method. The handler getter builds a marshaling delegate once
 * and caches it. The native callback then turns the raw JNI pointers into a managed wrapper and a
 * string and forwards the call to RemoveOnUpdate on that instance.
 */
using System;
using Android.Runtime;

namespace Org.Brinonex.UI.Data
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.brinonex.ui.data']/class[@name='CampaignDetailsData']"
	[global::Android.Runtime.Register ("org/brinonex/ui/data/CampaignDetailsData", DoNotGenerateAcw=true)]
	public partial class CampaignDetailsData : global::Java.Lang.Object
	{
		internal static new IntPtr java_class_handle;
		static IntPtr id_ctor;
		protected CampaignDetailsData (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.brinonex.ui.data']/class[@name='CampaignDetailsData']/constructor[@name='CampaignDetailsData' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CampaignDetailsData () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (CampaignDetailsData)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate returned by the handler getter, so the same delegate is handed out on
		/// every request.
		/// </summary>
		static Delegate cb_RemoveOnUpdate_Ljava_lang_String_;
		static IntPtr id_removeOnUpdate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRemoveOnUpdate_Ljava_lang_String_Handler ()
		{
			if (cb_RemoveOnUpdate_Ljava_lang_String_ == null)
				cb_RemoveOnUpdate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveOnUpdate_Ljava_lang_String_);
			return cb_RemoveOnUpdate_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point called from Java: jnienv is the JNI environment, native__this is the Java
		/// object and native_tag0 is the Java string argument.
		/// </summary>
		static void n_RemoveOnUpdate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tag0)
		{
			// DoNotTransfer is used because the arguments are JNI references owned by the caller,
			// so the managed wrapper must not release them.
			Org.Brinonex.UI.Data.CampaignDetailsData __this = global::Java.Lang.Object.GetObject<Org.Brinonex.UI.Data.CampaignDetailsData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The ! operator only suppresses the nullable warning and does no check at runtime.
			string tag0 = JNIEnv.GetString (native_tag0, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveOnUpdate (tag0);
		}
#pragma warning restore 0169

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/brinonex/ui/data/CampaignDetailsData", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CampaignDetailsData); }
		}

	}
}
