/*
 * Declares the messages exchanged with a service: two catalog request contracts and five response
 * contracts. Each can be serialized both by protobuf-net and by DataContractSerializer. Every
 * property has a ProtoMember tag equal to its DataMember Order, so both formats list fields in the
 * same sequence. Each response begins with ErrorCode and ErrorDescription, and the two catalog
 * responses add Hash, TotalCount and an Items list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace GALRARIX.DataContracts
{
	/// <summary>
	/// The Namespace and Name on DataContract fix the XML element identity, so renaming the CLR
	/// class leaves the wire name unchanged.
	/// </summary>
	[Serializable]
	[ProtoContract(Name="GetNewNumberContract", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://bookkeeping.example", Name="GetNewNumberContract")]
	public class GetNewNumberContract
	{
		/// <summary>
		/// Protobuf tag numbers identify fields on the wire. Changing or reusing one breaks reading
		/// of data written with the old numbering, and the DataMember Order should be kept in step.
		/// </summary>
		[ProtoMember(1)]
		[DataMember(Order=1, Name="ErrorCode")]
		public int ErrorCode { get; set; }

		[ProtoMember(2)]
		[DataMember(Order=2, Name="ErrorDescription")]
		public string ErrorDescription { get; set; }

		[ProtoMember(3)]
		[DataMember(Order=3, Name="NewNumber")]
		public string NewNumber { get; set; }
	}

	/// <summary>
	/// With UseProtoMembersOnly, protobuf-net serializes only members that carry ProtoMember tags.
	/// This DataContract sets no Namespace or Name, so its XML uses the defaults derived from the
	/// CLR namespace and class name.
	/// </summary>
	[ProtoContract(Name="GetGoodsAndServiceCatalogRequestContract", UseProtoMembersOnly=true)]
	[DataContract]
	public class GetGoodsAndServiceCatalogRequestContract
	{
		[ProtoMember(1)]
		[DataMember(Order=1, Name="RecOffset")]
		public int RecOffset { get; set; }

		[ProtoMember(2)]
		[DataMember(Order=2, Name="RecOnPage")]
		public int RecOnPage { get; set; }

		[ProtoMember(3)]
		[DataMember(Order=3, Name="TextFilter")]
		public string TextFilter { get; set; }

		[ProtoMember(4)]
		[DataMember(Order=4, Name="Type")]
		public int Type { get; set; }

		[ProtoMember(5)]
		[DataMember(Order=5, Name="Hash")]
		public string Hash { get; set; }
	}

	[Serializable]
	[ProtoContract(Name="GetGoodsAndServiceCatalogContract", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://bookkeeping.example", Name="GetGoodsAndServiceCatalogContract")]
	public class GetGoodsAndServiceCatalogContract
	{
		[ProtoMember(1)]
		[DataMember(Order=1, Name="ErrorCode")]
		public int ErrorCode { get; set; }

		[ProtoMember(2)]
		[DataMember(Order=2, Name="ErrorDescription")]
		public string ErrorDescription { get; set; }

		[ProtoMember(3)]
		[DataMember(Order=3, Name="Hash")]
		public string Hash { get; set; }

		[ProtoMember(4)]
		[DataMember(Order=4, Name="TotalCount")]
		public int TotalCount { get; set; }

		/// <summary>
		/// Protobuf sends no field for either a null or an empty list, so a receiver may get null
		/// where an empty list was sent.
		/// </summary>
		[ProtoMember(5)]
		[DataMember(Order=5, Name="Items")]
		public List<ServiceGoodInfo> Items { get; set; }
	}

	[ProtoContract(Name="GetStockGoodsCatalogRequestContract", UseProtoMembersOnly=true)]
	[DataContract]
	public class GetStockGoodsCatalogRequestContract
	{
		[ProtoMember(1)]
		[DataMember(Order=1, Name="RecOffset")]
		public int RecOffset { get; set; }

		[ProtoMember(2)]
		[DataMember(Order=2, Name="RecOnPage")]
		public int RecOnPage { get; set; }

		[ProtoMember(3)]
		[DataMember(Order=3, Name="TextFilter")]
		public string TextFilter { get; set; }

		[ProtoMember(4)]
		[DataMember(Order=4, Name="Hash")]
		public string Hash { get; set; }
	}

	[Serializable]
	[ProtoContract(Name="GetStockGoodsCatalogContract", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://bookkeeping.example", Name="GetStockGoodsCatalogContract")]
	public class GetStockGoodsCatalogContract
	{
		[ProtoMember(1)]
		[DataMember(Order=1, Name="ErrorCode")]
		public int ErrorCode { get; set; }

		[ProtoMember(2)]
		[DataMember(Order=2, Name="ErrorDescription")]
		public string ErrorDescription { get; set; }

		[ProtoMember(3)]
		[DataMember(Order=3, Name="Hash")]
		public string Hash { get; set; }

		[ProtoMember(4)]
		[DataMember(Order=4, Name="TotalCount")]
		public int TotalCount { get; set; }

		/// <summary>
		/// Same null and empty behaviour as the goods-and-services Items list.
		/// </summary>
		[ProtoMember(5)]
		[DataMember(Order=5, Name="Items")]
		public List<StockGoodInfo> Items { get; set; }
	}

	[Serializable]
	[ProtoContract(Name="SetBillStatusContract", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://bookkeeping.example", Name="SetBillStatusContract")]
	public class SetBillStatusContract
	{
		/// <summary>
		/// This response carries only the shared error pair and no payload.
		/// </summary>
		[ProtoMember(1)]
		[DataMember(Order=1, Name="ErrorCode")]
		public int ErrorCode { get; set; }

		[ProtoMember(2)]
		[DataMember(Order=2, Name="ErrorDescription")]
		public string ErrorDescription { get; set; }
	}

	[ProtoContract(Name="SendDocByEmailContract", UseProtoMembersOnly=true)]
	[DataContract(Namespace="http://bookkeeping.example", Name="SendDocByEmailContract")]
	public class SendDocByEmailContract
	{
		[ProtoMember(1)]
		[DataMember(Order=1, Name="ErrorCode")]
		public int ErrorCode { get; set; }

		[ProtoMember(2)]
		[DataMember(Order=2, Name="ErrorDescription")]
		public string ErrorDescription { get; set; }
	}
}
