/*
 * Holds the state and bindable properties of the panel opening view model. The constructor stores
 * the injected services, makes sure a shared panel definition collection exists in the application
 * cache, then sets up commands and runs the initial selection handling. Most properties wrap a
 * backing field and raise OnPropertyChanged under their own name. The export/import mode switch
 * flips two button visibilities and re-raises the computed properties IsPanelTypeVisible,
 * IsBulkCarrier and IsBulkCarrierImport, which read the ship type from the project model. Some of
 * those getters also write the other button's visibility, so the values they return can depend on
 * the order in which bindings read them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.DataModelModule;
using Csrs.Common.Base;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Interfaces;
using System.IO;
using System.Windows.Controls;
using Csrs.Common.Validation;
using System.Text.RegularExpressions;
using Csrs.StrengthAssessmentModule.Views;
using System.Windows.Controls.Primitives;
using Csrs.Stage2.Common;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// This class deals with the rendering of this control view as it includes various commands to be executed and gets
    /// return the values in collection to the view model of the control for display in grid
    /// </summary>
    public partial class PanelOpeningViewModel : BaseViewModel
    {

        /// <summary>
        /// Detail window reference; it starts null and stays null until it is assigned.
        /// </summary>
        private Views.ShowDetail m_ShowDetailWindow = null;

        #region Private Variable Section

        private bool m_PanelsConstructed = false;
        private int m_SelectedTabIndex;
        private string m_SelectedPltTooltip;
        private bool m_IsPanelTypeEnabled;
        private const String DEFAULTSTRING = "Default";



        bool tb_bcreate = false;
        bool tb_bdelete = false;

        bool tb_bopncreate = false;
        bool tb_bopndelete = false;

        #endregion

        #region Constructor

        private const String SELECTSTRING = "Select";
        /// <summary>
        /// Injected services. The constructor assigns each of them once, and the view model keeps
        /// them for its whole lifetime.
        /// </summary>
        IEventAggregator m_eventAggregator;
        IUnityContainer m_unityContainer;
        ILoggerFacade m_logger;
        IDialogService m_dialogService;
        ISocketServices m_socketServices;

        /// <summary>
        /// PanelOpeningViewModel - Initialize a new instance of the PanelOpeningViewModel.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        public PanelOpeningViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer _unityContainer, ILoggerFacade _logger, IDialogService _dialogSevice, ISocketServices socketService)
            : base(regionManager, eventAggregator)
        {
            // The event aggregator is kept here as well as being passed to the base constructor,
            // so this class can reach it through its own field.
            m_eventAggregator = eventAggregator;
            m_unityContainer = _unityContainer;
            m_logger = _logger;
            // The logger is dereferenced right away. A null _logger therefore throws here, before
            // the dialog and socket services are stored.
            m_logger.Log("Panel Definition, Constructing started", Category.Debug, Priority.Medium);
            m_dialogService = _dialogSevice;
            m_socketServices = socketService;

            // The panel definition collection is created only when the cache has no entry under
            // this key. A collection that is already cached is kept as it is and not replaced with
            // an empty one.
            if (CsrsFrameworkHelper.GetCachedApplicationParameter(ConstantStage2.PANELDEFINITIONS) == null)
            {
                CsrsFrameworkHelper.SetCachedApplicationParameter(ConstantStage2.PANELDEFINITIONS, new ObservableCollectionExtention<PanelDefinitionItem>());
            }

            // Setters such as IsExportAttrChecked and IsShowDetailsOpen call
            // RaiseCanExecuteChanged on their commands through an 'as' cast with no null check.
            // The commands therefore have to be initialised before SelectionChanged or any other
            // path assigns those properties.
            this.InitCommands();
            this.SelectionChanged();
        }

        #endregion

        #region Private Variable 

        private bool isStiffnersAttributesEnabled;

        int selectedStiffner;

        #endregion

        /// <summary>
        /// Checkbox for Show Plates.
        /// </summary>
        private bool m_ShowPlates;
        bool m_IsChanged = false;

        bool m_ShowPanelDirection;

        bool m_ShowPanelIds;

        bool m_ShowPanelNormal;

        /// <summary>
        /// Checkbox for Show Labels. (Stiffeners)
        /// </summary>
        bool m_ShowLabels;

        /// <summary>
        /// Tab index bound to the view. Besides the local field and the notification, the setter
        /// copies the value to a type-level property on CsrsRulesBulkCarrier.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return m_SelectedTabIndex;
            }
            set
            {
                m_SelectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");
                // The copy happens after the notification. Code that reads
                // PanelDefinitionSelectedTabIndex sees the tab chosen here without holding a
                // reference to this view model.
                Common.Util.CsrsRulesBulkCarrier.PanelDefinitionSelectedTabIndex = value;
            }
        }

        /// <summary>
        /// The getter returns Visible only in export mode and only when the ship type is neither
        /// TANKER nor OreCarrier. A null project model makes both ?. comparisons null, and null is
        /// unequal to both enum values, so that case also counts as a match. Example: with export
        /// checked and ShipType TANKER, the result is Collapsed and nothing else changes. The
        /// setter is empty, so values written back by a binding are discarded.
        /// </summary>
        public Visibility IsBulkCarrier
        {
            get
            {
                ProjectModel objProjModel = ModelManager.GetProjectModel();
                if (IsExportAttrChecked)
                {
                    if (objProjModel?.ShipType != ShipType.TANKER && objProjModel?.ShipType != ShipType.OreCarrier)
                    {
                        // This is a side effect of reading the property: it collapses the import
                        // button and raises IsImportButtonEnabled each time the Visible branch is
                        // taken.
                        IsImportButtonEnabled = Visibility.Collapsed;
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
            set
            {

            }
        }

        /// <summary>
        /// This mirrors IsBulkCarrier for import mode, but it depends on IsImportAttrChecked. The
        /// getter writes IsExportButtonEnabled on both paths. The match path collapses it, and the
        /// fallthrough path makes it Visible. Reading this property therefore resets the export
        /// button in every case that does not match.
        /// </summary>
        public Visibility IsBulkCarrierImport
        {
            get
            {
                ProjectModel objProjModel = ModelManager.GetProjectModel();
                if (IsImportAttrChecked)
                {
                    if (objProjModel?.ShipType != ShipType.TANKER && objProjModel?.ShipType != ShipType.OreCarrier)
                    {
                        IsExportButtonEnabled = Visibility.Collapsed;
                        return Visibility.Visible;
                    }
                }
                // This runs for any case that is not a match, including export mode. Evaluating
                // this getter forces the export button back to Visible.
                IsExportButtonEnabled = Visibility.Visible;
                return Visibility.Collapsed;
            }
            set
            {

            }
        }

        /// <summary>
        /// The getter depends on the current IsImportButtonEnabled field. That field is set by
        /// IsExportAttrChecked and can be collapsed by the IsBulkCarrier getter. Example: after
        /// export is unchecked, the import button is Visible, so a bulk or unknown ship type gives
        /// Visible, and TANKER or OreCarrier gives Collapsed. This property has no setter and no
        /// notification of its own; it is refreshed only when something raises
        /// "IsPanelTypeVisible".
        /// </summary>
        public Visibility IsPanelTypeVisible
        {
            get
            {
                ProjectModel objProjModel = ModelManager.GetProjectModel();
                if (IsImportButtonEnabled == Visibility.Visible)
                {
                    if (objProjModel?.ShipType != ShipType.TANKER && objProjModel?.ShipType != ShipType.OreCarrier)
                    {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        #region Import properties code
        /// <summary>
        /// List of panel ids. It has no initialiser and stays null until it is assigned.
        /// </summary>
        List<int> UpdatePanelIds;
        /// <summary>
        /// Both success flags start true, so they stay true unless some step clears them.
        /// </summary>
        bool m_IsImportFullySuccess = true;
        bool m_IsProjectStiffImportFullySuccess = true;
        /// <summary>
        /// Each import source has a path field and a file-name field. All of them start as empty
        /// strings rather than null, so bound text boxes show blank text and string calls on them
        /// do not throw.
        /// </summary>
        string m_EPPFilePath = "";
        string m_EPPFileName = "";
        string m_CBHDFilePath = "";
        string m_CBHDFileName = "";
        string m_VSSFilePath = "";
        string m_VSSFileName = "";
        string m_SFFilePath = "";
        string m_SFFileName = "";
        string m_PWOFilePath = "";
        string m_PWOFileName = "";
        string m_ProjStiffFilePath = "";
        string m_ProjStiffFileName = "";
        //Importcheckbox
        bool m_IsAllPanelTypesChecked = true;
        /// <summary>
        /// Two parallel sets of selection flags, one without and one with Import in its name, for
        /// each category. Every flag starts true, so every category is selected initially.
        /// </summary>
        bool m_IsProjStiffenersChecked = true;
        bool m_IsPWOChecked = true;
        bool m_IsSFChecked = true;
        bool m_IsVSSChecked = true;
        bool m_IsCBHDChecked = true;
        bool m_IsEPPChecked = true;
        bool m_IsAllPanelTypesImportChecked = true;
        bool m_IsProjStiffenersImportChecked = true;
        bool m_IsPWOImportChecked = true;
        bool m_IsSFImportChecked = true;
        bool m_IsVSSImportChecked = true;
        bool m_IsCBHDImportChecked = true;
        bool m_IsEPPImportChecked = true;

        /// <summary>
        /// Initial mode is export: m_IsExportAttrChecked is true and the import button is
        /// Collapsed. m_IsExportButtonEnabled has no initialiser, so it takes default(Visibility),
        /// which is Visible. These three start out consistent with what the IsExportAttrChecked
        /// setter would produce for true.
        /// </summary>
        Visibility m_IsImportButtonEnabled = Visibility.Collapsed;
        Visibility m_IsExportButtonEnabled;
        /// <summary>
        /// Import mode starts unchecked. IsBulkCarrierImport therefore starts on its Collapsed
        /// path.
        /// </summary>
        bool m_IsImportAttrChecked = false;
        bool m_IsExportAttrChecked = true;
        string m_TbLogFileName = "";
        /// <summary>
        /// Pairs of integer key and name, starting empty.
        /// </summary>
        List<KeyValuePair<int, string>> newProjStiffeners = new List<KeyValuePair<int, string>>();
        bool m_isFirstVisit = false;
        /// <summary>
        /// A single file dialog is created with the instance and held in this field. Every use of
        /// the field shows the same dialog object, including any settings left on it by an earlier
        /// use.
        /// </summary>
        private Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
        int intProjStiffRowIndex;
        List<string> lstnewStiffeners = new List<string>();
        private ObservableCollection<StiffenersModel> lstStiffeners = new ObservableCollection<StiffenersModel>();
        /// <summary>
        /// Field initialisers run before the constructor body, so this resolution goes through the
        /// static CsrsFrameworkHelper and not through m_unityContainer, which is still null at this
        /// point.
        /// </summary>
        private IProgressbar bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
        /// <summary>
        /// Row buffers, one per import category. Each starts as an empty list, not null.
        /// </summary>
        private List<string> EppRows = new List<string>();
        private List<string> CBHDRows = new List<string>();
        private List<string> VSSRows = new List<string>();
        private List<string> SFRows = new List<string>();
        private List<string> OpeningRows = new List<string>();
        private List<string> StiffenerRows = new List<string>();
        /// <summary>
        /// A Windows Forms folder picker created with the instance and kept for the life of the
        /// view model.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog dialogfolder = new System.Windows.Forms.FolderBrowserDialog();

        /// <summary>
        /// This property and the path/name properties below store the value and notify without any
        /// equality check. Assigning the same string again still raises PropertyChanged.
        /// </summary>
        public string EPPFilePath
        {
            get
            {
                return m_EPPFilePath;
            }
            set
            {
                m_EPPFilePath = value;
                OnPropertyChanged("EPPFilePath");
            }
        }

        public string EPPFileName
        {
            get
            {
                return m_EPPFileName;
            }
            set
            {
                m_EPPFileName = value;
                OnPropertyChanged("EPPFileName");
            }
        }

        public string CBHDFilePath
        {
            get
            {
                return m_CBHDFilePath;
            }
            set
            {
                m_CBHDFilePath = value;
                OnPropertyChanged("CBHDFilePath");
            }
        }

        public string CBHDFileName
        {
            get
            {
                return m_CBHDFileName;
            }
            set
            {
                m_CBHDFileName = value;
                OnPropertyChanged("CBHDFileName");
            }
        }

        public string VSSFilePath
        {
            get
            {
                return m_VSSFilePath;
            }
            set
            {
                m_VSSFilePath = value;
                OnPropertyChanged("VSSFilePath");
            }
        }

        public string VSSFileName
        {
            get
            {
                return m_VSSFileName;
            }
            set
            {
                m_VSSFileName = value;
                OnPropertyChanged("VSSFileName");
            }
        }

        public string PWOFilePath
        {
            get
            {
                return m_PWOFilePath;
            }
            set
            {
                m_PWOFilePath = value;
                OnPropertyChanged("PWOFilePath");
            }
        }

        public string PWOFileName
        {
            get
            {
                return m_PWOFileName;
            }
            set
            {
                m_PWOFileName = value;
                OnPropertyChanged("PWOFileName");
            }
        }

        public string ProjStiffFilePath
        {
            get
            {
                return m_ProjStiffFilePath;
            }
            set
            {
                m_ProjStiffFilePath = value;
                OnPropertyChanged("ProjStiffFilePath");
            }
        }

        /// <summary>
        /// Backed by m_isFirstVisit, which starts false.
        /// </summary>
        public bool IsFirstVisit
        {
            get
            {
                return m_isFirstVisit;
            }
            set
            {
                m_isFirstVisit = value;
                OnPropertyChanged("IsFirstVisit");
            }
        }

        public string ProjStiffFileName
        {
            get
            {
                return m_ProjStiffFileName;
            }
            set
            {
                m_ProjStiffFileName = value;
                OnPropertyChanged("ProjStiffFileName");
            }
        }

        public string SFFilePath
        {
            get
            {
                return m_SFFilePath;
            }
            set
            {
                m_SFFilePath = value;
                OnPropertyChanged("SFFilePath");
            }
        }

        public string SFFileName
        {
            get
            {
                return m_SFFileName;
            }
            set
            {
                m_SFFileName = value;
                OnPropertyChanged("SFFileName");
            }
        }

        /// <summary>
        /// This setter notifies, but IsExportAttrChecked writes m_IsExportButtonEnabled directly
        /// and raises the notification itself. Both routes end in the same PropertyChanged name.
        /// </summary>
        public Visibility IsExportButtonEnabled
        {
            get
            {
                return m_IsExportButtonEnabled;
            }
            set
            {
                m_IsExportButtonEnabled = value;
                OnPropertyChanged("IsExportButtonEnabled");
            }
        }

        /// <summary>
        /// Setting this property does not raise IsPanelTypeVisible, even though that getter reads
        /// it. Dependent bindings update only when another setter raises "IsPanelTypeVisible".
        /// </summary>
        public Visibility IsImportButtonEnabled
        {
            get
            {
                return m_IsImportButtonEnabled;
            }
            set
            {
                m_IsImportButtonEnabled = value;
                OnPropertyChanged("IsImportButtonEnabled");
            }
        }

        public string SelectedPltTooltip
        {
            get
            {
                return m_SelectedPltTooltip;
            }
            set
            {
                m_SelectedPltTooltip = value;
                OnPropertyChanged("SelectedPltTooltip");
            }
        }

        /// <summary>
        /// Export/import mode switch. The two button visibilities are always set as opposites here.
        /// Example: changing from true to false gives export Collapsed and import Visible.
        /// IsPanelTypeVisible then becomes Visible unless the ship type is TANKER or OreCarrier.
        /// </summary>
        public bool IsExportAttrChecked
        {
            get
            {
                return m_IsExportAttrChecked;
            }
            set
            {
                // The early return on an unchanged value skips all six notifications and the
                // command re-query when the same value is written again.
                if (value == m_IsExportAttrChecked)
                    return;
                m_IsExportAttrChecked = value;
                if (m_IsExportAttrChecked)
                {
                    // Backing fields are written directly so that both visibilities are updated
                    // before any notification goes out. A binding reacting to the first
                    // notification then never sees a half-switched state.
                    m_IsExportButtonEnabled = Visibility.Visible;
                    m_IsImportButtonEnabled = Visibility.Collapsed;
                }
                else
                {
                    m_IsExportButtonEnabled = Visibility.Collapsed;
                    m_IsImportButtonEnabled = Visibility.Visible;
                }
                OnPropertyChanged("IsExportButtonEnabled");
                OnPropertyChanged("IsImportButtonEnabled");
                OnPropertyChanged("IsExportAttrChecked");
                // Computed properties have no setters that notify, so they are re-raised here.
                // Their getters can in turn rewrite the button visibilities while the view
                // re-reads them.
                OnPropertyChanged("IsPanelTypeVisible");
                OnPropertyChanged("IsBulkCarrier");
                OnPropertyChanged("IsBulkCarrierImport");
                (ExportCommand as DelegateCommandBase).RaiseCanExecuteChanged();
            }

        }
        #endregion

        /// <summary>
        /// Assessement Mthod Dropdown
        /// </summary>
        List<KeyValuePair<string, string>> m_AssessmentMethods;
        /// <summary>
        /// Assessement Mthod Dropdown
        /// </summary>
        private List<KeyValuePair<String, String>> m_AssessmentMethodsForEPP;
        /// <summary>
        /// The drop-down sources in this group replace the whole list when set and raise one
        /// notification. Changes made inside a List do not notify, so the view refreshes only when
        /// a new list is assigned.
        /// </summary>
        public List<KeyValuePair<string, string>> AssessmentMethods
        {
            get
            {
                return m_AssessmentMethods;
            }
            set
            {
                m_AssessmentMethods = value;
                OnPropertyChanged("AssessmentMethods");
            }

        }

        /// <summary>
        /// A separate list for EPP, so its entries can differ from AssessmentMethods.
        /// </summary>
        public List<KeyValuePair<string, string>> AssessmentMethodsForEPP
        {
            get
            {
                return m_AssessmentMethodsForEPP;
            }
            set
            {
                m_AssessmentMethodsForEPP = value;
                OnPropertyChanged("AssessmentMethodsForEPP");
            }
        }
        /// <summary>
        /// Material Types Dropdown
        /// </summary>

        private List<KeyValuePair<String, String>> m_MaterialTypes;
        public List<KeyValuePair<String, String>> MaterialTypes
        {
            get
            {
                return m_MaterialTypes;
            }
            set
            {
                m_MaterialTypes = value;
                OnPropertyChanged("MaterialTypes");
            }
        }

        private List<KeyValuePair<String, String>> m_ItemsList;
        public List<KeyValuePair<String, String>> ItemsList
        {
            get
            {
                return m_ItemsList;
            }
            set
            {
                m_ItemsList = value;
                OnPropertyChanged("ItemsList");
            }
        }

        private List<KeyValuePair<String, String>> m_CurvedPBList;
        public List<KeyValuePair<String, String>> CurvedPBList
        {
            get
            {
                return m_CurvedPBList;
            }
            set
            {
                m_CurvedPBList = value;
                OnPropertyChanged("CurvedPBList");
            }
        }

        private List<KeyValuePair<String, String>> m_StfItemsList;
        public List<KeyValuePair<String, String>> StfItemsList
        {
            get
            {
                return m_StfItemsList;
            }
            set
            {
                m_StfItemsList = value;
                OnPropertyChanged("StfItemsList");
            }
        }




        private List<KeyValuePair<String, String>> m_Fend;
        public List<KeyValuePair<String, String>> Fend
        {
            get
            {
                return m_Fend;
            }
            set
            {
                m_Fend = value;
                OnPropertyChanged("Fend");
            }
        }

        List<KeyValuePair<string, string>> m_WebFlange;
        public List<KeyValuePair<string, string>> WebFlange
        {
            get
            {
                return m_WebFlange;
            }
            set
            {
                m_WebFlange = value;
                OnPropertyChanged("WebFlange");
            }
        }

        private List<KeyValuePair<String, String>> m_EndBoundaries;
        public List<KeyValuePair<String, String>> EndBoundaries
        {
            get
            {
                return m_EndBoundaries;
            }
            set
            {
                m_EndBoundaries = value;
                OnPropertyChanged("EndBoundaries");
            }
        }

        /// <summary>
        /// Stiffener list backed by m_Stiffeners, which is declared further down. Field order does
        /// not matter in C#.
        /// </summary>
        public List<KeyValuePair<String, String>> Stiffeners
        {
            get
            {
                return m_Stiffeners;
            }
            set
            {
                m_Stiffeners = value;
                OnPropertyChanged("Stiffeners");
            }
        }

        /// <summary>
        /// Backed by m_StiffenersPS, which is declared further down.
        /// </summary>
        public List<KeyValuePair<String, String>> StiffenersPS
        {
            get
            {
                return m_StiffenersPS;
            }
            set
            {
                m_StiffenersPS = value;
                OnPropertyChanged("StiffenersPS");
            }
        }

        private List<KeyValuePair<String, String>> m_EndSniped;
        public List<KeyValuePair<String, String>> EndSniped
        {
            get
            {
                return m_EndSniped;
            }
            set
            {
                m_EndSniped = value;
                OnPropertyChanged("EndSniped");
            }
        }

        private KeyValuePair<String, String> m_SelectedAttributeValue;

        #region Private Variable Section
        bool m_IsStfAttributeComboVisible;
        bool m_IsTextEnabled;
        bool m_IsAttributeComboEnabled;
        #endregion

        /// <summary>
        /// The property name and its backing field differ: the value comes from
        /// m_IsAttributeComboEnabled.
        /// </summary>
        public bool IsAttributeComboVisible
        {
            get
            {
                return m_IsAttributeComboEnabled;
            }
            set
            {
                m_IsAttributeComboEnabled = value;
                OnPropertyChanged("IsAttributeComboVisible");
            }
        }

        /// <summary>
        /// Backed by m_IsTextEnabled, despite the Visible in the property name.
        /// </summary>
        public bool IsAttributeTextVisible
        {
            get
            {
                return m_IsTextEnabled;
            }
            set
            {
                m_IsTextEnabled = value;
                OnPropertyChanged("IsAttributeTextVisible");
            }
        }

        public bool IsStfAttributeComboVisible
        {
            get
            {
                return m_IsStfAttributeComboVisible;
            }
            set
            {
                m_IsStfAttributeComboVisible = value;
                OnPropertyChanged("IsStfAttributeComboVisible");
            }
        }

        bool m_IsStfAttributeTextVisible;
        public bool IsStfAttributeTextVisible
        {
            get
            {
                return m_IsStfAttributeTextVisible;
            }
            set
            {
                m_IsStfAttributeTextVisible = value;
                OnPropertyChanged("IsStfAttributeTextVisible");
            }
        }
        #region Private Variable Section
        bool m_IsStfpsAttributeTextVisible;
        #endregion
        public bool IsStfpsAttributeTextVisible
        {
            get
            {
                return m_IsStfpsAttributeTextVisible;
            }
            set
            {
                m_IsStfpsAttributeTextVisible = value;
                OnPropertyChanged("IsStfpsAttributeTextVisible");
            }

        }

        #region Private Variable Section
        private List<KeyValuePair<String, String>> m_StiffenersPS;
        #endregion
        public string GeneratedTolTooltip
        {
            get
            {
                return m_GeneratedTolTooltip;
            }
            set
            {
                m_GeneratedTolTooltip = value;
                OnPropertyChanged("GeneratedTolTooltip");
            }
        }
        #region Private Variable Section
        private string m_GeneratedTolTooltip;
        private bool m_IsPanelIdsTextEnabled;
        #endregion

        private bool m_IsStiffenerAttributeValuesEnabled;
        ObservableCollection<Attribute> m_AttributesForShowDetail;
        private bool m_IsShowDetailsOpen;

        /// <summary>
        /// The stored flag is returned only when the selected panel type's attribute group is both
        /// editable and enabled; otherwise the result is false. Example: IsEditable true, IsEnabled
        /// false and a stored value of true give false. SelectedPanelType and its AttributeGroup
        /// must be non-null. IsEnabled.Value throws InvalidOperationException when IsEnabled holds
        /// no value.
        /// </summary>
        public bool IsPanelTypeEnabled
        {
            get
            {
                if (SelectedPanelType.AttributeGroup.IsEditable)
                {
                    if (SelectedPanelType.AttributeGroup.IsEnabled.Value)
                        return m_IsPanelTypeEnabled;
                }
                return false;
            }
            set
            {
                // Only the raw flag is stored. A later change to SelectedPanelType does not raise
                // IsPanelTypeEnabled from this setter, so the view can keep an old result until
                // this property is notified again.
                m_IsPanelTypeEnabled = value;
                OnPropertyChanged("IsPanelTypeEnabled");
            }
        }
        public ObservableCollection<Attribute> AttributesForShowDetail
        {
            get
            {
                return m_AttributesForShowDetail;
            }
            set
            {
                m_AttributesForShowDetail = value;
                OnPropertyChanged("AttributesForShowDetail");
            }
        }
        /// <summary>
        /// Notification and the command re-query happen only on a real change. Repeating the same
        /// value leaves ShowDetailsCommand's CanExecute untouched.
        /// </summary>
        public bool IsShowDetailsOpen
        {
            get { return m_IsShowDetailsOpen; }
            set
            {
                if (m_IsShowDetailsOpen != value)
                {
                    m_IsShowDetailsOpen = value;
                    OnPropertyChanged("IsShowDetailsOpen");
                    (ShowDetailsCommand as DelegateCommandBase).RaiseCanExecuteChanged();
                }
            }
        }
        #region Private Properties
        ObservableCollection<Attribute> m_AttributesListforPanelType;
        #endregion
        #region Private Variable

        private ObservableCollection<Attribute> m_StiffenerAttributes;
        private const string SELECT_ATTRIBUTE_GROUP = "Select Attribute Group";

        #region Private Variable Section
        ObservableCollection<Attribute> m_AttributesListSideFrame;
        #endregion
        #endregion
        #region Private Variable Section
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool applyFromYesNoCancel = false;
        private bool m_IsAttributesListVisible;
        #endregion

        /// <summary>
        /// Starts true, unlike most flags in this class, which start false.
        /// </summary>
        bool m_IsValueChangedByUser = true;

        /// <summary>
        /// ShowStiffeners - It decides visibility of Stiffeners checkbox based on Panel Id selection .
        /// </summary>
        private bool m_ShowStiffeners;

        /// <summary>
        /// Dictionary for storing attribute id to ControlType object
        /// </summary>
        private Dictionary<string, ControlType> m_ControlTypeToIdDictionary;
        /// <summary>
        /// Holds pairs of a string key and its list of key/value items.
        /// </summary>
        private List<KeyValuePair<string, List<KeyValuePair<string, string>>>> m_IdToItemsSourceList;

        #region Private Variable Section
        /// <summary>
        /// Maps a string key to a collection of attributes.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.ObjectModel.ObservableCollection<Attribute>> m_AttributeIDDictionary;
        #endregion
        #region Private Properties
        ObservableCollection<string> m_StfAttributesList;
        #endregion
        #region Private Variable

        private Attribute m_SelectedStiffenerAttribute;


        /// <summary>
        /// PanelIds - CSV list of Panel Ids.
        /// </summary>
        private string m_PanelIds;

        /// <summary>
        /// TB_PanelIds - CSV list of TB_Panel Ids.
        /// </summary>
        string m_TB_PanelIds;
        #endregion
        #region PrivateProperties

        /// <summary>
        /// Field contains a list of panel types along with panel labels attributes.
        /// </summary>
        private ObservableCollection<Attribute> m_AttributesList;

        /// <summary>
        /// Field contains a list of panel types along with panel labels attributes.
        /// </summary>
        private ObservableCollection<Attribute> m_AttributesListCascade;

        /// <summary>
        /// The selected attribute group and a flag for whether one is selected. They start null and
        /// false.
        /// </summary>
        private Attribute m_SelectedAttributeGroup;
        private bool m_IsAttributeGroupSelected;


        /// <summary>
        /// Panel Normal Enable flag to bind to Checkbox
        /// </summary>
        private bool m_IsPanelNormalEnabled = true;

        /// <summary>
        /// Panel Direction  Enable flag to bind to Checkbox
        /// </summary>
        private bool m_IsPanelDirectionEnabled = true;

        /// <summary>
        /// Text of the element list, null until assigned.
        /// </summary>
        private string m_ElementIds;
        /// <summary>
        /// Stf1List
        /// </summary>
        private string m_Stf1List;
        /// <summary>
        /// Stf2List
        /// </summary>
        private string m_Stf2List;
        /// <summary>
        /// Pending attribute value and curved value, plus a flag named for the case where none or
        /// more than one item is selected. They start null, null and false.
        /// </summary>
        private string m_NewAttributeValue;
        private string m_CurvedBPValue;
        private bool m_NoneOrMoreThanOneSelected;

        /// <summary>
        /// Stf1 and Stf2 each have a current value, an Edit copy, a changed flag and a being-edited
        /// flag. The element list has its own Edit copy and being-edited flag. All of them start
        /// null or false.
        /// </summary>
        private string m_Stf1;
        private string m_Stf2;
        private string m_Stf1Edit;
        private string m_Stf2Edit;
        private string m_ElemEdit;
        private bool m_IsStf1Changed;
        private bool m_IsStf2Changed;
        private bool m_IsElemListBeingEdited;
        private bool m_IsStf1ListBeingEdited;
        private bool m_IsStf2ListBeingEdited;

        #endregion

        /// <summary>
        /// Collection of integer frames, null until assigned.
        /// </summary>
        private ObservableCollection<int> m_AllFrames;

        #region PrivateProperties
        Attribute m_SelectedAttribute;
        #endregion

        private Attribute m_SelectedPanelType;
        /// <summary>
        /// Tracks whether any attribute value changed. It starts false.
        /// </summary>
        bool m_IsAnyAttributeValueChanged;
        /// <summary>
        /// Pairs of id string and value string, null until assigned.
        /// </summary>
        List<KeyValuePair<string, string>> m_IdsToValuesPair;
        /// <summary>
        /// Starts false, so label display begins disabled.
        /// </summary>
        bool m_IsShowLabelsEnabled = false;

        private ObservableCollection<Attribute> m_AttributesListforListBox;

        /// <summary>
        /// This attributes are for listbox and combobox.
        /// </summary>
        private ObservableCollection<Attribute> m_AttributesListCommon = null;

        /// <summary>
        /// Stiffener List for EPP Panel
        /// </summary>
        private List<KeyValuePair<String, String>> m_Stiffeners;

        /// <summary>
        /// This attributes are for listbox and combobox.
        /// </summary>
        private ObservableCollection<Attribute> m_AttributesListEPP = null;

        /// <summary>
        /// This attributes are for listbox and combobox.
        /// </summary>
        private ObservableCollection<Attribute> m_AttributesListCBHD = null;

        /// <summary>
        /// This attributes are for listbox and combobox.
        /// </summary>
        private ObservableCollection<Attribute> m_AttributesListVSHL = null;

        /// <summary>
        /// This attributes are for listbox and combobox.
        /// </summary>
        private ObservableCollection<Attribute> m_AttributesListPWOpening = null;

        /// <summary>
        /// Starts true.
        /// </summary>
        bool m_isDefault = true;

        /// <summary>
        /// Last reading from Patran.
        /// </summary>
        private string m_LastPatranMessage = string.Empty;
        /// <summary>
        /// Names of Attributes Updated.
        /// </summary>
        private List<string> m_UpdatedAttributesList = new List<string>();

        /// <summary>
        /// Folder name for TB output. It starts as an empty string, not null.
        /// </summary>
        private String m_TBFloderName = "";
        /// <summary>
        /// Starts false.
        /// </summary>
        bool blShowMessage = false;

        private bool m_IsAttributeValuesEnabled;
        private bool m_AttributeValueIsChanged = false;
        /// <summary>
        /// Mode value with no initialiser, so it takes the enum's default value.
        /// </summary>
        private ActiveMode m_ActiveMode;

        /// <summary>
        /// The id list starts empty, and tb_createpaneldbs starts at -1 rather than 0.
        /// </summary>
        private List<int> tb_paneldbids = new List<int>();
        private int tb_createpaneldbs = -1;

        /// <summary>
        /// Export stream field, null until a stream is assigned to it.
        /// </summary>
        Stream exportStream;
    }
}
