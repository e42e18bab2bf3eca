/*
 * Exception for a damaged local data cache: it reports ErrorCode.Cache and a fixed Russian
 * description, whatever message was passed to the constructor.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class CacheCorruptionException : ExceptionBase
    {
        /// <summary>
        /// Passes only false to the base, matching the fatal default of the other constructors.
        /// </summary>
        public CacheCorruptionException() : base(false) { }

        public CacheCorruptionException(string message, bool fatal = false) : base(message, fatal)
        {

        }

        public CacheCorruptionException(string message, Exception innerException, bool fatal = false) : base(message, innerException, fatal)
        {

        }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.Cache; }
        }

        public override string ErrorDescription
        {
            get { return string.Format("Локальный кэш данных поврежден."); }
        }
    }
}
