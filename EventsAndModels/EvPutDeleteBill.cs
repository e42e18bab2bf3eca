/*
 * Event that carries a ModelDeleteBill response in the inherited _responseData field, with request
 * id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutDeleteBill: EvBase
	{
		public EvPutDeleteBill(object sender, int errorCode, int requestId, ModelDeleteBill responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
