/*
 * Value-type dictionary key that matches on all five fields: type, sorting, item status, page and
 * parent id. Callers leave Page at 0 for hashes.
 */
using System;
using GALRARIX.CommonClasses;

namespace GALRARIX.Cache
{
    internal struct TypeSortingPage
    {
        public GenericEntityType Type;
        public int Sorting;
        public int ItemStatus;
        public int Page;
        public long ParentId;

        public override bool Equals(object obj)
        {
            if (!(obj is TypeSortingPage))
                return base.Equals(obj);

            var other = (TypeSortingPage)obj;

            return other.ParentId == ParentId && other.Sorting == Sorting && other.ItemStatus == ItemStatus && other.Type == Type && other.Page == Page;
        }

        public override int GetHashCode()
        {
            // XOR ignores field order, so swapping Sorting 1 and Page 2 yields an equal hash; only
            // Equals separates such keys.
            return ParentId.GetHashCode() ^ Sorting.GetHashCode() ^ Type.GetHashCode() ^ ItemStatus.GetHashCode() ^ Page.GetHashCode();
        }
    }
}
