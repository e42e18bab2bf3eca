/*
 * Holds the reply to an account registration: an error code and its text, access and refresh
 * tokens, the firm id and a token lifetime in seconds. It also exposes a computed expiry time that
 * neither serializer writes.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
namespace GALRARIX.DataContracts
{
    [Serializable]
    [DataContract(Name = "RegisterAccountContract", Namespace = "http://brinonex.org")]
    [ProtoContract(Name = "RegisterAccountContract", UseProtoMembersOnly = true)]
    public class RegisterAccountContract
    {
        [DataMember(Name = "ErrorCode", Order = 1)]
        [ProtoMember(1)]
        public int ErrorCode { get; set; }

        [DataMember(Name = "ErrorDescription", Order = 2)]
        [ProtoMember(2)]
        public string ErrorDescription { get; set; }
        [DataMember(Name = "AccessToken", Order = 3)]
        [ProtoMember(3)]
        public string AccessToken{ get; set; }

        [DataMember(Name = "RefreshToken", Order = 4)]
        [ProtoMember(4)]
        public string RefreshToken{ get; set; }
        
        [DataMember(Name = "FirmId", Order = 5)]
        [ProtoMember(5)]
        public int FirmId { get; set; }
        
        [DataMember(Name = "ExpiresIn", Order = 6)]
        [ProtoMember(6)]
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Recomputed from the local clock on every read, so it lies ExpiresIn seconds after the
        /// read, not after the reply arrived; with ExpiresIn 3600, a read at 10:00 gives 11:00.
        /// </summary>
        [IgnoreDataMember]
        public DateTime? ExpirationDate
        {
            get
            {
                return DateTime.Now.AddSeconds(ExpiresIn);
            }
        }
    }
}
