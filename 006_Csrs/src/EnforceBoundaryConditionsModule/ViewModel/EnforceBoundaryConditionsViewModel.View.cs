using System.Collections.ObjectModel;
using System.Linq;
using Csrs.DataModel.Entities;

namespace Csrs.EnforceBoundaryConditionsModule.ViewModel
{
    /// <summary>
    /// The names the view's code-behind gives the mapping, its node rows and the load case choice.
    /// </summary>
    public partial class EnforceBoundaryConditionsViewModel
    {
        public EnforcedBoundaryConditionsDataModel EBCModel
        {
            get { return EnforcedBoundaryConditionsModelobj; }
        }

        public ObservableCollection<BoundaryConditions> BCItems
        {
            get { return EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions; }
        }

        /// <summary>Whether any row holds a node id.</summary>
        public bool IsNodeDataThere
        {
            get { return BCItems.Any(b => b.OrigModelNodeID.Nvalue.HasValue || b.LocalModelNodeID.Nvalue.HasValue); }
        }

        /// <summary>Fills the grid with blank node rows unless it holds node data.</summary>
        public void CreateNodeItems(bool isNodeDataThere)
        {
            if (!isNodeDataThere)
                BindNodeList();
        }

        public bool IsLoadCaseChanged { get; set; }
    }
}
