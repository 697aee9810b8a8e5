/*
 * Numbers three light source kinds from one, leaving zero without a named member.
 */
namespace Title3DAdapter
{
    public enum LightSourceType : int
    {
        Direction = 1,
        Dot = 2,
        Spot = 3,
    }
}
