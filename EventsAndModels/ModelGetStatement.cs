/*
 * Protobuf contract used by both EvGetGetStatement and EvPutGetStatement, pairing a statement Id
 * with a StatementInfo beside the headers.
 */
namespace EventsAndModels
{
	using ProtoBuf;
	using GALRARIX.DataContracts;

	[ProtoContract]
	public class ModelGetStatement
	{
		/// <summary>
		/// Реквизиты запроса
		/// </summary>
		[ProtoMember(1)]
		public RequestHeader requestHeader;

		/// <summary>
		/// Реквизиты ответа
		/// </summary>
		[ProtoMember(2)]
		public ResponseHeader responseHeader;

		[ProtoMember(3)]
		public int Id;

		[ProtoMember(4)]
		public StatementInfo Statement;
	}
}
