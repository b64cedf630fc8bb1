namespace Facebook.Unity
{
    /// <summary>
    /// Unity Platform
    /// </summary>
    public enum FacebookUnityPlatform
    {
        /// <summary>
        /// Not initialized.
        /// </summary>
        Unknown,

        /// <summary>
        /// Unity Android
        /// </summary>
        Android,

        /// <summary>
        /// Unity iOS
        /// </summary>
        IOS,

        /// <summary>
        /// Unity WebGL
        /// </summary>
        WebGL, 

        /// <summary>
        /// For backwards compatiblity when Unity WebPlayer was not a build
        /// target. The web unity facebook sdk looks incredibly alot like
        /// WebPlayer so sometiems it returns that. If you check this do not
        /// rely on that the user is actually building for WebPlayer.
        /// Treat this as WebGL
        /// </summary>
        WebPlayer,
    }
}
