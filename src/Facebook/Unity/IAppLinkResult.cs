namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result type for calls to app link.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the targent url of the link.
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Gets the target url of the app link.
        /// </summary>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the ref for thie app link.
        /// </summary>
        string Ref { get; }

        /// <summary>
        /// Gets the extra arguments that was stored with this link.
        /// </summary>
        IDictionary<string, object> Extras { get; }
    }
}
