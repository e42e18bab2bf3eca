namespace GALRARIX.CommonClasses
{
    /// <summary>
    /// Result code of a reply that carries no error.
    /// </summary>
    public enum ErrorCodes
    {
        Success = 0
    }
}
