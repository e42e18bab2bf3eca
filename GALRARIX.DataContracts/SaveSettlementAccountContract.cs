/*
 * Carries the outcome of a save as three values: an integer error code, a text description and an
 * id. protobuf-net reads them by tags 1 to 3, and DataContractSerializer reads them by the same
 * names in the same order.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using System.Runtime.Serialization;
                    namespace GALRARIX.DataContracts
                    {
                    /// <summary>
                    /// The wire name matches the class name, so renaming the class alone leaves the
                    /// exchange unchanged. Changing the Name or Namespace arguments breaks it.
                    /// </summary>
                    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
                    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SaveSettlementAccountContract", Scope = "type")]
                    [Serializable]
	[ProtoContract(Name="SaveSettlementAccountContract", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://brinonex.org", Name="SaveSettlementAccountContract")]
                    public class SaveSettlementAccountContract
                    {
                #region Class constructors
		/// <summary>
		/// ErrorCode and Id start at 0 and ErrorDescription at null.
		/// </summary>
		public SaveSettlementAccountContract()
		{
		}
                #endregion

	                #region Inner fields
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int errorCode;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string errorDescription;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int id;
                #endregion

		#region Properties
			[ProtoMember(1)]
			[DataMember(Name="ErrorCode", Order=1)]
		public int ErrorCode {
			get { return this.errorCode; }
			set { this.errorCode = value; }
		}
			[ProtoMember(2)]
			[DataMember(Name="ErrorDescription", Order=2)]
		public string ErrorDescription {
			get { return this.errorDescription; }
			set { this.errorDescription = value; }
		}
			/// <summary>
			/// Id is tag 3, after the error fields. Reordering the tags would change how existing
			/// peers decode the message.
			/// </summary>
			[ProtoMember(3)]
			[DataMember(Name="Id", Order=3)]
		public int Id {
			get { return this.id; }
			set { this.id = value; }
		}
		#endregion
            }
        }
