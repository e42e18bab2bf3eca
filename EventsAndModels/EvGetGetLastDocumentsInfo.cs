/*
 * Event that carries a ModelGetLastDocumentsInfo request in the inherited _requestData field, with
 * sender and request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetGetLastDocumentsInfo : EvBase
	{
		public EvGetGetLastDocumentsInfo(object sender, int errorCode, int requestId, ModelGetLastDocumentsInfo requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
