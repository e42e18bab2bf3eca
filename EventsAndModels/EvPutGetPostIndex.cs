/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelGetPostIndex
 * in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutGetPostIndex : Miretra.EventManager.EvBase
  {
    public EvPutGetPostIndex(object sender, int errorCode, int requestId, ModelGetPostIndex responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
