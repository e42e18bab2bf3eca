using GALRARIX.CommonClasses;
using System;
using System.Diagnostics.Contracts;

namespace GALRARIX.LocalStorage
{
    /// <summary>
    /// Данные в базе хранятся в таблице SettingsEntity по ключу 0.
    /// Если хранилище пустое - появится настройка по умолчанию.
    /// </summary>
    public class SettingsStorage : SingleEntityStorage<SettingsEntity>
    {
        #region Constructor

        /// <summary>
        /// Конструктор проверяет, создается ли таблица SettingsEntity, если нет - создает.
        /// </summary>
        public SettingsStorage()
            : base(true)
        {
            // A stored row without a device id is treated as missing: a default is written, then
            // read back so callers see the saved state.
            OnFetchData += dataEntry =>
                {
                    if (dataEntry.UniqueDeviceId.IsNullOrEmpty())
                    {
                        Set(GetDefault());
                        return Get();
                    }
                    else
                    {
                        return dataEntry;
                    }
                };
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Keeps the demo-mode flag of an existing row so regenerating the device id does not
        /// switch demo mode off.
        /// </summary>
        protected override SettingsEntity GetDefault()
        {
            var result = new SettingsEntity();
            if (HasValue())
            {
                result.IsDemoMode = Get().IsDemoMode;
            }
            // Guid.ToString() gives the "D" format, so this yields 32 hex digits, e.g.
            // "3f2504e04f8941d39a0c0305e82c3301"; the brace removal has no effect on that format.
            result.UniqueDeviceId = Guid.NewGuid().ToString().Replace("-", string.Empty).Replace("{",string.Empty).Replace("}",string.Empty);
            return result;
        }

        /// <summary>
        /// Получить Unique Id устройства. Для сервера.
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceUniqueId()
        {
            // Opens a separate storage each call and disposes it; on first use this also creates
            // and saves the device id.
            using (var storage = new SettingsStorage())
            {
                return storage.Get().UniqueDeviceId;
            }
        }

        /// <summary>
        /// Значение по имени. Токен доступа (EntitiesCommonNames.AccessToken) хранится частями в строке
        /// настроек (RefreshToken, FirmId); без сохраненного RefreshToken токена нет (null).
        /// </summary>
        public T Get<T>(string key) where T : class, new()
        {
            var entity = Get();
            if (key != EntitiesCommonNames.AccessToken || entity.RefreshToken.IsNullOrEmpty())
                return null;
            return entity.ConvertTo<T>();
        }

        #endregion

        /// <summary>
        /// Хранилище настроек не очищается.
        /// </summary>
        public override void ClearStorage()
        {
        }
   }
}
