/*
 * Event that carries a ModelGetStatement request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetGetStatement: EvBase
	{
		public EvGetGetStatement(object sender, int errorCode, int requestId, ModelGetStatement requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
