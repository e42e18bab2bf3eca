/*
 * Event that passes sender, error code and request id to EvBase and stores ModelGetWaybill in
 * _responseData.
 */
namespace EventsAndModels
{
  public class EvPutGetWaybill : Miretra.EventManager.EvBase
  {
    public EvPutGetWaybill(object sender, int errorCode, int requestId, ModelGetWaybill responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
