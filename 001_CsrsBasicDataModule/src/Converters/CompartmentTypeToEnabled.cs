/*
 * Enables a compartment-type control by ship type: every compartment type is enabled unless the
 * ship is a chemical tanker, where only POO and PLBT are; a null value gives false.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Csrs.Common.CommonEntities;
using Csrs.Common;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.Converters
{
    public class CompartmentTypeToEnabled : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                Enumeration.Compartmenttype _val = (Enumeration.Compartmenttype)value;

                // Ship type comes from the shared application context on each call, not from the
                // bound value.
                if ((Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.ChemicalTanker)
                    && (_val == Enumeration.Compartmenttype.POO || _val == Enumeration.Compartmenttype.PLBT))
                    return true;
                if (Csrs.Common.AppContext.Current.ShipType != Enumeration.ShipType.ChemicalTanker)
                    return true;
                // Only chemical tankers with other types reach here.
                return false;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
