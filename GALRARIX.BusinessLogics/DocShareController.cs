/*
 * Emails a document through SendDocByEmailDAL and replies with EvPutDocShare. The checks run in
 * order: EnforceAuthenticated, then a null or empty Addresses list throws ArgumentException, then
 * demo mode throws NotAllowedInDemoException. So no request is ever built in demo mode.
 */
using System;
using System.Threading.Tasks;
using GALRARIX.DALs;
using GALRARIX.DataContracts;
using EventsAndModels;
using GALRARIX.CommonClasses;

namespace GALRARIX.BusinessLogics
{
	/// <summary>
	/// Контроллер Отправка документа по E-mail.
	/// </summary>
	public class DocShareController : ControllerBase, IJobController
	{
		public DocShareController()
		{
		}
				
		protected override async Task DoWorkAsync(object[] oModel)
		{
			ModelDocShare model=GetModel<ModelDocShare>(oModel);
			EnforceAuthenticated();
			if(model.Addresses==null||model.Addresses.Count==0){
				throw new ArgumentException();
			}
			if(DemoMode()){
				throw new NotAllowedInDemoException();
			}
			var dal=new SendDocByEmailDAL();
			var request=new GALRARIX.DataContracts.SendDocByEmailRequestContract(){
				DocId=model.DocId,
				DocType=ConversionHelper.ToInt(model.DocType),
				Addresses=model.Addresses,
				Subject=model.Subject,
				Message=model.Message,
				AttachType=ConversionHelper.ToInt(model.AttachType)
			};
			// The DAL result is discarded: the Success reply only means that the await finished
			// without throwing.
			await dal.GetData(request);
			DebugDumpModelInfo(model);
			ReplyToUI<EvPutDocShare>(model, (int)ErrorCodes.Success, true);
		}
	
		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutDocShare>(item.Parameters[0], exception);
		}
	}
}
