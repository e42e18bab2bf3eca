/*
 * Event that carries a ModelDocShare response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutDocShare : EvBase
	{
		public EvPutDocShare(object sender, int errorCode, int requestId, ModelDocShare responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
