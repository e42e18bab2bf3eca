/*
 * Event that carries a ModelGetSettlementAccountOperations response in the inherited _responseData
 * field, passing sender, error code and request id to EvBase.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGetSettlementAccountOperations: EvBase
	{
		public EvPutGetSettlementAccountOperations(object sender, int errorCode, int requestId, ModelGetSettlementAccountOperations responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
