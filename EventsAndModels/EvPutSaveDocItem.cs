/*
 * Event that carries a ModelSaveDocItem response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutSaveDocItem: EvBase
	{
		public EvPutSaveDocItem(object sender, int errorCode, int requestId, ModelSaveDocItem responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
