namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result container for when making a request to the Game server.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the Request ID of the newly created request.
        /// </summary>
        string RequestID { get;  }
        
        /// <summary>
        /// Gets the Request Recipients of the newly created request.
        /// </summary>
        IEnumerable<string> To { get; }
    }
}
