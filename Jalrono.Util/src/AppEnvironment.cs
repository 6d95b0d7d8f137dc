namespace Jalrono.Util.ApplicationConstants.Applications {
    /// <summary>
    /// The assembly build number names the environment (DEV -> TEST -> PROD).
    /// </summary>
    public enum AppEnvironment {
        Development = 0,
        Test = 1,
        Production = 2
    }
}
