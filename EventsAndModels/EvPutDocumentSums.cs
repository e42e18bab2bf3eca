/*
 * Event that carries a ModelDocumentSums response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutDocumentSums : EvBase
	{
		public EvPutDocumentSums(object sender, int errorCode, int requestId, ModelDocumentSums responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
