/*
 * Exception tagged ErrorCode.DuplicateRequest. Its fixed Russian description says a request was
 * repeated with the same parameters before the previous one completed.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class DuplicateRequestException : ExceptionBase
    {
        public DuplicateRequestException() : base(false) { }

        public DuplicateRequestException(string message, bool fatal = false) : base(message, fatal)
        {

        }

        public DuplicateRequestException(string message, Exception innerException, bool fatal = false) : base(message, innerException, fatal)
        {

        }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.DuplicateRequest; }
        }

        public override string ErrorDescription
        {
            // string.Format with no arguments returns this text unchanged, since it has no
            // placeholders; the constructor message does not affect it.
            get { return string.Format("Повторный запрос с теми же параметрами, до того, как предыдущий был выполнен."); }
        }
    }
}
