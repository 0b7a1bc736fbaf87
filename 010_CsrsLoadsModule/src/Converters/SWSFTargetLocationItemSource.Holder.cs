/*
 * Turns a station type value into an item source: the current load case's ship type decides
 * whether SelfInstanceHolder028 or SelfInstanceHolder012 builds the result.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;
namespace Csrs.LoadsModule.Converters
{
    public partial class SWSFTargetLocationItemSource : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value becomes the empty string, so either delegate always gets text.
            string stationType = (value == null) ? "" : value.ToString();

            ShipType shipType =
                InstanceHolder0122.Get(ShipTypeQuery.Get(CurrentLoadCase.Invoke()));

            if (shipType.Equals(ShipType.Unknown))
            {
                return SelfInstanceHolder028.Invoke(stationType);
            }
            return SelfInstanceHolder012.Invoke(stationType);
        }
    }
}
