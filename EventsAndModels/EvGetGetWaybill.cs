/*
 * Event that passes sender, error code and request id to EvBase and stores ModelGetWaybill in
 * _requestData.
 */
namespace EventsAndModels
{
  public class EvGetGetWaybill : Miretra.EventManager.EvBase
  {
    public EvGetGetWaybill(object sender, int errorCode, int requestId, ModelGetWaybill requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
