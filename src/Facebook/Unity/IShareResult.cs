namespace Facebook.Unity
{
    /// <summary>
    /// Result container for share results.
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post id of the newly created share.
        /// </summary>
        string PostId { get; }
    }
}
