using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.ServiceLocation;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>Members of the frame viewport its callers use that its pieces lack (written from those callers).</summary>
    public partial class TwoDimFrameViewport
    {
        /// <summary>The ship type of the open project.</summary>
        private static ShipType CurrentShipType() =>
            ServiceLocator.Current.GetInstance<Root>("Root").ProjectModel?.ShipType.Value ?? ShipType.None;

        /// <summary>Joins the named elements that InitializeComponent builds to their fields (the view has no markup, so nothing else connects them).</summary>
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1: winFormHost = (System.Windows.Forms.Integration.WindowsFormsHost)target; break;
                case 2: winFormHostcheckbox = (System.Windows.Forms.Integration.WindowsFormsHost)target; break;
            }
        }
    }
}
