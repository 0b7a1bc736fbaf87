/*
 * Sets the visibility of the limit state tab from the current project's ship type and ignores the
 * bound value and the parameter: the tab is Visible for a tanker or a bulk carrier and Collapsed
 * for every other type.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class ShipTypetoTabVisibilityConverter : IValueConverter
    {
        #region IValueConverter Implementation

        /// <summary>
        /// Gets the visibility of Limit State Tab
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            
            // The project is fetched from SessionData on every call rather than taken from the
            // binding source.
            if (SessionData.GetInstance<CSRSProject>().GetShipType().ToShipType() == Common.CommonEntities.Enumeration.ShipType.Tanker ||
                SessionData.GetInstance<CSRSProject>().GetShipType() == Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way use is supported; any attempt to write a value back throws.
            throw new InvalidOperationException("Converter cannot convert back.");
        }
        #endregion
    }
}
