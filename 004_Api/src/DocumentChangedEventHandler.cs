namespace Api
{
    /// <summary>
    /// Document changed event handler.
    /// </summary>
    public delegate void DocumentChangedEventHandler();
}
