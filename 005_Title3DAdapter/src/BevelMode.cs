/*
 * Enumerates bevel modes with explicit values from zero through eight.
 */
namespace Title3DAdapter
{
    public enum BevelMode
    {
        BEVEL_MODE_NONE = 0,
        BEVEL_MODE_FLAT = 1,
        BEVEL_MODE_ROUND = 2,
        BEVEL_MODE_CHISELED = 3,
        BEVEL_MODE_ROUND_CUT = 4,
        BEVEL_MODE_CUT_ROUND = 5,
        BEVEL_MODE_ROUND_ROUND = 6,
        BEVEL_MODE_CUT_CUT = 7,
        BEVEL_MODE_MAX = 8,

        /// <summary>
        /// The two entries from here on carry values greater than BEVEL_MODE_MAX.
        /// </summary>
        BEVLE_MASK_MODE = 9,
        BEVEL_FLAG_TWO_SIDE = 10,
    }
}
