/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelGetFirmRequisites in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetGetFirmRequisites : Miretra.EventManager.EvBase
  {
    public EvGetGetFirmRequisites(object sender, int errorCode, int requestId, ModelGetFirmRequisites requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
