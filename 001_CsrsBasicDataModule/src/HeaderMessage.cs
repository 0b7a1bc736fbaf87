/*
 * Keeps one header text as a WPF dependency property on a shared static instance, so the text can
 * take part in data binding and change notification.
 */
using System.Windows;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule
{
    public class HeaderMessage : DependencyObject
    {
        #region Constructor

        static HeaderMessage()
        {
            // The property is registered under the name "HeaderString" with a default of "Header".
            // That name matches the CLR wrapper, which bindings rely on, even though the field is
            // called FilterStringProperty.
            FilterStringProperty = DependencyProperty.Register("HeaderString", typeof(string), typeof(HeaderMessage), new UIPropertyMetadata("Header"));
            // Instance is created after registration, so its HeaderString reads "Header" until
            // something sets it.
            Instance = new HeaderMessage();
            
        }
        
        public HeaderMessage()
        {
            
        }
        
        #endregion

        #region Properties

        public string HeaderString
        {
            get { return (string)GetValue(FilterStringProperty); }
            set { SetValue(FilterStringProperty, value); }
        }

        #endregion

        public static readonly DependencyProperty FilterStringProperty;
        /// <summary>
        /// There is one shared instance, created once in the static constructor. Because the setter
        /// is private, code outside this class cannot replace it.
        /// </summary>
        public static HeaderMessage Instance { get; private set; }


    }
}
