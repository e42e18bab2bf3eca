/*
 * Works out a contractor's sales totals for the model's date range and sends them to the UI in an
 * EvPutContractorSales event. In demo mode the totals are added up locally from cached bills,
 * statements and waybills. Each of these is kept only if it matches the contractor and falls
 * within the date range, bounds included. Otherwise a request goes through GetContractorSalesDAL,
 * and its ContractorSales replaces the model's. Both paths end with DebugDumpModelInfo and a
 * Success reply. ErrorHandler replies with the job's first parameter and the exception.
 */
using System;
using System.Threading.Tasks;
using EventsAndModels;
using GALRARIX.DALs;
using GALRARIX.CommonClasses;
using GALRARIX.Cache;
using GALRARIX.DataContracts;

namespace GALRARIX.BusinessLogics
{
	public class ContractorSalesController : ControllerBase, IJobController
	{

		/// <summary>
		/// Выполнить выгрузку продаж контрагента асинхронно
		/// </summary>
		/// <param name="oModel"></param>
		protected override async Task DoWorkAsync(object[] oModel)
		{
			var model=GetModel<ModelContractorSales>(oModel);
			EnforceAuthenticated();
			// Demo mode never calls the server: all four sums start at zero and grow only from the
			// cache lists below.
			if(DemoMode()){
				//Формируем ответ для демо-режима
				model.ContractorSales=new ContractorSales(){
					InvoiceSum=0,
					PaidBillSum=0,
					ProvidedGoodsSum=0,
					ProvidedServicesSum=0
				};
				using (var cache = new GenericCache ()) {
					var bills = cache.GetList<BillInfo> (GenericEntityType.BillList, 0);
					var statements = cache.GetList<StatementInfo> (GenericEntityType.Statements, 0);
					var waybills = cache.GetList<WaybillInfo> (GenericEntityType.Waybill, 0);
					if (bills != null && bills.Count > 0) {
						foreach (var bill in bills) {
							if(bill.ContractorId==model.ContractorId&&bill.BillDate>=model.BeginDate&&bill.BillDate<=model.EndDate){
								// Only NotPaid and Paid bills are counted, and any other status is
								// skipped. For example, a NotPaid bill of 100 and a Paid bill of
								// 50 give InvoiceSum 100 and PaidBillSum 50.
								if (bill.PaymentStatus == BillPaymentStatus.NotPaid) {
									model.ContractorSales.InvoiceSum+=bill.SumWithNDS;
								} else if(bill.PaymentStatus==BillPaymentStatus.Paid) {
									model.ContractorSales.PaidBillSum+=bill.SumWithNDS;
								}
							}
						}
					}
					if (statements != null && statements.Count > 0) {
						foreach (var statement in statements) {
							if(statement.ContractorId==model.ContractorId&&statement.StatementDate>=model.BeginDate&&statement.StatementDate<=model.EndDate){
								model.ContractorSales.ProvidedServicesSum+=statement.SumWithNDS;
							}
						}
					}
					if (waybills != null && waybills.Count > 0) {
						foreach (var waybill in waybills) {
							if(waybill.ContractorId==model.ContractorId&&waybill.WaybillDate>=model.BeginDate&&waybill.WaybillDate<=model.EndDate){
								model.ContractorSales.ProvidedGoodsSum+=waybill.SumWithNDS;
							}
						}
					}
				}
			} else {
				//Получаем данные от сервера
				var dal=new GetContractorSalesDAL();
				// The "yyyy-MM-dd" format keeps only the date part of the range bounds.
				var request=new GetContractorSalesRequestContract(){
					Id=model.ContractorId,
					BeginDate=model.BeginDate.ToString("yyyy-MM-dd"),
					EndDate=model.EndDate.ToString("yyyy-MM-dd")
				};
				var response=await dal.GetData(request);
				// On a null response, ContractorSales keeps its incoming value and the reply still
				// reports Success.
				if(response!=null){
					model.ContractorSales=response.ContractorSales;
				}
			}
			DebugDumpModelInfo(model);
			ReplyToUI<EvPutContractorSales>(model, (int)ErrorCodes.Success, true);
		}
		
		protected override void ErrorHandler(Exception exception, JobQueueItem item)
		{
			ReplyErrorToUi<EvPutContractorSales>(item.Parameters[0], exception);
		}
	}
}
