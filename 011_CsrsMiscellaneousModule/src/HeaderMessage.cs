using System.Windows;

namespace Csrs.MiscellaneousModule
{ 
    public class HeaderMessage : DependencyObject
    {
        public static readonly DependencyProperty FilterStringProperty;
        
        static HeaderMessage()
        {
            // Registered under the name "HeaderString" to match the wrapper property below; every
            // instance reads "Header" until a value is set.
            FilterStringProperty = DependencyProperty.Register("HeaderString",
                typeof(string), typeof(HeaderMessage),
                new UIPropertyMetadata("Header"));
            
        }

        /// <summary>
        /// 
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static HeaderMessage Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the header string.
        /// </summary>
        /// <value>
        /// The header string.
        /// </value>
        public string HeaderString
        {
            // Keep the wrapper free of logic, because bindings and styles call GetValue and
            // SetValue directly and bypass it.
            get => (string)GetValue(FilterStringProperty);
            set => SetValue(FilterStringProperty, value);
        }
    }
}
