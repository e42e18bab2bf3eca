namespace GALRARIX.CommonClasses
{
    /// <summary>
    /// ErrorCode values the web service puts into its response contracts (0 means no error).
    /// ServerErrorException maps them to ErrorCode. UnknownError and NoContent are set by the client
    /// itself: no reply from the authentication server, and a download that returned nothing.
    /// </summary>
    public enum ServerErrorCodes
    {
        UnknownError = -1,
        NoContent = 204,

        ServiceError = 30000,
        InvalidObject = 30100,
        ApiNotSupported = 30200,
        InvalidRequestSignature = 30300,

        NotAuthorized = 30400,
        IncorrectLoginOrPassword = 30401,
        AccountDoesNotSupportMobileApplication = 30402,
        AccessDenied = 30403,
        SubscriptionExpired = 30404,

        ContractorDuplicate = 31000,
        ContractorNotFound = 31001,
        ContractorCanNotBeDeleted = 31002,

        BillNotFound = 32000,
        BillCanNotBeDeleted = 32001
    }
}
