/*
 * Names two axis directions, with the vertical one as zero.
 */
namespace Title3DAdapter
{
    public enum AxisDir
    {
        VERTICAL_AXIS = 0,
        HORIZNOTAL_AXIS = 1,
    }
}
