/*
 * Event that carries a ModelDocItemSums request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetDocItemSums : EvBase
	{
		public EvGetDocItemSums(object sender, int errorCode, int requestId, ModelDocItemSums requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
