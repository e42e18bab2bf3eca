/*
 * Event that carries a ModelDocItemSums response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutDocItemSums : EvBase
	{
		public EvPutDocItemSums(object sender, int errorCode, int requestId, ModelDocItemSums responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
