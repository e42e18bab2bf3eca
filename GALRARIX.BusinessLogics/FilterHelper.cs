/*
 * Narrows in-memory lists of business records (banks, units, contractors, bills, statements,
 * waybills, projects, operations, stocks, goods, chats and posts) down to what matches a user's
 * criteria. Every method is static, returns null for a null list and shares no state with the
 * others, so callers can chain several filters in any order, each output feeding the next. Filters
 * whose criterion is absent hand back the caller's own list instance; otherwise a new list is
 * built with LINQ. Text filters trim and lowercase the query and compare it with lowercased
 * fields, some by substring and most by prefix, and a record whose field is null or empty never
 * matches on that field.
 */
using System.Collections.Generic;
using System.Linq;
using GALRARIX.CommonClasses;
using GALRARIX.DataContracts;
using EventsAndModels;

namespace GALRARIX.BusinessLogics
{
    /// <summary>
    /// Helper для фильтрации объектов для списков
    /// </summary>
    public class FilterHelper
    {
        #region Фильтрация для банков
        /// <summary>
        /// Keeps banks whose Name or FullName contains the query anywhere, or whose BIK starts with
        /// it; so "bank" matches a Name with that word in the middle, while "0445" keeps only BIKs
        /// beginning with those digits.
        /// </summary>
        public static List<BankInfo> FilterBanksByTextFilter(List<BankInfo> banks, string textFilter)
        {
            // A null list comes back as null rather than as an empty list, so callers must check
            // the result before using it.
            if (banks == null)
            {
                return null;
            }
            // With no filter text the same list instance is returned, not a copy, so changing the
            // result also changes the caller's input list.
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return banks;
            }
            // ToLower uses the current culture, which makes matching case-insensitive; only the
            // query is trimmed, so spaces inside stored field values still count.
            string searchText = textFilter.Trim().ToLower();
            // Each field is checked for null or empty before it is lowercased, so a bank with no
            // Name can still match on FullName or BIK.
            return banks.Where(bank => (!BasicTypesHelper.IsNullOrEmpty(bank.Name) && bank.Name.ToLower().Contains(searchText)) ||
                (!BasicTypesHelper.IsNullOrEmpty(bank.FullName) && bank.FullName.ToLower().Contains(searchText)) ||
                (!BasicTypesHelper.IsNullOrEmpty(bank.BIK) && bank.BIK.ToLower().StartsWith(searchText)))
                .ToList();
        }
        #endregion Фильтрация для банков

        #region Фильтрация для единиц измерения
        /// <summary>
        /// Unlike banks, units match by prefix only: query "k" keeps a Name or NationalSymbol that
        /// starts with "k", but not one where the letter appears later.
        /// </summary>
        public static List<MeasureUnitInfo> FilterMeasureUnitsByTextFilter(List<MeasureUnitInfo> measureUnits, string textFilter)
        {
            if (measureUnits == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return measureUnits;
            }
            string searchText = textFilter.Trim().ToLower();
            return measureUnits.Where(measureUnit => (!BasicTypesHelper.IsNullOrEmpty(measureUnit.Name) && measureUnit.Name.ToLower().StartsWith(searchText)) ||
                (!BasicTypesHelper.IsNullOrEmpty(measureUnit.NationalSymbol) && measureUnit.NationalSymbol.ToLower().StartsWith(searchText)))
                .ToList();
        }
        #endregion Фильтрация для единиц измерения

        #region Фильтрация и сортировка для контрагентов
        public static List<ContractorInfo> SortContractorsByName(List<ContractorInfo> contractors)
        {
            if (contractors == null)
            {
                return null;
            }
            // Orders by Name ascending, so "A" comes before "Z"; a null Name compares lowest and
            // comes first. A new list is returned and the input is left unchanged.
            return contractors.OrderBy(contractor => contractor.Name).ToList();
        }

