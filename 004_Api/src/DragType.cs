namespace Api
{
    /// <summary>
    /// Preview player selected drag type enum.
    /// </summary>
    public enum DragType
    {
        /// <summary>
        /// Kind of change a preview drag applies to the object.
        /// </summary>
        Move,
        Rotate,
        Resize
    }
}
