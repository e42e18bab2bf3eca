/*
 * Event that carries a ModelCreateBillDraft response in the inherited _responseData field, with
 * sender and request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutCreateBillDraft: EvBase
	{
		public EvPutCreateBillDraft(object sender, int errorCode, int requestId, ModelCreateBillDraft responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
