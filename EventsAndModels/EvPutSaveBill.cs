/*
 * Event that carries a ModelSaveBill response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutSaveBill: EvBase
	{
		public EvPutSaveBill(object sender, int errorCode, int requestId, ModelSaveBill responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
