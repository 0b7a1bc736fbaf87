// Written from RegionControlHelper, its one caller: the view of the middle content area, which
// holds the outlook content region beside the main content region.
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;

namespace Torneno.UserInterfaceUtil.Regions
{
    public class MiddleContentRegionView : UserControl
    {
        public MiddleContentRegionView()
        {
            var outlook = new ContentControl();
            var main = new ContentControl();
            RegionManager.SetRegionName(outlook, "OutlookContentRegion");
            RegionManager.SetRegionName(main, "MainContentRegion");
            DockPanel.SetDock(outlook, Dock.Left);
            Content = new DockPanel { Children = { outlook, main } };
        }
    }
}
