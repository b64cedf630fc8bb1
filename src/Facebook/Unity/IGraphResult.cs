namespace Facebook.Unity
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Result container for when making a request to the Graph server.
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the resulting list cast to IList type.
        /// </summary>
        IList<object> ResultList { get; }

        /// <summary>
        /// Gets the resulting texture when a call is made to fetch a profile
        /// image.
        /// </summary>
        /// <value>The texture.</value>
        Texture2D Texture { get; }
    }
}
