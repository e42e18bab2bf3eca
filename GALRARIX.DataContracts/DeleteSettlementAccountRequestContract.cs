/*
 * Carries two integers, a firm id and an account id, between peers. protobuf-net reads them by
 * tags 1 and 2, DataContractSerializer by names and Order 1 and 2, and [Serializable] formats copy
 * the private fields.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using System.Runtime.Serialization;
                    namespace GALRARIX.DataContracts
                    {
                    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
                    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "DeleteSettlementAccountRequestContract", Scope = "type")]
                    [Serializable]
	[ProtoContract(Name="DeleteSettlementAccountRequestContract", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://brinonex.org", Name="DeleteSettlementAccountRequestContract")]
                    public class DeleteSettlementAccountRequestContract
                    {
                #region Class constructors
		/// <summary>
		/// Both ids start at 0, so a field the sender never sets arrives as 0 and cannot be told
		/// apart from an explicit 0.
		/// </summary>
		public DeleteSettlementAccountRequestContract()
		{
		}
                #endregion

	                #region Inner fields
			/// <summary>
			/// Hidden from debugger windows so each value shows once, under its property.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int firmId;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int id;
                #endregion

		#region Properties
	                /// <summary>
			/// Идентификатор фирмы.
			/// </summary>
			[ProtoMember(1)]
			[DataMember(Name="FirmId", Order=1)]
		public int FirmId {
			get { return this.firmId; }
			set { this.firmId = value; }
		}
	                /// <summary>
			/// Идентификатор рассчётного счёта.
			/// </summary>
			[ProtoMember(2)]
			[DataMember(Name="Id", Order=2)]
		public int Id {
			// The setter stores any int as given; zero and negative ids are not rejected here.
			get { return this.id; }
			set { this.id = value; }
		}
		#endregion
            }
        }
