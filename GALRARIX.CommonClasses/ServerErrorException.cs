/*
 * Exception for a nonzero error code returned by the server, keeping that raw code and description
 * beside the formatted message. ErrorCode translates the raw number into the app-wide ErrorCode
 * enum. ErrorDescription returns the server's own text in place of the base class's fixed one.
 * AuthHelper throws it from ThrowIfServerError.
 */
using System;
using System.Diagnostics;

namespace GALRARIX.CommonClasses
{
    public class ServerErrorException : ExceptionBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverErrorCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _serverErrorDescription;

        /// <summary>
        /// Leaves the code at 0 and the description null.
        /// </summary>
        public ServerErrorException() : base(false){ }

        public ServerErrorException(string message, int errCode, string errDescription = null, bool fatal = false) :
                                    base(message, fatal)
        {
            ServerErrorCode = errCode;
            ServerErrorDescription = errDescription;
        }

        public ServerErrorException(string message, int errCode, string errDescription, 
                                    Exception innerException, bool fatal = false) : 
                                    base(message, innerException, fatal)
        {
            ServerErrorCode = errCode;
            ServerErrorDescription = errDescription;
        }

        /// <summary>
        /// Set only by the constructors, so it cannot change after the exception is created.
        /// </summary>
        public int ServerErrorCode
        {
            get => _serverErrorCode;
	        private set => _serverErrorCode = value;
        }

        public string ServerErrorDescription
        {
            get => _serverErrorDescription;
	        private set => _serverErrorDescription = value;
        }

        public override ErrorCode ErrorCode
        {
            get
            {
                // The int is cast to ServerErrorCodes without a range check, so a number the enum
                // does not name, like any code not listed, falls to the default branch and reports
                // ServerError.
                switch ((ServerErrorCodes)ServerErrorCode)
                {
                    // ServiceError and InvalidObject both collapse into the generic ServerError;
                    // the remaining listed codes map one-to-one onto members of the same name.
                    case ServerErrorCodes.ServiceError:
                        return ErrorCode.ServerError;
                    case ServerErrorCodes.InvalidObject:
                        return ErrorCode.ServerError;
                    case ServerErrorCodes.ApiNotSupported:
                        return ErrorCode.ApiNotSupported;
                    case ServerErrorCodes.InvalidRequestSignature:
                        return ErrorCode.InvalidRequestSignature;

                    case ServerErrorCodes.ContractorDuplicate:
                        return ErrorCode.ContractorDuplicate;
                    case ServerErrorCodes.ContractorNotFound:
                        return ErrorCode.ContractorNotFound;
                    case ServerErrorCodes.ContractorCanNotBeDeleted:
                        return ErrorCode.ContractorCanNotBeDeleted;
                    case ServerErrorCodes.IncorrectLoginOrPassword:
                        return ErrorCode.IncorrectLoginOrPassword;
                    case ServerErrorCodes.AccountDoesNotSupportMobileApplication:
                        return ErrorCode.AccountDoesNotSupportMobileApplication;
                    case ServerErrorCodes.NotAuthorized:
                        return ErrorCode.NotAuthorized;
                    case ServerErrorCodes.BillNotFound:
                        return ErrorCode.BillNotFound;
                    case ServerErrorCodes.BillCanNotBeDeleted:
                        return ErrorCode.BillCanNotBeDeleted;
                    case ServerErrorCodes.AccessDenied:
                        return ErrorCode.AccessDenied;
                    case ServerErrorCodes.SubscriptionExpired:
                        return ErrorCode.SubscriptionExpired;
                    default:
                        return ErrorCode.ServerError;
                }
             }
        }

        /// <summary>
        /// May be null, or empty when AuthHelper had no description. Only the getter is overridden,
        /// so assignments still reach the base setter, which ignores them.
        /// </summary>
        public override string ErrorDescription
        {
            get => ServerErrorDescription;
        }
    }
}
