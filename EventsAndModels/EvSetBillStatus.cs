/*
 * Pair of events sharing one ModelSetBillStatus type: the Get event stores it as request data, the
 * Put event as response data.
 */
namespace EventsAndModels
{
	using Miretra.EventManager;

	public class EvGetSetBillStatus: EvBase
	{
		public EvGetSetBillStatus(object sender, int errorCode, int requestId, ModelSetBillStatus requestData)
			: base(sender, errorCode, requestId)
		{
			// Request side: stored in the inherited _requestData field.
			_requestData = requestData;
		}
	}

	public class EvPutSetBillStatus: EvBase
	{
		public EvPutSetBillStatus(object sender, int errorCode, int requestId, ModelSetBillStatus responseData)
			: base(sender, errorCode, requestId)
		{
			// Response side: stored in the inherited _responseData field.
			_responseData = responseData;
		}
	}
}
