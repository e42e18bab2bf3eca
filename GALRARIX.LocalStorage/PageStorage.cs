using System;
using System.Collections.Generic;
using GALRARIX.CommonClasses;

namespace GALRARIX.LocalStorage
{
    /// <summary>
    /// Страничный кэш
    /// </summary>
    public class PageStorage : LocalStorageBase<PageEntity>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PageStorage() : base()
        {
        }

        /// <summary>
        /// Вычищает данные страничного кэша по определенному типу
        /// </summary>
        /// <param name="type"></param>
        public void DeleteForType(GenericEntityType type)
        {
            // Removes every page of the type regardless of sorting, status or parent; hashes for
            // that type stay.
            _connection.Execute("delete from PageEntity where Type = ?", type.ToInt());
        }

        /// <summary>
        /// Добавить данные в страничный кэш без родителя.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        public PageEntity AddEntry(GenericEntityType type, Int32 sorting, Int32 itemStatus, Int32 page, Byte[] data)
        {
            // Parent 0 stands for "no parent", matching the default parentId in GetPage.
            return AddEntry(type, sorting, itemStatus, page, 0, data);
        }

        /// <summary>
        /// Добавить данные в страничный кэш
        /// </summary>
        /// <param name="type"></param>
        /// <param name="page"></param>
        /// <param name="parentId"></param>
        public PageEntity AddEntry(GenericEntityType type, Int32 sorting, Int32 itemStatus, Int32 page,Int64 parentId, Byte[] data)
        {
            var entry = new PageEntity();
            entry.Type = type.ToInt();
            entry.Serialized = data;
            entry.Sorting = sorting;
            entry.Page = page;
            entry.ItemStatus = itemStatus;
            entry.ParentId = parentId;
            // The page stored before for the same key is replaced, so GetPage finds the latest one.
            _connection.Execute("delete from PageEntity where Page = ? and Type = ? and Sorting = ? and ItemStatus = ? and ParentId = ?", page, entry.Type, sorting, itemStatus, parentId);
            _connection.Insert(entry);
            return entry;
        }

        /// <summary>
        /// Получить данные из страничного кэша.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="page"></param>
        /// <param name="sorting"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public PageEntity GetPage(GenericEntityType type, Int32 page, Int32 sorting = 0, Int32 itemStatus = 0, Int32 parentId = 0)
        {
            List<PageEntity> pages = null;
            // The key must match what AddEntry stored, including parent 0 for parentless pages, or
            // the page is not found.
            pages = _connection.Query<PageEntity>("Select * from PageEntity where Page = ? and Type = ? and Sorting = ? and ItemStatus = ? and parentId = ?", page, type.ToInt(),sorting,itemStatus,parentId);
            return pages.Count > 0 ? pages[0] : null;
        }

        /// <summary>
        /// Очистить кэш от данных, кроме типов 4 и 5.
        /// </summary>
        public override void ClearStorage()
        {
            // Keeps types 4 and 5, same set as HashesStorage.ClearStorage; changing one list
            // without the other leaves pages and hashes out of step.
            _connection.Execute("delete from "+_connection.GetMapping<PageEntity>().TableName +" where Type not in (4, 5)");
        }
    }
}
