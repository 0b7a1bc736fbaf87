/*
 * Holds one shared header text as a dependency property, so elements bound to Instance.Header
 * update together when it is set.
 */
using System.Windows;

namespace Csrs.Common.Base
{
    public class DataWindowHeader : DependencyObject
    {

        static DataWindowHeader()
        {

            Instance = new DataWindowHeader();

        }
        public DataWindowHeader()
        {
        }

        public static DataWindowHeader Instance { get; private set; }

        /// <summary>
        /// Registered with the default text "Header", which Header returns until a value is set.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
        DependencyProperty.Register("Header", typeof(string), typeof(DataWindowHeader), new UIPropertyMetadata("Header"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
    }
}
