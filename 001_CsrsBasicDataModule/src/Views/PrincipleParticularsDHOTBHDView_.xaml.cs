/*
 * On load, the view adds an ApplicationCommands.Find binding to its parent, focuses the LPP text
 * box and shows the depth-correction label, unit and text box unless the ship is rectangular. Its
 * view model is injected under the "PrincipleParticularsViewModel" name, the same name the other
 * principal particulars view uses.
 */
using System.Windows.Controls;
using Microsoft.Practices.Unity;

using System.Windows;
using Csrs.Common.Interfaces;
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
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
    /// Interaction logic for PrincipleParticularsDHOTBHDView.xaml
    /// </summary>
    public partial class PrincipleParticularsDHOTBHDView : BaseView
    {
        public PrincipleParticularsDHOTBHDView()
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
            // Every Loaded event adds another binding to the parent's collection, and this code
            // attaches no Executed handler.
            CommandBinding cb = new CommandBinding(ApplicationCommands.Find);
            (Parent as UIElement).CommandBindings.Add(cb);
            // Focusing the LPP field makes it the first field to take keyboard input.
            _lPPTextbox.Focus();
            // Rectangular ships hide all three depth-correction controls. Collapsed also removes
            // their layout space, which Hidden would keep. Every other ship type shows them again,
            // so reloading after a ship type change updates them.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.Rectangular)
            {
                lblDepthCorr.Visibility = Visibility.Collapsed;
                untDepthCorr.Visibility = Visibility.Collapsed;
                txtDepCorr.Visibility = Visibility.Collapsed;
            }
            else
            {
                lblDepthCorr.Visibility = Visibility.Visible;
                untDepthCorr.Visibility = Visibility.Visible;
                txtDepCorr.Visibility = Visibility.Visible;
            }
            

        }


        /// <summary>
        /// Property to assign ViewModel.
        /// </summary>
        [Dependency("PrincipleParticularsViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                // XAML bindings resolve against whatever view model Unity injects here.
                DataContext = value;
            }
        }


        private void CsrsNumericTextBox_KeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
    }
}
