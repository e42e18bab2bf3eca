namespace GALRARIX.CommonClasses
{
    /// <summary>
    /// How the app gets its configuration (ApplicationContext.ConnectionType; 0 means not set).
    /// With File the configuration is not fetched from the server again.
    /// </summary>
    public enum ConnectionType
    {
        File = 1
    }
}
