using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Helpers;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Csrs.BasicDataModule.ViewModels
{
    public class BulkheadInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Private and Public Members
        private BulkheadInformationModel m_bulkheadinformation;
        /// <summary>
        /// This field is static, so all instances and both grids share it. It holds the frame
        /// number of the last row sent to the graphics. Initialize resets it to -1 so the first
        /// selection after loading is not treated as a repeat of an earlier frame.
        /// </summary>
        public static int _previousValue;
        FrameTableModel m_frameTable;

        public BulkheadFrameTableModel m_bulkheadFrametable = null;
        public string m_corrVisiblity;

        public bool m_enableCorrColumns;
        private BaseCommand m_SelectionChangedBHDInfo;
        private BaseCommand m_SelectionChangedBHDDHOTInfo;
        public bool m_enableUTColumns;
        public double m_dgwidth;
        private CorrDirectionTypes m_DirecType;
        private EnumNoOfStringers m_stringerType;
        int? m_framenoBHD = null;
        /// <summary>
        /// This field is static and reset to false by Initialize. While it is false, edits skip the
        /// corrugation recalculation in BHDInfoColl_ItemChanged, and UpdateBHFramesBC replays the
        /// stool and corrugation flags.
        /// </summary>
        public static bool m_pageLoadFlag = false;
        public bool m_autoGen;      
        public bool m_enableOffsetVisiblity;
        public bool m_enableStiffnerVisiblity;
        private Dictionary<string, SelectionChanged> m_DecisionTable;
        /// <summary>
        /// This is the handler signature for m_DecisionTable, and the argument is the row index in
        /// the changed collection.
        /// </summary>
        public delegate void SelectionChanged(int index);
        public List<Object> SelectedBHD { get; set; }
        public List<Object> SelectedBHDDHOT { get; set; }
        ObservableCollection<BulkheadInformation> oColBHD;
        ObservableCollection<BHDInformationDHOT> oColBHDDHOT;
        public string screenSelected = null;
        public SelectionChanged m_corrugatedbulkhead;
        public SelectionChanged m_IsLowerStool;
        public bool m_ischecked;
        public Csrs.DataModel.Entities.BulkheadInformationModel BulkheadinformationModel
        {
            get
            {
                return m_bulkheadinformation;
            }
            set
            {
                m_bulkheadinformation = value;
            }
        }

        public object m_BHDsDHOTSelected;
        public object m_BHDsSelected;

        public object BHDsSelected { get => m_BHDsSelected;
            set 
            {
                m_BHDsSelected = value;
                NotifyPropertyChanged("BHDsSelected");
            }
        }

        public object BHDsDHOTSelected { get => m_BHDsDHOTSelected;
            set
            { 
            m_BHDsDHOTSelected = value;
            NotifyPropertyChanged("BHDsDHOTSelected");
            }
        }

        public BaseCommand SelectionChangedCommandBHDInfo
        {
            get { return m_SelectionChangedBHDInfo; }
        }

        public BaseCommand SelectionChangedCommandBHDDHOTInfo
        {
            get { return m_SelectionChangedBHDDHOTInfo; }
        }
        IResourceProvider m_BHDResourceProvider = null;
        #endregion

        #region Constructor
        public BulkheadInformationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator) : base(regionManager, eventAggregator)
        {
            // Initialize runs first, so AutoGen ends up true whatever Initialize or
            // GenerateBulkHeadInfos set.
            Initialize();
            CellValueBHDCommand = new BaseCommand(OnCellValueBHD);
            AutoGen = true;
            ProjectModel = ShipModelHandler.Instance.SelectedProject;
        }
        #endregion

        #region Corr fields & properties
        private const string m_strAfterFN = "AfterFN";
        private const string m_strForwardFN = "ForwardFN";
        private const string m_strCorrDirection = "CorrDirection";
        private const string m_strCorrBHD = "IsCorrugatedBHD";

        public bool EnableCorrBHColumns
        {
            get
            {
                return m_enableCorrColumns;
            }
            set
            {
                m_enableCorrColumns = value;
                NotifyPropertyChanged("EnableCorrBHColumns");
            }
        }

        public bool IsChecked
        {
            get
            {
                return m_ischecked;
            }
            set
            {
                m_ischecked = value;
            }
        }
        #endregion

        #region Lower stools fields & properties
        private const string m_strCorrDepth = "CorrDepth";
        private const string m_strAftH = "AfterHeight";
        private const string m_strFwdH = "ForwardHeight";
        private const string m_strLowerStool = "IsLowerStool";
        private const string m_strUpperStool = "IsUpperStool";
        private ObservableCollection<KeyValuePair<CorrDirectionTypes, string>> m_DHOTDirectionType;

        public bool EnableLTColumns
        {
            get
            {
                return m_enableUTColumns;
            }
            set
            {
                m_enableUTColumns = value;
                NotifyPropertyChanged("EnableLTColumns");
            }
        }

        public double DGWidth
        {
            get
            {
                return m_dgwidth;
            }
            set
            {
                m_dgwidth = value;
                NotifyPropertyChanged("DGWidth");
            }
        }

        /// <summary>
        /// Built on each read, so every caller gets a new list.
        /// </summary>
        public List<KeyValuePair<CorrDirectionTypes, string>> DirectionTypeList
        {
            get
            {
                return m_DirecType.GetValuesForComboBox<CorrDirectionTypes>();
            }
        }
        /// <summary>
        /// Bulk carriers get only Cargo and Engine Room. Other ship types also get Pump Room and
        /// Slop Tank.
        /// </summary>
        public List<KeyValuePair<BulkHeadType, string>> BulkHeadTypes
        {
            get
            {
                List<KeyValuePair<BulkHeadType, string>> BulkHeadTypes = new List<KeyValuePair<BulkHeadType, string>>();
                if (ShipModelHandler.Instance.ShipConfiguration == ShipType.BulkCarrier)
                {
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.Cargo_Tank, "Cargo"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.EngineRoom, "Engine Room Fwd"));
                }
                else
                {
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.Cargo_Tank, "Cargo"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.EngineRoom, "Engine Room Fwd"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.PumpRoom, "Pump Room Fwd"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.SlopTank, "Slop Tank Fwd"));
                }
                return BulkHeadTypes;
            }
        }
        public List<KeyValuePair<EnumNoOfStringers, string>> StringerTypeList
        {
            get
            {
                return m_stringerType.GetValuesForComboBox<EnumNoOfStringers>();
            }
        }

        public bool EnableOffsetVisiblity
        {
            get
            {
                return m_enableOffsetVisiblity;
            }
            set
            {
                m_enableOffsetVisiblity = value;
                NotifyPropertyChanged("EnableOffsetVisible");
            }
        }
        public bool EnableStiffnerVisiblity
        {
            get
            {
                return m_enableStiffnerVisiblity;
            }
            set
            {
                m_enableStiffnerVisiblity = value;
                NotifyPropertyChanged("EnableStiffnerVisiblity");
            }
        }

        public bool EnableGridVisiblity { get; set; }
        public bool EnableBCGridVisiblity { get; set; }
        public bool EnableGrid { get; set; }

        public bool AutoGen
        {
            get
            {
                return m_autoGen;
            }
            set
            {
                m_autoGen = value;
            }
        }

        public string ScreenSelected
        {
            get
            {
                return screenSelected;
            }
            set { screenSelected = value; }
        }

        public ObservableCollection<KeyValuePair<CorrDirectionTypes, string>> DHOTDirectionType
        {
            get { return m_DHOTDirectionType; }
            set { m_DHOTDirectionType = value; }
        }

        public BaseCommand CellValueBHDCommand { get; set; }
        public ProjectModel ProjectModel { get; set; }
        /// <summary>
        /// Returns None when no project is loaded.
        /// </summary>
        public EnumRuleVersions SelectedRuleVersion
        {
            get
            {
                if (ProjectModel != null)
                {
                    return ProjectModel.ActiveRule.RuleVersion;
                }
                return EnumRuleVersions.None;
            }
        }
        public ObservableCollectionExtention<Bulkhead> m_bulkhead;

        #endregion
        #region Initialization & Load
        public void Initialize()
        {
            BulkheadinformationModel = ShipModelHandler.Instance.SelectedProject.BulkheadInformationModel;
            m_bulkheadFrametable = ShipModelHandler.Instance.SelectedProject.BulkheadFrameTable;
            m_frameTable = ShipModelHandler.Instance.SelectedProject.FrameTable;
            m_autoGen = false;
            _previousValue = -1;
            m_pageLoadFlag = false;


            // This must run before SetCategory, which reads localized text through this provider.
            // Until the provider is set, GetLocalizeAttributeDescriptionStringer returns an empty
            // string.
            SetLocalizeAttributeResourceStringer("Csrs.Resources.BulkheadInformation");
            BHDColumns.Instance.SetCategory(GetLocalizeAttributeDescriptionStringer("BHDInfo"));
            // Every nested collection is created if it is missing, so later code can count and
            // index them without null checks. Existing instances are kept.
            BulkheadinformationModel = BulkheadinformationModel ?? new BulkheadInformationModel();
            BulkheadinformationModel.BulkheadInformations = BulkheadinformationModel.BulkheadInformations ?? new ObservableCollectionExtention<BulkheadInformation>();
            BulkheadinformationModel.BHDInformationDHOTs = BulkheadinformationModel.BHDInformationDHOTs ?? new ObservableCollectionExtention<BHDInformationDHOT>();

            m_bulkheadFrametable = m_bulkheadFrametable ?? new BulkheadFrameTableModel();
            m_bulkheadFrametable.CentreLineBulkheads = m_bulkheadFrametable.CentreLineBulkheads ?? new CentreLineBulkheadModel();
            m_bulkheadFrametable.MainBulkheads = m_bulkheadFrametable.MainBulkheads ?? new BulkheadGroupModel();
            m_bulkheadFrametable.MainBulkheads.Bulkheads = m_bulkheadFrametable.MainBulkheads.Bulkheads ?? new ObservableCollectionExtention<Bulkhead>();
            m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads = m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads ?? new BulkheadGroupModel();
            m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads = m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads ?? new BulkheadGroupModel();
            m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads.Bulkheads = m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads.Bulkheads ?? new ObservableCollectionExtention<Bulkhead>();
            m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads.Bulkheads = m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads.Bulkheads ?? new ObservableCollectionExtention<Bulkhead>();

            m_SelectionChangedBHDInfo = new BaseCommand(TrigerSelectionChangedBHDInfo);
            m_SelectionChangedBHDDHOTInfo = new BaseCommand(TrigerSelectionChangedBHDDHOTInfo);
            // Removing the handlers before adding them keeps a single subscription per collection
            // if Initialize runs again on the same model collections.
            BulkheadinformationModel.BulkheadInformations.ItemChanged -= BHDInfoColl_ItemChanged;
            BulkheadinformationModel.BHDInformationDHOTs.ItemChanged -= BhdDHOTInfoColl_ItemChanged;
            BulkheadinformationModel.BulkheadInformations.ItemChanged += BHDInfoColl_ItemChanged;
            BulkheadinformationModel.BHDInformationDHOTs.ItemChanged += BhdDHOTInfoColl_ItemChanged;
            m_DHOTDirectionType = new ObservableCollection<KeyValuePair<CorrDirectionTypes, string>>();
            PrepareDirectionListDHOT();

            m_corrugatedbulkhead = new SelectionChanged(CorrugatedBulkhead);
            m_IsLowerStool = new SelectionChanged(EnableLowerStool);
            // Maps a changed property name to the handler that rebuilds column state for it.
            // BHDInfoColl_ItemChanged looks up entries by PropertyName.
            m_DecisionTable = new Dictionary<string, SelectionChanged>();
            m_DecisionTable.Add(m_strCorrBHD, m_corrugatedbulkhead);
            m_DecisionTable.Add(m_strLowerStool, m_IsLowerStool);
            SelectedBHD = new List<object>();
            m_m_BHDInformation_PreviousSelectedItems = new List<object>();
            SelectedBHDDHOT = new List<object>();
            m_m_BHDInformationDHOT_PreviousSelectedItems = new List<object>();

            AddActiveTab("BulkheadInformation");
            // The width is set and the corrugation columns are opened when there are no main
            // bulkheads. The check at the end of this method recalculates both.
            if (m_bulkheadFrametable.MainBulkheads.Bulkheads.Count == 0)
            {
                DGWidth = 170;
                EnableCorrBHColumns = true;
            }
            if (ShipModelHandler.Instance.ShipConfiguration == ShipType.BulkCarrier)
            {
                EnableGrid = false;
                EnableBCGridVisiblity = false;
                EnableStiffnerVisiblity = true;
            }
            else if(ShipModelHandler.Instance.ShipConfiguration == ShipType.Bulk_Carrier_Tanker)
            {
                    if (m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.DesignFrame || m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.Frames)
                    {
                        this.EnableGridVisiblity = true;
                        this.EnableBCGridVisiblity = true;
                        this.EnableStiffnerVisiblity = false;
                    }
                    else
                    {
                        this.EnableGridVisiblity = true;
                        this.EnableBCGridVisiblity = true;
                        this.EnableStiffnerVisiblity = false;
                    }
            }
            else if(ShipModelHandler.Instance.ShipConfiguration == ShipType.Tanker)
            {
                    EnableStiffnerVisiblity = true;
                    EnableGrid = true;
            }
            // The generation path depends on ship type and frame reference. Ship types other than
            // Bulk_Carrier_Tanker build main rows for Stiffener, DesignFrame or Frames.
            // Bulk_Carrier_Tanker builds DHOT rows from the main bulkheads for DesignFrame or
            // Frames, and from the centre-line bulkheads otherwise.
            if (ShipModelHandler.Instance.ShipConfiguration != ShipType.Bulk_Carrier_Tanker)
            {
                if (m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.Stiffener
                    || m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.DesignFrame
                    || m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.Frames)
                {
                    GenerateBulkHeadInfos();
                }
            }
            else if (m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.DesignFrame
                  || m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.Frames)
            {
                GenerateDHOTBulkHeadInfos();
            }
            else
            {
                GenerateDHOTWitLongBulkHeadInfos();
            }
            // Column state here follows rows whose type is Corrugated. A width of 98 hides the
            // corrugation and stool columns, and 171.5 shows corrugation only. A width already set
            // while the stool columns are open is kept.
            if (BulkheadinformationModel.BulkheadInformations.FirstOrDefault(p => p.TypeOfBulkHead.Value == BulkHeadType.Corrugated) != null)
            {
                EnableCorrBHColumns = true;
                if (!EnableLTColumns)
                {
                    DGWidth = 171.5;
                }
            }
            else
            {
                EnableCorrBHColumns = false;
                EnableLTColumns = false;
                DGWidth = 98;
            }
        }
        #endregion

        #region LostoolInfo Triger Methods
        /// <summary>
        /// Handles selection in the main grid. The parameter is a list whose first element is the
        /// grid's selected-items collection. Only the first selected row supplies the frame to
        /// compare. A single selection on the same frame as last time skips the graphics refresh,
        /// while a multi-selection always refreshes. An empty selection only updates the grid
        /// width. The elapsed time is logged on every call.
        /// </summary>
        private void TrigerSelectionChangedBHDInfo(object p_objParam)
        {
            Stopwatch stopwatch0 = new Stopwatch();
            stopwatch0.Start();
            List<object> selectedItems = ((List<Object>)p_objParam);
            var selectedBHDsCollection = selectedItems[0] as ObservableCollection<object>;
            
            if (selectedBHDsCollection != null && selectedBHDsCollection.Count != 0)
            {
                BulkheadInformation MenuItem = selectedBHDsCollection[0] as BulkheadInformation;
                m_framenoBHD = MenuItem.XC.IntValue;
                // Rows without an XC value are ignored, and only the three listed ship types drive
                // the graphics.
                if (m_framenoBHD != null && (ShipModelHandler.Instance.ShipConfiguration == ShipType.BulkCarrier || ShipModelHandler.Instance.ShipConfiguration == ShipType.Tanker || ShipModelHandler.Instance.ShipConfiguration == ShipType.Bulk_Carrier_Tanker))
                {
                    if (( (selectedBHDsCollection.Count == 1 && MenuItem.FrameNo.Value != _previousValue)  || selectedBHDsCollection.Count > 1))
                    {
                        m_previousState.SelectionChanged(selectedBHDsCollection, null);
                    }

                        // The frame is stored even when no refresh happened, so the next single
                        // click on the same frame is skipped too.
                        _previousValue = MenuItem.FrameNo.Value;
                }

            }
            else
            {
                m_previousState.UpdateDGWidth();
            }
            stopwatch0.Stop();
            CommonUtility.WriteLog(string.Format("{0} time - {1}", "Basic Data BHD Information Grid to Graphics Loading", stopwatch0.Elapsed), EnumCategory.Performance, EnumPriority.LogAlways);
        }
        #endregion

        #region BHDDHOTInfo  Triger Methods
        /// <summary>
        /// Works like the main-grid handler, but for DHOT rows and only for the Bulk_Carrier_Tanker
        /// configuration. Unlike the main grid, an empty selection does nothing here.
        /// </summary>
        private void TrigerSelectionChangedBHDDHOTInfo(object p_objParam)
        {
            Stopwatch stopwatch0 = new Stopwatch();
            stopwatch0.Start();
            List<object> selectedItems = ((List<Object>)p_objParam);
            var selectedBHDsDHOTCollection = selectedItems[0] as ObservableCollection<object>;
            if (selectedBHDsDHOTCollection!=null && selectedBHDsDHOTCollection.Count != 0)
            {
                BHDInformationDHOT MenuItem = selectedBHDsDHOTCollection[0] as BHDInformationDHOT;
                int? DHOTbhdframNo = MenuItem.XC.IntValue;
              
                if (DHOTbhdframNo!=null && ShipModelHandler.Instance.ShipConfiguration == ShipType.Bulk_Carrier_Tanker)
                {

                    if (((selectedBHDsDHOTCollection.Count == 1 && MenuItem.FrameNo.Value != _previousValue) || selectedBHDsDHOTCollection.Count > 1))
                    {
                        m_previousState.SelectionChanged(null, selectedBHDsDHOTCollection);
                    }
                    _previousValue = MenuItem.FrameNo.Value;                   
                }
            }

            stopwatch0.Stop();
            CommonUtility.WriteLog(string.Format("{0} time - {1}", "Basic Data BHDInfo  Grid to Graphics Loading", stopwatch0.Elapsed), EnumCategory.Performance, EnumPriority.LogAlways);
        }
        #endregion

        #region Bulkhead Information and DHOT Generation logic
        /// <summary>
        /// Decides how rows follow the main bulkhead list. With no rows yet, they are built. With
        /// the same count, names and coordinates are refreshed in place and user-entered values are
        /// kept. With a different count, the rows are cleared and rebuilt, so every edit on this
        /// grid is lost. With an empty frame table, the rows are dropped and a fresh collection is
        /// installed.
        /// </summary>
        private void GenerateBulkHeadInfos()
        {
            if(m_bulkheadFrametable.MainBulkheads.Bulkheads.Count != 0)
            {
                if (BulkheadinformationModel.BulkheadInformations.Count == 0)
                {
                    GenerateBHD();
                    return;
                }
                else
                {
                    if (m_bulkheadFrametable.MainBulkheads.Bulkheads.Count == BulkheadinformationModel.BulkheadInformations.Count)
                    {
                        UpdateBHFramesBC();
                        return;
                    }
                    else
                    {
                        BulkheadinformationModel.BulkheadInformations.Clear();                        
                        GenerateBHD();
                        return;
                    }
                }
            }
            else
            {
                BulkheadinformationModel.BulkheadInformations.Clear();              
                m_autoGen = true;
                BulkheadinformationModel.BulkheadInformations = new ObservableCollectionExtention<BulkheadInformation>();
                return;                
            }            
           
        }
        /// <summary>
        /// Rows and bulkheads are paired by index, so this relies on the caller having checked that
        /// both lists have the same count. Name, XC and YC come from the frame table. Type, spacing
        /// and the flags the user entered stay as they are.
        /// </summary>
        private void UpdateBHFramesBC()
        {
            for (int bulkhdIndx = 0; bulkhdIndx <= m_bulkheadFrametable.MainBulkheads.Bulkheads.Count()- 1; bulkhdIndx++)
            {
                BulkheadinformationModel.BulkheadInformations[bulkhdIndx].DisplayName.Value = m_bulkheadFrametable.MainBulkheads.Bulkheads[bulkhdIndx].DisplayName.Value;
                BulkheadinformationModel.BulkheadInformations[bulkhdIndx].XC.IntValue = Convert.ToInt32(m_bulkheadFrametable.MainBulkheads.Bulkheads[bulkhdIndx].XCoord.IntValue);
                BulkheadinformationModel.BulkheadInformations[bulkhdIndx].YC.IntValue = Convert.ToInt32(m_bulkheadFrametable.MainBulkheads.Bulkheads[bulkhdIndx].YCoord.IntValue);
                BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsCorrugatedBHD.InputType = EnumInputType.Default;

                // After Peak and Collision rows are made design frames again on every refresh,
                // whatever the user set.
                if (BulkheadinformationModel.BulkheadInformations[bulkhdIndx].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank)
                {
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsStiffener = false;
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsDesignFrame = true;
                }
                if (BulkheadinformationModel.BulkheadInformations[bulkhdIndx].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsDesignFrame = true;
                }
                // On tankers a zero spacing is replaced by the configured default, scaled by 1000
                // as in GenerateBHD.
                if (BulkheadinformationModel.BulkheadInformations[bulkhdIndx].Spacing.DoubleValue == 0 && ShipModelHandler.Instance.ShipConfiguration == ShipType.Tanker)
                {
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].Spacing.DoubleValue = SystemConfigurationHelper.Instance.GetInputSpacing().DoubleValue * 1000;
                }

                // XC is marked Calculated because it comes from the frame table and is not typed
                // in.
                BulkheadinformationModel.BulkheadInformations[bulkhdIndx].XC.InputType = EnumInputType.Calculated;
                if (m_pageLoadFlag == false)
                {
                    // When the page has not loaded yet, each stool and corrugation flag is set to
                    // false and then back to its stored value. A flag that was true therefore
                    // changes twice, so the item-change handlers run again for it and rebuild
                    // column visibility and grid width from the loaded data. A flag that was false
                    // ends where it began.
                    bool isBhdCorrMarkedOn = BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsCorrugatedBHD.Value;
                    bool isBhdLowerStoolMarkedOn = BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsLowerStool.Value;
                    bool isBhdUpperStoolMarkedOn = BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsUpperStool.Value;
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsCorrugatedBHD.Value = false;
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsLowerStool.Value = false;
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsUpperStool.Value = false;
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsCorrugatedBHD.Value = isBhdCorrMarkedOn;
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsLowerStool.Value = isBhdLowerStoolMarkedOn;
                    BulkheadinformationModel.BulkheadInformations[bulkhdIndx].IsUpperStool.Value = isBhdUpperStoolMarkedOn;
                }

            }
        }
        private void GenerateBHD()
        {
            BulkheadInformation bhdInfo;
            int allBulkheadsCount = m_bulkheadFrametable.MainBulkheads.Bulkheads.Count();
            for (int i = 0; i <= m_bulkheadFrametable.MainBulkheads.Bulkheads.Count() - 1; i++)
            {
                bhdInfo = new BulkheadInformation();
                bhdInfo.DisplayName.Value = m_bulkheadFrametable.MainBulkheads.Bulkheads[i].DisplayName.Value;
                bhdInfo.XC.IntValue = Convert.ToInt32(m_bulkheadFrametable.MainBulkheads.Bulkheads[i].XCoord.IntValue);
                bhdInfo.YC.IntValue = Convert.ToInt32(m_bulkheadFrametable.MainBulkheads.Bulkheads[i].YCoord.IntValue);

                // Defaults come from position in the frame table. The first row is After Peak and
                // the last is Collision. The second is Engine Room, and the third is Slop Tank on
                // tankers only. Every other row is a corrugated Cargo bulkhead. The last-row test
                // comes before the index 1 and 2 tests, so with two bulkheads the second row is
                // Collision, and with one bulkhead the only row is After Peak. Example, five
                // bulkheads on a tanker: After Peak, Engine Room, Slop Tank, Cargo, Collision.
                if (i == 0)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.AfterPeak_Tank;
                    bhdInfo.IsStiffener = false;
                    bhdInfo.IsDesignFrame = true;
                }
                else if (i == allBulkheadsCount - 1)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.Collision;
                    bhdInfo.IsDesignFrame = true;
                }
                else if (i == 1)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.EngineRoom;
                }

                else if (i == 2 && ShipModelHandler.Instance.ShipConfiguration == ShipType.Tanker)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.SlopTank;
                }
                else
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.Cargo_Tank;
                    bhdInfo.IsCorrugatedBHD.Value = true;
                    if (ShipModelHandler.Instance.ShipConfiguration == ShipType.Tanker)
                    {
                        // The configured input spacing is multiplied by 1000 here, so a setting of
                        // 0.8 is stored as 800.
                        bhdInfo.Spacing.DoubleValue = SystemConfigurationHelper.Instance.GetInputSpacing().DoubleValue * 1000;
                    }
                }
                
                bhdInfo.XC.InputType = EnumInputType.Calculated;
                bhdInfo.IsCorrugatedBHD.InputType = EnumInputType.Default;
            BulkheadinformationModel.BulkheadInformations.Add(bhdInfo);
            }
        }
           
        /// <summary>
        /// Acts only for Bulk_Carrier_Tanker with a DesignFrame or Frames reference, and any other
        /// combination leaves the DHOT rows untouched. Building, updating in place, or clearing and
        /// rebuilding follow the same count rule as GenerateBulkHeadInfos. An empty main bulkhead
        /// list keeps the existing DHOT rows.
        /// </summary>
        private void GenerateDHOTBulkHeadInfos()
        {
            if (ShipModelHandler.Instance.ShipConfiguration == ShipType.Bulk_Carrier_Tanker)
            {
                if (m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.DesignFrame ||
                m_bulkheadFrametable.FrameReferenceType.Value == BHDFrameType.Frames)
                {

                    if (m_bulkheadFrametable.MainBulkheads.Bulkheads.Count != 0)
                    {
                        if (BulkheadinformationModel.BHDInformationDHOTs.Count == 0)
                        {
                            GenerateBHDDHOT();
                            return;
                        }
                        else
                        {
                            if (m_bulkheadFrametable.MainBulkheads.Bulkheads.Count == BulkheadinformationModel.BHDInformationDHOTs.Count)
                            {
                                UpdateBHFrameCLBHD();
                                return;
                            }
                            else
                            {
                                BulkheadinformationModel.BHDInformationDHOTs.Clear();                                
                                GenerateBHDDHOT();
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same positional defaults as GenerateBHD, except that the third row is always
        /// Slop Tank and no row is set corrugated. Each row gets its own empty stringer collection,
        /// so later code can add to it without a null check.
        /// </summary>
        private void GenerateBHDDHOT()
        {
            BHDInformationDHOT DHOTbhdInfo;
            
            int allBulkheadsCount = m_bulkheadFrametable.MainBulkheads.Bulkheads.Count();
            for (int i = 0; i <= m_bulkheadFrametable.MainBulkheads.Bulkheads.Count() - 1; i++)
            {
                DHOTbhdInfo = new BHDInformationDHOT();
                DHOTbhdInfo.Stringers = new ObservableCollectionExtention<Stringer>();
                DHOTbhdInfo.DisplayName.Value = m_bulkheadFrametable.MainBulkheads.Bulkheads[i].DisplayName.Value;
                DHOTbhdInfo.XC.IntValue = Convert.ToInt32(m_bulkheadFrametable.MainBulkheads.Bulkheads[i].XCoord.IntValue);
                DHOTbhdInfo.YC.IntValue = Convert.ToInt32(m_bulkheadFrametable.MainBulkheads.Bulkheads[i].YCoord.IntValue);
                if (i == 0)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.AfterPeak_Tank;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == allBulkheadsCount - 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Collision;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.EngineRoom;
                }
                else if (i == 2)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.SlopTank;
                }
                else
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Cargo_Tank;
                }                
                
                DHOTbhdInfo.XC.InputType = EnumInputType.Calculated;

                BulkheadinformationModel.BHDInformationDHOTs.Add(DHOTbhdInfo);
                
            }
        }
        /// <summary>
        /// Rows are paired by index as in UpdateBHFramesBC. After Peak and Collision rows are made
        /// design frames again, and the name and XC are refreshed.
        /// </summary>
        private void UpdateBHFrameCLBHD()
        {
            for (int indx = 0; indx <= m_bulkheadFrametable.MainBulkheads.Bulkheads.Count() - 1; indx++)
            {
                if (BulkheadinformationModel.BHDInformationDHOTs[indx].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank || BulkheadinformationModel.BHDInformationDHOTs[indx].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    BulkheadinformationModel.BHDInformationDHOTs[indx].IsDesignFrame = true;
                }
                BulkheadinformationModel.BHDInformationDHOTs[indx].DisplayName.Value = m_bulkheadFrametable.MainBulkheads.Bulkheads[indx].DisplayName.Value;
                BulkheadinformationModel.BHDInformationDHOTs[indx].XC.IntValue = Convert.ToInt32(m_bulkheadFrametable.MainBulkheads.Bulkheads[indx].XCoord.IntValue);
                BulkheadinformationModel.BHDInformationDHOTs[indx].XC.InputType = EnumInputType.Calculated;

            }
        }
        /// <summary>
        /// The row count is compared with the longitudinal and transverse centre-line bulkheads
        /// taken together. For example, with 3 longitudinal and 4 transverse, 7 existing rows are
        /// kept and updated, and any other count rebuilds them.
        /// </summary>
        private void GenerateDHOTWitLongBulkHeadInfos()
        {
            if (m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads.Bulkheads.Count != 0 || m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads.Bulkheads.Count != 0)
            {
                if (BulkheadinformationModel.BHDInformationDHOTs.Count == 0)
                {
                    GenerateBHDTNI();
                    return;
                }
                else
                {
                    if (m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads.Bulkheads.Count + m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads.Bulkheads.Count == BulkheadinformationModel.BHDInformationDHOTs.Count)
                    {
                        UpdateBHFrameTNI();
                        return;
                    }
                    else
                    {
                        BulkheadinformationModel.BHDInformationDHOTs.Clear();                        
                        GenerateBHDTNI();
                        return;
                    }
                }
            }
        }
        private void GenerateBHDTNI()
        {
            BHDInformationDHOT DHOTbhdInfo;
            
            List<Bulkhead> lstLong = new List<Bulkhead>();
            List<Bulkhead> lstTransverse = new List<Bulkhead>();
            List<Bulkhead> lstTNI = new List<Bulkhead>();
            lstLong.AddRange(m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads.Bulkheads);
            lstTransverse.AddRange(m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads.Bulkheads);
            lstTNI.AddRange(lstLong);
            lstTNI.AddRange(lstTransverse);
            // Bulkheads without an X coordinate are dropped and the rest are sorted by X
            // ascending. Row position, and so the default type, therefore follows X order rather
            // than the list a bulkhead came from.
            lstTNI= lstTNI.Where(p => p.XCoord.Value.HasValue).OrderBy(p => p.XCoord.Value).ToList();

            int allBulkheadsCount = lstTNI.Count();
            for (int i = 0; i <= lstTNI.Count() - 1; i++)
            {
                DHOTbhdInfo = new BHDInformationDHOT();
                DHOTbhdInfo.Stringers = new ObservableCollectionExtention<Stringer>();
                DHOTbhdInfo.DisplayName.Value = lstTNI[i].DisplayName.Value;
                DHOTbhdInfo.XC.IntValue = lstTNI[i].XCoord.IntValue;
                DHOTbhdInfo.YC.IntValue = lstTNI[i].YCoord.IntValue;

                if (i == 0)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.AfterPeak_Tank;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == allBulkheadsCount - 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Collision;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.EngineRoom;
                }
                else if (i == 2)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.SlopTank;
                }
                else
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Cargo_Tank;
                }                
                DHOTbhdInfo.XC.InputType = EnumInputType.Calculated;

                if(BulkheadinformationModel.BHDInformationDHOTs.Count > i)
                {
                    if (BulkheadinformationModel.BHDInformationDHOTs[i].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank || 
                         BulkheadinformationModel.BHDInformationDHOTs[i].TypeOfBulkHead.Value == BulkHeadType.Collision)
                    {
                        BulkheadinformationModel.BHDInformationDHOTs[i].StringerCount.Value = null;
                        BulkheadinformationModel.BHDInformationDHOTs[i].Direction.Value = null;
                    }

                    if (Convert.ToInt32(DHOTbhdInfo.StringerCount.Value) == 0 || BulkheadinformationModel.BHDInformationDHOTs[i].StringerCount.Value == null)
                    {
                        DHOTbhdInfo.Direction.Value = null;
                    }
                }
                BulkheadinformationModel.BHDInformationDHOTs.Add(DHOTbhdInfo);
            }
        }
        /// <summary>
        /// Uses the same filter and sort as GenerateBHDTNI so that row indexes line up with the
        /// sorted list. Existing stringers are shown again.
        /// </summary>
        private void UpdateBHFrameTNI()
        {
            List<Bulkhead> lstLong = new List<Bulkhead>();
            List<Bulkhead> lstTransverse = new List<Bulkhead>();
            List<Bulkhead> lstTNI = new List<Bulkhead>();
            lstLong.AddRange(m_bulkheadFrametable.CentreLineBulkheads.LongitudinalBulkheads.Bulkheads);
            lstTransverse.AddRange(m_bulkheadFrametable.CentreLineBulkheads.TransverseBulkheads.Bulkheads);
            lstTNI.AddRange(lstLong);
            lstTNI.AddRange(lstTransverse);
            lstTNI = lstTNI.Where(p => p.XCoord.Value.HasValue).OrderBy(p => p.XCoord.Value).ToList();

            for (int indx = 0; indx <= lstTNI.Count() - 1; indx++)
            {
                if (BulkheadinformationModel.BHDInformationDHOTs[indx].Stringers != null && BulkheadinformationModel.BHDInformationDHOTs[indx].Stringers.Count > 0)
                {
                    BulkheadinformationModel.BHDInformationDHOTs[indx].Stringers.ToList().ForEach(p => { p.Visible = "Visible"; });
                }
                    BulkheadinformationModel.BHDInformationDHOTs[indx].DisplayName.Value = lstTNI[indx].DisplayName.Value;
                BulkheadinformationModel.BHDInformationDHOTs[indx].XC.IntValue = lstTNI[indx].XCoord.IntValue;
                BulkheadinformationModel.BHDInformationDHOTs[indx].YC.IntValue = lstTNI[indx].YCoord.IntValue;
                BulkheadinformationModel.BHDInformationDHOTs[indx].XC.InputType = EnumInputType.Calculated;

                // After Peak and Collision rows never carry stringers, so their count and
                // direction are cleared.
                if (BulkheadinformationModel.BHDInformationDHOTs[indx].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank ||
                         BulkheadinformationModel.BHDInformationDHOTs[indx].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    BulkheadinformationModel.BHDInformationDHOTs[indx].IsDesignFrame = true;
                    BulkheadinformationModel.BHDInformationDHOTs[indx].StringerCount.Value = null;
                    BulkheadinformationModel.BHDInformationDHOTs[indx].Direction.Value = null;
                }

                // A direction is kept only when the stringer count is non-zero. Convert.ToInt32
                // turns a null count into 0, and the null check keeps that case out as well. Every
                // other row has its direction cleared.
                if (Convert.ToInt32(BulkheadinformationModel.BHDInformationDHOTs[indx].StringerCount.Value) != 0)
                {
                    if (BulkheadinformationModel.BHDInformationDHOTs[indx].StringerCount.Value != null)
                    { continue; }
                }
                BulkheadinformationModel.BHDInformationDHOTs[indx].Direction.Value = null;
            }
        }
        private void SetLocalizeAttributeResourceStringer(string enumFile)
        {
            m_BHDResourceProvider = ServiceLocator.Container.Resolve<IResourceProvider>();
            m_BHDResourceProvider.InitializeCultureInfo(enumFile);
        }
        /// <summary>
        /// Filled once during Initialize. OnCellValueBHD checks pasted Direction values against
        /// this list.
        /// </summary>
        private void PrepareDirectionListDHOT()
        {
            for (int i = 0; i < this.DirectionTypeList.Count() - 1; i++)
            {
                DHOTDirectionType.Add(this.DirectionTypeList[i]);
            }
        }
        #endregion

        #region LowerStool Validation methods
        /// <summary>
        /// Checks a lower stool's aft frame number. It must match exactly one AftFrameNumber in the
        /// frame table, since SingleOrDefault throws if several match. It must also not be greater
        /// than the bulkhead's XC: with XC 120, 125 is rejected and 118 is accepted. A rejected
        /// value is reported and cleared. The caller must have set oColBHD already.
        /// </summary>
        private void AftFrameValidation(string displayname, int index)
        {
            string attributeName = BulkheadinformationModel.BulkheadInformations[index].AfterFN.Name;
            string message = displayname + BulkheadinformationModel.BulkheadInformations[index].AfterFN.DisplayValue;
            string sourceFeature = "BulkheadInformationModel";
            if (m_frameTable.Frames.SingleOrDefault(p => p.AftFrameNumber.IntValue == BulkheadinformationModel.BulkheadInformations[index].AfterFN.IntValue) == null)
            {
                CommonUtility.PopupMessage(MessageCollectionMatrix.GenericValidationMessage(attributeName, message, MessageCollectionMatrix.GetMessageId("G00018"), sourceFeature, false, EnumErrorType.Error, EnumErrorCategory.Regular, null, null, 0, 0));
                oColBHD[index].AfterFN.Clear();
                // Returns early so the range check does not run on the value just cleared.
                return;
            }

            else if (oColBHD[index].AfterFN.Value > oColBHD[index].XC.IntValue)
            {
                CommonUtility.PopupMessage(MessageCollectionMatrix.GenericValidationMessage(attributeName, message, MessageCollectionMatrix.GetMessageId("G0023") + oColBHD[index].XC.IntValue, sourceFeature, false, EnumErrorType.Error, EnumErrorCategory.Regular, null, null, 0, 0));
                oColBHD[index].AfterFN.Clear();
            }
            return;
        }
        /// <summary>
        /// Applies the same rule to the forward frame, mirrored. ForwardFN must not be less than
        /// XC, so with XC 120 a value of 115 is rejected.
        /// </summary>
        private void FwdFrameValidation(string displayname, int index)
        {
            string attributeName = BulkheadinformationModel.BulkheadInformations[index].ForwardFN.Name;
            string message = displayname + BulkheadinformationModel.BulkheadInformations[index].ForwardFN.DisplayValue;
            string sourceFeature = "BulkheadInformationModel";
            if (m_frameTable.Frames.SingleOrDefault(p => p.AftFrameNumber.IntValue == BulkheadinformationModel.BulkheadInformations[index].ForwardFN.IntValue) == null)
            {
                CommonUtility.PopupMessage(MessageCollectionMatrix.GenericValidationMessage(attributeName, message, MessageCollectionMatrix.GetMessageId("G00018"), sourceFeature, false, EnumErrorType.Error, EnumErrorCategory.Regular, null, null, 0, 0));
                oColBHD[index].ForwardFN.Clear();
                return;
            }
            
            else if (oColBHD[index].ForwardFN.Value < oColBHD[index].XC.IntValue)
            {
                CommonUtility.PopupMessage(MessageCollectionMatrix.GenericValidationMessage(attributeName, message, MessageCollectionMatrix.GetMessageId("G0024") + oColBHD[index].XC.IntValue, sourceFeature, false, EnumErrorType.Error, EnumErrorCategory.Regular, null, null, 0, 0));
                oColBHD[index].ForwardFN.Clear();
            }
            return;
        }
        #endregion

        #region BHDDHOTInfo_ItemChanged Methods
        /// <summary>
        /// Handles DHOT rows. It records the changed row index, tracks selection, and clears
        /// stringer data that the bulkhead type or stringer count makes meaningless.
        /// </summary>
        private void BhdDHOTInfoColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            m_IsDhotLowerStool = e.CollectionIndex;

            if (e.PropertyName == "IsSelected" && BulkheadinformationModel.BHDInformationDHOTs[e.CollectionIndex].IsSelected)
            {
                SelectedBHDDHOT.Clear();
                if (!SelectedBHDDHOT.Contains(e.CollectionIndex))
                {

                    SelectedBHDDHOT.Add(e.CollectionIndex);
                    m_m_BHDInformationDHOT_PreviousSelectedItems = null;
                    m_m_BHDInformationDHOT_PreviousSelectedItems = SelectedBHDDHOT;

                }
            }
            if (e.PropertyName.Equals("TypeOfBulkHead"))
            {
                oColBHD = sender as ObservableCollection<BulkheadInformation>;
                if (oColBHD != null && oColBHD[e.CollectionIndex] != null)
                {
                    if (oColBHD[e.CollectionIndex].TypeOfBulkHead.Value == BulkHeadType.Corrugated)
                    {
                        oColBHD[e.CollectionIndex].IsCorrugatedBHD.Value = true;
                    }
                    else
                    {
                        oColBHD[e.CollectionIndex].IsCorrugatedBHD.Value = false;
                    }
                }
            }
            if (e.PropertyName.Equals("BulkHeadType"))
            {
                oColBHDDHOT = sender as ObservableCollection<BHDInformationDHOT>;
                // After Peak and Collision bulkheads carry no stringers, so their count and
                // direction are cleared.
                if (oColBHDDHOT[e.CollectionIndex].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank || oColBHDDHOT[e.CollectionIndex].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    oColBHDDHOT[e.CollectionIndex].StringerCount.Value = null;
                    oColBHDDHOT[e.CollectionIndex].Direction.Value = null;
                }
            }
            if (e.PropertyName.Equals("StringerCount"))
            {
                oColBHDDHOT = sender as ObservableCollection<BHDInformationDHOT>;
                if (oColBHDDHOT != null && oColBHDDHOT[e.CollectionIndex] != null)
                {
                    // A zero or null stringer count clears the direction, because Convert.ToInt32
                    // treats null as 0.
                    if (Convert.ToInt32(oColBHDDHOT[e.CollectionIndex].StringerCount.Value) == 0)
                    {
                        oColBHDDHOT[e.CollectionIndex].Direction.Value = null;
                    }
                }
            }

        }
        #endregion

        #region m_BHDInformations_ItemChanged Methods
        /// <summary>
        /// Runs on every property change of a main row. The order is: dispatch table, then type
        /// defaults, then the corrugation recalculation, then selection tracking.
        /// </summary>
        private void BHDInfoColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (m_DecisionTable.ContainsKey(e.PropertyName))
            {
                // oColBHD is assigned before the handler runs because CorrugatedBulkhead,
                // EnableLowerStool and the frame validations read rows from it.
                oColBHD = sender as ObservableCollection<BulkheadInformation>;
                m_DecisionTable[e.PropertyName](e.CollectionIndex);
            }

            if (e.PropertyName.Equals("TypeOfBulkHead"))
            {
                oColBHD = sender as ObservableCollection<BulkheadInformation>;
                if (oColBHD != null && oColBHD[e.CollectionIndex] != null)
                {
                    // Choosing Cargo_Tank turns corrugation on and, on tankers, fills a zero
                    // spacing with the default. Any other type turns corrugation off.
                    if (oColBHD[e.CollectionIndex].TypeOfBulkHead.Value == BulkHeadType.Cargo_Tank)
                    {
                        oColBHD[e.CollectionIndex].IsCorrugatedBHD.Value = true;
                        if (ShipModelHandler.Instance.ShipConfiguration == ShipType.Tanker &&  oColBHD[e.CollectionIndex].Spacing.DoubleValue == 0)
                        {
                            oColBHD[e.CollectionIndex].Spacing.DoubleValue = SystemConfigurationHelper.Instance.GetInputSpacing().DoubleValue * 1000;
                        }
                    }
                    else
                    {
                        oColBHD[e.CollectionIndex].IsCorrugatedBHD.Value = false;
                    }
                }
            }

            if (e.PropertyName != "IsSelected")
            {
                if (ShipModelHandler.Instance.ShipConfiguration == ShipType.BulkCarrier || ShipModelHandler.Instance.ShipConfiguration == ShipType.Tanker)
                {
                    // The recalculation runs only after the page has loaded, and only for bulk
                    // carriers and tankers.
                    if (m_pageLoadFlag)
                    {
                        bool isCorrBHD = false;
                        bool isrecalDirection = false;
                        if (e.PropertyName == m_strCorrDepth || e.PropertyName == m_strLowerStool || e.PropertyName == m_strAfterFN || e.PropertyName == m_strForwardFN || e.PropertyName == m_strAftH || e.PropertyName == m_strFwdH || e.PropertyName == m_strCorrDirection)
                        {
                            isrecalDirection = true;
                        }

                        // isCorrBHD needs spacing, corrugation, lower stool, both frame numbers
                        // and both heights to be present. With complete data, the
                        // direction-dependent values are recomputed only when one of the listed
                        // inputs changed. With incomplete data, the after-frame-dependent values
                        // are recomputed on every change that is not a selection.
                        if (BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].Spacing.Value.HasValue && BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].IsCorrugatedBHD.Value && BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].IsLowerStool.Value)
                        {
                            if(BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].AfterFN.Value.HasValue)
                            {
                                if(BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].ForwardFN.Value.HasValue)
                                {
                                    if(BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].AftH.Value.HasValue)
                                    {
                                        if(BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].FwdH.Value.HasValue)
                                        {
                                            isCorrBHD = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (isCorrBHD && isrecalDirection)
                        {
                            m_previousState.CorrDependentProperties(e.CollectionIndex, m_strCorrDirection);
                            m_previousState.ResetBulkHeadGridItemsFromDataModel();
                        }
                        else if (!isCorrBHD)
                        {
                            m_previousState.CorrDependentProperties(e.CollectionIndex, m_strAfterFN);
                            m_previousState.ResetBulkHeadGridItemsFromDataModel();
                        }
                    }
                }              
            }
            // The selection list holds one row index, replaced on each new selection. The
            // previous-selection field points at the same list object, not a copy.
            if (e.PropertyName == "IsSelected" && BulkheadinformationModel.BulkheadInformations[e.CollectionIndex].IsSelected)
            {
                SelectedBHD.Clear();
                if (!SelectedBHD.Contains(e.CollectionIndex))
                {
                    SelectedBHD.Add(e.CollectionIndex);
                    m_m_BHDInformation_PreviousSelectedItems = null;
                    m_m_BHDInformation_PreviousSelectedItems = SelectedBHD;
                }

            }
        }
        #endregion

        #region Corrugation Logic
        /// <summary>
        /// The corrugation columns stay open while any row is corrugated. Turning corrugation off
        /// on a row also clears both of its stool flags and marks the flag as user input. Turning
        /// it on marks the flag as Default.
        /// </summary>
        public void CorrugatedBulkhead(int index)
        {
            if (oColBHD.FirstOrDefault(p => p.IsCorrugatedBHD.Value) != null)
            {
                EnableCorrBHColumns = true;
                // Keeps the width of 270 when the stool columns are already open.
                if (!EnableLTColumns)
                {
                    DGWidth = 171.5;
                }
            }
            else
            {
                EnableCorrBHColumns = false;
                EnableLTColumns = false;
                DGWidth = 98;
            }
            if (oColBHD[index].IsCorrugatedBHD.Value)
            {
                oColBHD[index].IsCorrugatedBHD.InputType = EnumInputType.Default;
                return;
            }
            oColBHD[index].IsLowerStool.Value = false;
            oColBHD[index].IsUpperStool.Value = false;
            oColBHD[index].IsCorrugatedBHD.InputType = EnumInputType.Input;
            return;
        }
        #endregion
        #region Lowerstool Logic
        /// <summary>
        /// The stool columns and a width of 270 are shown while any row has a lower stool.
        /// Otherwise the width drops to 171.5 and the offsets are shown. When a row's stool is
        /// switched on while its frame numbers are already present, both numbers are validated
        /// straight away.
        /// </summary>
        public void EnableLowerStool(int index)
        {
            if (oColBHD.FirstOrDefault(p => p.IsLowerStool.Value) != null)
            {
                EnableOffsetVisiblity = false;
                EnableLTColumns = true;
                DGWidth = 270;
            }
            else
            {
                EnableOffsetVisiblity = true;
                EnableLTColumns = false;
                DGWidth = 171.5;
            }
            if (oColBHD[index].IsLowerStool.Value)
            {
                if (oColBHD[index].ForwardFN.HasValue || oColBHD[index].AfterFN.HasValue)
                {
                    string message = "Bulkhead Information :" + BulkheadinformationModel.BulkheadInformations[index].DisplayName.Value + "-";
                    this.AftFrameValidation(message, index);
                    this.FwdFrameValidation(message, index);
                }
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Cancels a paste into Direction or CorrDirection unless the pasted text equals one of the
        /// labels in that column's list.
        /// </summary>
        private void OnCellValueBHD(object param)
        {
            var _canValuePasteBHD = param as CsrsCellValuePastingArgs;

            if (_canValuePasteBHD.CellName == "Direction" && DHOTDirectionType != null && DHOTDirectionType.Where(p => p.Value == _canValuePasteBHD.CellValue.ToString()).Count() == 0)
            {
                _canValuePasteBHD.CanPaste = CellValuePastingEnum.Cancel;
            }
            if (_canValuePasteBHD.CellName == m_strCorrDirection && DirectionTypeList != null && DirectionTypeList.Where(p => p.Value == _canValuePasteBHD.CellValue.ToString()).Count() == 0)
            {
                _canValuePasteBHD.CanPaste = CellValuePastingEnum.Cancel;
            }
        }
        #endregion
        #region Logging Methods
        protected override string Model
        {
            get { return typeof(BulkheadInformationModel).Name; }
        }
        #endregion
        #region Overrides to save and restore changes for FIO/NFIO Ability
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            BulkheadinformationModel.convertAllBulkIndexToInt();
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// IsSourceTab is cleared on every row first. Moving to an unknown tab, or to one before
        /// this tab, continues at once. Otherwise the selected items go through
        /// NavigateSelectedItemsDataModel, and editing is ended when no changes are counted.
        /// </summary>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            foreach (var item in this.BulkheadinformationModel.BulkheadInformations)
            {
                item.IsSourceTab = false;
            }
            int? index = UndoRedoHelper.FindTabIndexBasedOnUrl(navigationContext.Uri.OriginalString);
            int? currentIndex = UndoRedoHelper.FindTabIndexBasedOnModelName(this.BulkheadinformationModel.GetType().Name);
            if (!index.HasValue || index < currentIndex)
            {
                continuationCallback(true);
                return;
            }
            NavigateSelectedItemsDataModel(navigationContext, continuationCallback);
            if (ChangeCount == 0)
            {
                CommonUtility.EndEdit("BulkheadInformation", null);
        }
        }
        #endregion

        #region Localization
        /// <summary>
        /// Returns an empty string until the resource provider has been resolved.
        /// </summary>
        public string GetLocalizeAttributeDescriptionStringer(string key)
        {
            if (m_BHDResourceProvider != null)
            {
                return m_BHDResourceProvider.GetResourceValue(key).ToString();
            }
            return string.Empty;
        }
        #endregion

        #region Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
    }
}
