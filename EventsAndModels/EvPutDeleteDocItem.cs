/*
 * Event that carries a ModelDeleteDocItem response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutDeleteDocItem: EvBase
	{
		public EvPutDeleteDocItem(object sender, int errorCode, int requestId, ModelDeleteDocItem responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
