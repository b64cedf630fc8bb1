namespace Facebook.Unity
{
    /// <summary>
    /// Internal result interface
    /// </summary>
    internal interface IInternalResult : IResult
    {
        /// <summary>
        /// Identifies the callback that this result belongs to.
        /// </summary>
        string CallbackId { get; }
    }
}
