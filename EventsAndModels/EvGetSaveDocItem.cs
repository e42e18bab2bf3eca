/*
 * Event that carries a ModelSaveDocItem request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetSaveDocItem: EvBase
	{
		public EvGetSaveDocItem(object sender, int errorCode, int requestId, ModelSaveDocItem requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
