/*
 * Exception tagged ErrorCode.NotModified, with a fixed Russian description saying the data did not
 * change, regardless of any constructor message.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class NotModifiedException : ExceptionBase
    {
        public NotModifiedException() : base(false) { }

        public NotModifiedException(string message, bool fatal = false) : base(message, fatal)
        {

        }

        public NotModifiedException(string message, Exception innerException, bool fatal = false) : base(message, innerException, fatal)
        {

        }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.NotModified; }
        }

        /// <summary>
        /// The text is fixed, so the message given to a constructor does not change this
        /// description.
        /// </summary>
        public override string ErrorDescription
        {
            get { return string.Format("Данные не изменились."); }
        }
    }
}
