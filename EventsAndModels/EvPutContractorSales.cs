/*
 * Event that carries a ModelContractorSales response in the inherited _responseData field, with
 * sender and request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutContractorSales: EvBase
	{
		public EvPutContractorSales(object sender, int errorCode, int requestId, ModelContractorSales responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
