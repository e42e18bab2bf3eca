/*
 * Event that passes sender, error code and request id to EvBase and stores ModelHello in
 * _responseData.
 */
namespace EventsAndModels
{
  public class EvPutHello : Miretra.EventManager.EvBase
  {
    public EvPutHello(object sender, int errorCode, int requestId, ModelHello responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
