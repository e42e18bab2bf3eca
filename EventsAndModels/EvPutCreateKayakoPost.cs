/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelCreateKayakoPost in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutCreateKayakoPost : Miretra.EventManager.EvBase
  {
    public EvPutCreateKayakoPost(object sender, int errorCode, int requestId, ModelCreateKayakoPost responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
