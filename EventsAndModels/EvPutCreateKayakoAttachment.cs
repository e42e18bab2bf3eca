/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelCreateKayakoAttachment in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutCreateKayakoAttachment : Miretra.EventManager.EvBase
  {
    public EvPutCreateKayakoAttachment(object sender, int errorCode, int requestId, ModelCreateKayakoAttachment responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
