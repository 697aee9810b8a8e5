using System;
using System.Globalization;
using System.Windows.Data;

namespace Attributepanel.Misc
{
    /// <summary>
    /// Hands several bound values to a command as one object array.
    /// </summary>
    public class ObjectArrayConverter : IMultiValueConverter
    {
        public static readonly ObjectArrayConverter Instance = new ObjectArrayConverter();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
