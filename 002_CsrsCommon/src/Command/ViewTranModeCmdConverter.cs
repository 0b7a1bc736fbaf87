using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Input;
using Csrs.Common.Base;

namespace Csrs.Common.Command
{
    /// <summary>
    /// This class returns one of the ICommand implementations depending on its
    /// binded property value which is represents by TransactionMode.
    /// It allows subscribers to invoke a specific command depending on user's choice.
    /// For example, depends on TransactionMode, ModelingNavigationViewModel will
    /// invokes either an Add ICommand or an Update ICommand.
    /// </summary>
    [ValueConversion(typeof(string), typeof(ICommand))]
    public class ViewTranModeCmdConverter : IMultiValueConverter
    {
        /// <summary>
        /// A one-way multi-binding converter: value[0] is the TransactionMode and value[1] the view
        /// model.
        /// </summary>
        public ViewTranModeCmdConverter()
        {
        }

        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null in either slot yields null, so no command is bound.
            if (!(value[0] is TransactionMode))   //object TransactionMode
            {
                return null;
            }

            if (value[1] == null)   //object BaseViewModel
            {
                return null;
            }

            // value[0] is known to be a TransactionMode here, so this direct unbox cannot throw;
            // DependencyProperty.UnsetValue from an unresolved binding has already yielded null.
            var tranMode = (TransactionMode)value[0];
            // If value[1] is not a BaseViewModel, viewModel is null and the property reads below
            // throw.
            var viewModel = value[1] as BaseViewModel;
            ICommand returnCommand = null;

            switch (tranMode)
            {
                case TransactionMode.Add:
                    returnCommand = viewModel.AddCommand;
                    break;

                case TransactionMode.Update:
                    returnCommand = viewModel.UpdateCommand;
                    break;

                default:
                    // Any mode other than Add or Update is rejected here.
                    throw new ArgumentException("Invalid ICommand name passed in.");
            }

            return returnCommand;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            // One-way only; binding back to the sources is not supported.
            throw new NotSupportedException();
        }
    }
}
