/*
 * Event that carries a ModelGoodsCatalog response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGoodsCatalog: EvBase
	{
		public EvPutGoodsCatalog(object sender, int errorCode, int requestId, ModelGoodsCatalog responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
