/*
 * Event that carries a ModelDeleteBill request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetDeleteBill: EvBase
	{
		public EvGetDeleteBill(object sender, int errorCode, int requestId, ModelDeleteBill requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
