/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelGetStreetList
 * in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutGetStreetList : Miretra.EventManager.EvBase
  {
    public EvPutGetStreetList(object sender, int errorCode, int requestId, ModelGetStreetList responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
