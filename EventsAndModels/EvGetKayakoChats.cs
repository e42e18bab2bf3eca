/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelGetKayakoChats in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetKayakoChats : Miretra.EventManager.EvBase
  {
    public EvGetKayakoChats(object sender, int errorCode, int requestId, ModelGetKayakoChats requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
