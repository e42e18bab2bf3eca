/*
 * Request body that LogoutAsync sends to the logoff endpoint. Its only data member is the push
 * token, which LogoutAsync fills from Persistents.
 */
#region

using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

#endregion

namespace GALRARIX.CommonClasses
{
    [DataContract]
    public class LogoutRequestContract
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _pushToken;

        public LogoutRequestContract()
        {}

        [global::System.Runtime.Serialization.DataMemberAttribute(Name="PushToken", Order=1)]
        public string PushToken
        {
            get => _pushToken;
            set => _pushToken = value;
        }
    }
}
