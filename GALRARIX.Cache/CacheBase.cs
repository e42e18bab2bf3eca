/*
 * Provides the shared base for the storage-backed caches, which turn objects into bytes and back
 * with protobuf-net and own one local storage object each. Init sets up the default protobuf type
 * model once; Serialize and Deserialize call it before every use, so callers never have to. The
 * static ClearAllInmemory and ClearAllCaches create a throwaway GenericCache, HashesCache and
 * PageCache to clear each one. This works because each subclass keeps its in-memory data in static
 * fields.
 */
using System;
using System.Linq;
using GALRARIX.LocalStorage;
using GALRARIX.CommonClasses;

namespace GALRARIX.Cache
{
    public class CacheBase<T> : IDisposable where T : class, ILocalStorageBase
    {
        /// <summary>
        /// Static fields of a generic class exist once per constructed type, so each
        /// CacheBase&lt;T&gt; has its own flag and lock. All of them still configure the one shared
        /// RuntimeTypeModel.Default.
        /// </summary>
        static bool _proto_initialized = false;
        static object _lock_object = new object();

        /// <summary>
        /// The storage is set by the constructor and disposed in Dispose, so the cache owns it.
        /// </summary>
        protected T _storage = default(T);
        public CacheBase(T storage)
        {
            _storage = storage;
        }


        public void Dispose()
        {
            (_storage as IDisposable).Dispose();
        }


        public static void Init()
        {
            if (_proto_initialized)
                return;

            // The flag is checked again inside the lock because two threads can both pass the
            // first check before either sets it.
            lock(_lock_object)
            {
                if (_proto_initialized)
                    return;

                ProtoBuf.Meta.RuntimeTypeModel.Default.AutoAddMissingTypes = true;
                // These settings let plain classes without protobuf attributes be serialized.
                // Their field numbers are inferred from member names, so renaming a member can
                // change how previously stored bytes are read.
                ProtoBuf.Meta.RuntimeTypeModel.Default.AutoAddProtoContractTypesOnly = false;
                ProtoBuf.Meta.RuntimeTypeModel.Default.InferTagFromNameDefault = true;
                
                _proto_initialized = true;
            }
        }


        private static void SerializeObject<TObject>(TObject o, System.IO.MemoryStream stream)
        {
            Init();
            ProtoBuf.Serializer.Serialize(stream, o);
        }


        private static TObject DeserializeObject<TObject>(System.IO.MemoryStream stream)
        {
            Init();

            var ret = ProtoBuf.Serializer.Deserialize<TObject>(stream);

            BasicTypesHelper.MakeNonNullLists(ret);

            return ret;
        }                    



        protected static byte[] Serialize<TObject>(TObject o)
        {
            using(var stream = new System.IO.MemoryStream())
            {                
                SerializeObject(o, stream);
                return stream.ToArray();
            }
        }

        protected static TObject Deserialize<TObject>(byte[] array) where TObject : class 
        {    
            // A null array yields null rather than an empty object, so a missing stored value
            // stays distinguishable.
            if (array == null)
                return null;

            using(var stream = new System.IO.MemoryStream(array))
            {    
                return DeserializeObject<TObject>(stream);                        
            }
        }


        protected virtual void ClearInmemory()
        {}


        /// <summary>
        /// The in-memory maps are static, so clearing them through one temporary instance clears
        /// them for every instance. Each using block also disposes the storage that the constructor
        /// created.
        /// </summary>
        public static void ClearAllInmemory()
        {                        
            using(var gc = new GenericCache())
            {
                gc.ClearInmemory();
            }        

            using(var hc = new HashesCache())
            {
                hc.ClearInmemory();
            }            
            
            using(var pc = new PageCache())
            {
                pc.ClearInmemory();
            }
        }


        public virtual void Clear()
        {            
            _storage.ClearStorage();
        }


        /// <summary>
        /// Storage for all three caches is cleared first and memory afterwards. GenericCache.Clear
        /// only touches storage, so the final ClearAllInmemory call is what drops the stale
        /// entries.
        /// </summary>
        public static void ClearAllCaches()
        {
            using(var gc = new GenericCache())
            {
                gc.Clear();
            }        

            using(var hc = new HashesCache())
            {
                hc.Clear();
            }            
            
            using(var pc = new PageCache())
            {
                pc.Clear();
            }      


            CacheBase<T>.ClearAllInmemory();
        }
    }
}
