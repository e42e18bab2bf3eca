/*
 * Defines the configuration reply the service sends, along with two nested payloads it carries:
 * dictionary hashes and chat settings. Each member has a protobuf-net tag and a DataContract name
 * and order with the same number, so either serializer lays the object out in the same member
 * order. The error fields come first, ahead of the configuration values. The dictionary hash type
 * is also sent in the configuration request, so both directions share one shape.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
	/// <summary>
	/// With UseProtoMembersOnly, protobuf-net skips any member without a ProtoMember tag, so a new
	/// member needs both attributes with the next free number; reusing or renumbering a tag breaks
	/// readers that expect the current layout.
	/// </summary>
	[DataContract(Name = "ConfigurationContract", Namespace = "http://brinonex.org")]  
	[ProtoContract(UseProtoMembersOnly = true, Name = "ConfigurationContract"), Serializable]
	public class ConfigurationContract
	{
		[ProtoMember(1)]
		[DataMember(Name = "ErrorCode", Order = 1)]
		public int ErrorCode { get; set; }

		[ProtoMember(2)]
		[DataMember(Name = "ErrorDescription", Order = 2)]
		public string ErrorDescription { get; set; }

		/// <summary>
		/// From here on the members are public fields rather than properties; both serializers
		/// handle tagged fields, so turning them into properties keeps the wire format as long as
		/// tags and names stay the same.
		/// </summary>
		[ProtoMember(3)]
		[DataMember(Name = "ConfigDate", Order = 3)]
		public DateTime ConfigDate;

		[ProtoMember(4)]
		[DataMember(Name = "APIVersion", Order = 4)]
		public string APIVersion;

		[ProtoMember(5)]
		[DataMember(Name = "ItemsOnPage", Order = 5)]
		public int ItemsOnPage;

		[ProtoMember(6)]
		[DataMember(Name = "MaxItemsLoad", Order = 6)]
		public int MaxItemsLoad;

		[ProtoMember(7)]
		[DataMember(Name = "RefreshTokenExpiration", Order = 7)]
		public int RefreshTokenExpiration;

		[ProtoMember(8)]
		[DataMember(Name = "DictionaryHashes", Order = 8)]
		public DictionaryHashesContract DictionaryHashes;

		/// <summary>
		/// Being nullable, protobuf-net writes nothing for this when it is null, so a reader can
		/// tell an unset value apart from zero.
		/// </summary>
		[ProtoMember(9)]
		[DataMember(Name = "HashExpirationMillis", Order = 9)]
		public long? HashExpirationMillis;

		/// <summary>
		/// A null ChatConfig is left out of the protobuf output, and the reader gets null back.
		/// </summary>
		[ProtoMember(10)]
        [DataMember(Name = "ChatConfig", Order = 10)]
		public ChatConfigContract ChatConfig;
	}

    [DataContract(Name = "DictionaryHashesContract", Namespace = "http://brinonex.org")]
    [ProtoContract(UseProtoMembersOnly = true, Name = "DictionaryHashesContract"), Serializable]
    public class DictionaryHashesContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "BanksHash", Order = 1)]
        public string BanksHash { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "MeasureUnitsHash", Order = 2)]
        public string MeasureUnitsHash { get; set; }
    }

    [DataContract(Name = "ChatConfigContract", Namespace = "http://brinonex.org")]
    [ProtoContract(UseProtoMembersOnly = true, Name = "ChatConfigContract"), Serializable]
    public class ChatConfigContract
    {
        [ProtoMember(1)]
        [DataMember(Name = "KayakoAPIURL", Order = 1)]
        public string KayakoAPIURL { get; set; }

        [ProtoMember(2)]
        [DataMember(Name = "KayakoAPIKey", Order = 2)]
        public string KayakoAPIKey { get; set; }

        [ProtoMember(3)]
        [DataMember(Name = "KayakoAPISecretKey", Order = 3)]
        public string KayakoAPISecretKey { get; set; }

        [ProtoMember(4)]
        [DataMember(Name = "KayakoChatTrialEnabled", Order = 4)]
        public bool KayakoChatTrialEnabled { get; set; }

        [ProtoMember(5)]
        [DataMember(Name = "KayakoTicketCreateDepartmentId", Order = 5)]
        public int KayakoTicketCreateDepartmentId { get; set; }

        [ProtoMember(6)]
        [DataMember(Name = "KayakoTicketCreatePriorityId", Order = 6)]
        public int KayakoTicketCreatePriorityId { get; set; }

        [ProtoMember(7)]
        [DataMember(Name = "KayakoTicketCreateTypeId", Order = 7)]
        public int KayakoTicketCreateTypeId { get; set; }

        [ProtoMember(8)]
        [DataMember(Name = "KayakoTicketCreateStatusId", Order = 8)]
        public int KayakoTicketCreateStatusId { get; set; }

        /// <summary>
        /// These three arrays are repeated protobuf fields; an empty array writes no data, so a
        /// reader may get null where an empty array was sent.
        /// </summary>
        [ProtoMember(9)]
        [DataMember(Name = "KayakoFilterTicketDepartmentIds", Order = 9)]
        public int[] KayakoFilterTicketDepartmentIds { get; set; }

        [ProtoMember(10)]
        [DataMember(Name = "KayakoFilterTicketTypeIds", Order = 10)]
        public int[] KayakoFilterTicketTypeIds { get; set; }

        [ProtoMember(11)]
        [DataMember(Name = "KayakoFilterTicketStatusIds", Order = 11)]
        public int[] KayakoFilterTicketStatusIds { get; set; }
    }
}
