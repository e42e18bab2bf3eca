/*
 * Event that carries a ModelGetStatement response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGetStatement: EvBase
	{
		public EvPutGetStatement(object sender, int errorCode, int requestId, ModelGetStatement responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
