namespace Api
{
    /// <summary>
    /// Mouse button used for a preview player drag.
    /// </summary>
    public enum DragMouseType
    {
        /// <summary>
        /// Mouse button reported with a drag.
        /// </summary>
        LeftButton,
        RightButton,
        MiddleButton,
        /// <summary>
        /// A plain drag and a Ctrl-drag, which makes a detailed change.
        /// </summary>
        Normal,
        Detailed
    }
}
