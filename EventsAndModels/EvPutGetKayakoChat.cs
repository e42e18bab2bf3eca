/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelGetKayakoChat
 * in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutGetKayakoChat : Miretra.EventManager.EvBase
  {
    public EvPutGetKayakoChat(object sender, int errorCode, int requestId, ModelGetKayakoChat responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
