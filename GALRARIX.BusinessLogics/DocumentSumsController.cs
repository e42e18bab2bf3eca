/*
 * Recalculates the VAT mode, the item sums and the document totals for a cached waybill, statement
 * or bill, based on the requested NdsOn and NdsMode. It writes the changed document back to the
 * cache and replies with EvPutDocumentSums, which carries the new totals and items. The three
 * supported cases repeat the same steps on different cache entity types. ReturnWaybill and
 * ProformaInvoice leave the model unchanged but still reply Success. UnknownDocType throws
 * ObjectNotFoundException.
 */
using System;
using System.Threading.Tasks;
using GALRARIX.Cache;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;

namespace GALRARIX.BusinessLogics
{

	/// <summary>
	/// Контроллер суммы и ндс документа.
	/// </summary>
	public class DocumentSumsController : ControllerBase, IJobController
	{
		/// <summary>
		/// Конструктор контроллера суммы и ндс.
		/// </summary>
		public DocumentSumsController()
		{
		}
		/// <summary>
		/// Выполнить расчет сумм и ндс документа асинхронно
		/// </summary>
		/// <param name="oModel"></param>
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var model=GetModel<EventsAndModels.ModelDocumentSums>(oModel);
			//Проверяем вход в аккаунт
			EnforceAuthenticated();
			using (var cache = new GenericCache ()) {
				// A DocType with no case here leaves the switch without touching the model and
				// still gets a Success reply.
				switch (model.DocType) {
					case DocType.WayBill:
						// The waybill is read from the WaybillFull entry under DocId. A missing
						// entry throws ObjectNotFoundException before anything is changed.
						var waybill = cache.GetValue<WaybillInfo> (GenericEntityType.WaybillFull, model.DocId, 0);
						if (waybill == null) {
							throw new ObjectNotFoundException ();
						}
						// The cached IsNds flag is compared with the requested one. Off to on
						// forces NdsTop, ignores model.NdsMode, and sets Nds10 on every item
						// without custom sums. On to off forces NdsNone. An unchanged flag takes
						// model.NdsMode. For example, IsNds false with NdsOn true gives NdsTop
						// whatever mode was asked for.
						if (!waybill.IsNds && model.NdsOn) {
							waybill.NdsMode = NdsMode.NdsTop;
							foreach (var item in waybill.DocItems) {
								if (!item.IsCustomSums) {
									item.NdsType = NdsType.Nds10;
								}
							}
						} else if (waybill.IsNds && !model.NdsOn) {
							waybill.NdsMode = NdsMode.NdsNone;
						} else {
							waybill.NdsMode = model.NdsMode;
						}
						// IsNds is assigned only after the branch above, because that branch needs
						// the old value to detect the switch.
						waybill.IsNds = model.NdsOn;
						// The items are recalculated first, because the three totals below are
						// built from the recalculated items.
						waybill.DocItems = NdsHelper.CalculateDocItemsSums (waybill.DocItems, waybill.IsNds, waybill.NdsMode, true);
						waybill.Sum = NdsHelper.CalculateDocumentSum (waybill.DocItems);
						waybill.SumNDS = NdsHelper.CalculateDocumentSumNDS (waybill.DocItems);
						waybill.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS (waybill.DocItems);
						// The entry is written back under the same type and DocId, so later reads
						// of this document see the new sums.
						cache.AddOrUpdateEntry<WaybillInfo> (GenericEntityType.WaybillFull, model.DocId, waybill);
						// The model gets the mode actually applied, which may differ from the one
						// requested.
						model.NdsMode = waybill.NdsMode;
						model.Sum = waybill.Sum;
						model.SumNDS = waybill.SumNDS;
						model.SumWithNDS = waybill.SumWithNDS;
						model.Items = waybill.DocItems;
						break;
					case DocType.ReturnWaybill:
						//Возврат
						break;
					case DocType.Statement:
						// Same steps as the waybill case, but on the Statement cache entry.
						var statement = cache.GetValue<StatementInfo> (GenericEntityType.Statement, model.DocId, 0);
						if (statement == null) {
							throw new ObjectNotFoundException ();
						}
						if (!statement.IsNds && model.NdsOn) {
							statement.NdsMode = NdsMode.NdsTop;
							foreach (var item in statement.DocItems) {
								if (!item.IsCustomSums) {
									item.NdsType = NdsType.Nds10;
								}
							}
						} else if (statement.IsNds && !model.NdsOn) {
							statement.NdsMode = NdsMode.NdsNone;
						} else {
							statement.NdsMode = model.NdsMode;
						}
						statement.IsNds = model.NdsOn;
						statement.DocItems = NdsHelper.CalculateDocItemsSums (statement.DocItems, statement.IsNds, statement.NdsMode, true);
						statement.Sum = NdsHelper.CalculateDocumentSum (statement.DocItems);
						statement.SumNDS = NdsHelper.CalculateDocumentSumNDS (statement.DocItems);
						statement.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS (statement.DocItems);
						cache.AddOrUpdateEntry<StatementInfo> (GenericEntityType.Statement, model.DocId, statement);
						model.NdsMode = statement.NdsMode;
						model.Sum = statement.Sum;
						model.SumNDS = statement.SumNDS;
						model.SumWithNDS = statement.SumWithNDS;
						model.Items = statement.DocItems;
						break;
					case DocType.Bill:
						// Same steps again, on the Bill cache entry.
						var bill = cache.GetValue<BillInfo> (GenericEntityType.Bill, model.DocId, 0);
						if (bill == null) {
							throw new ObjectNotFoundException ();
						}
						if (!bill.IsNds && model.NdsOn) {
							bill.NdsMode = NdsMode.NdsTop;
							foreach (var item in bill.DocItems) {
								if (!item.IsCustomSums) {
									item.NdsType = NdsType.Nds10;
								}
							}
						} else if (bill.IsNds && !model.NdsOn) {
							bill.NdsMode = NdsMode.NdsNone;
						} else {
							bill.NdsMode = model.NdsMode;
						}
						bill.IsNds = model.NdsOn;
						bill.DocItems = NdsHelper.CalculateDocItemsSums (bill.DocItems, bill.IsNds, bill.NdsMode, true);
						bill.Sum = NdsHelper.CalculateDocumentSum (bill.DocItems);
						bill.SumNDS = NdsHelper.CalculateDocumentSumNDS (bill.DocItems);
						bill.SumWithNDS = NdsHelper.CalculateDocumentSumWithNDS (bill.DocItems);
						cache.AddOrUpdateEntry<BillInfo> (GenericEntityType.Bill, model.DocId, bill);
						model.NdsMode = bill.NdsMode;
						model.Sum = bill.Sum;
						model.SumNDS = bill.SumNDS;
						model.SumWithNDS = bill.SumWithNDS;
						model.Items = bill.DocItems;
						break;
					case DocType.ProformaInvoice:
						break;
					case DocType.UnknownDocType:
						throw new ObjectNotFoundException ();
				}
			}
			DebugDumpModelInfo(model);
			ReplyToUI<EventsAndModels.EvPutDocumentSums>(model, (int)ErrorCodes.Success, true);
		}
		/// <summary>
		/// Обработчик ошибок для контроллера суммы и ндс.
		/// </summary>
		/// <param name="exception">Exception.</param>
		/// <param name="item">Item.</param>
		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EventsAndModels.EvPutDocumentSums>(item.Parameters[0], exception);
		}
	}
}
