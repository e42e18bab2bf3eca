/*
 * Caches objects of any class as serialized bytes in GenericCacheStorage, keyed by entity type,
 * remote id and parent id. Three static maps shared by every instance sit in front of the storage:
 * entities by full key, entity lists per type and parent, and the set of type and parent pairs
 * whose full list has been loaded. Reads try memory, fall back to storage and copy any hits into
 * memory. Writes go to storage and then to memory. GetPage resolves the id lists held by PageCache
 * into objects through GetList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALRARIX.LocalStorage;
using GALRARIX.CommonClasses;

namespace GALRARIX.Cache
{
    public class GenericCache : CacheBase<GenericCacheStorage>
    {
        public GenericCache() : base(new GenericCacheStorage())
        {
        }


        /// <summary>
        /// Only memory is cleared; storage keeps its rows, so the next reads reload from storage
        /// and repopulate the maps.
        /// </summary>
        protected override void ClearInmemory()
        {
            lock( _lock_object )
            {
                _inmem_cache_items.Clear();
                _inmem_cache_bytype.Clear();
                _has_alldata.Clear();
            }
        }


        /// <summary>
        /// A hit returns the cached entity. A miss asks storage and caches a non-null result. Null
        /// results are not cached, so repeated lookups of an absent key go to storage every time.
        /// </summary>
        private GenericCacheEntity GetInternal(GenericEntityType type, long id, long parentId)
        {                        
            var key = new TypeId() { Type = type, RemoteId = id, ParentId = parentId };

            lock( _lock_object )
            {
                if (_inmem_cache_items.ContainsKey(key))
                {
                    return _inmem_cache_items[key];
                }
                var data = _storage.GetValue(type, id, parentId);

                if (data != null)
                    AddInmem(key, data);

                return data;
            }
        }


        private void AddInmem(TypeId key, GenericCacheEntity entity)
        {
            AddInmem(key, key.ParentId, entity);
        }

        /// <summary>
        /// The list key uses the parentId argument, not key.ParentId. The two-argument overload
        /// passes key.ParentId, so every entry lands in the list of its own parent.
        /// </summary>
        private void AddInmem(TypeId key, long parentId, GenericCacheEntity entity)
        {
            if (entity == null)
                return;

            lock( _lock_object )
            {
                _inmem_cache_items[key] = entity;

                var bytype = new TypeId() { Type = key.Type, ParentId = parentId };

                if (!_inmem_cache_bytype.ContainsKey(bytype))
                    _inmem_cache_bytype[bytype] = new List<GenericCacheEntity>();

                // Removing any entity with the same RemoteId before adding keeps at most one entry
                // per id in a list. Writing id 7 twice leaves a single element holding the newest
                // entity.
                _inmem_cache_bytype[bytype].RemoveAll(f => f.RemoteId == key.RemoteId);
                _inmem_cache_bytype[bytype].Add(entity);
            }
        }


        public void AddOrUpdateEntry<T>(GenericEntityType type, long id, T entry)
        {
            AddOrUpdateEntry<T>(type, id, 0L, entry);
        }

        /// <summary>
        /// An existing entity found in memory or storage has a nonzero Id and is updated in place.
        /// Otherwise a fresh entity with Id 0 is inserted. Insert takes it by ref, so the storage
        /// can change the reference before it is cached.
        /// </summary>
        public void AddOrUpdateEntry<T>(GenericEntityType type, long id, long parentId, T entry)
        {
            var key = new TypeId() { Type = type, RemoteId = id, ParentId = parentId };

            // GetInternal and AddInmem take the same lock again; a C# lock is reentrant on the
            // owning thread, so this does not deadlock.
            lock( _lock_object )
            {
                var entity = GetInternal(type, id, parentId);

                if (entity == null)
                {
                    entity = new GenericCacheEntity();
                    entity.Id = 0;
                }

                entity.RemoteId = id;
                entity.Serialized = Serialize(entry);
                entity.Type = type.ToInt();
                entity.ParentId = parentId;

                if (entity.Id != 0)
                    _storage.Update(entity);
                else
                    _storage.Insert(ref entity);

                AddInmem(key, entity);
            }
        }

        /// <summary>
        /// Each entry is written through AddOrUpdateEntry with its own parent id. The type and
        /// parent pair is not marked as fully loaded, so GetList by type still reads storage
        /// afterwards.
        /// </summary>
        public void AddList<T>(GenericEntityType type, List<DataWithId<T>> data)
        {
            foreach (var entry in data)    
            {
                AddOrUpdateEntry(type, entry.Id, entry.ParentId, entry.Data);
            }
        }

        /// <summary>
        /// Returns null when neither memory nor storage has the key; remoteId and parentId default
        /// to 0.
        /// </summary>
        public T GetValue<T>(GenericEntityType type, long remoteId = 0, long parentId = 0) where T : class 
        {                        
            lock( _lock_object )
            {
                var entity = GetInternal(type, remoteId, parentId);

                if (entity == null)
                    return null;

                return Deserialize<T>(entity.Serialized);
            }
        }       


        /// <summary>
        /// Memory is used all or nothing: with ids [1,2,3] where only 1 and 2 are cached, the loop
        /// stops at 3, the partial list is cleared and all three are fetched from storage. Results
        /// follow the order of ids from memory but the order storage returns them otherwise. An
        /// empty ids list returns an empty list without touching storage.
        /// </summary>
        public List<T> GetList<T>(GenericEntityType type, List<long> ids, long parentId = 0) where T : class, new()
        {            
            lock( _lock_object )
            {
                var all_in_mem = true;   

                var ret = new List<T>();

                foreach (var id in ids)
                {
                    var key = new TypeId() { Type = type, RemoteId = id, ParentId = parentId };

                    if (!_inmem_cache_items.ContainsKey(key))
                    {
                        all_in_mem = false;
                        break;
                    }

                    ret.Add(Deserialize<T>(_inmem_cache_items[key].Serialized));
                }

                if (all_in_mem)            
                    return ret;                

                ret.Clear();

                var list = _storage.GetList(type, ids, parentId);

                foreach (var entry in list)    
                {
                    var key = new TypeId() { Type = type, RemoteId = entry.RemoteId, ParentId = parentId };

                    AddInmem(key, entry);

                    ret.Add(Deserialize<T>(entry.Serialized));   
                }         

                 return ret;
            }
        }
        
        public List<T> GetList<T>(GenericEntityType type, int parentId = 0) where T : class, new()
        {            
            var key = new TypeId() { Type = type, ParentId = parentId };

            lock( _lock_object )
            {
                // Both checks are needed: the flag says a full load happened, and the list may
                // have been removed since by DeleteForType.
                if (_has_alldata.Contains(key) && _inmem_cache_bytype.ContainsKey(key))
                {
                    return _inmem_cache_bytype[key].Select(inmem => Deserialize<T>(inmem.Serialized)).ToList();
                }

                var ret = new List<T>();
                {
                    var list = _storage.GetList(type, parentId);

                    if (list != null && list.Count > 0)
                    {                 
                        foreach (var entry in list)    
                        {
                            var itemKey = new TypeId() { Type = type, RemoteId = entry.RemoteId, ParentId = parentId };

                            AddInmem(itemKey, entry);
                            ret.Add(Deserialize<T>(entry.Serialized));    
                        }

                        // The pair is marked as loaded only when storage returned rows. An empty
                        // result is re-queried on the next call.
                        _has_alldata.Add(key);
                    }
                }

                return ret;    
            }
        }
        
        
        /// <summary>
        /// Returns null when PageCache has no id list for this page. For a nonzero parentId the
        /// same ids are looked up twice, under that parent and under parent 0, and the two results
        /// are joined. With ids [4,5] and parent 9, entries stored under parent 9 come first,
        /// followed by those stored under parent 0.
        /// </summary>
        public List<T> GetPage<T>(GenericEntityType type, int page, int sorting, int itemStatus, int parentId = 0) where T : class, new()
        {            
            lock( _lock_object )
            {
                using( var page_cache = new PageCache() )
                {
                    var ids_page = page_cache.GetPage(type, page, sorting, itemStatus, parentId);

                    if (ids_page == null)
                        return null;

                    var page_list =  this.GetList<T>(type, ids_page, parentId);

                    //homeless is always homeless
                    if (parentId == 0)
                        return page_list;

                    var page_list_homeless =  this.GetList<T>(type, ids_page, 0);

                    //quick cases
                    if (page_list == null)
                        return page_list_homeless;
                    if (page_list_homeless == null)
                        return page_list;

                    page_list.AddRange(page_list_homeless);
                    return page_list;    
                }
            }
        }


        public void DeleteForType(GenericEntityType type, long parentId = 0)
        {
            lock( _lock_object )
            {       
                // Keys are collected first because removing from a Dictionary while enumerating
                // its Keys throws.
                var list_to_delete = new List<TypeId>();
                
                foreach(var key in _inmem_cache_items.Keys)
                {
                    // Matching uses the ParentId stored on the entity, not the one in the key.
                    if (key.Type == type && _inmem_cache_items[key].ParentId == parentId)
                        list_to_delete.Add(key);                    
                }

                foreach(var key in list_to_delete)
                    _inmem_cache_items.Remove(key);


                _inmem_cache_bytype.Remove(new TypeId { ParentId = parentId, Type = type } );

                _storage.DeleteForType(type, parentId);
            }
        }


        public void Delete(GenericEntityType type, long remoteId, long parentId = 0)
        {
            var key = new TypeId() { Type = type, RemoteId = remoteId, ParentId = parentId };

            // The entity is read first so its stored ParentId picks the right per-type list. If
            // neither memory nor storage has it, nothing is deleted.
            var entity = GetInternal(type, remoteId, parentId);

            if (entity == null)
                return;

            var bytype = new TypeId() { Type = type, ParentId = entity.ParentId };

            lock( _lock_object )
            {
                _inmem_cache_items.Remove(key);

                if (_inmem_cache_bytype.ContainsKey(bytype))
                {       
                   _inmem_cache_bytype[bytype].RemoveAll(f => f.RemoteId == remoteId);
                }

                _storage.Delete(type, remoteId);
            }
        }



        private static object _lock_object = new object();
        /// <summary>
        /// Entities by type, remote id and parent id.
        /// </summary>
        private static Dictionary<TypeId, GenericCacheEntity> _inmem_cache_items = new Dictionary<TypeId, GenericCacheEntity>();
        /// <summary>
        /// Entity lists per type and parent; keys here leave RemoteId at 0.
        /// </summary>
        private static Dictionary<TypeId, List<GenericCacheEntity>> _inmem_cache_bytype = new Dictionary<TypeId, List<GenericCacheEntity>>();
        /// <summary>
        /// Type and parent pairs whose full list was loaded from storage.
        /// </summary>
        private static HashSet<TypeId> _has_alldata = new HashSet<TypeId>();
    }
}
