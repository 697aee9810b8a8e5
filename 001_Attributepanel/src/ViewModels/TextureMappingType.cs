namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The texture mapping value that the X, Y and Z values edit.
    /// </summary>
    public enum TextureMappingType
    {
        Position,
        Rotate,
        Resize
    }
}