        /// <summary>
        /// Contractors match by substring on Name alone, so any non-empty query drops every
        /// contractor whose Name is null or empty.
        /// </summary>
        public static List<ContractorInfo> FilterContractorsByTextFilter(List<ContractorInfo> contractors, string textFilter)
        {
            if (contractors == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return contractors;
            }
            string searchText = textFilter.Trim().ToLower();
            return contractors.Where(contractor => (!BasicTypesHelper.IsNullOrEmpty(contractor.Name) && contractor.Name.ToLower().Contains(searchText)))
                .ToList();
        }
        #endregion Фильтрация и сортировка для контрагентов

        #region Фильтрация и сортировка для счетов
        /// <summary>
        /// DateTime.MinValue means "no bound" on that side; passing it for both dates returns the
        /// input list itself. Both bounds are inclusive and compare the full date and time.
        /// </summary>
        public static List<BillInfo> FilterBillsByBeginEndDate(List<BillInfo> bills, System.DateTime beginDate, System.DateTime endDate)
        {
            if (bills == null)
            {
                return null;
            }
            // The bounds are applied in two passes, each building a new list; if beginDate is
            // later than endDate, the second pass leaves nothing.
            if (beginDate != System.DateTime.MinValue)
            {
                bills = bills.Where(bill => bill.BillDate >= beginDate).ToList();
            }
            if (endDate != System.DateTime.MinValue)
            {
                // Because time of day is compared, an endDate set to midnight drops bills dated
                // later on that same day.
                bills = bills.Where(bill => bill.BillDate <= endDate).ToList();
            }
            return bills;
        }

        /// <summary>
        /// Bills match when Name or ContractorName starts with the query: "al" keeps a bill whose
        /// ContractorName is "Alpha" but not one whose Name is "Total".
        /// </summary>
        public static List<BillInfo> FilterBillsByTextFilter(List<BillInfo> bills, string textFilter)
        {
            if (bills == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return bills;
            }
            string searchText = textFilter.Trim().ToLower();
            return bills.Where(bill => (!BasicTypesHelper.IsNullOrEmpty(bill.Name) && bill.Name.ToLower().StartsWith(searchText)) ||
                (!BasicTypesHelper.IsNullOrEmpty(bill.ContractorName) && bill.ContractorName.ToLower().StartsWith(searchText)))
                .ToList();
        }

        public static List<BillInfo> FilterBillsByPaymentStatus(List<BillInfo> bills, EventsAndModels.BillListStatus status)
        {
            if (bills == null)
            {
                return null;
            }
            // Paid keeps only Paid. NotPaid keeps every other payment status, including
            // partial payments. Any other list status returns the list unfiltered.
            if (status == EventsAndModels.BillListStatus.PaidBills)
            {
                return bills.Where(billInfo => billInfo.PaymentStatus == GALRARIX.DataContracts.BillPaymentStatus.Paid).ToList();
            }
            if (status == EventsAndModels.BillListStatus.NotPaidBills)
            {
                return bills.Where(billInfo => billInfo.PaymentStatus != GALRARIX.DataContracts.BillPaymentStatus.Paid).ToList();
            }
            return bills;
        }

        /// <summary>
        /// For either id, null and zero both mean "not set". Example: contractorId 5 with projectId
        /// 0 takes the contractor-only branch and keeps every bill with ContractorId 5, whatever
        /// its project.
        /// </summary>
        public static List<BillInfo> FilterBillsByContractorAndProject(List<BillInfo> bills, int? contractorId, int? projectId)
        {
            if (bills == null)
            {
                return null;
            }
            // When this outer check passes, one of the three inner branches always returns, so the
            // final return is reached only when neither id is set.
            if ((contractorId.HasValue && contractorId.Value != 0)
                || (projectId.HasValue && projectId.Value != 0))
            {
                // With both ids set a bill must match both, so a bill of the right contractor but
                // another project is dropped.
                if (contractorId.HasValue && contractorId.Value != 0 && projectId.HasValue && projectId.Value != 0)
                {
                    return bills.Where(bill => bill.ContractorId == contractorId.Value && bill.ProjectId == projectId.Value).ToList();
                }
                if (contractorId.HasValue && contractorId.Value != 0)
                {
                    return bills.Where(bill => bill.ContractorId == contractorId.Value).ToList();
                }
                if (projectId.HasValue && projectId.Value != 0)
                {
                    return bills.Where(bill => bill.ProjectId == projectId.Value).ToList();
                }
            }
            return bills;
        }

