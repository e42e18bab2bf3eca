using System;
using GALRARIX.CommonClasses;

namespace GALRARIX.LocalStorage
{
    /// <summary>
    /// Простой класс-обертка для HashEntity, позволяющий избежать включения в код сущностей из LocalStorage.
    /// </summary>
    public class HashInfo
    {
        /// <summary>
        /// Hash
        /// </summary>
        public string Hash;

        /// <summary>
        /// Количество items при регистрации (нужно в TrimCache)
        /// </summary>
        public Int32 TotalItems;
    }

    /// <summary>
    /// Класс-хэшей
    /// </summary>
    public class HashesStorage: LocalStorageBase<HashEntity>
    {

        /// <summary>
        /// Конструктор
        /// </summary>
        public HashesStorage()
		{
        }

        /// <summary>
        /// Потоконезащищенный метод.
        /// </summary>
        /// <returns></returns>
        private HashEntity GetInternal(Int32 type,Int32 sorting,Int32 itemStatus,Int32 parentId = 0)
        {
            // A slice is keyed by type, sorting, item status and parent; duplicate rows for one
            // key yield null, as if no hash were stored.
            var items = _connection.Query<HashEntity>("select * from "+_connection.GetMapping<HashEntity>().TableName+ " where Type = ? and Sorting = ? and ItemStatus = ? and ParentId = ?", type, sorting,itemStatus,parentId);
            if (items.Count == 1)
            {
                return items[0];
            }
            return null;
        }
        
        /// <summary>
        /// Получить дату последнего обновления
        /// </summary>
        /// <returns></returns>
        public DateTime LastUpdateDate(Int32 type, Int32 sorting,Int32 itemStatus,Int32 parentId = 0)
        {
            var entry = GetInternal(type, sorting,itemStatus,parentId);
            // MinValue means "never updated", so callers comparing against it treat the slice as
            // stale.
            return entry != null ? entry.LastUpdate : DateTime.MinValue;
        }

        /// <summary>
        /// Обновить дату
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sorting"></param>
        /// <param name="itemStatus"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public void UpdatedHash(Int32 type, Int32 sorting,Int32 itemStatus,Int32 parentId = 0)
        {
            // Only touches an existing row; without a prior Add nothing is recorded and the slice
            // stays stale.
            var entry = GetInternal(type, sorting,itemStatus,parentId);
            if (entry != null)
            {
                // Local time, not UTC; comparisons must use the same clock.
                entry.LastUpdate = DateTime.Now;
                _connection.Update(entry);
            }
        }

        /// <summary>
        /// Сбросить hash для принудительного выполнения запроса в конкретный слайс. Нужно для чтения в фоне.
        /// </summary>
        public void ResetHash(Int32 type, Int32 sorting, Int32 itemStatus, Int32 parentId = 0)
        {
            // Sets the date to MinValue instead of deleting the row, so the hash and total survive
            // but the next check forces a request.
            var entry = GetInternal(type, sorting, itemStatus, parentId);
            if (entry != null)
            {
                entry.LastUpdate = DateTime.MinValue;
                _connection.Update(entry);
            }
        }

        /// <summary>
        /// Получить hash
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sorting"></param>
        /// <param name="itemStatus"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public HashInfo Get(Int32 type, Int32 sorting, Int32 itemStatus, Int32 parentId = 0)
        {
            var entry = GetInternal(type, sorting, itemStatus, parentId);
            // Returns null when the slice has no row or has duplicates.
            if (entry == null)
                return null;
            var info = entry.ConvertTo<HashInfo>();
            info.TotalItems = entry.TotalPages;
            return info;
        }

        /// <summary>
        /// Добавить hash
        /// </summary>
        /// <param name="type"></param>
        /// <param name="hash"></param>
        /// <param name="sorting"></param>
        /// <param name="itemStatus"></param>
        /// <param name="parentId"></param>
        public void Add(Int32 type, HashInfo hash, Int32 sorting, Int32 itemStatus,Int32 parentId = 0)
        {
            var entry = new HashEntity();
            // The static lock spans all HashesStorage instances so two concurrent Adds cannot both
            // see no row and insert duplicates; the other methods do not take it.
            lock (_lock_object)
            {
                var items = _connection.Query<HashEntity>("select * from " + _connection.GetMapping<HashEntity>().TableName + " where Type = ? and Sorting = ? and ItemStatus = ? and ParentId = ?", type, sorting, itemStatus, parentId);
                // Here the first of several matches is updated, while reads return null on
                // duplicates; with more than one row, Add does not make Get succeed.
                if (items.Count > 0)
                {
                    entry = items[0];
                    entry.Hash = hash.Hash;
                    // TotalItems is stored in TotalPages, and the same mapping must hold when
                    // converting back to HashInfo.
                    entry.TotalPages = hash.TotalItems;
                    _connection.Update(entry);
                }
                else
                {
                    entry.Hash = hash.Hash;
                    entry.TotalPages = hash.TotalItems;
                    entry.Type = type;
                    entry.ParentId = parentId;
                    entry.Sorting = sorting;
                    entry.ItemStatus = itemStatus;
                    _connection.Insert(entry);
                }
            }
        }
        /// <summary>
        /// Очистить кэш от данных.
        /// </summary>
        public override void ClearStorage()
        {
            // Types 4 and 5 survive cleanup, matching PageStorage.ClearStorage so kept pages keep
            // their hashes.
            _connection.Execute("delete from " + _connection.GetMapping<HashEntity>().TableName + " where Type not in (4, 5)");
        }

        #region Переменные

        private static object _lock_object = new object();

        #endregion
    }
}
