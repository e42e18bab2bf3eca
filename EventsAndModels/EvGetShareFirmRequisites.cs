/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelShareFirmRequisites in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetShareFirmRequisites : Miretra.EventManager.EvBase
  {
    public EvGetShareFirmRequisites(object sender, int errorCode, int requestId, ModelShareFirmRequisites requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
