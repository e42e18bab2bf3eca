/*
 * Event that carries a ModelGetLastDocumentsInfo response in the inherited _responseData field,
 * with request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGetLastDocumentsInfo : EvBase
	{
		public EvPutGetLastDocumentsInfo(object sender, int errorCode, int requestId, ModelGetLastDocumentsInfo responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
