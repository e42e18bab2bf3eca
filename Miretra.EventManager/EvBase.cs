/*
 * Carries one event's outcome: the sender (held only weakly), an error code where 0 means success,
 * an optional message, a request id where 0 means unset, and untyped request and response
 * payloads.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Miretra.EventManager
{
	public class EvBase
	{
		private System.WeakReference senderReference = null;
		private const int ERROR_SUCCESS = 0;
		private int errorCode = ERROR_SUCCESS;
		public const int REQUEST_ID_IS_NOT_SET = 0;
		private int requestId = REQUEST_ID_IS_NOT_SET;
		private string errorMessage;

		public object _requestData;
		public object _responseData;

		public EvBase(object sender, int errorCode,  int requestId)
		{
			// The weak reference lets the sender be collected while this event lives, so readers
			// must check Target for null.
			this.senderReference = new System.WeakReference(sender);
			this.requestId = requestId;
			this.errorCode = errorCode;
		}

		/// <summary>
		/// The three-argument constructor leaves ErrorMessage null.
		/// </summary>
		public EvBase(object sender, int errorCode, string errorMessage, int requestId)
		{
			this.senderReference = new WeakReference(sender);
			this.errorCode = errorCode;
			this.errorMessage = errorMessage;
			this.requestId = requestId;
		}

		public System.WeakReference SenderWeakReference
		{
			get
			{
				return this.senderReference;
			}
		}

		public int RequestId
		{
			get
			{
				return this.requestId;
			}
		}

		public int ErrorCode
		{
			get
			{
				return errorCode;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return errorMessage;
			}
		}

	}
}
