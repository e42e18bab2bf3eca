/*
 * Declares the address and firm-requisites message types that can be serialized both with
 * protobuf-net and with WCF's DataContractSerializer, plus classic .NET serialization through
 * [Serializable]. Each class is a plain holder: every public property reads and writes one private
 * field, with no validation, defaults or cross-field logic. The same data travels through three
 * formats, so each property carries a protobuf tag and a DataMember name and order that must stay
 * in step. AddressInfo and the firm types (CityInfo, StreetInfo, FirmRequisitesInfo and the name
 * types) are referenced as members here, not defined here.
 */
namespace GALRARIX.DataContracts
{
    using System;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// UseProtoMembersOnly=true means protobuf-net serializes only the members marked ProtoMember,
    /// so a new property is silently skipped on that wire until it gets a tag. The contract Name is
    /// given explicitly, so renaming the C# class does not change the name seen by either
    /// serializer.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name="AddressInfo", UseProtoMembersOnly=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddressInfo", Namespace="http://contracts.example")]
    [System.Serializable()]
    public class AddressInfo
    {
        
        /// <summary>
        /// DebuggerBrowsable Never hides the backing fields in the debugger, so the same values are
        /// not listed twice next to their properties. [Serializable] serializes these private
        /// fields by their field names, so renaming a field breaks that format even though the
        /// protobuf and DataContract names stay the same.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GALRARIX.DataContracts.CityInfo cityInfo;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GALRARIX.DataContracts.StreetInfo streetInfo;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string building;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GALRARIX.DataContracts.BuildingName buildingName;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string flat;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GALRARIX.DataContracts.FlatName flatName;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string house;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GALRARIX.DataContracts.HouseName houseName;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string postIndex;
        
