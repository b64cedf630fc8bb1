namespace Facebook.Unity
{
    /// <summary>
    /// Defines the custom delegate for result callback.
    /// </summary>
    /// <typeparam name="T">The facebook result type.</typeparam>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
