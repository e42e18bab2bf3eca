/*
 * Event that forwards sender, error code and request id to EvBase and keeps the ModelGetStreetList
 * in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetGetStreetList : Miretra.EventManager.EvBase
  {
    public EvGetGetStreetList(object sender, int errorCode, int requestId, ModelGetStreetList requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
