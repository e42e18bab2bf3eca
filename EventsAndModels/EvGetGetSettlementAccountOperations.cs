/*
 * Event that carries a ModelGetSettlementAccountOperations request in the inherited _requestData
 * field, passing sender, error code and request id to EvBase.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

    public class EvGetGetSettlementAccountOperations: EvBase
    {
        public EvGetGetSettlementAccountOperations(object sender, int errorCode, int requestId, ModelGetSettlementAccountOperations requestData)
            :base(sender, errorCode, requestId)
        {
            _requestData = requestData;
        }
    }
}
