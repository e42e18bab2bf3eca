/*
 * Declares the client's own error numbers, grouped in tens: general failures, network and server,
 * authorization, contractors, then bills.
 */
namespace GALRARIX.CommonClasses
{
    /// <summary>
    /// Error codes the UI receives in ResponseHeader.errorCode. 0 is success (ErrorCodes.Success),
    /// so every error has a non-zero number.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// The gaps between the groups leave room for new members; existing members keep their
        /// numbers because the UI reads them.
        /// </summary>
        Unknown = 1,
        LibraryError = 2,
        InvalidArgument = 3,
        NullArgument = 4,
        NotInitialized = 5,
        ObjectNotFound = 6,
        DuplicateRequest = 7,
        NotModified = 8,
        Cache = 9,
        /// <summary>
        /// NotAllowedInDemoException reports this value.
        /// </summary>
        NotAllowedInDemo = 10,

        NetworkError = 20,
        ServerCommunicationError = 21,
        ServerTimeout = 22,
        ServerError = 23,
        ApiNotSupported = 24,
        InvalidRequestSignature = 25,

        /// <summary>
        /// These names match ServerErrorCodes but the numbers differ (30 here, 30400 there), so
        /// casting one enum to the other gives a wrong code.
        /// </summary>
        NotAuthorized = 30,
        IncorrectLoginOrPassword = 31,
        AccountDoesNotSupportMobileApplication = 32,
        AccessDenied = 33,
        SubscriptionExpired = 34,

        ContractorDuplicate = 40,
        ContractorNotFound = 41,
        ContractorCanNotBeDeleted = 42,

        BillNotFound = 50,
        BillCanNotBeDeleted = 51
    }
}
