/*
 * Event that carries a ModelGetWaybills response in the inherited _responseData field.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvPutGetWaybills: EvBase
	{
		public EvPutGetWaybills(object sender, int errorCode, int requestId, ModelGetWaybills responseData)
			: base(sender, errorCode, requestId)
		{
			_responseData = responseData;
		}
	}
}
