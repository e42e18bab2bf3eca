/*
 * Event that passes sender, error code and request id to EvBase and stores ModelSaveWaybill in
 * _requestData.
 */
namespace EventsAndModels
{
  public class EvGetSaveWaybill : Miretra.EventManager.EvBase
  {
    public EvGetSaveWaybill(object sender, int errorCode, int requestId, ModelSaveWaybill requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
