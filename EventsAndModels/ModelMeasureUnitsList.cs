/*
 * Protobuf contract laid out tag for tag like ModelBanksList but with MeasureUnitInfo items;
 * EvGetGetMeasureUnits and EvPutGetMeasureUnits carry it.
 */
using System.Collections.Generic;
using GALRARIX.DataContracts;
using ProtoBuf;

namespace EventsAndModels
{
	[ProtoContract]
	public class ModelMeasureUnitsList
	{             
		[ProtoMember(1)]
		public RequestHeader requestHeader;  
		[ProtoMember(2)]
		public ResponseHeader responseHeader;
		[ProtoMember(3)]
		public int PageFrom;
		[ProtoMember(4)]
		public int PageTo;
		[ProtoMember(5)]
		public string TextFilter;
		[ProtoMember(6)]
		public List<MeasureUnitInfo> Items;
		[ProtoMember(7)]
		public int TotalPages;
	}
}
