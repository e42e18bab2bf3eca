/*
 * Event that carries a ModelDocShare request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetDocShare : EvBase
	{
		public EvGetDocShare(object sender, int errorCode, int requestId, ModelDocShare requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
