/*
 * Keeps a HashInfo and a last-update time for each combination of type, sorting, item status and
 * parent id. Both live in static maps backed by HashesStorage, and Page stays 0 in every key used
 * here. Reads try memory and then storage, caching what they find. IsUpToDate decides freshness by
 * adding Persistents.HashUpdateInterval to the last update time. UpdatedHash and Add set that time
 * to now, and Reset sets it to DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using GALRARIX.LocalStorage;
using GALRARIX.CommonClasses;

namespace GALRARIX.Cache
{
    public class HashesCache : CacheBase<HashesStorage>
    {
        public HashesCache() : base(new HashesStorage())
        {
        }
        

        protected override void ClearInmemory()
        {            
            lock( _lock_object )
            {
                _inmem_cache.Clear();
                _inmem_lastupdate.Clear();
            }
        }


        /// <summary>
        /// The in-memory time comes from this device's clock, while storage records the update
        /// through its own UpdatedHash call.
        /// </summary>
        public void UpdatedHash(GenericEntityType type, int sorting = 0, int itemStatus = 0, int parentId = 0)
        {            
            var key = new TypeSortingPage { Type = type, ParentId = parentId, Sorting = sorting, ItemStatus = itemStatus };

            lock( _lock_object )
            {
                _inmem_lastupdate[key] = DateTime.Now;

                _storage.UpdatedHash(type.ToInt(), sorting, itemStatus, parentId);            
            }
        }


        /// <summary>
        /// The hash is written to storage before memory, and then storage is told the hash was
        /// updated so its stored time also moves forward.
        /// </summary>
        public void Add(GenericEntityType type, HashInfo hash, int sorting = 0, int itemStatus = 0, int parentId = 0)
        {            
            var key = new TypeSortingPage { Type = type, ParentId = parentId, Sorting = sorting, ItemStatus = itemStatus };
                        
            lock( _lock_object )
            {
                _storage.Add(type.ToInt(), hash, sorting, itemStatus, parentId);    

                _inmem_cache[key] = hash;

                _inmem_lastupdate[key] = DateTime.Now; 

                _storage.UpdatedHash(type.ToInt(), sorting, itemStatus, parentId);
            }
        }


        /// <summary>
        /// A missing hash returns null and is not cached, so the next call asks storage again.
        /// </summary>
        public HashInfo Get(GenericEntityType type, int sorting = 0, int itemStatus = 0, int parentId = 0)
        {            
            var key = new TypeSortingPage { Type = type, ParentId = parentId, Sorting = sorting, ItemStatus = itemStatus };

            lock( _lock_object )
            {
                if (_inmem_cache.ContainsKey(key))
                    return _inmem_cache[key];                

                var entry = _storage.Get(type.ToInt(), sorting, itemStatus, parentId);

                if (entry != null)
                {
                    _inmem_cache[key] = entry;
                }

                return entry;
            }
        }


        /// <summary>
        /// Unlike Get, whatever storage returns is cached. After the first read, only UpdatedHash,
        /// Add, Reset or clearing memory change the value.
        /// </summary>
        private DateTime LastUpdate(GenericEntityType type, int sorting, int itemStatus, int parentId)
        {
            var key = new TypeSortingPage { Type = type, ParentId = parentId, Sorting = sorting, ItemStatus = itemStatus };

            lock( _lock_object )
            {
                if (_inmem_lastupdate.ContainsKey(key))
                    return _inmem_lastupdate[key];

                var time = _storage.LastUpdateDate(type.ToInt(), sorting, itemStatus, parentId);

                _inmem_lastupdate[key] = time;

                return time;            
            }
        }


        /// <summary>
        /// With an interval of 10 minutes and a last update at 12:00, this returns true until 12:10
        /// and false from then on.
        /// </summary>
        public bool IsUpToDate(GenericEntityType type, int sorting = 0, int itemStatus = 0, int parentId = 0)
        {
            return (this.LastUpdate(type, sorting, itemStatus, parentId) + Persistents.HashUpdateInterval > DateTime.Now);
        }


        public void Reset(GenericEntityType type, int sorting = 0, int itemStatus = 0, int parentId = 0)
        {                        
            var key = new TypeSortingPage { Type = type, ParentId = parentId, Sorting = sorting, ItemStatus = itemStatus };

            // MinValue plus any normal interval falls before now, so the next IsUpToDate returns
            // false.
            lock( _lock_object )
            {
                _inmem_lastupdate[key] = DateTime.MinValue;            

                // Storage is reset too, so a cleared memory map reloads the reset state rather
                // than the old time.
                _storage.ResetHash(type.ToInt(), sorting, itemStatus, parentId);
            }
        }
        
        /// <summary>
        /// Hashes per key.
        /// </summary>
        private static Dictionary<TypeSortingPage, HashInfo> _inmem_cache = new Dictionary<TypeSortingPage, HashInfo>();
        /// <summary>
        /// Last update time per key.
        /// </summary>
        private static Dictionary<TypeSortingPage, DateTime> _inmem_lastupdate = new Dictionary<TypeSortingPage, DateTime>();

        private static object _lock_object = new object();
    }
}
