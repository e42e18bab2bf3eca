/*
 * Event that carries a ModelGetSettlementAccountsWithBalance response in the inherited
 * _responseData field, passing sender, error code and request id to EvBase.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGetSettlementAccountsWithBalance : EvBase
	{
		public EvPutGetSettlementAccountsWithBalance(object sender, int errorCode, int requestId, ModelGetSettlementAccountsWithBalance responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
