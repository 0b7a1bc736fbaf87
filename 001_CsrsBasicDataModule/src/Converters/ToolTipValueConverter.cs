/*
 * Turns a bound frame number into tooltip text with that frame's distance from AE, found in the
 * shared frame table; a value with no matching frame is returned unchanged.
 */
using Csrs.DataModel.Entities;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Csrs.BasicDataModule.Converters
{
    public class ToolTipValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                int frno;
                // An unparsable value leaves frno at 0, so it can still match a frame numbered 0.
                int.TryParse(value.ToString(), out frno);
                FrameLocation frameLocation = FrameTableModel.Instance.FLCollection.FirstOrDefault(p => p.FrameNumber.Value == frno);
                if (frameLocation != null)
                    return ("X = " + frameLocation.DistanceFromAE.Value.ToString("F3"));
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
