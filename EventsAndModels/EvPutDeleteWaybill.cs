/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelDeleteWaybill
 * in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutDeleteWaybill : Miretra.EventManager.EvBase
  {
    public EvPutDeleteWaybill(object sender, int errorCode, int requestId, ModelDeleteWaybill responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
