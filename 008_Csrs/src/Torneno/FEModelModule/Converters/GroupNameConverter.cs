/*
 * Shortens a group name for display by cutting it at its first underscore, and leaves names
 * without an underscore unchanged.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace Csrs.FEModelModule.Converters
{
    public class GroupNameConverter : IValueConverter
    {
        public GroupNameConverter()
        {

        }
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            string groupName = (string)value;
            string returnGroupName = groupName;
            if (groupName.Contains("_"))
            {
                int indexOfUnderline = groupName.IndexOf("_");
                // An underscore at index 0 would leave an empty prefix, so such names are returned
                // whole: "Beam_01" becomes "Beam", while "_01" stays "_01".
                if (indexOfUnderline > 0)
                {
                    returnGroupName = groupName.Substring(0, indexOfUnderline);
                }
            }
            return returnGroupName;
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
