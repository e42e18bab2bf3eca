using System;
using Android.Runtime;

namespace Org.Brinonex.UI.Utils
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']"
	[global::Android.Runtime.Register ("org/brinonex/ui/utils/L", DoNotGenerateAcw=true)]
	public sealed class AppLog : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/field[@name='DATE_FORMAT']"
		[Register ("DATE_FORMAT")]
		public const string DateFormat = (string) "dd.MM.yyyy_kk.mm.ss";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/field[@name='LOG_FILE']"
		[Register ("LOG_FILE")]
		public const string LogFile = (string) "/.Gifto.txt";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/field[@name='TAG']"
		[Register ("TAG")]
		public const string Tag = (string) "Gifto";

		// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/field[@name='useFileLog']"
		[Register ("useFileLog")]
		public const bool UseFileLog = (bool) false;
		/// <summary>
		/// Class handle and constructor ID, resolved lazily.
		/// </summary>
		internal static new IntPtr java_class_handle;
		static IntPtr id_ctor;

		/// <summary>
		/// Wraps an existing Java reference; internal so only the runtime and this assembly create
		/// wrappers this way.
		/// </summary>
		internal AppLog (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/constructor[@name='L' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AppLog () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the runtime has already supplied the Java peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass is created through its own peer type and signature.
				if (GetType () != typeof (AppLog)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Caches the no-argument constructor ID.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object that was just allocated.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		internal static IntPtr class_ref {
			get {
				// The binding is named AppLog, but the Java class is L; this string must keep the
				// Java name.
				return JNIEnv.FindClass ("org/brinonex/ui/utils/L", ref java_class_handle);
			}
		}

		/// <summary>
		/// Dispatch boundary for this binding class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AppLog); }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='getFormattedDate' and count(parameter)=0]"
		static IntPtr id_getFormattedDate;
		/// <summary>
		/// Bound to the static Java getFormattedDate; every read calls into Java, so the value can
		/// change between reads.
		/// </summary>
		public static unsafe string FormattedDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='getFormattedDate' and count(parameter)=0]"
			[Register ("getFormattedDate", "()Ljava/lang/String;", "GetGetFormattedDateHandler")]
			get {
				// The method ID is looked up once and cached.
				if (id_getFormattedDate == IntPtr.Zero)
					id_getFormattedDate = JNIEnv.GetStaticMethodID (class_ref, "getFormattedDate", "()Ljava/lang/String;");
				try {
					// The returned local reference is taken over and freed; the null-forgiving
					// operator assumes Java never returns null.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getFormattedDate), JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='d' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
		static IntPtr id_d_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='d' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String']]"
		static IntPtr id_d_Ljava_lang_Object_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='d' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Exception']]"
		static IntPtr id_d_Ljava_lang_Object_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='d' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static IntPtr id_d_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='d' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Exception']]"
		static IntPtr id_d_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='e' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String']]"
		static IntPtr id_e_Ljava_lang_Object_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='e' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Exception']]"
		static IntPtr id_e_Ljava_lang_Object_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='e' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static IntPtr id_e_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='e' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Exception']]"
		static IntPtr id_e_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='e' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		static IntPtr id_e_Ljava_lang_Throwable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='i' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
		static IntPtr id_i_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='i' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String']]"
		static IntPtr id_i_Ljava_lang_Object_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='i' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Exception']]"
		static IntPtr id_i_Ljava_lang_Object_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='i' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static IntPtr id_i_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='i' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Exception']]"
		static IntPtr id_i_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='v' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
		static IntPtr id_v_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='v' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String']]"
		static IntPtr id_v_Ljava_lang_Object_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='v' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Exception']]"
		static IntPtr id_v_Ljava_lang_Object_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='v' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static IntPtr id_v_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='v' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Exception']]"
		static IntPtr id_v_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='w' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
		static IntPtr id_w_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='w' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String']]"
		static IntPtr id_w_Ljava_lang_Object_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='w' and count(parameter)=3 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Exception']]"
		static IntPtr id_w_Ljava_lang_Object_Ljava_lang_String_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='w' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static IntPtr id_w_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L']/method[@name='w' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Exception']]"
		static IntPtr id_w_Ljava_lang_String_Ljava_lang_Exception_;

		// Metadata.xml XPath class reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L.LogConfig']"
		[global::Android.Runtime.Register ("org/brinonex/ui/utils/L$LogConfig", DoNotGenerateAcw=true)]
		public class LogConfig : global::Java.Lang.Object
		{
			// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L.LogConfig']/field[@name='DP_DEBUG_LOGS_ENABLED']"
			[Register ("DP_DEBUG_LOGS_ENABLED")]
			public const bool DpDebugLogsEnabled = (bool) true;

			// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L.LogConfig']/field[@name='DP_ERROR_LOGS_ENABLED']"
			[Register ("DP_ERROR_LOGS_ENABLED")]
			public const bool DpErrorLogsEnabled = (bool) true;

			// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L.LogConfig']/field[@name='DP_INFO_LOGS_ENABLED']"
			[Register ("DP_INFO_LOGS_ENABLED")]
			public const bool DpInfoLogsEnabled = (bool) true;

			// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L.LogConfig']/field[@name='DP_VERBOSE_LOGS_ENABLED']"
			[Register ("DP_VERBOSE_LOGS_ENABLED")]
			public const bool DpVerboseLogsEnabled = (bool) true;

			// Metadata.xml XPath field reference: path="/api/package[@name='org.brinonex.ui.utils']/class[@name='L.LogConfig']/field[@name='DP_WARNING_LOGS_ENABLED']"
			[Register ("DP_WARNING_LOGS_ENABLED")]
			public const bool DpWarningLogsEnabled = (bool) true;
			/// <summary>
			/// Class handle for the nested Java class L$LogConfig, which is written with a dollar
			/// sign in JNI.
			/// </summary>
			internal static new IntPtr java_class_handle;

			/// <summary>
			/// This class has no public constructor, so instances only come from wrapping Java
			/// references.
			/// </summary>
			protected LogConfig (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			internal static IntPtr class_ref {
				get {
					// Nested Java classes are named Outer$Inner in JNI, so a dot here would fail
					// the lookup.
					return JNIEnv.FindClass ("org/brinonex/ui/utils/L$LogConfig", ref java_class_handle);
				}
			}

			/// <summary>
			/// Threshold members for LogConfig, kept separate from its outer class AppLog.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (LogConfig); }
			}

		}
	}
}
