/*
 * Event that carries a ModelRequestBankStatementForSettlementAccount request in the inherited
 * _requestData field, passing sender, error code and request id to EvBase.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetRequestBankStatementForSettlementAccount : EvBase
	{
		public EvGetRequestBankStatementForSettlementAccount(object sender, int errorCode, int requestId, ModelRequestBankStatementForSettlementAccount requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
