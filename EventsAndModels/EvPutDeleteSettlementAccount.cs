/*
 * Event that hands sender, error code and request id to EvBase and stores the
 * ModelDeleteSettlementAccount in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutDeleteSettlementAccount : Miretra.EventManager.EvBase
  {
    public EvPutDeleteSettlementAccount(object sender, int errorCode, int requestId, ModelDeleteSettlementAccount responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
