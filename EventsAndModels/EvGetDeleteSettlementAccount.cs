/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelDeleteSettlementAccount in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetDeleteSettlementAccount : Miretra.EventManager.EvBase
  {
    public EvGetDeleteSettlementAccount(object sender, int errorCode, int requestId, ModelDeleteSettlementAccount requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
