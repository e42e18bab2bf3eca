/*
 * Event that passes sender, error code and request id to EvBase and stores ModelGetCityList in
 * _requestData.
 */
namespace EventsAndModels
{
  public class EvGetGetCityList : Miretra.EventManager.EvBase
  {
    public EvGetGetCityList(object sender, int errorCode, int requestId, ModelGetCityList requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
