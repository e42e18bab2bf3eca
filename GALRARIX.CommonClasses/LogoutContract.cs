/*
 * Response body of the logout call: a data contract holding only the server's error code and
 * description, which AuthHelper.LogoutAsync checks through ThrowIfServerError.
 */
#region

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

#endregion

namespace GALRARIX.CommonClasses
{
	[Serializable]
	[DataContract(Namespace = "http://accounting.example", Name = "LogoutContract")]
	public class LogoutContract
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _errorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _errorDescription;

		public LogoutContract()
		{}

		/// <summary>
		/// Order fixes the element sequence when serialized, with ErrorCode first and
		/// ErrorDescription second.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Name="ErrorCode", Order=1)]
		public int ErrorCode
		{
			get => _errorCode;
            set => _errorCode = value;
        }

		[global::System.Runtime.Serialization.DataMemberAttribute(Name="ErrorDescription", Order=2)]
		public string ErrorDescription
		{
			get => _errorDescription;
            set => _errorDescription = value;
        }
	}
}
