/*
 * Carries a result back to a caller as a plain serializable holder: an integer error code, a text
 * description and a FirmAccountInfo payload, each kept in a private field behind a get/set
 * property with no checks or defaults. The same three values are mapped for protobuf-net and for
 * data contract serialization, and through the fields for runtime serialization.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using System.Diagnostics;
using GALRARIX.DataContracts;
using System.Xml.Serialization;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// With UseProtoMembersOnly, protobuf-net writes only members tagged ProtoMember. Tags 1 to 3
    /// match the DataMember Order values, and renumbering either one breaks reading data written
    /// before the change.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true, Name = "FirmAccountInfoContract")]
    [DataContract(Name = "FirmAccountInfoContract", Namespace = "http://accounting.example")]
    [Serializable]
    public class FirmAccountInfoContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int errorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string errorDescription;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FirmAccountInfo firmAccountInfo;
        
        public FirmAccountInfoContract()
        {
        }
        
        [ProtoMember(1)]
        [DataMember(Name = "ErrorCode", Order = 1)]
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
        
        [ProtoMember(2)]
        [DataMember(Name = "ErrorDescription", Order = 2)]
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
        
        [ProtoMember(3)]
        [DataMember(Name = "FirmAccountInfo", Order = 3)]
        public FirmAccountInfo FirmAccountInfo
        {
            get
            {
                return this.firmAccountInfo;
            }
            set
            {
                this.firmAccountInfo = value;
            }
        }
    }
}
