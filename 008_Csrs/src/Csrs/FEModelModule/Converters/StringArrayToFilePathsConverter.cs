/*
 * Shows a collection of file paths as one line of quoted, comma-separated text, and parses such
 * text back into a collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;


namespace Csrs.FEModelModule.Converters
{
    public class StringArrayToFilePathsConverter : IValueConverter
    {
        private string SPLIT = ", ";
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
            {
                return Binding.DoNothing;
            }

            ObservableCollection<string> filePaths = value as ObservableCollection<string>;
            // Each path is trimmed of spaces and quotes and then wrapped in one pair of quotes, so
            // a.txt and "b.txt" give "a.txt", "b.txt".
            return string.Join(this.SPLIT, filePaths.Select(p => "\"" + p.Trim(' ', '"') + "\""));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
            {
                return Binding.DoNothing;
            }

            List<string> result = new List<string>();

            if(string.IsNullOrEmpty(value.ToString()))
            {
                return result;
            }

            // Splitting happens on every comma, so a path that contains a comma becomes two
            // entries. Empty text returns an empty List instead of an ObservableCollection.
            return new ObservableCollection<string>(value.ToString().Split(',').Select(p => p.Trim(' ', '"')));
            
        }
    }
}
