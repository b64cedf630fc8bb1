namespace Facebook.Unity
{
    using UnityEngine;

    /// <summary>
    /// Modes to control which way share dialog completes the share.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// Lets the underlying sdk choose on how the post gets created.
        /// </summary>
        AUTOMATIC = 0,

        /// <summary>
        /// Will make the sdk try to create post within the current signed in
        /// Facebook application.
        /// </summary>
        NATIVE,

        /// <summary>
        /// Will make the sdk try to create post within the browser.
        /// </summary>
        WEB,

        /// <summary>
        /// Will emulates the experience the user gets when they post to their
        /// feed from Facebook.com
        /// </summary>
        FEED,
    }
}
