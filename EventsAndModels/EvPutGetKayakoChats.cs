/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelGetKayakoChats in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutGetKayakoChats : Miretra.EventManager.EvBase
  {
    public EvPutGetKayakoChats(object sender, int errorCode, int requestId, ModelGetKayakoChats responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