        /// <summary>
        /// Same rule as above for the project alone: null or zero returns the input list unchanged.
        /// </summary>
        public static List<BillInfo> FilterBillsByProject(List<BillInfo> bills, int? projectId)
        {
            if (bills == null)
            {
                return null;
            }
            if ((projectId.HasValue && projectId.Value != 0))
            {
                return bills.Where(bill => bill.ProjectId == projectId.Value).ToList();
            }
            return bills;
        }
        #endregion Фильтрация и сортировка для счетов

        #region Фильтрация и сортировка для актов
        /// <summary>
        /// Same bound rules as for bills, applied to StatementDate: MinValue disables a side, and
        /// both bounds are inclusive and include time of day.
        /// </summary>
        public static List<StatementInfo> FilterStatementsByBeginEndDate(List<StatementInfo> statements, System.DateTime beginDate, System.DateTime endDate)
        {
            if (statements == null)
            {
                return null;
            }
            // Two passes, each producing a new list; a reversed range yields an empty list.
            if (beginDate != System.DateTime.MinValue)
            {
                statements = statements.Where(statement => statement.StatementDate >= beginDate).ToList();
            }
            if (endDate != System.DateTime.MinValue)
            {
                statements = statements.Where(statement => statement.StatementDate <= endDate).ToList();
            }
            return statements;
        }

        /// <summary>
        /// Statements match when Name or ContractorName starts with the trimmed, lowercased query;
        /// a match on either field is enough.
        /// </summary>
        public static List<StatementInfo> FilterStatementsByTextFilter(List<StatementInfo> statements, string textFilter)
        {
            if (statements == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return statements;
            }
            string searchText = textFilter.Trim().ToLower();
            return statements.Where(statement => (!BasicTypesHelper.IsNullOrEmpty(statement.Name) && statement.Name.ToLower().StartsWith(searchText)) ||
                (!BasicTypesHelper.IsNullOrEmpty(statement.ContractorName) && statement.ContractorName.ToLower().StartsWith(searchText)))
                .ToList();
        }

        public static List<StatementInfo> FilterStatementsByStatementStatus(List<StatementInfo> statements, EventsAndModels.StatementListStatus status)
        {
            if (statements == null)
            {
                return null;
            }
            // With scan maps to StatementStatus.StatementSigned and not signed to StatementDefault.
            // Statements with any other status appear only when the list status is neither of these.
            if (status == EventsAndModels.StatementListStatus.WithScanStatements)
            {
                return statements.Where(statementInfo => statementInfo.StatementStatus == GALRARIX.DataContracts.StatementStatus.StatementSigned).ToList();
            }
            if (status == EventsAndModels.StatementListStatus.NotSignedStatements)
            {
                return statements.Where(statementInfo => statementInfo.StatementStatus == GALRARIX.DataContracts.StatementStatus.StatementDefault).ToList();
            }
            return statements;
        }

        /// <summary>
        /// A null or zero contractorId returns the list unfiltered; any other value keeps only
        /// statements with that exact ContractorId.
        /// </summary>
        public static List<StatementInfo> FilterStatementsByContractor(List<StatementInfo> statements, int? contractorId)
        {
            if (statements == null)
            {
                return null;
            }
            if ((contractorId.HasValue && contractorId.Value != 0))
            {
                return statements.Where(statement => statement.ContractorId == contractorId.Value).ToList();
            }
            return statements;
        }
        #endregion Фильтрация и сортировка для актов

