/*
 * Base exception carrying a fatal flag fixed at construction, plus an app-level error code and
 * description that subclasses such as ServerErrorException override.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class ExceptionBase : Exception
    {
        private bool _fatal;

        public ExceptionBase(bool fatal = false)
        {
            _fatal = fatal;
        }

        public ExceptionBase(string message, bool fatal = false) : base(message)
        {
            _fatal = fatal;
        }

        public ExceptionBase(string message, Exception innerException, bool fatal) : base(message, innerException)
        {
            _fatal = fatal;
        }

        public bool Fatal => _fatal;

        public virtual ErrorCode ErrorCode => ErrorCode.Unknown;

        public virtual string ErrorDescription
        {
            // Fixed "unknown error" text; the setter discards whatever is assigned.
            get => "Неизвестная ошибка";
            // ReSharper disable once ValueParameterNotUsed
            set { }
        }
    }
}
