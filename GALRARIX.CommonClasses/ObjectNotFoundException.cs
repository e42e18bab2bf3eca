/*
 * Exception tagged ErrorCode.ObjectNotFound, whose fixed Russian description says no object with
 * the requested identifier was found.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class ObjectNotFoundException : ExceptionBase
    {
        /// <summary>
        /// Passes only false to the base; the other constructors also default fatal to false, so
        /// every form is non-fatal unless the caller asks otherwise.
        /// </summary>
        public ObjectNotFoundException() : base(false) { }

        public ObjectNotFoundException(string message, bool fatal = false) : base(message, fatal)
        {

        }

        public ObjectNotFoundException(string message, Exception innerException, bool fatal = false) : base(message, innerException, fatal)
        {

        }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.ObjectNotFound; }
        }

        public override string ErrorDescription
        {
            get { return string.Format("Объект с требуемым идентификатором не найден."); }
        }
    }
}
