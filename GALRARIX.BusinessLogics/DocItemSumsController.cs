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
			var i=new DocItem(){ 
				Price=model.Price,
				PriceWithNDS=model.PriceWithNDS,
				Count=model.Count,
				NdsType=model.NdsType,
				Sum=0,
				SumNDS=0,
				SumWithNDS=0
			};
			// The last argument is false here, while whole-document recalculation passes true.
			i=NdsHelper.CalculateDocItemSums(i, model.NdsOn, model.NdsMode, false);
			// If the helper returns null the model keeps its input values and is still sent back
			// as success.
			if (i != null) {
				model.NdsType=i.NdsType;
				model.Price=i.Price;
				model.PriceWithNDS=i.PriceWithNDS;
				model.Sum=i.Sum;
				model.SumNDS=i.SumNDS;
				model.SumWithNDS=i.SumWithNDS;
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
