/*
 * Stores, for each combination of type, page, sorting, item status and parent id, the list of
 * remote ids on that page. The lists are serialized into PageStorage and kept in a static
 * dictionary shared by all instances. GenericCache.GetPage reads an id list here and then turns
 * the ids into objects.
 */
using System;
using System.Collections.Generic;
using GALRARIX.CommonClasses;
using GALRARIX.LocalStorage;

namespace GALRARIX.Cache
{
    public class PageCache : CacheBase<PageStorage>
    {
        public PageCache() : base(new PageStorage())
        {
        }

        protected override void ClearInmemory()
        {            
            lock( _lock_object )
            {
                _inmem_cache_typesort.Clear();
            }
        }


        public void DeleteForType(GenericEntityType type, long parentId = 0)
        {
            var list_to_delete = new List<TypeSortingPage>();

            lock( _lock_object )
            {
                // Matching keys are gathered first, since removing entries while enumerating Keys
                // throws.
                foreach( var key in _inmem_cache_typesort.Keys)
                {
                    if (key.Type == type && key.ParentId == parentId)
                        list_to_delete.Add(key);
                }

                foreach( var key in list_to_delete)
                {
                    _inmem_cache_typesort.Remove(key);
                }                
                
                _storage.DeleteForType(type);
            }
        }


        public void AddPage(GenericEntityType type, int page, int sorting, int itemStatus, List<long> ids)
        {
            AddPage(type, page, sorting, itemStatus, 0, ids);
        }

        /// <summary>
        /// Memory keeps the same List instance the caller passed, so later changes to ids show in
        /// memory but not in the bytes already written. The storage write happens outside the lock.
        /// </summary>
        public void AddPage(GenericEntityType type, int page, int sorting, int itemStatus, long parentId, List<long> ids)
        {
            var key = new TypeSortingPage { Type = type, Page = page, Sorting = sorting, ItemStatus = itemStatus, ParentId = parentId };

            lock( _lock_object )
            {
                _inmem_cache_typesort[key] = ids;
            }

             _storage.AddEntry(type, sorting, itemStatus, page, parentId, Serialize(ids));
        }



        /// <summary>
        /// Returns null when neither memory nor storage has the page. The lock is released during
        /// the storage read, so two threads that miss at once can both read storage and both store
        /// their result. The returned list is the cached instance.
        /// </summary>
        public List<long> GetPage(GenericEntityType type, int page, int sorting, int itemStatus, int parentId = 0)
        {
            var key = new TypeSortingPage { Type = type, Page = page, Sorting = sorting, ItemStatus = itemStatus, ParentId = parentId };

            lock( _lock_object )
            {
                if (_inmem_cache_typesort.ContainsKey(key))
                {
                    return _inmem_cache_typesort[key];
                }
            }

            var entity = _storage.GetPage(type, page, sorting, itemStatus, parentId);

            if (entity != null)
            {
                var ret = Deserialize<List<long>>(entity.Serialized);

                lock( _lock_object )
                {
                    _inmem_cache_typesort[key] = ret;
                }

                return ret;
            }

            return null;
        }

        private static object _lock_object = new object();
        /// <summary>
        /// Id lists per page key.
        /// </summary>
        private static Dictionary<TypeSortingPage, List<long>> _inmem_cache_typesort = new Dictionary<TypeSortingPage, List<long>>();
   }

}
