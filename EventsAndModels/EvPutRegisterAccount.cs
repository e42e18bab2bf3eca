/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelRegisterAccount in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutRegisterAccount : Miretra.EventManager.EvBase
  {
    public EvPutRegisterAccount(object sender, int errorCode, int requestId, ModelRegisterAccount responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
