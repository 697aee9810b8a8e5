namespace Api
{
    /// <summary>
    /// Texture color face type.
    /// </summary>
    public enum ColorFaceType
    {
        /// <summary>
        /// Values 0 to 5 are used directly as texture indexes on the render target.
        /// </summary>
        FirstFace,
        SecondFace,
        ThirdFace,
        FourFace,
        FiveFace,
        SixFace
    }
}
