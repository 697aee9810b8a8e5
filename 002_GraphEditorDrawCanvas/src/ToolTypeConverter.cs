/*
 * Converts a ShapeToolType to true when its enum name equals the converter parameter string, so
 * Line with the parameter "Line" gives true; a value that has no name gives null, which matches
 * only a null parameter.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace GraphEditor.DrawCanvas
{
    [ValueConversion(typeof(ShapeToolType), typeof(bool))]
    public class ToolTypeConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String shapeTool = Enum.GetName(typeof(ShapeToolType), value);
            return shapeTool == (String)parameter;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new NotSupportedException(GetType().Name + string.Empty);
        }
        #endregion
    }
}
