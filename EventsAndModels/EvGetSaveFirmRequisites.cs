/*
 * Event that forwards sender, error code and request id to EvBase and keeps the
 * ModelSaveFirmRequisites in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetSaveFirmRequisites : Miretra.EventManager.EvBase
  {
    public EvGetSaveFirmRequisites(object sender, int errorCode, int requestId, ModelSaveFirmRequisites requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
