/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelCreateKayakoChat in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutCreateKayakoChat : Miretra.EventManager.EvBase
  {
    public EvPutCreateKayakoChat(object sender, int errorCode, int requestId, ModelCreateKayakoChat responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
