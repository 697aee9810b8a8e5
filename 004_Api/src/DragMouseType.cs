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
        MiddleButton
    }
}
