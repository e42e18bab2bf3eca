/*
 * Event that carries a ModelSaveStatement request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetSaveStatement: EvBase
	{
		public EvGetSaveStatement(object sender, int errorCode, int requestId, ModelSaveStatement requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
