/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelCreateKayakoChat in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetCreateKayakoChat : Miretra.EventManager.EvBase
  {
    public EvGetCreateKayakoChat(object sender, int errorCode, int requestId, ModelCreateKayakoChat requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
