/*
 * Event that carries a ModelGetStocks request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetGetStocks: EvBase
	{
		public EvGetGetStocks(object sender, int errorCode, int requestId, ModelGetStocks requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
