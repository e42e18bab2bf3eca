/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelCreateKayakoAttachment in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetCreateKayakoAttachment : Miretra.EventManager.EvBase
  {
    public EvGetCreateKayakoAttachment(object sender, int errorCode, int requestId, ModelCreateKayakoAttachment requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
