/*
 * Event that carries a ModelServicesCatalog response in the inherited _responseData field, with
 * request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutServicesCatalog: EvBase
	{
		public EvPutServicesCatalog(object sender, int errorCode, int requestId, ModelServicesCatalog responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
