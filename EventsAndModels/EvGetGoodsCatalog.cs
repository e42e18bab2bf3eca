/*
 * Event that carries a ModelGoodsCatalog request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetGoodsCatalog: EvBase
	{
		public EvGetGoodsCatalog(object sender, int errorCode, int requestId, ModelGoodsCatalog requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
