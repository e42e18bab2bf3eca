/*
 * Event that carries a ModelGetWaybills request in the inherited _requestData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetGetWaybills: EvBase
	{
		public EvGetGetWaybills(object sender, int errorCode, int requestId, ModelGetWaybills requestData)
			: base(sender, errorCode, requestId)
		{
			_requestData = requestData;
		}
	}
}
