/*
 * The view adds an ApplicationCommands.Find binding to its parent element and focuses the LPP text
 * box each time it loads. Unity injects its view model under the "PrincipleParticularsViewModel"
 * name, which it shares with the DHOTBHD variant of this view.
 */
using System.Windows.Controls;
using Microsoft.Practices.Unity;

using System.Windows;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Infragistics.Controls.Grids;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Csrs.Interfaces;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for PrincipleParticularsView.xaml
    /// </summary>
    public partial class PrincipleParticularsView : BaseView
    {
        public PrincipleParticularsView()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(PrincipleParticularsView_Loaded);
        }
        /// <summary>
        /// This event will occure when ppview is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PrincipleParticularsView_Loaded(object sender, RoutedEventArgs e)
        {
            CommandBinding cb = new CommandBinding(ApplicationCommands.Find);
            (Parent as UIElement).CommandBindings.Add(cb);
            // Focusing the LPP field makes it the first field to take keyboard input after load.
            _lPPTextbox.Focus();
            

        }


        /// <summary>
        /// Property to assign ViewModel.
        /// </summary>
        [Dependency("PrincipleParticularsViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                // The cast returns null for a null DataContext and throws InvalidCastException for
                // a non-IViewModel object.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }




    }
}
