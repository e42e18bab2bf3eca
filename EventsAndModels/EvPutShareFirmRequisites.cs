/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelShareFirmRequisites in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutShareFirmRequisites : Miretra.EventManager.EvBase
  {
    public EvPutShareFirmRequisites(object sender, int errorCode, int requestId, ModelShareFirmRequisites responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
