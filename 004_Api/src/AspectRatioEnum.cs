namespace Api
{
    /// <summary>
    /// Aspect ratio enum:Mainly for secnce setting
    /// </summary>
    public enum AspectRatioEnum
    {
        /// <summary>
        /// Names are used as they stand, so renaming them changes any value stored or bound by
        /// name.
        /// </summary>
        Standard,
        WidScreen,
        WidScreen2TO1
    }
}
