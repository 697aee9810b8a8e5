/*
 * Pairs the minus and plus direction of each axis, in the order Z, X, then Y.
 */
namespace Title3DAdapter
{
    public enum TextureNormal
    {
        ZMinus = 0,
        ZPlus = 1,
        XMinus = 2,
        XPlus = 3,
        YMinus = 4,
        YPlus = 5,
    }
}
