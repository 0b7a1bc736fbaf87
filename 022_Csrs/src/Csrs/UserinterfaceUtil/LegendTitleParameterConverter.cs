/*
 * Builds a chart legend title from two bound collections of CsrsChartModel. The ScenarioName of
 * the first item in the first collection is used if it is set, then that of the second collection,
 * and an empty string is the fallback. The conversion works one way only.
 */
using Csrs.Common;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class LegendTitleParameterConverter : IMultiValueConverter
    {
        #region IMultiValueConverter implimentation
        /// <summary>
        /// Convert Scenario Name OR Load Condition to Legend Title
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string displayLegendScenairo = null, displayLegendHoldStatus = null;

            // Both values must be ObservableCollection<CsrsChartModel>; for null or any other
            // type, the as cast gives null and Any throws.
            if ((values[0] as ObservableCollection<CsrsChartModel>).Any()) displayLegendScenairo = (values[0] as ObservableCollection<CsrsChartModel>).First().ScenarioName;
            if ((values[1] as ObservableCollection<CsrsChartModel>).Any()) displayLegendHoldStatus = (values[1] as ObservableCollection<CsrsChartModel>).First().ScenarioName;

            // Example: if the first collection is empty and the second collection's first item is
            // named "X", the result is "X"; a null ScenarioName in the first collection also
            // passes the choice to the second.
            if (displayLegendScenairo != null) return displayLegendScenairo;
            if (displayLegendHoldStatus != null) return displayLegendHoldStatus;
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
