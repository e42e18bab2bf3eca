/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelCreateWaybillDraft in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetCreateWaybillDraft : Miretra.EventManager.EvBase
  {
    public EvGetCreateWaybillDraft(object sender, int errorCode, int requestId, ModelCreateWaybillDraft requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
