using ProtoBuf;

namespace EventsAndModels
{
	/// <summary>
	/// Asks for an installation token for the application, firm, user and supplier the core knows
	/// (InitController, when neither the UI nor the settings hold a token). Null means not known.
	/// </summary>
	[ProtoContract]
	public class ModelGetInstallationToken
	{
		[ProtoMember(1)]
		public RequestHeader requestHeader;
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public int? ApplicationId;
		[ProtoMember(4)]
		public int? FirmId;
		[ProtoMember(5)]
		public int? UserId;
		[ProtoMember(6)]
		public int? SupplierId;
	}
}
