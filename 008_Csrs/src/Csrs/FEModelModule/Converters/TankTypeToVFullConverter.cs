/*
 * Decides what to show for a compartment's full-volume value, with values[0] as the compartment
 * type and values[1] as the volume. A numeric volume is blanked for Void compartments or when it
 * equals zero, and anything else passes through unchanged.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.FEModelModule.Converters
{
    public class TankTypeToVFullConverter : IMultiValueConverter
    {
        public TankTypeToVFullConverter()
        {
            
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double _vfull = 0.0;
      
            // values[1] must be non-null. Parsing uses the current culture, and text that does not
            // parse, e.g. "abc", is returned as it is.
            if (double.TryParse(values[1].ToString(), out _vfull))
            {
                var _currentCompartmentType = values[0].ToString();
                
                //Void
                if (_currentCompartmentType == CompartmentTankType.Void.ToString())
                {
                    return "";
                }
             
                if (_vfull == 0.0)
                { 
                    return "";
                }

                //Default
                return values[1];   
            }
            else
            {
                return values[1];
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

      
    }
}
