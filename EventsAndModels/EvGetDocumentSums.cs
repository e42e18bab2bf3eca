/*
 * Event that carries a ModelDocumentSums request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetDocumentSums : EvBase
	{
		public EvGetDocumentSums(object sender, int errorCode, int requestId, ModelDocumentSums requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
