/*
 * Event that carries a ModelServicesCatalog request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetServicesCatalog: EvBase
	{
		public EvGetServicesCatalog(object sender, int errorCode, int requestId, ModelServicesCatalog requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
