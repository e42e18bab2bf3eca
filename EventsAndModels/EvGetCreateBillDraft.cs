/*
 * Event that carries a ModelCreateBillDraft request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetCreateBillDraft: EvBase
	{
		public EvGetCreateBillDraft(object sender, int errorCode, int requestId, ModelCreateBillDraft requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
