/*
 * Event that carries a ModelRequestBankStatementForSettlementAccount response in the inherited
 * _responseData field, passing sender, error code and request id to EvBase.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutRequestBankStatementForSettlementAccount : EvBase
	{
		public EvPutRequestBankStatementForSettlementAccount(object sender, int errorCode, int requestId, ModelRequestBankStatementForSettlementAccount responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
