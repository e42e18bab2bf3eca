/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelCreateWaybillDraft in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutCreateWaybillDraft : Miretra.EventManager.EvBase
  {
    public EvPutCreateWaybillDraft(object sender, int errorCode, int requestId, ModelCreateWaybillDraft responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
