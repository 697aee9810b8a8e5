/*
 * Six camera directions, with opposite pairs three apart: Left 0 and Right 3.
 */
namespace Attributepanel.ViewModels
{
    public enum CameraDirectionType
    {
        Left = 0, 
        Front = 1,
        Bottom = 2, 
        Right = 3, 
        Back = 4, 
        Top = 5
    }
}
