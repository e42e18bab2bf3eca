/*
 * An exception that reports the ApiNotSupported error code with a fixed description telling the
 * user to update the application; every constructor makes it non-fatal unless told otherwise.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class ApiNotSupportedException : ExceptionBase
    {
        /// <summary>
        /// Passes only the fatal flag, always false, to the base class.
        /// </summary>
        public ApiNotSupportedException() : base(false)
        { }

        public ApiNotSupportedException(string message, bool fatal = false) : base(message, fatal)
        { }

        public ApiNotSupportedException(string message, Exception innerException, bool fatal = false) : base(message, innerException, fatal)
        { }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.ApiNotSupported; }
        }

        public override string ErrorDescription
        {
            // Fixed text, the same whatever message was passed to the constructor.
            get { return "Версия приложения устарела. Пожалуйста, обновите приложение."; }
        }
    }
}
