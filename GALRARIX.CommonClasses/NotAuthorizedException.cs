/*
 * An exception for a caller who is not signed in, reporting ErrorCode.NotAuthorized (30) with a
 * fixed Russian prompt to sign in.
 */
using System;

namespace GALRARIX.CommonClasses
{
    public class NotAuthorizedException : ExceptionBase
    {
        public NotAuthorizedException() : base(false) { }

        public override ErrorCode ErrorCode
        {
            get { return ErrorCode.NotAuthorized; }
        }

        public override string ErrorDescription
        {
            // The getter always returns this text, whatever a caller sets.
            get { return string.Format("Пользователь не авторизован. Пожалуйста, войдите в приложение."); }
        }
    }
}
