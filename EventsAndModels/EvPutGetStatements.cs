/*
 * Event that carries a ModelGetStatements response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGetStatements: EvBase
	{
		public EvPutGetStatements(object sender, int errorCode, int requestId, ModelGetStatements responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
