namespace Api
{
    /// <summary>
    /// Screen mode setting of a title; no member is named yet.
    /// </summary>
    public enum DirectionEnum
    {
    }
}