        #region Фильтрация и сортировка для накладных
        /// <summary>
        /// Same bound rules as for bills, on WaybillDate: MinValue means no bound, and comparison
        /// is inclusive of the full timestamp.
        /// </summary>
        public static List<WaybillInfo> FilterWaybillsByBeginEndDate(List<WaybillInfo> waybills, System.DateTime beginDate, System.DateTime endDate)
        {
            if (waybills == null)
            {
                return null;
            }
            // Each pass builds a new list, so once either bound is applied the result no longer
            // shares its instance with the input.
            if (beginDate != System.DateTime.MinValue)
            {
                waybills = waybills.Where(waybill => waybill.WaybillDate >= beginDate).ToList();
            }
            if (endDate != System.DateTime.MinValue)
            {
                waybills = waybills.Where(waybill => waybill.WaybillDate <= endDate).ToList();
            }
            return waybills;
        }

        /// <summary>
        /// Waybills match by prefix on Name or ContractorName, as bills and statements do.
        /// </summary>
        public static List<WaybillInfo> FilterWaybillsByTextFilter(List<WaybillInfo> waybills, string textFilter)
        {
            if (waybills == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return waybills;
            }
            string searchText = textFilter.Trim().ToLower();
            return waybills.Where(waybill => (!BasicTypesHelper.IsNullOrEmpty(waybill.Name) && waybill.Name.ToLower().StartsWith(searchText)) ||
                (!BasicTypesHelper.IsNullOrEmpty(waybill.ContractorName) && waybill.ContractorName.ToLower().StartsWith(searchText)))
                .ToList();
        }

        public static List<WaybillInfo> FilterWaybillsByWaybillStatus(List<WaybillInfo> waybills, EventsAndModels.WaybillListStatus status)
        {
            if (waybills == null)
            {
                return null;
            }
            // Same mapping as for statements: with scan to WaybillSigned, not signed to WaybillDefault.
            // Other list statuses leave the list unfiltered.
            if (status == EventsAndModels.WaybillListStatus.WithScanWaybills)
            {
                return waybills.Where(waybill => waybill.WaybillStatus == GALRARIX.DataContracts.WaybillStatus.WaybillSigned).ToList();
            }
            if (status == EventsAndModels.WaybillListStatus.NotSignedWaybills)
            {
                return waybills.Where(waybill => waybill.WaybillStatus == GALRARIX.DataContracts.WaybillStatus.WaybillDefault).ToList();
            }
            return waybills;
        }

        /// <summary>
        /// A null or zero contractorId means no contractor filter; otherwise ContractorId must be
        /// equal.
        /// </summary>
        public static List<WaybillInfo> FilterWaybillsByContractor(List<WaybillInfo> waybills, int? contractorId)
        {
            if (waybills == null)
            {
                return null;
            }
            if ((contractorId.HasValue && contractorId.Value != 0))
            {
                return waybills.Where(waybill => waybill.ContractorId == contractorId.Value).ToList();
            }
            return waybills;
        }
        #endregion Фильтрация и сортировка для накладных

        #region Фильтрация для проектов
        /// <summary>
        /// Projects match by prefix on Number only: query "12" keeps number "123" but not "512".
        /// </summary>
        public static List<ProjectInfo> FilterProjectsByTextFilter(List<ProjectInfo> projects, string textFilter)
        {
            if (projects == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return projects;
            }
            string searchText = textFilter.Trim().ToLower();
            return projects.Where(project => (!BasicTypesHelper.IsNullOrEmpty(project.Number) && project.Number.ToLower().StartsWith(searchText)))
                .ToList();
        }
        #endregion Фильтрация для проектов

