/*
 * Lists texture mapping kinds implicitly from zero, so None is the enum's default.
 */
namespace Title3DAdapter
{
    public enum TextureType
    {
        None,
        Flat,
        Cylinder,
        Sphere,
        Reflect,
    }
}
