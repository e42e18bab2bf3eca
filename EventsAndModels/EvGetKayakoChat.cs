/*
 * Event that passes sender, error code and request id to EvBase and stores ModelGetKayakoChat in
 * _requestData.
 */
namespace EventsAndModels
{
  public class EvGetKayakoChat : Miretra.EventManager.EvBase
  {
    public EvGetKayakoChat(object sender, int errorCode, int requestId, ModelGetKayakoChat requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
