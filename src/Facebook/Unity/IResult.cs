namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result container for method results.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Gets the resulting error or empty string when there is none.
        /// </summary>
        string Error { get; }

        /// <summary>
        /// Gets the resulting dictionary or null if there was none.
        /// </summary>
        IDictionary<string, object> ResultDictionary { get; }

        /// <summary>
        /// Gets the raw resulting JSON string from the method call.
        /// </summary>
        string RawResult { get; }

        /// <summary>
        /// Gets if the result was Canceled.
        /// </summary>
        /// <value>Is cancelled.</value>
        bool Cancelled { get; }
    }
}
