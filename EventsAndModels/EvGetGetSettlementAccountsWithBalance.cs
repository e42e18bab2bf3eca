/*
 * Event that carries a ModelGetSettlementAccountsWithBalance request in the inherited _requestData
 * field, passing sender, error code and request id to EvBase.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetGetSettlementAccountsWithBalance : EvBase
	{
		public EvGetGetSettlementAccountsWithBalance(object sender, int errorCode, int requestId, ModelGetSettlementAccountsWithBalance requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
