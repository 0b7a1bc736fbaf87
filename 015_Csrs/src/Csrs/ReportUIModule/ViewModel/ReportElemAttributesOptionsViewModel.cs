/*
 * Lets the user choose, for each element group, which attribute flags a report includes, and
 * writes those choices back to the report options model. InitializeToCurrentModel copies the
 * model's ElemAttrOptions into m_GroupVsOptions, a map from group ID to per-group flags. It adds a
 * default entry for every group in the tree and restores the selected groups from the stored IDs.
 * When the clicked groups change, each bound Checked property shows whether all of them have that
 * flag, and each command copies one Checked value back onto every clicked group. Save records only
 * the innermost selected groups and rebuilds the model's per-group options for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Interfaces;
using Csrs.LoadsModule.Views;
using Infragistics.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;


namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Uses GroupTreeData, SelectedGroups, CurrentClickedGroups, m_ReportOptionsModel,
    /// ValidationMessage and OnPropertyChanged, none of which are declared here, so they come
    /// through ReportBaseViewModel.
    /// </summary>
    public class ReportElemAttributesOptionsViewModel : ReportBaseViewModel
    {
        #region declarations
        /// <summary>
        /// The model section being edited. It is replaced on every InitializeToCurrentModel and
        /// handed to the base class through ReportModel.
        /// </summary>
        private ReportElemAttributeOptions m_ReportElemAttributeOptionsModel;
        /// <summary>
        /// Working flags keyed by group ID, holding the same option objects that
        /// InitializeToCurrentModel took from GroupAttributeOptions. Every group in the flattened
        /// tree gets an entry, so the indexer lookups in the commands and in
        /// CurrentClickedGroups_CollectionChanged succeed for tree groups; any other ID would throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<int, ReportEleAttrOptionsPerGroup> m_GroupVsOptions;
        /// <summary>
        /// Backing fields for the twelve bound Checked properties. Each holds the box state shown
        /// for the current clicked groups, not the stored value of any one group.
        /// </summary>
        private bool m_GrsThicknessChecked;
        private bool m_NetThicknessChecked;
        private bool m_MaterialTypeChecked;
        private bool m_CorrosionAdditionChecked;
        private bool m_PYUTFsChecked;
        private bool m_PYUTFsdChecked;
        private bool m_ShrStrsCrctFacChecked;
        private bool m_StfPrfChecked;
        private bool m_StfMatTypeChecked;
        private bool m_StfCorrAdtnChecked;
        private bool m_StfPYUTFsChecked;
        private bool m_StfPYUTFsdChecked;
        #endregion

        /// <summary>
        /// The dictionary must exist before InitializeToCurrentModel runs, because that method
        /// clears and refills it.
        /// </summary>
        public ReportElemAttributesOptionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            m_GroupVsOptions = new Dictionary<int, ReportEleAttrOptionsPerGroup>();
            GrossThicknessCmd = new DelegateCommand<object>(GrossThicknessCmdExecuted, CanGrossThicknessCmdExecute);
            NetThicknessCmd = new DelegateCommand<object>(NetThicknessCmdExecuted, CanNetThicknessCmdExecute);
            MatTypeCmd = new DelegateCommand<object>(MatTypeCmdExecuted, CanMatTypeCmdExecute);
            CorrosionAdditionCmd = new DelegateCommand<object>(CorrosionAdditionCmdExecuted, CanCorrosionAdditionCmdExecute);
            PYUTFsCmd = new DelegateCommand<object>(PYUTFsCmdExecuted, CanPYUTFsCmdExecute);
            PYUTFsdCmd = new DelegateCommand<object>(PYUTFsdCmdExecuted, CanPYUTFsdCmdExecute);
            ShrStrCrctFacCmd = new DelegateCommand<object>(ShrStrCrctFacCmdExecuted, CanShrStrCrctFacCmdExecute);
            StfPrfCmd = new DelegateCommand<object>(StfPrfCmdExecuted, CanStfPrfCmdExecute);
            StfMatTypeCmd = new DelegateCommand<object>(StfMatTypeCmdExecuted, CanStfMatTypeCmdExecute);
            StfCorrosionAdditionCmd = new DelegateCommand<object>(StfCorrosionAdditionCmdExecuted, CanStfCorrosionAdditionCmdExecute);
            StfPYUTFsCmd = new DelegateCommand<object>(StfPYUTFsCmdExecuted, CanStfPYUTFsCmdExecute);
            StfPYUTFsdCmd = new DelegateCommand<object>(StfPYUTFsdCmdExecuted, CanStfPYUTFsdCmdExecute);

            // Loads the stored selection and flags so the view starts from the current model.
            InitializeToCurrentModel();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Reloads on every navigation before the base handler runs, so edits in
            // m_GroupVsOptions that were never saved are discarded.
            InitializeToCurrentModel();
            base.OnNavigatedTo(navigationContext);
        }

        protected override void InitializeToCurrentModel()
        {
            // Base initialization runs before the section is read from m_ReportOptionsModel and
            // before GroupTreeData is walked.
            base.InitializeToCurrentModel();

            m_GroupVsOptions.Clear();
            m_ReportElemAttributeOptionsModel = m_ReportOptionsModel.ElemAttrOptions;

            // Flattens the tree into every descendant of each root plus the roots themselves. A
            // group listed twice is harmless, because the Keys.Contains check below adds each ID
            // only once.
            List<GroupNodeModel> allGroups = new List<GroupNodeModel>(GroupTreeData.SelectMany(n => n.RecurseCollection()).Concat(GroupTreeData));
            // ReportExsists holds only the innermost groups written by Save, so parents are not
            // matched here.
            IEnumerable<GroupNodeModel> matchingNodes = allGroups.Where(node => m_ReportElemAttributeOptionsModel.ReportExsists.Contains(node.GroupID));
            // The matched groups and the tree go to CombineLeafNodesWithParents, whose result
            // becomes the restored selection.
            var matchingGroupNodeModels = CombineLeafNodesWithParents(GroupTreeData, matchingNodes).ToList();
            UpdateSelectedGroups(matchingGroupNodeModels);

            //initialize to false if not present
            m_ReportElemAttributeOptionsModel.GroupAttributeOptions.ToList().ForEach(x => { m_GroupVsOptions.Add(x.Key, x.Value); });

            // Example: if a tree group with ID 7 has no stored entry, it gets a new one with
            // NetThickness and CorrosionAddition false. Its other flags keep whatever
            // ReportEleAttrOptionsPerGroup starts with.
            allGroups.ForEach(x =>
            {
                if (!(m_GroupVsOptions.Keys.Contains(x.GroupID)))
                {
                    m_GroupVsOptions.Add(x.GroupID, new ReportEleAttrOptionsPerGroup() { NetThickness = false, CorrosionAddition = false });
                }
            }
            );

            // Only these two boxes are reset here. The other ten Checked properties keep their
            // previous values until the clicked groups change.
            NetThicknessChecked = false;
            CorrosionAdditionChecked = false;

        }

        public override void Validate()
        {
            // Any selected group passes. With none selected, the message comes from the GRP0005
            // error entry; otherwise it is cleared.
            if (!SelectedGroups.Any())
                ValidationMessage = CsrsFrameworkHelper.GetErrorMessage("GRP0005");
            else
                ValidationMessage = string.Empty;
        }

        protected override List<string> Available_Groups
        {
            get
            {
                // Takes labels only from the top-level GroupTreeItems of FEDataModel and reads
                // them again on every get.
                return FEDataModel.Instance.GroupDataInfo.GroupTreeItems.Select(p => p.GroupLabel).ToList();
            }
        }

        protected override ReportBaseModel ReportModel
        {
            get
            {
                // Lets the base class work on the element attribute section instead of a general
                // report model.
                return m_ReportElemAttributeOptionsModel;
            }
        }

        protected override void CurrentClickedGroups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
          
            // A box shows checked only when every clicked group has the flag set, and a single
            // unset group clears it. With no clicked groups, All returns true, so all twelve boxes
            // show checked.
            GrossThicknessChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].GrossThickness);
            NetThicknessChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].NetThickness);
            MaterialTypeChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].PltMaterialType);
            CorrosionAdditionChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].CorrosionAddition);
            PYUTFsChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].PltPYUSFs);
            PYUTFsdChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].PltPYUSFsd);
            ShrStrsCrctFacChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].ShrStrsCrctnFac);
            StfProfileChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].StfProfile);
            StfMaterialTypeChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].StfMaterialType);
            StfCorrosionAdditionChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].StfCorrAdd);
            StfPYUTFsChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].StfPYUSFs);
            StfPYUTFsdChecked = CurrentClickedGroups.All(x => m_GroupVsOptions[x.GroupID].StfPYUSFsd);

           
        }
       
        public override void Save(object arg)
        {
            // Both lists are rebuilt from scratch, so groups deselected since the last load drop
            // out.
            m_ReportElemAttributeOptionsModel.ReportExsists.Clear();
            m_ReportElemAttributeOptionsModel.GroupAllAttributeOptions.Clear();
            // A selected group counts as a parent when any of its descendants is also selected.
            // For example, selecting A and its child A1 makes A a parent and leaves only A1.
            var parentGroups = SelectedGroups.Where(g => g.RecurseCollection().Any(c => SelectedGroups.Contains(c))).ToList();
            // Except yields each remaining group once. This query is deferred, so it is evaluated
            // again by the AddRange call and again by the loop below.
            var innermostGroups = SelectedGroups.ToList().Except(parentGroups);
            m_ReportElemAttributeOptionsModel.ReportExsists.AddRange(innermostGroups.Select(x=>x.GroupID));

            foreach (var item in innermostGroups){
                m_ReportElemAttributeOptionsModel.GroupAllAttributeOptions.Add(item.GroupID, item.GroupLabel);
            }

            // Must run after ReportExsists is refilled, because StoreSelectedGroupOptions keeps
            // only the entries whose IDs are listed there.
            StoreSelectedGroupOptions();

        }

        /// <summary>
        /// Rebuilds GroupAttributeOptions from the m_GroupVsOptions entries whose IDs are in
        /// ReportExsists.
        /// </summary>
        private void StoreSelectedGroupOptions()
        {
            // Clearing first removes options for groups no longer listed, and the filter below
            // re-adds the rest from m_GroupVsOptions.
            m_ReportElemAttributeOptionsModel.GroupAttributeOptions.Clear();
            m_GroupVsOptions.Where(kvp => m_ReportElemAttributeOptionsModel.ReportExsists.Contains(kvp.Key)).ToList()
                .ForEach(x => { m_ReportElemAttributeOptionsModel.GroupAttributeOptions.Add(x.Key, x.Value); });
        }

        #region Commands

        public DelegateCommand<object> GrossThicknessCmd { get; private set; }
        /// <summary>
        /// Applies the gross thickness box to every clicked group.
        /// </summary>
        private void GrossThicknessCmdExecuted(object param)
        {
            // The loop runs over a ToList snapshot of the clicked groups.
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // Each clicked group receives the current box value, overwriting whatever that
                // group held before.
                m_GroupVsOptions[group.GroupID].GrossThickness = GrossThicknessChecked;
            }

            // Only groups already listed in ReportExsists, from the last load or Save, are written
            // to the model. Flags for groups selected since then are stored when Save runs.
            StoreSelectedGroupOptions();
        }
        private bool CanGrossThicknessCmdExecute(object param)
        {
            // Every CanExecute in this class returns true, so none of the commands is ever
            // disabled.
            return true;
        }

        public DelegateCommand<object> NetThicknessCmd { get; private set; }
        /// <summary>
        /// Applies the net thickness box to every clicked group, then keeps only the groups listed
        /// in ReportExsists.
        /// </summary>
        private void NetThicknessCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // Reads NetThicknessChecked when the command runs, so the value applied is
                // whatever the property holds at that moment.
                m_GroupVsOptions[group.GroupID].NetThickness = NetThicknessChecked;
            }

            StoreSelectedGroupOptions();
        }
        private bool CanNetThicknessCmdExecute(object param)
        {
            return true;
        }

        public DelegateCommand<object> MatTypeCmd { get; private set; }
        /// <summary>
        /// Applies the plate material type box to every clicked group, then keeps only the groups
        /// listed in ReportExsists.
        /// </summary>
        private void MatTypeCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // The plate flag here is PltMaterialType, not StfMaterialType, which StfMatTypeCmd
                // sets.
                m_GroupVsOptions[group.GroupID].PltMaterialType = MaterialTypeChecked;
            }

            StoreSelectedGroupOptions();
        }
        private bool CanMatTypeCmdExecute(object param)
        {
            return true;
        }

        public DelegateCommand<object> CorrosionAdditionCmd { get; private set; }
        /// <summary>
        /// Applies the corrosion addition box to every clicked group, then keeps only the groups
        /// listed in ReportExsists.
        /// </summary>
        private void CorrosionAdditionCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // CorrosionAddition is one of the two flags defaulted to false for new entries in
                // InitializeToCurrentModel.
                m_GroupVsOptions[group.GroupID].CorrosionAddition = CorrosionAdditionChecked;
            }

            StoreSelectedGroupOptions();
        }
        private bool CanCorrosionAdditionCmdExecute(object param)
        {
            return true;
        }
        public DelegateCommand<object> PYUTFsCmd { get; private set; }
        /// <summary>
        /// Sets PltPYUSFs from the PYUTFs box on each clicked group's entry, working over a snapshot
        /// of the clicked groups.
        /// </summary>
        private void PYUTFsCmdExecuted(object param)
        {
            // No StoreSelectedGroupOptions call follows. PltPYUSFs reaches GroupAttributeOptions
            // on the next call to that method, for example from Save or from another command.
            foreach (var group in CurrentClickedGroups.ToList())
            {
                m_GroupVsOptions[group.GroupID].PltPYUSFs = PYUTFsChecked;
            }

           
        }
        private bool CanPYUTFsCmdExecute(object param)
        {
            return true;
        }

        public DelegateCommand<object> PYUTFsdCmd { get; private set; }
        /// <summary>
        /// Applies the PYUTFsd box to every clicked group, then keeps only the groups listed in
        /// ReportExsists.
        /// </summary>
        private void PYUTFsdCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // The box is PYUTFsdChecked, and the stored field is PltPYUSFsd.
                m_GroupVsOptions[group.GroupID].PltPYUSFsd = PYUTFsdChecked;
            }

            StoreSelectedGroupOptions();


        }
        private bool CanPYUTFsdCmdExecute(object param)
        {
            return true;
        }

        public DelegateCommand<object> ShrStrCrctFacCmd { get; private set; }
        /// <summary>
        /// Sets the shear correction factor flag on each clicked group's entry, working over a
        /// snapshot of the clicked groups.
        /// </summary>
        private void ShrStrCrctFacCmdExecuted(object param)
        {
            // Like PYUTFsCmd, this runs no store step, so ShrStrsCrctnFac reaches the model on the
            // next StoreSelectedGroupOptions call.
            foreach (var group in CurrentClickedGroups.ToList())
            {
                m_GroupVsOptions[group.GroupID].ShrStrsCrctnFac = ShrStrsCrctFacChecked;
            }
        }
        private bool CanShrStrCrctFacCmdExecute(object param)
        {
            return true;
        }

        public DelegateCommand<object> StfPrfCmd { get; private set; }
        /// <summary>
        /// Sets the stiffener profile flag on each clicked group's entry, working over a snapshot of
        /// the clicked groups.
        /// </summary>
        private void StfPrfCmdExecuted(object param)
        {
            // Runs no store step either, so StfProfile is written to the model by the next
            // StoreSelectedGroupOptions call, such as in Save.
            foreach (var group in CurrentClickedGroups.ToList())
            {
                m_GroupVsOptions[group.GroupID].StfProfile = StfProfileChecked;
            }
        }
        private bool CanStfPrfCmdExecute(object param)
        {
            return true;
        }
        public DelegateCommand<object> StfMatTypeCmd { get; private set; }
        /// <summary>
        /// Applies the stiffener material type box to every clicked group, then keeps only the
        /// groups listed in ReportExsists.
        /// </summary>
        private void StfMatTypeCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // Stiffener counterpart of MatTypeCmd, writing StfMaterialType instead of
                // PltMaterialType.
                m_GroupVsOptions[group.GroupID].StfMaterialType = StfMaterialTypeChecked;
            }

            StoreSelectedGroupOptions();
        }
        private bool CanStfMatTypeCmdExecute(object param)
        {
            return true;
        }

        public DelegateCommand<object> StfCorrosionAdditionCmd { get; private set; }
        /// <summary>
        /// Applies the stiffener corrosion addition box to every clicked group, then keeps only the
        /// groups listed in ReportExsists.
        /// </summary>
        private void StfCorrosionAdditionCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // Stiffener counterpart of CorrosionAdditionCmd, writing StfCorrAdd.
                m_GroupVsOptions[group.GroupID].StfCorrAdd = StfCorrosionAdditionChecked;
            }
            StoreSelectedGroupOptions();
        }
        private bool CanStfCorrosionAdditionCmdExecute(object param)
        {
            return true;
        }
        public DelegateCommand<object> StfPYUTFsCmd { get; private set; }
        /// <summary>
        /// Applies the stiffener PYUTFs box to every clicked group, then keeps only the groups
        /// listed in ReportExsists.
        /// </summary>
        private void StfPYUTFsCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // Stiffener counterpart of PYUTFsCmd, but followed by a store step.
                m_GroupVsOptions[group.GroupID].StfPYUSFs = StfPYUTFsChecked;
            }

            StoreSelectedGroupOptions();
        }
        private bool CanStfPYUTFsCmdExecute(object param)
        {
            return true;
        }

        public DelegateCommand<object> StfPYUTFsdCmd { get; private set; }
        /// <summary>
        /// Applies the stiffener PYUTFsd box to every clicked group, then keeps only the groups
        /// listed in ReportExsists.
        /// </summary>
        private void StfPYUTFsdCmdExecuted(object param)
        {
            foreach (var group in CurrentClickedGroups.ToList())
            {
                // Writes StfPYUSFsd, the stiffener counterpart of PltPYUSFsd.
                m_GroupVsOptions[group.GroupID].StfPYUSFsd = StfPYUTFsdChecked;
            }

            StoreSelectedGroupOptions();
        }
        private bool CanStfPYUTFsdCmdExecute(object param)
        {
            return true;
        }


        #endregion

        #region bind

        /// <summary>
        /// Each setter raises PropertyChanged on every assignment, even when the value does not
        /// change. CurrentClickedGroups_CollectionChanged sets all twelve of these properties.
        /// </summary>
        public bool GrossThicknessChecked
        {
            get { return m_GrsThicknessChecked; }
            set
            {
                m_GrsThicknessChecked = value;
                OnPropertyChanged("GrossThicknessChecked");
            }
        }

        /// <summary>
        /// Besides the clicked-group refresh, InitializeToCurrentModel forces this property to
        /// false.
        /// </summary>
        public bool NetThicknessChecked
        {
            get { return m_NetThicknessChecked; }
            set
            {
                m_NetThicknessChecked = value;
                OnPropertyChanged("NetThicknessChecked");
            }
        }

        public bool MaterialTypeChecked
        {
            get { return m_MaterialTypeChecked; }
            set
            {
                m_MaterialTypeChecked = value;
                OnPropertyChanged("MaterialTypeChecked");
            }
        }

        /// <summary>
        /// InitializeToCurrentModel also resets this property to false, along with
        /// NetThicknessChecked.
        /// </summary>
        public bool CorrosionAdditionChecked
        {
            get { return m_CorrosionAdditionChecked; }
            set
            {
                m_CorrosionAdditionChecked = value;
                OnPropertyChanged("CorrosionAdditionChecked");
            }
        }

        public bool PYUTFsChecked
        {
            get { return m_PYUTFsChecked; }
            set
            {
                m_PYUTFsChecked = value;
                OnPropertyChanged("PYUTFsChecked");
            }
        }

        public bool PYUTFsdChecked
        {
            get { return m_PYUTFsdChecked; }
            set
            {
                m_PYUTFsdChecked = value;
                OnPropertyChanged("PYUTFsdChecked");
            }
        }

        public bool ShrStrsCrctFacChecked
        {
            get { return m_ShrStrsCrctFacChecked; }
            set
            {
                m_ShrStrsCrctFacChecked = value;
                OnPropertyChanged("ShrStrsCrctFacChecked");
            }
        }

        /// <summary>
        /// Backed by m_StfPrfChecked and read by StfPrfCmdExecuted.
        /// </summary>
        public bool StfProfileChecked
        {
            get { return m_StfPrfChecked; }
            set
            {
                m_StfPrfChecked = value;
                OnPropertyChanged("StfProfileChecked");
            }
        }

        public bool StfMaterialTypeChecked
        {
            get { return m_StfMatTypeChecked; }
            set
            {
                m_StfMatTypeChecked = value;
                OnPropertyChanged("StfMaterialTypeChecked");
            }
        }

        /// <summary>
        /// Backed by m_StfCorrAdtnChecked and read by StfCorrosionAdditionCmdExecuted.
        /// </summary>
        public bool StfCorrosionAdditionChecked
        {
            get { return m_StfCorrAdtnChecked; }
            set
            {
                m_StfCorrAdtnChecked = value;
                OnPropertyChanged("StfCorrosionAdditionChecked");
            }
        }

        public bool StfPYUTFsChecked
        {
            get { return m_StfPYUTFsChecked; }
            set
            {
                m_StfPYUTFsChecked = value;
                OnPropertyChanged("StfPYUTFsChecked");
            }
        }

        /// <summary>
        /// Read by StfPYUTFsdCmdExecuted and refreshed from StfPYUSFsd whenever the clicked groups
        /// change.
        /// </summary>
        public bool StfPYUTFsdChecked
        {
            get { return m_StfPYUTFsdChecked; }
            set
            {
                m_StfPYUTFsdChecked = value;
                OnPropertyChanged("StfPYUTFsdChecked");
            }
        }
        #endregion
    }
}
