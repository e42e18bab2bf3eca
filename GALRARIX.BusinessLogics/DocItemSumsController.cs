using System;
using System.Threading.Tasks;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;

namespace GALRARIX.BusinessLogics
{

	/// <summary>
	/// Контроллер суммы НДС документа.
	/// </summary>
	public class DocItemSumsController : ControllerBase, IJobController
	{
		/// <summary>
		/// Конструктор контроллера суммы НДС документа.
		/// </summary>
		public DocItemSumsController()
		{
		}
		/// <summary>
		/// Выполнить расчет сумм позиции документа асинхронно
		/// </summary>
		/// <param name="oModel"></param>
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var model=GetModel<EventsAndModels.ModelDocItemSums>(oModel);
			// Items with custom sums are entered by hand and must not be recalculated here.
			if(model.IsCustomSums){
				throw new ArgumentException();
			}
			//Проверяем вход в аккаунт
			EnforceAuthenticated();
			// Sums start at zero so the result depends only on price, count and VAT type.
			var docItem=new DocItem(){ 
				Price=model.Price,
				PriceWithNDS=model.PriceWithNDS,
				Count=model.Count,
				NdsType=model.NdsType,
				Sum=0,
				SumNDS=0,
				SumWithNDS=0
			};
			// The last argument is false here, while whole-document recalculation passes true.
			docItem=NdsHelper.CalculateDocItemSums(docItem, model.NdsOn, model.NdsMode, false);
			// If the helper returns null the model keeps its input values and is still sent back
			// as success.
			if (docItem != null) {
				model.NdsType=docItem.NdsType;
				model.Price=docItem.Price;
				model.PriceWithNDS=docItem.PriceWithNDS;
				model.Sum=docItem.Sum;
				model.SumNDS=docItem.SumNDS;
				model.SumWithNDS=docItem.SumWithNDS;
			}
			DebugDumpModelInfo(model);
			ReplyToUI<EventsAndModels.EvPutDocItemSums>(model, (int)ErrorCodes.Success, true);
		}
		/// <summary>
		/// Обработчик ошибок для контроллера суммы НДС документа.
		/// </summary>
		/// <param name="exception">Exception.</param>
		/// <param name="item">Item.</param>
		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EventsAndModels.EvPutDocItemSums>(item.Parameters[0], exception);
		}
	}
}