        /// <summary>
        /// Protobuf tag numbers identify fields in the stored or transmitted bytes. Changing or
        /// reusing a number makes data written earlier load into the wrong member. A null reference
        /// here is not written by protobuf-net and reads back as null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="CityInfo", Order=1)]
        public GALRARIX.DataContracts.CityInfo CityInfo
        {
            get
            {
                return this.cityInfo;
            }
            set
            {
                this.cityInfo = value;
            }
        }
        
        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="StreetInfo", Order=2)]
        public GALRARIX.DataContracts.StreetInfo StreetInfo
        {
            get
            {
                return this.streetInfo;
            }
            set
            {
                this.streetInfo = value;
            }
        }
        
        /// <summary>
        /// Building (plain text, tag 3) and BuildingName (tag 4) are independent members. No code
        /// in this class keeps them consistent, so a caller may set either, both or neither.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="Building", Order=3)]
        public string Building
        {
            get
            {
                return this.building;
            }
            set
            {
                this.building = value;
            }
        }
        
        [ProtoBuf.ProtoMemberAttribute(4)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="BuildingName", Order=4)]
        public GALRARIX.DataContracts.BuildingName BuildingName
        {
            get
            {
                return this.buildingName;
            }
            set
            {
                this.buildingName = value;
            }
        }
        
        /// <summary>
        /// Flat and FlatName follow the same pattern as Building and BuildingName: separate tags,
        /// with no link enforced between them.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="Flat", Order=5)]
        public string Flat
        {
            get
            {
                return this.flat;
            }
            set
            {
                this.flat = value;
            }
        }
        
        [ProtoBuf.ProtoMemberAttribute(6)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="FlatName", Order=6)]
        public GALRARIX.DataContracts.FlatName FlatName
        {
            get
            {
                return this.flatName;
            }
            set
            {
                this.flatName = value;
            }
        }
        
        /// <summary>
        /// House and HouseName are again a free-text value and a typed value stored side by side,
        /// with tags 7 and 8.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="House", Order=7)]
        public string House
        {
            get
            {
                return this.house;
            }
            set
            {
                this.house = value;
            }
        }
        
        [ProtoBuf.ProtoMemberAttribute(8)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="HouseName", Order=8)]
        public GALRARIX.DataContracts.HouseName HouseName
        {
            get
            {
                return this.houseName;
            }
            set
            {
                this.houseName = value;
            }
        }
        
        /// <summary>
        /// The postal index is kept as a string, so its text passes through unchanged (leading
        /// zeros included) and no format is checked here.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="PostIndex", Order=9)]
        public string PostIndex
        {
            get
            {
                return this.postIndex;
            }
            set
            {
                this.postIndex = value;
            }
        }
    }
    
    /// <summary>
    /// A response-style envelope: an error code and description alongside the requisites payload.
    /// Nothing in the class ties the payload's presence to the error fields, so readers have to
    /// check both.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name="GetFirmRequisitesContract", UseProtoMembersOnly=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetFirmRequisitesContract", Namespace="http://contracts.example")]
    [System.Serializable()]
    public class GetFirmRequisitesContract
    {
        
        /// <summary>
        /// An int field defaults to 0 when the contract is created or when the field is absent from
        /// incoming data.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int errorCode;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string errorDescription;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GALRARIX.DataContracts.FirmRequisitesInfo firmRequisitesInfo;
        
        /// <summary>
        /// protobuf-net by default does not write an int that equals 0. A reader therefore cannot
        /// tell an explicit 0 from a missing field, and both give 0 after deserialization.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ErrorCode", Order=1)]
        public int ErrorCode
        {
            get
            {
                return this.errorCode;
            }
            set
            {
                this.errorCode = value;
            }
        }
        
        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ErrorDescription", Order=2)]
        public string ErrorDescription
        {
            get
            {
                return this.errorDescription;
            }
            set
            {
                this.errorDescription = value;
            }
        }
        
        /// <summary>
        /// When FirmRequisitesInfo is null, protobuf-net writes no field. DataContractSerializer
        /// instead emits the element marked nil, because EmitDefaultValue is left at its default.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="FirmRequisitesInfo", Order=3)]
        public GALRARIX.DataContracts.FirmRequisitesInfo FirmRequisitesInfo
        {
            get
            {
                return this.firmRequisitesInfo;
            }
            set
            {
                this.firmRequisitesInfo = value;
            }
        }
    }
    
    /// <summary>
    /// This type has the same members, tags and orders as GetFirmRequisitesContract but a different
    /// contract name. The two are distinct types to both serializers and cannot be swapped on the
    /// wire.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name="SaveFirmRequisitesContract", UseProtoMembersOnly=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="SaveFirmRequisitesContract", Namespace="http://contracts.example")]
    [System.Serializable()]
    public class SaveFirmRequisitesContract
    {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int errorCode;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string errorDescription;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private GALRARIX.DataContracts.FirmRequisitesInfo firmRequisitesInfo;
        
        /// <summary>
        /// These tags are scoped to this contract. They happen to match
        /// GetFirmRequisitesContract's, but a change in one type does not carry over to the other.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ErrorCode", Order=1)]
        public int ErrorCode
        {
            get
            {
                return this.errorCode;
            }
            set
            {
                this.errorCode = value;
            }
        }
        
        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ErrorDescription", Order=2)]
        public string ErrorDescription
        {
            get
            {
                return this.errorDescription;
            }
            set
            {
                this.errorDescription = value;
            }
        }
        
        /// <summary>
        /// Whether this member holds the requisites that were sent or the ones stored afterward is
        /// not decided here. The class only carries whatever value the caller assigns.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="FirmRequisitesInfo", Order=3)]
        public GALRARIX.DataContracts.FirmRequisitesInfo FirmRequisitesInfo
        {
            get
            {
                return this.firmRequisitesInfo;
            }
            set
            {
                this.firmRequisitesInfo = value;
            }
        }
    }
    
    /// <summary>
    /// Carries only the error code and description, with no payload member. A new member added
    /// later needs the next free tag, 3, and Order 3 to keep both formats aligned.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name="ShareFirmRequisitesContract", UseProtoMembersOnly=true)]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShareFirmRequisitesContract", Namespace="http://contracts.example")]
    [System.Serializable()]
    public class ShareFirmRequisitesContract
    {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int errorCode;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string errorDescription;
        
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ErrorCode", Order=1)]
        public int ErrorCode
        {
            get
            {
                return this.errorCode;
            }
            set
            {
                this.errorCode = value;
            }
        }
        
        /// <summary>
        /// DataMember Order controls element order in DataContract XML. Members with the same Order
        /// are sorted alphabetically, so every member here keeps a unique order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ErrorDescription", Order=2)]
        public string ErrorDescription
        {
            get
            {
                return this.errorDescription;
            }
            set
            {
                this.errorDescription = value;
            }
        }
    }
}
