/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelSaveSettlementAccount in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutSaveSettlementAccount : Miretra.EventManager.EvBase
  {
    public EvPutSaveSettlementAccount(object sender, int errorCode, int requestId, ModelSaveSettlementAccount responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
