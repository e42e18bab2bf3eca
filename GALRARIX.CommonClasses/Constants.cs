/*
 * Holds app-wide settings as constants: paging defaults, local database and picture-cache
 * locations, timeouts, service credentials, and the auth endpoint paths that AuthHelper joins onto
 * GetTokenBaseUrl.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class Constants
    {
        public const Int32 ItemsOnPageDefault = 20;
        public const Int32 MaxPagesLoadDefault = 10;

        public const string InternalIdPrefix = "__Internal_";

        public const string DbName = "MDbase";

        public const string DbExtension = "db3";

        public const Environment.SpecialFolder DbFolder = Environment.SpecialFolder.Personal;

        public const string DbSubfolder = "Db";

        public const string DbVersion = "3";
        public const bool DbUpdateNeeded = false;
        public const string DbUpdateScript = "";

        public const Int32 ConnectionPoolSize = 10;

        public static readonly TimeSpan NightTimeBegin = new TimeSpan(23, 0, 0);
        /// <summary>
        /// 29 hours is 05:00 of the next day, so the end stays after the 23:00 start when the span
        /// crosses midnight.
        /// </summary>
        public static readonly TimeSpan NightTimeEnd = new TimeSpan(29, 0, 0);

        /// <summary>
        /// Both timeouts are one minute ten seconds.
        /// </summary>
        public static readonly TimeSpan ServiceTimeout = new TimeSpan(0, 1, 10);
        public static readonly TimeSpan FetchPictureTimeout = new TimeSpan(0, 1, 10);

        public const Environment.SpecialFolder PicturesFolder = Environment.SpecialFolder.Personal;
        public const string PicturesSubFolder = "PicCache";

        public static readonly TimeSpan HashUpdateInterval = new TimeSpan(0, 0, 0);

        /// <summary>
        /// Built at compile time from DbVersion, so changing DbVersion changes this string too.
        /// </summary>
        public const string AppVersion = "BL:0.0.1, DB:" + DbVersion;

        public const string TimeLogPath = "/Users/developer/";

        public const bool AppendTimeLog = false;

        public const string ServiceEndpointAddress = "https://m.service.example/";

        public const string GeocodeEndpoint = "http://geocode-maps.yandex.ru/1.x/?format=json&results=20&geocode=#TEXT#";

        public const string ServiceLogin = "SERVICE_LOGIN";

        public const string ServicePassword = "SERVICE_PASSWORD";

        public const string BanksAndMeasureUnitsSecretKey = "BANKS_AND_MEASURE_UNITS_SECRET_KEY";

        /// <summary>
        /// Read from the environment on every access, so a changed variable takes effect on the
        /// next read. Trailing slashes are trimmed because each relative path below starts with
        /// "/". The built-in address is used only when the variable is unset.
        /// </summary>
        public static string GetTokenBaseUrl => System.Environment.GetEnvironmentVariable("GALRARIX_SERVICE_URL")?.TrimEnd('/') ?? "https://m.service.example";

        public const string GetTokenRelativeUrl = "/Auth/LogOn";

        public const string LogoutRelativeUrl = "/Auth/LogOff";

        public const string RefreshTokenRelativeUrl = "/Auth/Refresh";

        public const string ClientId = "client";

        public const string ClientSecret = "secret";
    }
}
