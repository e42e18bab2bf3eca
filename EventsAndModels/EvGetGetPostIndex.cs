/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelGetPostIndex
 * in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetGetPostIndex : Miretra.EventManager.EvBase
  {
    public EvGetGetPostIndex(object sender, int errorCode, int requestId, ModelGetPostIndex requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
