/*
 * Event that carries a ModelGetStatements request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetGetStatements: EvBase
	{
		public EvGetGetStatements(object sender, int errorCode, int requestId, ModelGetStatements requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
