using System.Windows;

namespace Csrs.Modeler
{
    /// <summary>
    /// Asks for the fillet radius: the menu holds the radius box and the accept, flip and decline
    /// buttons, whose clicks the pick manager and the fillet operation handle.
    /// </summary>
    public partial class RadiusPopup : Window
    {
        public RadiusPopup()
        {
            InitializeComponent();
        }

        public event RoutedEventHandler AcceptClick;

        public event RoutedEventHandler DeclineClick;

        public event RoutedEventHandler FlipClick;

        /// <summary>Opens or closes the fillet menu.</summary>
        public bool IsFilletMenuOpen
        {
            get { return FilletMenu.IsOpen; }
            set { FilletMenu.IsOpen = value; }
        }

        /// <summary>The radius typed in is checked (the selection manager turns this off before the box closes).</summary>
        public bool ValidateInput { get; set; } = true;

        /// <summary>The radius box takes the keyboard focus when the popup opens.</summary>
        public bool FocusOnRad { get; set; }

        /// <summary>The fillet operation's name for <see cref="IsFilletMenuOpen"/>.</summary>
        public bool IsOpen
        {
            get { return IsFilletMenuOpen; }
            set { IsFilletMenuOpen = value; }
        }

        private void AcceptButton_Click(object sender, RoutedEventArgs e) => AcceptClick?.Invoke(sender, e);

        private void DeclineButton_Click(object sender, RoutedEventArgs e) => DeclineClick?.Invoke(sender, e);

        private void FlipButton_Click(object sender, RoutedEventArgs e) => FlipClick?.Invoke(sender, e);
    }
}
