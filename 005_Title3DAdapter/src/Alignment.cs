/*
 * Lists three alignment choices, numbered explicitly from zero upward.
 */
namespace Title3DAdapter
{
    public enum Alignment
    {
        AlignLeft = 0,
        AlignCenter = 1,
        AlignRight = 2,
    }
}
