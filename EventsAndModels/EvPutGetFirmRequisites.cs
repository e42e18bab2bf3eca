/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelGetFirmRequisites in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutGetFirmRequisites : Miretra.EventManager.EvBase
  {
    public EvPutGetFirmRequisites(object sender, int errorCode, int requestId, ModelGetFirmRequisites responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
