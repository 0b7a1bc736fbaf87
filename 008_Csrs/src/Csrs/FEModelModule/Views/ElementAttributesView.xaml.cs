/*
 * Code-behind that stores the view model injected by Unity under the name
 * "ElementAttributesViewModel" in DataContext and listens for its property changes. When
 * IsAddNewOpen changes to true, it moves focus to the "text" element so the user can type at once.
 * Its text-input handler lets through only digits, commas and semicolons.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.FEModelModule.ViewModel;
using Microsoft.Practices.Unity;
using Xceed.Wpf.Toolkit;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for ElementAttributesView.xaml
    /// </summary>
    public partial class ElementAttributesView : BaseView
    {
        private ElementAttributesViewModel eavm;
        public ElementAttributesView()
        {
            InitializeComponent();            
        }

        [Dependency("ElementAttributesViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
                // The subscription is made here because the view model only becomes known when
                // Unity sets this property.
                this.SetEvent();
            }
        }

        private void SetEvent()
        {
            // If DataContext is not an ElementAttributesViewModel, the as cast gives null and no
            // handler is attached.
            eavm = this.DataContext as ElementAttributesViewModel;
            if (eavm != null)
            {
                eavm.PropertyChanged += new PropertyChangedEventHandler(this.eavm_PropertyChanged);
            }
        }

        private void eavm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsAddNewOpen") && this.eavm.IsAddNewOpen)
            {
                // Focus is queued on the dispatcher at Input priority rather than set inside the
                // notification. Both logical focus and keyboard focus go to the text element.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Input, (System.Action)delegate ()
                {
                    this.text.Focus();
                    System.Windows.Input.Keyboard.Focus(this.text);
                });                
            }
        }

        private void CsrsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool result = true;

            string validTextBoxEntry = "0123456789,;";

            // Every typed character must be in the allowed set. For example, "12;3" passes, but
            // "1a" fails because of 'a'.
            foreach (char x in e.Text)
            {
                if (!validTextBoxEntry.Contains(x.ToString()))
                {
                    result = false;
                }
            }

            // Marking the event handled drops the whole input when any character fails the check.
            e.Handled = !result;
        }
    }
}
