/*
 * Event that carries a ModelCreateStatementDraft response in the inherited _responseData field,
 * with sender and request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutCreateStatementDraft: EvBase
	{
		public EvPutCreateStatementDraft(object sender, int errorCode, int requestId, ModelCreateStatementDraft responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
