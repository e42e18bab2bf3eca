/*
 * Exception tagged ErrorCode.NotInitialized. Its fixed Russian description tells the user the
 * application is not initialized and asks them to close and restart it.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class NotInitializedException : ExceptionBase
    {
        /// <summary>
        /// Passes only false to the base, the same fatal default the other constructors use.
        /// </summary>
        public NotInitializedException() : base(false) { }

        public NotInitializedException(string message, bool fatal = false) : base(message, fatal)
        {

        }

        public NotInitializedException(string message, Exception innerException, bool fatal = false) : base(message, innerException, fatal)
        {

        }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.NotInitialized; }
        }

        public override string ErrorDescription
        {
            get { return string.Format("Приложение не инициализировано, пожалуйста, закройте и запустите приложение еще раз."); }
        }
    }
}
