/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelDeleteWaybill
 * in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetDeleteWaybill : Miretra.EventManager.EvBase
  {
    public EvGetDeleteWaybill(object sender, int errorCode, int requestId, ModelDeleteWaybill requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
