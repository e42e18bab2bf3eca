using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	/// <summary>
	/// Tags 3 to 8 follow the two shared headers.
	/// </summary>
	[ProtoContract]
	public class ModelInit
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public string UIVersion;
		[ProtoMember(4)]
		public string PushToken;
		[ProtoMember(5)]
		public string BLVersion;
		[ProtoMember(6)]
		public int Platform;
		/// <summary>
		/// An unset flag and false look identical after a round trip.
		/// </summary>
		[ProtoMember(7)]
		public bool IsUserAuthenticated;
		[ProtoMember(8)]
		public bool IsDataActual;
		/// <summary>
		/// Hashes of the banks and measure units dictionaries the UI holds; null means it holds none.
		/// </summary>
		[ProtoMember(9)]
		public DictionaryHashesContract DictionaryHashes;
		/// <summary>
		/// Access token the UI already has; null lets the core use the stored one.
		/// </summary>
		[ProtoMember(10)]
		public GALRARIX.CommonClasses.AccessTokenContract Token;
	}
}
