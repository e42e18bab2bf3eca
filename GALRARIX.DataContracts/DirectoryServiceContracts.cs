/*
 * Defines the request and response shapes for city lists, street lists and a post index lookup,
 * each usable with both protobuf-net and WCF data contract serialization. Each property has the
 * same number as its protobuf tag and its DataMember Order, so the two wire formats list members
 * in the same order. Response types begin with an error code and description, followed by their
 * payload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// With UseProtoMembersOnly, protobuf-net serializes only members marked ProtoMember. Because
    /// of [Serializable], field-based serializers read the private fields by name, so renaming a
    /// field changes that format.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "GetCityListRequestContract", UseProtoMembersOnly = true)]
    [DataContract(Name = "GetCityListRequestContract", Namespace = "http://brinonex.org")]
    public class GetCityListRequestContract
    {
        /// <summary>
        /// The backing fields are hidden from the debugger so that each value shows once, under its
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String textFilter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String hash;

        /// <summary>
        /// Tag 1 and Order 1 must stay paired. Renumbering a tag breaks peers that still use the
        /// old numbers.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "TextFilter", Order = 1)]
        public String TextFilter { 
            get {return textFilter;}
            set {textFilter = value;}
        }
        [ProtoMember(2)]
        [DataMember(Name = "Hash", Order = 2)]
        public String Hash { 
            get {return hash;}
            set {hash = value;}
        }
    }
    
    /// <summary>
    /// The city list response.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "GetCityListContract", UseProtoMembersOnly = true)]
    [DataContract(Name = "GetCityListContract", Namespace = "http://brinonex.org")]
    public class GetCityListContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32 errorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String errorDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32 totalCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<CityInfo> items;

        /// <summary>
        /// ErrorCode is a plain Int32 that defaults to 0 when no value is set. No success or
        /// failure code values are defined in this file.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public Int32 ErrorCode { 
            get {return errorCode;}
            set {errorCode = value;}
        }
        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public String ErrorDescription { 
            get {return errorDescription;}
            set {errorDescription = value;}
        }
        /// <summary>
        /// TotalCount is stored separately and is not computed from Items. A sender must set both,
        /// and the two may legitimately differ, for example when only part of the list is returned.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "TotalCount", Order = 3)]
        public Int32 TotalCount { 
            get {return totalCount;}
            set {totalCount = value;}
        }
        /// <summary>
        /// protobuf-net writes nothing for an empty list. After a protobuf round trip, Items may
        /// therefore arrive as null instead of an empty list, so callers should check for null.
        /// </summary>
        [ProtoMember(4)]
        [DataMember(Name = "Items", Order = 4)]
        public List<CityInfo> Items { 
            get {return items;}
            set {items = value;}
        }
    }
    
    /// <summary>
    /// Narrows streets by a city code and a text filter. It has no Hash member, unlike the city
    /// request.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "GetStreetListRequestContract", UseProtoMembersOnly = true)]
    [DataContract(Name = "GetStreetListRequestContract", Namespace = "http://brinonex.org")]
    public class GetStreetListRequestContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String cityCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String textFilter;

        [ProtoMember(1)]
        [DataMember(Name = "CityCode", Order = 1)]
        public String CityCode { 
            get {return cityCode;}
            set {cityCode = value;}
        }
        [ProtoMember(2)]
        [DataMember(Name = "TextFilter", Order = 2)]
        public String TextFilter { 
            get {return textFilter;}
            set {textFilter = value;}
        }
    }
    
    /// <summary>
    /// Has the same layout and tag numbers as the city list response, but its Items hold StreetInfo
    /// entries.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "GetStreetListContract", UseProtoMembersOnly = true)]
    [DataContract(Name = "GetStreetListContract", Namespace = "http://brinonex.org")]
    public class GetStreetListContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32 errorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String errorDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32 totalCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        List<StreetInfo> items;

        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public Int32 ErrorCode { 
            get {return errorCode;}
            set {errorCode = value;}
        }
        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public String ErrorDescription { 
            get {return errorDescription;}
            set {errorDescription = value;}
        }
        [ProtoMember(3)]
        [DataMember(Name = "TotalCount", Order = 3)]
        public Int32 TotalCount { 
            get {return totalCount;}
            set {totalCount = value;}
        }
        [ProtoMember(4)]
        [DataMember(Name = "Items", Order = 4)]
        public List<StreetInfo> Items { 
            get {return items;}
            set {items = value;}
        }
    }
    
    /// <summary>
    /// No matching request type is defined in this file.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "GetPostIndexContract", UseProtoMembersOnly = true)]
    [DataContract(Name = "GetPostIndexContract", Namespace = "http://brinonex.org")]
    public class GetPostIndexContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Int32 errorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String errorDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        String postIndex;

        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
        public Int32 ErrorCode { 
            get {return errorCode;}
            set {errorCode = value;}
        }
        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
        public String ErrorDescription { 
            get {return errorDescription;}
            set {errorDescription = value;}
        }
        /// <summary>
        /// PostIndex is a String rather than a number, so any leading zeros or letters are kept
        /// exactly as sent.
        /// </summary>
        [ProtoMember(3)]
        [DataMember(Name = "PostIndex", Order = 3)]
        public String PostIndex { 
            get {return postIndex;}
            set {postIndex = value;}
        }
    }
}
