/*
 * Event that passes sender, error code and request id to EvBase and stores ModelHello in
 * _requestData.
 */
namespace EventsAndModels
{
  public class EvGetHello : Miretra.EventManager.EvBase
  {
    public EvGetHello(object sender, int errorCode, int requestId, ModelHello requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
