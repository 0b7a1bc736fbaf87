/*
 * Lets a group of boolean controls select one EnumDesignLoadScenario, with each control bound to a
 * converter parameter that names a scenario: "Seagoing", "HAT", "FAS", "FAH" or "BWE". Convert
 * answers true only for a control whose parameter matches the current scenario, and ConvertBack
 * returns the named scenario when its control turns true. A null value yields Binding.DoNothing in
 * both directions. The parameter must not be null, because ToString is called on it.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class LoadScenarioToBooleanConverter : IValueConverter
    {
        #region IValueConverter Implementation

        /// <summary>
        /// Convert EnumDesignLoadScenario to boolean value using parameter values
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return System.Windows.Data.Binding.DoNothing;
            }
            // The string form is parsed, so the value may be the enum or its name; a name that is
            // not an EnumDesignLoadScenario member makes Enum.Parse throw.
            var scenario = (EnumDesignLoadScenario)Enum.Parse(typeof(EnumDesignLoadScenario), value.ToString());
            // The checks run in order and the first match returns; the parameter text is compared
            // with case-sensitive ordinal string equality.
            if (parameter.ToString() == "Seagoing" && scenario == EnumDesignLoadScenario.Seagoing)
            {
                return true;
            }
            if (parameter.ToString() == "HAT" && scenario == EnumDesignLoadScenario.HAT)
            {
                return true;
            }
            if (parameter.ToString() == "FAS" && scenario == EnumDesignLoadScenario.FAS)
            {
                return true;
            }
            if (parameter.ToString() == "FAH" && scenario == EnumDesignLoadScenario.FAH)
            {
                return true;
            }
            if (parameter.ToString() == "BWE" && scenario == EnumDesignLoadScenario.BWE)
            {
                return true;
            }

            return false;
        }   

        /// <summary>
        /// Convert boolean value to EnumDesignLoadScenario
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return System.Windows.Data.Binding.DoNothing;
            }
            // Input that is not a bool throws here; for example, true with the parameter "FAS"
            // returns EnumDesignLoadScenario.FAS.
            var boolResult = (bool)value;
            if (parameter.ToString() == "Seagoing" & boolResult)
            {
                return EnumDesignLoadScenario.Seagoing;
            }
            if (parameter.ToString() == "HAT" & boolResult)
            {
                return EnumDesignLoadScenario.HAT;
            }
            if (parameter.ToString() == "FAS" & boolResult)
            {
                return EnumDesignLoadScenario.FAS;
            }
            if (parameter.ToString() == "FAH" & boolResult)
            {
                return EnumDesignLoadScenario.FAH;
            }
            if (parameter.ToString() == "BWE" & boolResult)
            {
                return EnumDesignLoadScenario.BWE;
            }
            // False input, or a parameter outside the five names, ends here and returns a boolean.
            return false;
        }
        #endregion
    }
}
