/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelRegisterAccount in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetRegisterAccount : Miretra.EventManager.EvBase
  {
    public EvGetRegisterAccount(object sender, int errorCode, int requestId, ModelRegisterAccount requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
