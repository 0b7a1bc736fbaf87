using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.BasicDataModule.Views
{
    public partial class BasicDataRibbonTabView : RibbonTab, IRegionMemberLifetime
    {
        public BasicDataRibbonTabView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// False makes Prism remove and dispose this tab when it leaves the region, so a fresh
        /// instance is created each time it is added.
        /// </summary>
        public bool KeepAlive
        {
            get
            {
                return false;
                //Returns false,
                //if you want to destroy the view when it is removed from the region
                //and then create a new one when it is added again. 
            }
        }
    }
}
