using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.DataContracts;

namespace GALRARIX.CommonClasses
{
	/// <summary>
	/// VAT (НДС) sums of document lines and documents. Sums are rounded to kopecks.
	/// NdsTop: Price is the net price, VAT is added on top (Sum = Price x Count, SumNDS = Sum x rate).
	/// NdsInside: PriceWithNDS is the gross price, VAT is inside it (SumNDS = SumWithNDS x rate / (1 + rate)).
	/// NdsNone, or a document without VAT: no VAT at all.
	/// </summary>
	public static class NdsHelper
	{
		/// <summary>
		/// Rate in percent: 10 % and 18 %; "without VAT" and 0 % give 0.
		/// </summary>
		static double GetRate(NdsType ndsType)
		{
			switch (ndsType)
			{
				case NdsType.Nds10:
					return 10;
				case NdsType.Nds18:
					return 18;
				default:
					return 0;
			}
		}

		static double Round(double value)
		{
			return Math.Round(value, 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Fills the prices and sums of one line. With recalc (a whole document being recalculated)
		/// a line whose sums were entered by hand (IsCustomSums) is left as it is.
		/// Example, NdsTop at 18 %: Price 100, Count 33 gives PriceWithNDS 118, Sum 3300, SumNDS 594,
		/// SumWithNDS 3894.
		/// </summary>
		public static DocItem CalculateDocItemSums(DocItem item, bool isNds, NdsMode ndsMode, bool recalc)
		{
			if (recalc && item.IsCustomSums)
				return item;

			var rate = GetRate(item.NdsType);

			if (isNds && ndsMode == NdsMode.NdsTop)
			{
				item.PriceWithNDS = Round(item.Price * (100 + rate) / 100);
				item.Sum = Round(item.Price * item.Count);
				item.SumNDS = Round(item.Sum * rate / 100);
				item.SumWithNDS = Round(item.Sum + item.SumNDS);
			}
			else if (isNds && ndsMode == NdsMode.NdsInside)
			{
				item.Price = Round(item.PriceWithNDS * 100 / (100 + rate));
				item.SumWithNDS = Round(item.PriceWithNDS * item.Count);
				item.SumNDS = Round(item.SumWithNDS * rate / (100 + rate));
				item.Sum = Round(item.SumWithNDS - item.SumNDS);
			}
			else
			{
				item.PriceWithNDS = item.Price;
				item.Sum = Round(item.Price * item.Count);
				item.SumNDS = 0;
				item.SumWithNDS = item.Sum;
			}

			return item;
		}

		public static List<DocItem> CalculateDocItemsSums(List<DocItem> items, bool isNds, NdsMode ndsMode, bool recalc = true)
		{
			return items.Select(item => CalculateDocItemSums(item, isNds, ndsMode, recalc)).ToList();
		}

		/// <summary>
		/// Document sum without VAT.
		/// </summary>
		public static double CalculateDocumentSum(List<DocItem> items)
		{
			return Round(items.Sum(item => item.Sum));
		}

		public static double CalculateDocumentSumNDS(List<DocItem> items)
		{
			return Round(items.Sum(item => item.SumNDS));
		}

		public static double CalculateDocumentSumWithNDS(List<DocItem> items)
		{
			return Round(items.Sum(item => item.SumWithNDS));
		}
	}
}
