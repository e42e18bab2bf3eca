/*
 * Event that carries a ModelSaveStatement response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutSaveStatement: EvBase
	{
		public EvPutSaveStatement(object sender, int errorCode, int requestId, ModelSaveStatement responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
