using System;
using Android.Runtime;

namespace Org.Brinonex.UI.Data
{
	public partial class CampaignDetailsData
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='org.brinonex.ui.data']/class[@name='CampaignDetailsData']/method[@name='removeOnUpdate' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeOnUpdate", "(Ljava/lang/String;)V", "GetRemoveOnUpdate_Ljava_lang_String_Handler")]
		public virtual unsafe void RemoveOnUpdate (string tag)
		{
			// The method ID is looked up once and cached.
			if (id_removeOnUpdate_Ljava_lang_String_ == IntPtr.Zero)
				id_removeOnUpdate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeOnUpdate", "(Ljava/lang/String;)V");
			// The tag goes to Java as a new local reference, released once the call returns.
			IntPtr native_tag = JNIEnv.NewString (tag);
			try {
				// A managed subclass calls the Java method of this class directly, so that Java
				// does not dispatch back into the subclass's override.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_removeOnUpdate_Ljava_lang_String_, new JValue (native_tag));
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_removeOnUpdate_Ljava_lang_String_, new JValue (native_tag));
			} finally {
				JNIEnv.DeleteLocalRef (native_tag);
			}
		}
	}
}
