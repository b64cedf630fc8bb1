namespace Facebook.Unity
{
    /// <summary>
    /// Open graph action type.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// The send action type.
        /// </summary>
        SEND,

        /// <summary>
        /// The ask for action type.
        /// </summary>
        ASKFOR,

        /// <summary>
        /// The turn action type.
        /// </summary>
        TURN
    }
}
