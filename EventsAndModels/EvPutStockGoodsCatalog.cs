/*
 * Event that carries a ModelStockGoodsCatalog response in the inherited _responseData field, with
 * request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutStockGoodsCatalog: EvBase
	{
		public EvPutStockGoodsCatalog(object sender, int errorCode, int requestId, ModelStockGoodsCatalog responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
