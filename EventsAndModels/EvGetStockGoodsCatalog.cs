/*
 * Event that carries a ModelStockGoodsCatalog request in the inherited _requestData field, with
 * sender and request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetStockGoodsCatalog: EvBase
	{
		public EvGetStockGoodsCatalog(object sender, int errorCode, int requestId, ModelStockGoodsCatalog requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
