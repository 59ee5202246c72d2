/*
 * Turns a ListViewItem into its zero-based row number as text, for XAML bindings that show a
 * running index. The conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ObsaTra
{
    public class IndexConverter : IValueConverter
    {
        public object Convert(object value, Type TargetType, object parameter, CultureInfo culture)
        {


            // The bound value must be the item container itself; any other object makes the cast
            // throw InvalidCastException.
            var item = (ListViewItem)value;
            var listView = ItemsControl.ItemsControlFromItemContainer(item) as ListView;
            // Yields -1 when the item has no owning ListView. The third row of a list gives "2".
            var index = listView == null ? -1 : listView.ItemContainerGenerator.IndexFromContainer(item);

            return (index.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter,
        CultureInfo culture)
        {
            // Only source-to-target binding is supported, so any TwoWay or OneWayToSource use
            // fails here.
            throw new NotSupportedException();
        }
    }
}
