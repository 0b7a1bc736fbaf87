using Csrs.DataModelEntities.Model;
using Csrs.UserinterfaceUtil;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Csrs.LoadsModule.Converters
{
    /// <summary>
    /// Foreground of a hold's mass cell in the BC local load pattern grid, from the pattern and the
    /// hold's mass content: blue while the hold carries cargo, black for an empty hold ("0").
    /// </summary>
    public class CargoHoldLoadCondFGColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string massContent = values.Length > 1 && values[1] != null ? values[1].ToString() : CargoMassHoldDD.None;
            return massContent == CargoMassHoldDD.None ? Brushes.Black : Brushes.Blue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Tooltip of a hold's mass cell: the mass content string itself (e.g. "MBLK+0.1*MH"), and back.
    /// </summary>
    public class CargoHoldLoadCondTooltipUseStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : value.ToString();
        }
    }

    /// <summary>
    /// Foreground of a ballast tank cell, from the pattern and the tank's filled-state input type:
    /// the font colour of that input type (InputTypeToFontColor).
    /// </summary>
    public class InputTypeConditionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            IValueConverter fontColor = new InputTypeToFontColor();
            return fontColor.Convert(values.Length > 1 ? values[1] : null, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>The same foreground of a tank cell under the name the OT load pattern grid gives it, with its shared instance.</summary>
    public class LoadCasesPatternGridBallastToForegroundConverter : InputTypeConditionConverter
    {
        public static readonly LoadCasesPatternGridBallastToForegroundConverter Instance = new LoadCasesPatternGridBallastToForegroundConverter();
    }

    /// <summary>The hold cell foreground, the hold cell tooltip and the tank cell foreground under the names the BC control view gives them.</summary>
    public class CellForegroundColorConverter : CargoHoldLoadCondFGColorConverter { }
    public class LoadPatternComboBoxToolTipValueConverter : CargoHoldLoadCondTooltipUseStringConverter { }
    public class CellForegroundBallastTankColorConverter : InputTypeConditionConverter { }
}
