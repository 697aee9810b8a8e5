using System.Windows;
using System.Windows.Media;

namespace SkinPackage.Controls.ToolTipControl.Util
{
    public static class VisualTree
    {
        /// <summary>
        /// The first ancestor of the element that is a T, else null.
        /// </summary>
        public static T FindAssignableParent<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
