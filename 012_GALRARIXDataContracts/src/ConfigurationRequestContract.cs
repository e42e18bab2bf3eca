using System.ServiceModel;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    /// <summary>
    /// Members are matched by the name ConfigDate, with no explicit order or namespace.
    /// </summary>
    [DataContract()]
    [ProtoContract(UseProtoMembersOnly = true, Name = "ConfigurationRequestContract")]
    public class ConfigurationRequestContract 
    {
        /// <summary>
        /// Sent as a string, while the reply carries ConfigDate as a DateTime.
        /// </summary>
        [DataMember()]
        public string ConfigDate { get; set; }        
    }
}
