/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelCreateKayakoPost in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetCreateKayakoPost : Miretra.EventManager.EvBase
  {
    public EvGetCreateKayakoPost(object sender, int errorCode, int requestId, ModelCreateKayakoPost requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
