namespace Facebook.Unity
{
    /// <summary>
    /// Result container for login.
    /// </summary>
    public interface ILoginResult : IResult
    {
        /// <summary>
        /// Gets the result access token.
        /// </summary>
        AccessToken AccessToken { get; }
    }
}
