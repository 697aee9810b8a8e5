/*
 * Lists object kinds with implicit values, so None is zero and the enum's default.
 */
namespace Title3DAdapter
{
    public enum ObjectType
    {
        None,
        Title,
        Graphics ,
        LatheObject ,
        Geometric,
    }
}
