namespace Facebook.Unity
{
    /// <summary>
    /// Defines the custom delegate for facebook client hide unity callback.
    /// </summary>
    /// <param name="isUnityShown">If the unity is shown afterwards.</param>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
