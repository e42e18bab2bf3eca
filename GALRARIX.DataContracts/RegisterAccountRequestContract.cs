/*
 * Carries sign-up data for a new account: user name, email, password, phone, a legal type code, a
 * list of TaxetionSystem codes, an edition flag and a push token. Each member is mirrored for
 * DataContractSerializer and protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
namespace GALRARIX.DataContracts
{
    [Serializable]
    [DataContract(Name = "RegisterAccountRequestContract", Namespace = "http://brinonex.org")]
    [ProtoContract(Name = "RegisterAccountRequestContract", UseProtoMembersOnly = true)]
    
    
    
    public class RegisterAccountRequestContract

    {
		/// <summary>
		/// The DataMember orders 1 to 8 and the ProtoMember tags agree here, so keep them paired
		/// when adding or moving fields.
		/// </summary>
		[DataMember(Name = "UserName", Order = 1)]
		[ProtoMember(1)]
		public string UserName
		{
			get;
			set;
		}
		[DataMember(Name = "Email", Order = 2)]
		[ProtoMember(2)]
		public string Email
		{
			get;
			set;
		}
		[DataMember(Name = "Password", Order = 3)]
		[ProtoMember(3)]
		public string Password
		{
			get;
			set;
		}
		[DataMember(Name = "Phone", Order = 4)]
		[ProtoMember(4)]
		public string Phone
		{
			get;
			set;
		}  




        [DataMember(Name = "LegalType", Order = 5)]
        [ProtoMember(5)]
        public int LegalType { get; set; }

        /// <summary>
        /// A list, so several codes can be sent; protobuf-net writes it as repeated field 6, one
        /// element per code.
        /// </summary>
        [DataMember(Name = "TaxetionSystem", Order = 6)]
        [ProtoMember(6)] 
        public List<int> TaxetionSystem { get; set; }

        [DataMember(Name = "ProfessionalEdition", Order = 7)]
        [ProtoMember(7)]
        public bool ProfessionalEdition { get; set; }

        [DataMember(Name = "PushToken", Order = 8)]
        [ProtoMember(8)]
        public string PushToken { get; set; }
    }

}
