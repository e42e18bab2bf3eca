/*
 * Pages are numbered from 1 and page ranges are inclusive. GetPages uses the two helpers below it
 * to cut a range of pages out of an in-memory list.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace GALRARIX.CommonClasses
{
	public static class PagesHelper
	{
		public static int GetTotalPages(int totalCount, int itemsOnPage)
		{
			if (totalCount == 0 || itemsOnPage == 0)
				return 0;

			// For example, 45 items at 20 per page gives ceiling(2.25) = 3 pages.
			return (int)Math.Ceiling((double)totalCount / itemsOnPage);
		}

		public static int GetRecOnPage(int pageFrom, int pageTo, int itemsOnPage)
		{
			return itemsOnPage * (pageTo - pageFrom + 1);
		}

		public static int GetRecOffset(int pageFrom, int itemsOnPage)
		{
			return (pageFrom - 1) * itemsOnPage;
		}

		public static List<T> GetPages<T>(List<T> data, int pageFrom, int pageTo, int itemsOnPage)
		{
			if (data == null || data.Count == 0)
				return new ();

			var recCount = GetRecOnPage(pageFrom, pageTo, itemsOnPage);
			var recOffset = GetRecOffset(pageFrom, itemsOnPage);

			// E.g. 45 items, pages 2 to 3 at 20 per page: offset 20, and the count of 40 is cut to
			// 25, returning items 20–44. A pageFrom below 1 gives a negative offset, which
			// GetRange rejects.
			if (recOffset < data.Count)
			{
				if (recOffset + recCount > data.Count)
				{
					recCount = data.Count - recOffset;
				}

				return data.GetRange(recOffset, recCount);
			}

			return new ();
		}
	}
}
