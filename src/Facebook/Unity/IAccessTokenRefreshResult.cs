namespace Facebook.Unity
{
    /// <summary>
    /// Result container for access token refresh requests
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// The access token returned by the refresh. Error and Cancelled come from IResult.
        /// </summary>
        AccessToken AccessToken { get; }
    }
}
