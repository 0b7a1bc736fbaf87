using System.Windows;
using Csrs.Common;
using Microsoft.Practices.ServiceLocation;

namespace Csrs.BasicDataModule
{
    /// <summary>
    /// An information message about an entered value, shown through the dialog service.
    /// </summary>
    public static class CustomMessageBox
    {
        public static void ShowInformation(object value, string message)
        {
            ServiceLocator.Current.GetInstance<IDialogService>().ShowMessage(System.Convert.ToString(value), message, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
