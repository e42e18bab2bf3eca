/*
 * Holds one project record: an id, an owning firm id, a status, a name, a number, a contract date
 * and a contractor id. protobuf-net writes only the seven ProtoMember properties, because
 * UseProtoMembersOnly is set. DataContractSerializer writes the same seven under their DataMember
 * names. Each property's proto tag equals its DataMember Order.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using System.Runtime.Serialization;
                    namespace GALRARIX.DataContracts
                    {
                    /// <summary>
                    /// The wire name is ProjectInfo, not the file name. Peers match on this name
                    /// and the brinonex.org namespace, so changing either one breaks the exchange.
                    /// </summary>
                    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
                    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ProjectInfo", Scope = "type")]
                    [Serializable]
	[ProtoContract(Name="ProjectInfo", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://brinonex.org", Name="ProjectInfo")]
                    public class ProjectInfo
                    {
                #region Class constructors
		/// <summary>
		/// Fields start at their type defaults: ints 0, Status the enum's zero value, strings null,
		/// and ContractDate DateTime.MinValue.
		/// </summary>
		public ProjectInfo()
		{
		}
                #endregion

	                #region Inner fields
			/// <summary>
			/// Binary formats under [Serializable] store these private fields by name, so renaming
			/// one breaks that format but not the protobuf or data contract forms.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int id;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int firmId;
			/// <summary>
			/// Holds a ProjectStatus. Nothing here limits it to named members of that enum.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private ProjectStatus status;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string name;
			/// <summary>
			/// Number is a string, not an int, so any text, including leading zeros or letters, is
			/// kept as set.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string number;
			/// <summary>
			/// Left unset, this is DateTime.MinValue, not null, so "no date" must be agreed as that
			/// value by both sides.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private DateTime contractDate;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private int contractorId;
                #endregion

		#region Properties
	                /// <summary>
			/// Идентификатор проекта.
			/// </summary>
			[ProtoMember(1)]
			[DataMember(Name="Id", Order=1)]
		public int Id {
			// Tag 1 and Order 1 belong to Id. Giving that number to another property would make
			// stored or older messages fill the wrong field.
			get { return this.id; }
			set { this.id = value; }
		}
	                /// <summary>
			/// Идентификатор организации.
			/// </summary>
			[ProtoMember(2)]
			[DataMember(Name="FirmId", Order=2)]
		public int FirmId {
			get { return this.firmId; }
			set { this.firmId = value; }
		}
	                /// <summary>
			/// Статус проекта.
			/// </summary>
			[ProtoMember(3)]
			[DataMember(Name="Status", Order=3)]
		public ProjectStatus Status {
			get { return this.status; }
			set { this.status = value; }
		}
	                /// <summary>
			/// Наименование проекта.
			/// </summary>
			[ProtoMember(4)]
			[DataMember(Name="Name", Order=4)]
		public string Name {
			// Name may be null. The getter returns whatever was set, with no trimming or default
			// text.
			get { return this.name; }
			set { this.name = value; }
		}
	                /// <summary>
			/// Номер проекта.
			/// </summary>
			[ProtoMember(5)]
			[DataMember(Name="Number", Order=5)]
		public string Number {
			get { return this.number; }
			set { this.number = value; }
		}
	                /// <summary>
			/// Дата проекта.
			/// </summary>
			[ProtoMember(6)]
			[DataMember(Name="ContractDate", Order=6)]
		public DateTime ContractDate {
			get { return this.contractDate; }
			set { this.contractDate = value; }
		}
	                /// <summary>
			/// Идентификатор контрагента.
			/// </summary>
			[ProtoMember(7)]
			[DataMember(Name="ContractorId", Order=7)]
		public int ContractorId {
			// ContractorId is a plain int like the other ids. An unset value reads as 0.
			get { return this.contractorId; }
			set { this.contractorId = value; }
		}
		#endregion
            }
        }
