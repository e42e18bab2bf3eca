/*
 * Binds the Java class org/brinonex/ui/data/AppFacade to managed code. A static Get call returns a
 * wrapper for the Java object it yields, and a property reads and writes that object's
 * CampaignDetailsData field through JNI. Class, method and field IDs are resolved on first use and
 * cached in static fields, so each lookup happens once per process, with class_ref as the shared
 * starting point for all of them.
 */
using System;
using Android.Runtime;

namespace Org.Brinonex.UI.Data
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.brinonex.ui.data']/class[@name='AppFacade']"
	[global::Android.Runtime.Register ("org/brinonex/ui/data/AppFacade", DoNotGenerateAcw=true)]
	public class AppFacade : global::Java.Lang.Object
	{
		/// <summary>
		/// Field ID for CampaignDetailsData, shared by the getter and the setter; whichever of them
		/// runs first fills it.
		/// </summary>
		static IntPtr CampaignDetailsData_jfieldId;
		internal static new IntPtr java_class_handle;
		static IntPtr id_ctor;
		static IntPtr id_Get;
		/// <summary>
		/// Wraps an existing Java reference; transfer says whether the wrapper takes over the JNI
		/// reference.
		/// </summary>
		protected AppFacade (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.brinonex.ui.data']/class[@name='AppFacade']/constructor[@name='AppFacade' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AppFacade () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (AppFacade)) {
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

		// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.data']/class[@name='AppFacade']/field[@name='CampaignDetailsData']"
		[Register ("CampaignDetailsData")]
		public CampaignDetailsData CampaignDetailsData {
			get {
				if (CampaignDetailsData_jfieldId == IntPtr.Zero)
					CampaignDetailsData_jfieldId = JNIEnv.GetFieldID (class_ref, "CampaignDetailsData", "Lorg/brinonex/ui/data/CampaignDetailsData;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, CampaignDetailsData_jfieldId);
				// TransferLocalRef hands the local reference to GetObject, so the getter does not
				// delete it itself.
				return global::Java.Lang.Object.GetObject<Org.Brinonex.UI.Data.CampaignDetailsData> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (CampaignDetailsData_jfieldId == IntPtr.Zero)
					CampaignDetailsData_jfieldId = JNIEnv.GetFieldID (class_ref, "CampaignDetailsData", "Lorg/brinonex/ui/data/CampaignDetailsData;");
				// The value becomes a fresh local reference that this setter owns and must free.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, CampaignDetailsData_jfieldId, native_value);
				} finally {
					// Deleting in finally frees the local reference even when SetField throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/brinonex/ui/data/AppFacade", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AppFacade); }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.data']/class[@name='AppFacade']/method[@name='Get' and count(parameter)=0]"
		[Register ("Get", "()Lorg/brinonex/ui/data/AppFacade;", "")]
		public static unsafe global::Org.Brinonex.UI.Data.AppFacade Get ()
		{
			if (id_Get == IntPtr.Zero)
				id_Get = JNIEnv.GetStaticMethodID (class_ref, "Get", "()Lorg/brinonex/ui/data/AppFacade;");
			try {
				// The local reference returned by the static call is handed to the wrapper, the
				// same way the property getter does it.
				return global::Java.Lang.Object.GetObject<Org.Brinonex.UI.Data.AppFacade> (JNIEnv.CallStaticObjectMethod  (class_ref, id_Get), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
