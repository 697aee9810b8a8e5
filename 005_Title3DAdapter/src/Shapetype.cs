/*
 * Numbers ten geometric shape kinds explicitly from zero to nine, one value each.
 */
namespace Title3DAdapter
{
    public enum Shapetype
    {
        Cone = 0,
        Cube = 1,
        Cylinder = 2,
        Pyramid = 3,
        Sphere = 4,
        Metaball = 5,
        MetaEllipsoid = 6,
        Torus = 7,
        Frustum = 8,
        SingleCone = 9,
    }
}
