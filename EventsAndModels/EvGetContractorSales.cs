/*
 * Event that carries a ModelContractorSales request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetContractorSales: EvBase
	{
		public EvGetContractorSales(object sender, int errorCode, int requestId, ModelContractorSales requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
