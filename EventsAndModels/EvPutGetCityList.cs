/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelGetCityList
 * in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutGetCityList : Miretra.EventManager.EvBase
  {
    public EvPutGetCityList(object sender, int errorCode, int requestId, ModelGetCityList responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
