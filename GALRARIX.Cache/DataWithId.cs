/*
 * Pairs a value with its remote id and parent id for GenericCache.AddList.
 */
namespace GALRARIX.Cache
{
    public class DataWithId<T>
    {
        public T Data;
        public long Id;
        public long ParentId;

        public DataWithId()
        {
        }
    }
}