        #region Фильтрация для операций юрлица
        /// <summary>
        /// Operations match when OperationName starts with the query; operations without a name are
        /// dropped whenever a query is given.
        /// </summary>
        public static List<OperationInfo> FilterSettlementAccountOperationsByTextFilter(List<OperationInfo> operations, string textFilter)
        {
            if (operations == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return operations;
            }
            string searchText = textFilter.Trim().ToLower();
            return operations.Where(operation => (!BasicTypesHelper.IsNullOrEmpty(operation.OperationName) && operation.OperationName.ToLower().StartsWith(searchText)))
                .ToList();
        }
        #endregion Фильтрация для операций юрлица

        #region Фильтрация для складов
        /// <summary>
        /// Stocks match by prefix on Name only.
        /// </summary>
        public static List<StockInfo> FilterStocksByTextFilter(List<StockInfo> stocks, string textFilter)
        {
            if (stocks == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return stocks;
            }
            string searchText = textFilter.Trim().ToLower();
            return stocks.Where(stock => (!BasicTypesHelper.IsNullOrEmpty(stock.Name) && stock.Name.ToLower().StartsWith(searchText)))
                .ToList();
        }
        #endregion Фильтрация для складов

        #region Фильтрация для услуг
        /// <summary>
        /// Service goods match by prefix on Name only; an empty or null filter returns the same
        /// list instance.
        /// </summary>
        public static List<ServiceGoodInfo> FilterServiceGoodsByTextFilter(List<ServiceGoodInfo> serviceGoods, string textFilter)
        {
            if (serviceGoods == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return serviceGoods;
            }
            string searchText = textFilter.Trim().ToLower();
            return serviceGoods.Where(serviceGood => (!BasicTypesHelper.IsNullOrEmpty(serviceGood.Name) && serviceGood.Name.ToLower().StartsWith(searchText)))
                .ToList();
        }
        #endregion Фильтрация для услуг

        #region Фильтрация для товаров
        /// <summary>
        /// Stock goods match by prefix on Name only, with the same null and empty rules as the
        /// other text filters.
        /// </summary>
        public static List<StockGoodInfo> FilterStockGoodsByTextFilter(List<StockGoodInfo> stockGoods, string textFilter)
        {
            if (stockGoods == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return stockGoods;
            }
            string searchText = textFilter.Trim().ToLower();
            return stockGoods.Where(stockGood => (!BasicTypesHelper.IsNullOrEmpty(stockGood.Name) && stockGood.Name.ToLower().StartsWith(searchText)))
                .ToList();
        }
        #endregion Фильтрация для товаров

        #region Фильтрация для чатов Kayako
        /// <summary>
        /// Chats match by substring on Subject, so a query found anywhere in the subject keeps the
        /// chat.
        /// </summary>
        public static List<KayakoChatInfo> FilterChatsInfoByTextFilter(List<KayakoChatInfo> chats, string textFilter)
        {
            if (chats == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return chats;
            }
            string searchText = textFilter.Trim().ToLower();
            return chats.Where(chat => (!BasicTypesHelper.IsNullOrEmpty(chat.Subject) && chat.Subject.ToLower().Contains(searchText)))
                .ToList();
        }
        #endregion Фильтрация для чатов Kayako

        #region Фильтрация для сообщений Kayako
        /// <summary>
        /// Posts match by substring on Content; each post's Content is lowercased on every call, so
        /// cost grows with both the number of posts and their length.
        /// </summary>
        public static List<KayakoPost> FilterKayakoPostsByTextFilter(List<KayakoPost> posts, string textFilter)
        {
            if (posts == null)
            {
                return null;
            }
            if (BasicTypesHelper.IsNullOrEmpty(textFilter))
            {
                return posts;
            }
            string searchText = textFilter.Trim().ToLower();
            return posts.Where(post => !BasicTypesHelper.IsNullOrEmpty(post.Content) && post.Content.ToLower().Contains(searchText))
                .ToList();
        }
        #endregion Фильтрация для сообщений Kayako
    }
}
