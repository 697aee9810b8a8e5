namespace Api
{
    /// <summary>
    /// Left is 0, so it cannot be tested with HasFlag; that test is always true.
    /// </summary>
    [System.Flags]
    public enum TextAlignTypes
    {
        Left = 0,
        Right = 1,
        Centered = 2,
        Bottom = 4
    }
}
