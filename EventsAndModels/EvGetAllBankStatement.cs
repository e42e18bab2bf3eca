/*
 * Event that passes sender, error code and request id to EvBase and keeps a
 * ModelGetAllBankStatement in _requestData.
 */
namespace EventsAndModels
{
  public class EvGetAllBankStatement : Miretra.EventManager.EvBase
  {
    public EvGetAllBankStatement(object sender, int errorCode, int requestId, ModelGetAllBankStatement requestData)
      : base(sender, errorCode, requestId)
    {
      this._requestData = requestData;
    }

  }
}
