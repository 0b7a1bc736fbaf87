using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Microsoft.Practices.Unity;

namespace Csrs.MiscellaneousModule.Views
{
    /// <summary>
    /// Interaction logic for RelativeDisplacementView.xaml
    /// </summary>
    public partial class RelativeDisplacementView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelativeDisplacementView"/> class.
        /// </summary>
        public RelativeDisplacementView()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Gets or sets the view model.
        /// </summary>
        /// <value>
        ///     The view model.
        /// </value>
        [Dependency("RelativeDisplacementViewModel")]
        public override IViewModel ViewModel
        {
            get => (IViewModel)DataContext;
            set => DataContext = value;
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the text control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs" /> instance containing the event data.</param>
        private void text_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The whole composition is blocked if any of its characters is outside the set. Typed
            // input usually arrives one character at a time.
            var regex = "[^a-zA-Z0-9-_]";
            if (Regex.IsMatch(e.Text, regex))
            {
                e.Handled = true; // Only allow letters, digits, hyphens and underscores
            }
        }

        /// <summary>
        /// Handles the Loaded event of the textGroupName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void textGroupName_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is given on load with all text selected, so the first keystroke replaces the
            // existing group name.
            Keyboard.Focus(textGroupName);
            textGroupName.SelectAll();
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the CsrsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs" /> instance containing the event data.</param>
        private void CsrsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A list like "12,15,20" passes, while letters, dots and minus signs are blocked as
            // typed.
            var regex = "[^0-9,]";
            if (Regex.IsMatch(e.Text, regex))
            {
                e.Handled = true; // Only allow digits and commas
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the CsrsTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void CsrsTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as CsrsTextBox;  
            // A space is refused only while the box is empty, so no value starts with a space.
            // Spaces after other text are still accepted.
            if ((textBox.Text.Length == 0) && (e.Key == Key.Space))
            {
                e.Handled = true;
            }
            // Both comparisons are evaluated, and the result is the same as with ||.
            if (e.Key == Key.Tab | e.Key == Key.Return)
            {
                // Tab or Enter trims surrounding spaces before the value is used, so " 12,15 "
                // becomes "12,15".
                textBox.Text = textBox.Text.Trim();
                // Leaving the key unhandled lets Tab still move focus and Enter still reach later
                // handlers.
                e.Handled = false;
            }
        }
    }
}
