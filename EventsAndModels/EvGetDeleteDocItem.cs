/*
 * Event that carries a ModelDeleteDocItem request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetDeleteDocItem: EvBase
	{
		public EvGetDeleteDocItem(object sender, int errorCode, int requestId, ModelDeleteDocItem requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
