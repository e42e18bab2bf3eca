/*
 * Event that carries a ModelGetStocks response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGetStocks: EvBase
	{
		public EvPutGetStocks(object sender, int errorCode, int requestId, ModelGetStocks responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
