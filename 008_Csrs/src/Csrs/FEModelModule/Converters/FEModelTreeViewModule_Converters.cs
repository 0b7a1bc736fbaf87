/*
 * Holds small WPF value converters used by the model tree bindings: a pass-through converter, text
 * and boolean mappings for a single bound value, a display-name builder for an FEDataModel, and a
 * multi-binding that combines two booleans. None of the classes has fields, so one instance can be
 * shared by several bindings, and no converter calls another.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Controls;
using Infragistics.Controls.Menus;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using System.Windows;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;
using System.Globalization;
using Csrs.Common.StructuralObjects;

namespace Csrs.FEModelModule.Converters
{
    /// <summary>
    /// Returns the bound value unchanged in both directions. The ValueConversion attribute only
    /// declares types and has no effect on what is returned.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class DebuggingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    [ValueConversion(typeof(bool), typeof(string))]
    public class FalseToBlankConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a boxed bool or the cast throws. False becomes an empty string and
        /// true becomes "True" from bool.ToString.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(bool)value)
            {
                return "";
            }
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((bool)value);
        }
    }

    public class FEDataModelStateToBooleanConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Yields true when the value's text equals the parameter's text, using ordinal,
        /// case-sensitive comparison. For example, a value whose ToString is "Loaded" with
        /// ConverterParameter "Loaded" gives true, while "loaded" gives false. A null value gives
        /// false before the parameter is read, so the parameter must be set whenever the value can
        /// be non-null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return false;
            return string.Equals(value.ToString(), parameter.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /* Converter: return display name for feDataModel in view models. */
    public class FEDataModelToModelNameForDisplayConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Shows only the model name unless ShowModelType is set. In that case it takes the pair
        /// from GetValuesForComboBox whose Key matches the model type and joins the name and that
        /// pair's Value with a hyphen, so name "M1" with type text "Global" gives "M1-Global".
        /// First throws if no pair has that key, so each model type needs an entry.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            FEDataModel feDataModel = value as FEDataModel;
            if (!feDataModel.ShowModelType)
            {
                return feDataModel.ModelName.Value;
            }

            var modelTypeName = ExtensionMethods.GetValuesForComboBox<ModelType>(feDataModel.FEModelType.Value).First(x => x.Key == feDataModel.FEModelType.Value).Value;

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}-{1}", feDataModel.ModelName.Value, modelTypeName);

            return stringBuilder.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /* Converter used for view models to check whether are editable or not. */
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null maps to false in both directions rather than to the inverse of a default, so an
            // unset source reads as false, not true.
            if (value == null) return false;
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return false;
            return !(bool)value;
        }
    }

    /* Converter used for view models to check whether are editable or not. */
    public class MultiBooltoBoolConverter : IMultiValueConverter
    {
        /// <summary>
        /// Yields true only when both bound values are true, and a pair of unset values also counts
        /// as true. Any other failure is caught and also yields true: only one value unset, a null,
        /// a non-bool, or fewer than two values. So the target turns false only when both inputs
        /// are real bools and at least one is false.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values[0] == DependencyProperty.UnsetValue && values[1] == DependencyProperty.UnsetValue)
                    return true;

                bool first = (bool)values[0];
                bool second = (bool)values[1];
                if (!first || !second)
                {
                    return false;
                }
                else
                    return true;
            }
            catch (System.Exception)
            {
                return true;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Cannot convert back");
        }
    }
}
