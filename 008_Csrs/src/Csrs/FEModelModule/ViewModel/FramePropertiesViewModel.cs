using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The frame properties grid (registered as "FramePropertiesViewModel", also the
    /// IFrameGroupTreeInteractions of the frame groups): the project's frame properties; the frames
    /// selected in the grid are selected in the group tree.
    /// </summary>
    public class FramePropertiesViewModel : BaseViewModel, IFrameGroupTreeInteractions, IGridSync
    {
        public FramePropertiesViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            Header = "Frame Properties";
        }

        private static Root Root
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"); }
        }

        public ObservableCollection<FramePropertyDataModel> FrameProperties
        {
            get { return Root.FramePropertyModel.FramePropertyDataModels; }
        }

        public object SelectedDataItems { get; set; }

        public object SelectedDataObjects { get; set; }

        public bool IsFromGroupTree { get; set; }

        public bool IsSelectionComplete { get; set; }

        /// <summary>The grid's selection (from the user, not the tree) selects the frames' groups in the tree.</summary>
        public void HandleSelectedItemsChanged()
        {
            if (IsFromGroupTree)
                return;
            IGroupsTreeSync sync = CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync");
            sync.InitializeGrid(this, GroupTreeContext.FrameProperties);
            sync.SelectGroups(((SelectedDataItems as IEnumerable) ?? new object[0]).OfType<FramePropertyDataModel>().Select(f => f.FrameNumber).ToList());
        }

        /// <summary>A frame group deleted from the tree takes its frame's properties with it.</summary>
        public void Delete(GroupNodeModel node)
        {
            List<FramePropertyDataModel> deleted = FrameProperties.Where(f => f.FrameNumber.ToString() == node.DisplayText).ToList();
            foreach (FramePropertyDataModel frame in deleted)
                FrameProperties.Remove(frame);
        }
    }
}
