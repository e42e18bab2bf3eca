/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelSaveFirmRequisites in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutSaveFirmRequisites : Miretra.EventManager.EvBase
  {
    public EvPutSaveFirmRequisites(object sender, int errorCode, int requestId, ModelSaveFirmRequisites responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
