/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelSaveWaybill
 * in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutSaveWaybill : Miretra.EventManager.EvBase
  {
    public EvPutSaveWaybill(object sender, int errorCode, int requestId, ModelSaveWaybill responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
