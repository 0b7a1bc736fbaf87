/*
 * A ribbon tab for the loads module; with KeepAlive false, Prism removes it from its region when
 * it is deactivated instead of keeping it alive.
 */
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for LoadsRibbonTabView.xaml
    /// </summary>
    public partial class LoadsRibbonTabView : Microsoft.Windows.Controls.Ribbon.RibbonTab,
          IRegionMemberLifetime
    {
        public LoadsRibbonTabView()
        {
            InitializeComponent();
        }

        public bool KeepAlive
        {
            get { return false; }
        }
    }
}
