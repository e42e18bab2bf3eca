/*
 * Event that carries a ModelDeleteStatement request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetDeleteStatement: EvBase
	{
		public EvGetDeleteStatement(object sender, int errorCode, int requestId, ModelDeleteStatement requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
