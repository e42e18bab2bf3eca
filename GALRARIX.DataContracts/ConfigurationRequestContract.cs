/*
 * Carries what a client sends when asking for configuration: a configuration date as text, the
 * dictionary hashes it holds, and flags that ask for settlement accounts, the knowledge base and
 * user data.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
    [DataContract()]
    [ProtoContract(UseProtoMembersOnly = true, Name = "ConfigurationRequestContract")]
    public class ConfigurationRequestContract 
    {
        /// <summary>
        /// With no Name or Order, DataContractSerializer uses the property name and writes this
        /// member before the ordered ones; note it is a string here, while the reply holds
        /// ConfigDate as a DateTime.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public string ConfigDate { get; set; }        

        /// <summary>
        /// Dictionary hashes the client holds, so the server can leave out unchanged dictionaries.
        /// </summary>
        [DataMember(Name = "DictionaryHashes", Order = 2)]
        [ProtoMember(2)]
        public DictionaryHashesContract DictionaryHashes { get; set; }

        [DataMember(Name = "NeedSettlementAccounts", Order = 3)]
        [ProtoMember(3)]
        public bool NeedSettlementAccounts { get; set; }

        [DataMember(Name = "NeedKnowledgeBase", Order = 4)]
        [ProtoMember(4)]
        public bool NeedKnowledgeBase { get; set; }

        [DataMember(Name = "WithUser", Order = 5)]
        [ProtoMember(5)]
        public bool WithUser { get; set; }
    }
}
