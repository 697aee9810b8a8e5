using System.Windows;

namespace SkinPackage
{
    /// <summary>
    /// Base of the program's own dialog windows.
    /// </summary>
    public class CustomWindowBase : Window
    {
    }
}
