/*
 * Turns a bound list into its element count for display. Any value that is not an IList, including
 * null, makes Convert throw ArgumentException, and ConvertBack always throws
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace FA.UIFrameShared.CustomControls
{
    public class ItemsToItemCountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as IList;
            if (list != null)
            {
                return list.Count;
            }

            throw new ArgumentException("value should be a List Implementation", "value");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
