using Infragistics.Controls.Menus;

namespace Csrs.Stage2.Common.CsrsUserControls
{
    /// <summary>
    /// The data tree of the report option views, from which items are picked into a report.
    /// </summary>
    public class CsrsTransferXamDataTree : XamDataTree
    {
    }
}
