/*
 * Event that forwards sender, error code and request id to EvBase and keeps a
 * ModelGetAllBankStatement in _responseData.
 */
namespace EventsAndModels
{
  public class EvPutAllBankStatement : Miretra.EventManager.EvBase
  {
    public EvPutAllBankStatement(object sender, int errorCode, int requestId, ModelGetAllBankStatement responseData)
      : base(sender, errorCode, requestId)
    {
      this._responseData = responseData;
    }
  }
}
