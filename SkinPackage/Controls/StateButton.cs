using System.Windows.Controls;

namespace SkinPackage.Controls
{
    /// <summary>
    /// The skin's button.
    /// </summary>
    public class StateButton : Button
    {
    }
}
