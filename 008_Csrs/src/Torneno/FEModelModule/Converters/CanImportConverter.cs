/*
 * Turns a bound FEDataModel into a boolean for WPF bindings. It yields true only when the model's
 * load flag is not true and its HasTransDim value is set.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FEModelModule.Converters
{
    public class CanImportConverter : IValueConverter
    {
        public CanImportConverter()
        {

        }
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FEDataModel feDataModel = value as FEDataModel;
            // A HasLoad of true always gives false; otherwise the result rests only on HasTransDim
            // being non-null.
            return feDataModel.HasLoad != true && feDataModel.HasTransDim != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
