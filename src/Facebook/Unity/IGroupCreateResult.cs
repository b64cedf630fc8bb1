namespace Facebook.Unity
{
    /// <summary>
    /// Result container for when making a request to the Game server.
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the Request ID of the newly created request.
        /// </summary>
        string GroupId { get; }
    }
}
