/*
 * Event that carries a ModelCreateStatementDraft request in the inherited _requestData field, with
 * sender, error code and request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetCreateStatementDraft: EvBase
	{
		public EvGetCreateStatementDraft(object sender, int errorCode, int requestId, ModelCreateStatementDraft requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
