/*
 * Value-type dictionary key that matches on entity type, remote id and parent id together.
 */
using System;
using GALRARIX.CommonClasses;

namespace GALRARIX.Cache
{
    internal struct TypeId
    {
        public GenericEntityType Type;
        public long RemoteId;
        public long ParentId;

        public override bool Equals(object obj)
        {
            if (!(obj is TypeId))
                return base.Equals(obj);

            var other = (TypeId)obj;

            return other.ParentId == ParentId && other.Type == Type && other.RemoteId == RemoteId;
        }

        public override int GetHashCode()
        {
            // Values that XOR away collide: RemoteId 3 and ParentId 3 give the same hash as both
            // set to 0, and Equals still tells them apart.
            return RemoteId.GetHashCode() ^ Type.GetHashCode() ^ ParentId.GetHashCode();
        }
    }
}
