/*
 * Event that carries a ModelDeleteStatement response in the inherited _responseData field, with
 * sender and request id.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutDeleteStatement: EvBase
	{
		public EvPutDeleteStatement(object sender, int errorCode, int requestId, ModelDeleteStatement responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
