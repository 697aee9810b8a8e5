/*
 * Requires each keyframe value to expose a read-only time as a double.
 */
namespace Title3DAdapter
{
    public interface IKeyframeValue
    {
        double Time { get; }
    }
}
