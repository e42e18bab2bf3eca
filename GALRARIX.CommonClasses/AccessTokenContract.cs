/*
 * Carries the result of an access-token call as a data contract: an error code and description,
 * the access token, an optional lifetime in seconds, a refresh token and a firm id. Each of the
 * six DataMember properties simply reads and writes its private field. They are serialized under
 * fixed names in Order 1 to 6. ExpirationDate is derived from ExpiresIn and the clock on each read
 * and is not serialized.
 */
using System;

using System.Runtime.Serialization;

namespace GALRARIX.CommonClasses
{
    /// <summary>
    /// Name and Namespace set the serialized element name and XML namespace, independent of the C#
    /// class name.
    /// </summary>
    [DataContract(Name = "AccessTokenContract", Namespace = "http://brinonex.example")]
    public class AccessTokenContract
    {
        private int errorCode;
        private string errorDescription;
        private string accessToken;
        /// <summary>
        /// Nullable, so a missing lifetime stays null rather than 0; ExpirationDate depends on that
        /// difference.
        /// </summary>
        private int? expiresIn;
        private string refreshToken;
        private int firmId;

        public AccessTokenContract() { }

        [DataMember(Name = "ErrorCode", Order = 1)]
        public int ErrorCode
        {
            get
            {
                return errorCode;
            }
            set
            {
                errorCode = value;
            }
        }

        [DataMember(Name = "ErrorDescription", Order = 2)]
        public string ErrorDescription
        {
            get
            {
                return errorDescription;
            }
            set
            {
                errorDescription = value;
            }
        }

        [DataMember(Name = "AccessToken", Order = 3)]
        public string AccessToken
        {
            get
            {
                return accessToken;
            }
            set
            {
                accessToken = value;
            }
        }

        [DataMember(Name = "ExpiresIn", Order = 4)]
        public int? ExpiresIn
        {
            get
            {
                return expiresIn;
            }
            set
            {
                expiresIn = value;
            }
        }

        [DataMember(Name = "RefreshToken", Order = 5)]
        public string RefreshToken
        {
            get
            {
                return refreshToken;
            }
            set
            {
                refreshToken = value;
            }
        }

        [DataMember(Name = "FirmId", Order = 6)]
        public int FirmId
        {
            get
            {
                return firmId;
            }
            set
            {
                firmId = value;
            }
        }

        [IgnoreDataMember]
        public DateTime? ExpirationDate
        {
            get
            {
                // Recomputed from DateTime.Now on every read, so the value moves forward. With
                // ExpiresIn 3600, a read at 10:00:00 gives 11:00:00 and a read a minute later
                // gives 11:01:00. A null ExpiresIn gives null.
                return !this.ExpiresIn.HasValue ? new DateTime?() : new DateTime?(DateTime.Now.AddSeconds(Convert.ToInt32(this.ExpiresIn)));
            }
        }
    }
}
