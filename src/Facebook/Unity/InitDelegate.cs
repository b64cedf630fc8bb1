namespace Facebook.Unity
{
    /// <summary>
    /// Defines the custom delegate for Facebook.init callback.
    /// </summary>
    public delegate void InitDelegate();
}
