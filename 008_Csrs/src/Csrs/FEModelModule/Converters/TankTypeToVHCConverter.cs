/*
 * Chooses what to show for a compartment value, with values[0] as the compartment type and
 * values[1] as the value. Numeric values are blanked for Void and Dry compartments and for zero;
 * otherwise the bound object itself is returned, not the parsed double.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.FEModelModule.Converters
{
    class TankTypeToVHCConverter : IMultiValueConverter 
    {
        public TankTypeToVHCConverter()
        {
            
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)      
        {          
            double _hc = 0.0;           
            
            if (double.TryParse(values[1].ToString(), out _hc))
            {
                //Void
                if (values[0].ToString() == CompartmentTankType.Void.ToString())
                {
                    return "";
                }

                //Dry
                if (values[0].ToString() == CompartmentTankType.Dry.ToString())
                {
                    return "";
                }

                // Reached only for other compartment types, so e.g. "0" gives "" while "4.2"
                // returns the original "4.2".
                if (_hc == 0.0)
                {                 
                    return "";
                }

                return values[1];
            }
            else
            {
                return values[1];
            }

           
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
           // Only forward conversion is supported.
           throw new NotImplementedException();
        }

    }
}
