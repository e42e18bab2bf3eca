/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelSaveSettlementAccount in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetSaveSettlementAccount : Miretra.EventManager.EvBase
  {
    public EvGetSaveSettlementAccount(object sender, int errorCode, int requestId, ModelSaveSettlementAccount requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
