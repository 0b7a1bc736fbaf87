using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// ViewModel to Design Steel Coil information
    /// </summary>
    internal class SteelCoilViewModel : BaseViewModel
    {
        #region Variables & Constants

        private BaseCommand m_selectionChangedSC;
        private EnumKeyCoilLocation m_selectedCargoType;
        private IResourceProvider m_bhdResourceProvider;
        private IResourceProvider m_scResourceProvider;
        private const string m_constEngineRoom = "Engine Room";
        private object m_holdSelected;

        /// <summary>
        /// variable to store value when cell 
        /// pasting gets start
        /// </summary>
        public CsrsCellValuePastingArgs m_cellValuePasting = null;

        #endregion Variables & Constants

        #region Constructor

        /// <summary>
        /// Constructor for ViewModel
        /// </summary>
        /// <param name="regionManager">Region Manager</param>
        /// <param name="eventAggregator">Event Aggregator</param>
        /// <param name="unityContainer">Unity container</param>
        public SteelCoilViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
           : base(regionManager, eventAggregator)
        {
            Initialize();
            // Building the hold list marks the model changed; reset so a freshly opened view is
            // not reported as edited.
            IsDirty = false;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Steel Coil model.
        /// </summary>
        public SteelCoilModel SteelCoilModel { get; set; }

        /// <summary>
        /// List of Key coil location enums.
        /// </summary>
        public List<KeyValuePair<EnumKeyCoilLocation, string>> KeyCoilLocationList
        {
            get
            {
                return m_selectedCargoType.GetValuesForComboBox<EnumKeyCoilLocation>();
            }
        }

        /// <summary>
        /// Compartmetn informaton model
        /// </summary>
        public CompartmentInformationModel CompInfoModel { get; set; }

        /// <summary>
        /// BHF Model
        /// </summary>
        public BulkheadFrameTableModel BHFModel { get; set; }

        /// <summary>
        /// Command to do actions when the selection changes in the grid.
        /// </summary>
        public BaseCommand SelectionChangedCommandSC
        {
            get { return m_selectionChangedSC; }
        }


        /// <summary>
        /// Gets/Sets the selected holds of the grid.
        /// </summary>
        public object HoldSelected
        {
            get
            {
                return m_holdSelected;
            }
            set
            {
                m_holdSelected = value;
                NotifyPropertyChanged("HoldSelected");
            }
        }
        public List<object> SelectedHold { get; set; }

        /// <summary>
        /// The loading conditions selected in the grid (the view publishes them through
        /// BaseDataEntryViewModel).
        /// </summary>
        public List<int> LCSelectedIndexList { get; } = new List<int>();

        /// <summary>
        /// Turns a condition's number of tiers into "true" when it is one, the only case in which
        /// a key coil can be given, and "false" otherwise (the view's triggers compare the text).
        /// </summary>
        public System.Windows.Data.IValueConverter StringBoolConverter { get; } = new TiersToKeyCoilTextConverter();

        private class TiersToKeyCoilTextConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return value != null && System.Convert.ToInt32(value) == 1 ? "true" : "false";
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Command to do actions when cell value pasting operations happens in the grid.
        /// </summary>
        public BaseCommand CellValuePastig { get; set; }
        #endregion Proprties

        #region Prism Navigation Events

        /// <summary>
        /// /// Function from INavigationTasks with base implimentation to notify navigation
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            SteelCoilModel.UpdateLoadingConditions();
        }

        /// <summary>
        /// OnNavigatedFrom - Prism Navigation events
        /// </summary>
        /// <param name="navigationContext">Represents navigation</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Event triggers when user navigates away from the view.
        /// </summary>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            SteelCoilModel.ApplyCaseSelection();
            Validate();

            // Errors are refreshed first so the base navigation check sees the current error
            // count.
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);

            // View state is reset only when no errors remain, so the user returns to the same
            // state while errors are shown.
            if (UIValidationErrorCount == 0)
            {
                ViewStateManager.ResetViewState("SteelCoilView", null);
            }

            //Unsubscribe Hold and Logical Loading Condition collection items changed events
            SteelCoilModel.HoldColl.ItemChanged -= HoldColl_ItemChanged;
            foreach (Hold item in SteelCoilModel.HoldColl)
            {
                item.LoadConditions.ItemChanged -= LoadConditions_ItemChanged;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the localize description for the given steel coil enum value
        /// </summary>
        /// <param name="key">enum value</param>
        /// <returns></returns>
        public string GetLocalizeAttributeDescriptionSC(string key)
        {
            if (null != m_scResourceProvider)
            {
                return m_scResourceProvider.Get(key).ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Name of the model handled by this view model.
        /// </summary>
        protected override string Model
        {
            get
            {
                return typeof(SteelCoilModel).Name;
            }
        }

        /// <summary>
        /// Initializes the models, localization resources, hold collections and commands.
        /// </summary>
        public void Initialize()
        {
            SteelCoilModel = SteelCoilModel.Instance ?? new SteelCoilModel();
            // Initialize runs from the constructor, so these null-coalescing steps create every
            // nested bulkhead collection before LoadSteelCoilValues reads them.
            BHFModel = BHFModel ?? BulkheadFrameTableModel.Instance ?? new BulkheadFrameTableModel();
            CompInfoModel = CompInfoModel ?? CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.CompartmentInformationModel ?? new CompartmentInformationModel();
            SetLocalizeAttributeResourceBHD("Csrs.Resources.BulkHeadFrameTable");
            SetLocalizeAttributeResourceSC("Csrs.Resources.SteelCoil");

            SteelCoilModel.HoldColl = SteelCoilModel.HoldColl ?? new ObservableCollectionExtention<Hold>();
            // An existing hold list only needs events attached; a rebuilt list is subscribed
            // inside LoadSteelCoilValues.
            if (SteelCoilModel.HoldColl.Count > 0)
            {
                SubscribeSteelCoilItemChanged();
            }

            BHFModel.BHDInfo = BHFModel.BHDInfo ?? new BHDFrameTable();
            BHFModel.BHDDHOTInfo = BHFModel.BHDDHOTInfo ?? new BHDFrameTableDHOT();
            BHFModel.BHDDHOTInfo.SideTank = BHFModel.BHDDHOTInfo.SideTank ?? new BHDFrameTable();
            BHFModel.BHDDHOTInfo.CentreTank = BHFModel.BHDDHOTInfo.CentreTank ?? new BHDFrameTable();
            BHFModel.BHDInfo.CHCollection = BHFModel.BHDInfo.CHCollection ?? new ObservableCollectionExtention<CargoHold>();
            BHFModel.BHDDHOTInfo.SideTank.CHCollection = BHFModel.BHDDHOTInfo.SideTank.CHCollection ?? new ObservableCollectionExtention<CargoHold>();
            BHFModel.BHDDHOTInfo.CentreTank.CHCollection = BHFModel.BHDDHOTInfo.CentreTank.CHCollection ?? new ObservableCollectionExtention<CargoHold>();
            CompInfoModel.CompInfoColl = CompInfoModel.CompInfoColl ?? new ObservableCollectionExtention<CompartmentInformation>();

            LoadSteelCoilValues();

            // Commands and selection lists are created after loading, so no selection highlight
            // can fire during the initial hold build.
            m_selectionChangedSC = new BaseCommand(TrigerSelectionChangedSC);
            CellValuePastig = new BaseCommand(OnCellValuePasting);
            SelectedHold = new List<object>();
            HoldSelected = new List<object>();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Attaching Multiple Steel Coil items changed events to view model
        /// </summary>
        private void SubscribeSteelCoilItemChanged()
        {
            SteelCoilModel.HoldColl.ItemChanged += HoldColl_ItemChanged;
            foreach (Hold item in SteelCoilModel.HoldColl)
            {
                // Holds without loading conditions get an empty collection so the subscription
                // cannot fail on null.
                item.LoadConditions = item.LoadConditions ?? new ObservableCollectionExtention<CHLCForSC>();
                item.LoadConditions.ItemChanged += LoadConditions_ItemChanged;
            }
        }


        public void RemoveErrorsonLCChange(int _lccount, string _holdid)
        {
            // With a count of zero this still indexes loading condition _lccount; the hold must
            // have that entry.
            if (SteelCoilModel.LCCount.Value >= 0)
            {
                foreach (Hold item in SteelCoilModel.HoldColl)
                {
                    // Only holds with steel coil checked and an exact ordinal name match are
                    // cleared.
                    if (item.SteelCoil.Value && string.CompareOrdinal(item.HoldName.Value, _holdid) == 0)
                    {
                        item.LoadConditions[_lccount].ClearAllBrokenRules();
                    }
                }
            }
        }

        /// <summary>
        /// Summary:
        /// This method is used to listen for changes of the hold collection.

        /// Description:
        /// - Refreshes the selected hold when a hold is selected or its steel coil option changes
        ///   and removes the loading condition errors when steel coil is unchecked.

        /// Parameters: Collection change event args
        /// </summary>
        private void HoldColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName == "IsSelected" && SteelCoilModel.HoldColl[e.Index].IsSelected)
            {
                // Setting HoldSelected to a one-element list and then back to null raises two
                // change notifications, so the same hold index can be selected again later and
                // still notify the view.
                SelectedHold.Clear();
                SelectedHold.Add(e.Index);
                HoldSelected = SelectedHold;
                SelectedHold.Clear();
                HoldSelected = null;
            }
            if (e.PropertyName == "SteelCoil")
            {
                SelectedHold.Clear();
                SelectedHold.Add(e.Index);
                HoldSelected = SelectedHold;
                SelectedHold.Clear();
                HoldSelected = null;
            }
            // Unchecking steel coil for a hold clears the errors of every loading condition of
            // that hold, since those values are no longer validated.
            if (e.PropertyName == "SteelCoil" && !SteelCoilModel.HoldColl[e.Index].SteelCoil.Value && SteelCoilModel.LCCount.Value > 0)
            {
                // Assumes each hold has at least LoadingConditionCount loading condition entries;
                // fewer would throw on indexing.
                for (int i = 0; i < SteelCoilModel.LCCount.Value; i++)
                {
                    SteelCoilModel.HoldColl[e.Index].LoadConditions[i].ClearAllBrokenRules();
                }
            }
        }

        /// <summary>
        /// Handles changes of the loading conditions of a hold
        /// </summary>
        /// <param name="sender">Loading condition collection</param>
        /// <param name="e">Collection change event args</param>
        private void LoadConditions_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName.CompareTo("ContWoodCeiling") == 0 || e.PropertyName.CompareTo("N2EqualsN3") == 0)
            {
                // The changed loading condition is matched by reference to find which hold owns
                // it, so the hold row can be highlighted.
                CHLCForSC lc = (sender as ObservableCollectionExtention<CHLCForSC>)[e.Index];
                int loc = -1;
                foreach (Hold h in SteelCoilModel.HoldColl)
                {
                    if (h.LoadConditions.IndexOf(lc) >= 0)
                    {
                        loc = SteelCoilModel.HoldColl.IndexOf(h);
                        break;
                    }
                }

                if (loc >= 0)
                {
                    SelectedHold.Clear();
                    SelectedHold.Add(loc);
                    HoldSelected = SelectedHold;
                    SelectedHold.Clear();
                    HoldSelected = null;
                }
            }

            if (e.PropertyName.CompareTo("SCTiers") == 0 || e.PropertyName.CompareTo("KeyCoil") == 0)
            {
                int countvalue = 0;
                if (e.PropertyName.CompareTo("SCTiers") == 0)
                {
                    // e.Index here is the loading condition index, applied across all holds; every
                    // hold must have an entry at that index.
                    countvalue = SteelCoilModel.HoldColl.Where(p => p.LoadConditions[e.Index].SCTiers.Value == 1).Count();

                    // Key coil visibility for a loading condition is stored only on the first
                    // hold's entry and acts as the flag for the whole column.
                    if (countvalue > 0 && !SteelCoilModel.HoldColl[0].LoadConditions[e.Index].IsKeyCoilVisible)
                    {
                        SteelCoilModel.HoldColl[0].LoadConditions[e.Index].IsKeyCoilVisible = true;
                    }
                    else if (countvalue == 0)
                    {
                        // When no hold has exactly one tier, key coil and key coil location are
                        // hidden and every key coil check for this condition is cleared, keeping
                        // hidden options unset.
                        SteelCoilModel.HoldColl[0].LoadConditions[e.Index].IsKeyCoilVisible = false;
                        SteelCoilModel.HoldColl[0].LoadConditions[e.Index].IsKeyCoilLocVisible = false;
                        foreach (var iitem in SteelCoilModel.HoldColl.Where(p => p.LoadConditions[e.Index].KeyCoil.Value).Select(p => p.LoadConditions[e.Index]).ToList())
                        {
                            iitem.KeyCoil.Value = false;
                        }
                    }
                }
                if (e.PropertyName.CompareTo("KeyCoil") == 0)
                {
                    countvalue = SteelCoilModel.HoldColl.Where(p => p.LoadConditions[e.Index].KeyCoil.Value).Count();
                    if (countvalue > 0 && !SteelCoilModel.HoldColl[0].LoadConditions[e.Index].IsKeyCoilLocVisible)
                    {
                        SteelCoilModel.HoldColl[0].LoadConditions[e.Index].IsKeyCoilLocVisible = true;
                        // Returning here skips nothing else today, as this is the last step of the
                        // handler.
                        return;
                    }
                    else if (countvalue == 0)
                    {
                        // When no hold has key coil checked, the location column is hidden and all
                        // key coil locations for this condition are reset to null.
                        SteelCoilModel.HoldColl[0].LoadConditions[e.Index].IsKeyCoilLocVisible = false;
                        foreach (var iitem in SteelCoilModel.HoldColl.Where(p => p.LoadConditions[e.Index].KeyCoilLoc.Nvalue.HasValue).Select(p => p.LoadConditions[e.Index]).ToList())
                        {
                            iitem.KeyCoilLoc.Nvalue = null;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Summary:
        /// This method is used to handle when the grid selection changes

        /// Description:
        /// - Finds the cargo holds of the selected rows and
        ///   highlights them in the vessel drawing.

        /// Parameters: Object p_objParam
        /// </summary>
        private void TrigerSelectionChangedSC(object p_objParam)
        {
            string _tankName = string.Empty;
            // Command parameter is expected to be a list whose first element is the grid's
            // selected item collection; other shapes throw or are ignored.
            ObservableCollection<object> _SelectedItems = ((List<object>)p_objParam)[0] as ObservableCollection<object>;
            var _selectedBhd = new ObservableCollection<object>();
            if (_SelectedItems != null && _SelectedItems.Count > 0 && _SelectedItems[0] != null)
            {
                foreach (var item in _SelectedItems)
                {
                    _tankName = ((Hold)item).HoldName.Value;
                    if (!string.IsNullOrWhiteSpace(_tankName))
                    {
                        CargoHold _bhdInfo = BHFModel.BHDInfo.CHCollection.FirstOrDefault(o => o.CargoName.Value == _tankName);
                        if (null != _bhdInfo)
                        {
                            _selectedBhd.Add(_bhdInfo);
                        }
                    }
                }

                if (_selectedBhd.Count > 0)
                {
                    // Only the first matched hold supplies the drawing coordinates; all matched
                    // holds are passed to be highlighted.
                    CargoHold _selectedBhdInfo = _selectedBhd[0] as CargoHold;
                    // Component index is TankId plus one, e.g. TankId 2 gives index 3.
                    int CompnetIndex = _selectedBhdInfo.CargoID.Value + 1;
                    // Fore and aft bulkhead positions are converted to whole numbers, rounding to
                    // the nearest integer.
                    int XCoord = Convert.ToInt32(_selectedBhdInfo.EndFrame.Value);
                    int YCoord = Convert.ToInt32(_selectedBhdInfo.StartFrame.Value);
                    CsrsVisualObjectDesigner.Instance.RedrawSelectedObjects(XCoord, YCoord, CompnetIndex, _selectedBhd);
                    CsrsVisualObjectDesigner.Instance.Update();
                }
            }
        }

        /// <summary>
        /// Summary:
        /// This method is used to check values pasted into the key coil location columns

        /// Description:
        /// - Handle Cell value pasting event of the key coil location grid
        /// - denies the paste when the loading condition has not one tier or is not checked
        ///   update m_cellValuePasting property of view model.

        /// Parameters: Object param
        /// </summary>
        private void OnCellValuePasting(object param)
        {
            m_cellValuePasting = param as CsrsCellValuePastingArgs;

            if (m_cellValuePasting.PropertyName.Contains("KeyCoilLoc"))
            {
                Hold hold = m_cellValuePasting.DataItem as Hold;
                // The digit at character index 15 of the field name is taken as the loading
                // condition index, so only a single-digit index (0-9) is read; a shorter field
                // name throws.
                int _length = Convert.ToInt32(m_cellValuePasting.PropertyName.Substring(15, 1));
                if (1 != hold.LoadConditions[_length].SCTiers.Value)
                {
                    // Pasting key coil location is denied unless the hold has exactly one tier for
                    // that loading condition.
                    m_cellValuePasting.PastingAction = CellValuePastingEnum.CancelAndContinue;
                    return;
                }
                // Pasting is also denied when key coil is not checked for that loading condition.
                if (!hold.LoadConditions[_length].KeyCoil.Value)
                {
                    m_cellValuePasting.PastingAction = CellValuePastingEnum.CancelAndContinue;
                    return;
                }
            }
            else
            {
                // Non key coil columns clear the stored args so later code sees no pending key
                // coil paste.
                m_cellValuePasting = null;
            }
        }

        /// <summary>
        /// This function is used to load Steel Coil values when user navigates 
        /// through Loads->Weights->Steel Coil
        /// </summary>
        private void LoadSteelCoilValues()
        {
            //clear the errors of the steel coil model and its holds while loading Steel coil.
            if (SteelCoilModel.HaveErrors())
            {
                SteelCoilModel.ClearAllBrokenRules();
                SteelCoilModel.HoldColl.ToList().ForEach(s => s.ClearAllBrokenRules());
            }

            // Hold list is one shorter than the cargo hold table when the existing holds match it
            // with the engine room left out; then holds are kept and only compartment names are
            // refreshed, preserving entered coil data.
            if (SteelCoilModel.HoldColl.Count == (BHFModel.BHDInfo.CHCollection.Count - 1))
            {
                foreach (CargoHold _bhdInfo in BHFModel.BHDInfo.CHCollection)
                {
                    var _hold = SteelCoilModel.HoldColl.FirstOrDefault(o => o.HoldName.Value == _bhdInfo.CargoName.Value);
                    if (null != _hold)
                    {
                        _hold.CompartmentName.Value = GetCompartmentName(_bhdInfo.CargoID.Value);
                    }
                }
                return;
            }

            // A count mismatch means the hold list no longer matches the bulkheads, so it is
            // rebuilt from scratch and any entered data is discarded.
            if (SteelCoilModel.HoldColl.Count != 0)
            {
                SteelCoilModel.HoldColl.Clear();
            }

            foreach (CargoHold _bhdInfo in BHFModel.BHDInfo.CHCollection)
            {
                // Engine room rows are skipped under both the localized name and the fixed English
                // name, so either spelling in the bulkhead table is excluded.
                if ((string.CompareOrdinal(_bhdInfo.CargoName.Value.Trim(), GetLocalizeAttributeDescriptionBHD("EngineRoom").Trim()) != 0) && (string.CompareOrdinal(_bhdInfo.CargoName.Value.Trim(), m_constEngineRoom) != 0))
                {
                    var bhdTank = new Hold();
                    bhdTank.SteelCoilModel = SteelCoilModel;
                    bhdTank.HoldName.Value = _bhdInfo.CargoName.Value;
                    bhdTank.CompartmentName.Value = GetCompartmentName(_bhdInfo.CargoID.Value);
                    SteelCoilModel.HoldColl.Add(bhdTank);
                }
            }

            //Subscribe Hold Collection ItemChanged event
            SubscribeSteelCoilItemChanged();
        }

        /// <summary>
        /// This function is to get the compartment name by using compartment Id
        /// </summary>
        /// <param name="tankId"></param>
        /// <returns></returns>
        private string GetCompartmentName(int tankId)
        {
            if (CompInfoModel.CompInfoColl != null)
            {
                // Compartment lookup matches on wing number; no match returns an empty name.
                var compartment = CompInfoModel.CompInfoColl.FirstOrDefault(na => na.CompartmentID.Value == tankId);
                if (null != compartment)
                {
                    return compartment.CompartmentName.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Set the enum file according to that only impact details will be appeared
        /// </summary>
        /// <param name="enumFile"></param>
        private void SetLocalizeAttributeResourceBHD(string enumFile)
        {
            m_bhdResourceProvider = Container.Resolve<IResourceProvider>();
            m_bhdResourceProvider.Initialize(enumFile);
        }

        /// <summary>
        /// Returns the localize description for the given enum value
        /// </summary>
        /// <param name="key">enum value</param>
        /// <returns></returns>
        private string GetLocalizeAttributeDescriptionBHD(string key)
        {
            if (null != m_bhdResourceProvider)
            {
                return m_bhdResourceProvider.Get(key).ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Set the enum file according to that only impact details will be appeared
        /// </summary>
        /// <param name="enumFile"></param>
        private void SetLocalizeAttributeResourceSC(string enumFile)
        {
            m_scResourceProvider = Container.Resolve<IResourceProvider>();
            m_scResourceProvider.Initialize(enumFile);
        }
        #endregion Private Methods

    }

}
