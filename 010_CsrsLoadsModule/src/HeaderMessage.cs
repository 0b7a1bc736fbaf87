/*
 * Keeps one shared, bindable header text: the static constructor creates the single Instance, and
 * HeaderString reads and writes a dependency property stored on it.
 */
using System.Windows;
namespace Csrs.LoadsModule
{
    public class HeaderMessage:DependencyObject
    {
        #region DataMembers
        public static HeaderMessage Instance { get; private set; }

        /// <summary>
        /// The property is registered under the name "HeaderString", so bindings use that name;
        /// until a value is set, reads return "Header".
        /// </summary>
        public static readonly DependencyProperty FilterStringProperty =
            DependencyProperty.Register("HeaderString", typeof(string), typeof(HeaderMessage),
            new UIPropertyMetadata("Header"));

        static HeaderMessage()
        {
            Instance = new HeaderMessage();
        }
        #endregion
        #region Properties

        public string HeaderString
        {
            get { return (string)GetValue(FilterStringProperty); }
            set { SetValue(FilterStringProperty, value); }
        }
        #endregion
    }
}
