#region NameSpace

using Microsoft.Practices.Prism.Events;
using Csrs.CustomControls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.Modeler.Entities;
using Csrs.NonRuleCalculationsModule;
using Csrs.RuleEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

#endregion NameSpace

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Cargo Tank ViewModel
    /// </summary>
    public partial class CargoTankViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Local Variable

        /// <summary>
        /// Only m_isDHOTWithCBHD starts true. The other three flags in this declaration start
        /// false, so the DHOT-with-CBHD layout is the initial bulkhead option.
        /// </summary>
        bool m_isBHDWithCL, m_midInfoVisiblity, m_columnVisbilityCL, m_isDHOTWithCBHD = true;
        CargoType m_SelectedCargoType;
        EnumFillingLevel m_SelectedFillingLevel;
        int m_selectedTabIndex;
        /// <summary>
        /// Starts as an empty string rather than null, so the margin binding always receives a
        /// string.
        /// </summary>
        string m_gridMargin = string.Empty;
        /// <summary>
        /// Tanks start enabled until TankEnable is set otherwise.
        /// </summary>
        bool m_tankEnable = true;
        private IResourceProvider m_bulkheadResourceProvider;
        private IResourceProvider m_cargoTankResourceProvider;
        private IUnityContainer m_unityContainer;
        /// <summary>
        /// Import selected a CargoObject
        /// </summary>
        object m_centerCargoSelected = null, m_sideCargoSelected = null, m_ruleDefineTankSelected = null, m_additionalHoldSelected = null;
        /// <summary>
        /// The same text is also declared as m_engineRoom further down. The two constants are
        /// separate, so changing one does not change the other.
        /// </summary>
        const string m_constEngineRoom = "Engine Room";
        private INonRuleManager m_nonRule;
        private IRuleAssesmentManager m_ruleManager;
        #endregion Local Variable
        /// <summary>
        /// Initializes a new instance of the <see cref="CargoTankViewModel"/> class.
        /// </summary>
        public CargoTankViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator)
        {
            // The container is kept so that later resolutions use the same container that built
            // this view model.
            m_unityContainer = unityContainer;
            // Both managers are resolved here, before the rule-define setup runs, so they are
            // available to InitializeRulesDefine and InitializeRuleDefineTank.
            m_nonRule = unityContainer.Resolve<INonRuleManager>();
            m_ruleManager = unityContainer.Resolve<IRuleAssesmentManager>();
            // The rule definitions are initialised before the rule-define tanks, and the tanks are
            // initialised with false.
            InitializeRulesDefine();
            InitializeRuleDefineTank(false);
        }

        #region Properties

        /// <summary>
        /// Gets or sets <see cref="CargoTankModel"/> belonging to current <see cref="CargoTankModel"/>
        /// </summary>
        /// <value>The get, set <see cref="CargoTankModel"/>.</value>
        public CargoTankModel CargoTankModel { get; set; }

        /// <summary>
        /// Gets or sets <see cref="FrameTableModel"/> belonging to current <see cref="FrameTableModel"/>
        /// </summary>
        /// <value>The get, set <see cref="FrameTableModel"/>.</value>
        public FrameTableModel FrameTable { get; set; }

        /// <summary>
        /// Gets or sets <see cref="BulkheadFrameTableModel"/> belonging to current <see cref="BulkheadFrameTable"/>
        /// </summary>
        /// <value>The get, set <see cref="BulkheadFrameTableModel"/>.</value>
        public BulkheadFrameTableModel BHFModel { get; set; }

        /// <summary>
        /// Gets or sets <see cref="BulkheadInformationModel"/> belonging to current <see cref="BulkheadInformationModel"/>
        /// </summary>
        /// <value>The get, set <see cref="BulkheadInformationModel"/>.</value>
        public BulkheadInformationModel BHDInfoModel { get; set; }

        /// <summary>
        /// Gets or sets <see cref="CompartmentInformationModel"/> belonging to current <see cref="CompartmentInformationModel"/>
        /// </summary>
        /// <value>The get, set <see cref="CompartmentInformationModel"/>.</value>
        public CompartmentInformationModel CompInfoModel { get; set; }

        /// <summary>
        /// Gets the cargo type list.
        /// </summary>
        /// <value>
        /// The cargo type list.
        /// </value>
        public List<KeyValuePair<CargoType, string>> CargoTypeList
        {
            get
            {
                // The selected value is used only as the receiver of the extension call. The list
                // is built for the CargoType enum regardless of which value is selected.
                return m_SelectedCargoType.GetValuesForComboBox<CargoType>();
            }
        }

        /// <summary>
        /// Gets the filling level list.
        /// </summary>
        /// <value>
        /// The filling level list.
        /// </value>
        public List<KeyValuePair<EnumFillingLevel, string>> FillingLevelList
        {
            get
            {
                // The selected value serves only as the receiver. The returned pairs cover
                // EnumFillingLevel as a whole, not just the current selection.
                return m_SelectedFillingLevel.GetValuesForComboBox< EnumFillingLevel>();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [mid information visiblity].
        /// </summary>
        /// <value>
        /// <c>true</c> if [mid information visiblity]; otherwise, <c>false</c>.
        /// </value>
        public bool MidInfoVisibiliy
        {
            get
            {
                return m_midInfoVisiblity;
            }
            set
            {
                m_midInfoVisiblity = value;
                // The name passed here must match the property name exactly, including its
                // spelling, or bindings to MidInfoVisibiliy will not refresh.
                RaisePropertyChanged("MidInfoVisibiliy");
            }
        }

        /// <summary>
        /// Gets the context menu command.
        /// </summary>
        /// <value>
        /// The context menu command.
        /// </value>
        public BaseCommand ContextMenuCommand { get { return m_contextMenuCommand; } }

        /// <summary>
        /// Gets or sets a value indicating whether [radio button BHDWithCL toggled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [radio button BHDWithCL toggled]; otherwise, <c>false</c>.
        /// </value>
        public bool SetVisiblityBHDWithCL
        {
            get
            {
                return m_isBHDWithCL;
            }
            set
            {
                m_isBHDWithCL = value;
                // The raised name must stay identical to the property name for the radio-button
                // binding to update.
                RaisePropertyChanged("SetVisiblityBHDWithCL");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [set visiblity DHOT with CBHD].
        /// </summary>
        /// <value>
        /// <c>true</c> if [set visiblity DHO with CBHD]; otherwise, <c>false</c>.
        /// </value>
        public bool SetVisiblityDHOTWithCBHD
        {
            get
            {
                return m_isDHOTWithCBHD;
            }
            set
            {
                m_isDHOTWithCBHD = value;
                // The raised name must stay identical to the property name for the binding to
                // update.
                RaisePropertyChanged("SetVisiblityDHOTWithCBHD");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is display CL.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is display CL; otherwise, <c>false</c>.
        /// </value>
        public bool SetColumnVisibilityCL
        {
            get { return m_columnVisbilityCL; }
            set
            {
                m_columnVisbilityCL = value;
                // The column binding listens for this exact name.
                RaisePropertyChanged("SetColumnVisibilityCL");
            }
        }

        /// <summary>
        /// Gets or sets the grid margin.
        /// </summary>
        /// <value>The grid margin.</value>
        public string SetGridMargin
        {
            get { return m_gridMargin; }
            set
            {
                m_gridMargin = value;
                // The binding listens for this exact property name.
                RaisePropertyChanged("SetGridMargin");
            }
        }

        public int SelectedTabIndex
        {
            get { return m_selectedTabIndex; }
            set
            {
                m_selectedTabIndex = value;

                // The new index is stored first and then passed on. Anything handling it sees the
                // updated value before the change notification is raised.
                _pubSelectedTabIndex(m_selectedTabIndex);
                RaisePropertyChanged("SelectedTabIndex");
            }
        }

        /// <summary>
        /// Gets or sets the cargo tank enable value.
        /// </summary>
        /// <value>The cargo tab enable value.</value>
        public bool TankEnable
        {
            get { return m_tankEnable; }
            set
            {
                m_tankEnable = value;
                // The enable binding listens for this exact name.
                RaisePropertyChanged("TankEnable");
            }
        }

        /// <summary>
        /// Gets the deleting command.
        /// </summary>
        /// <value>
        /// The deleting command.
        /// </value>
        public BaseCommand DeletingFS
        {
            get { return m_deletingCommand; }
        }

        public BaseCommand SelectionChangedCommandCT
        {
            get { return m_selectionChangedCT; }
        }

        /// <summary>
        /// Gets or sets the import selected Objects.
        /// </summary>
        /// <value>The import selected Objects.</value>
        public object CenterCargoSelected
        {
            get { return m_centerCargoSelected; }
            set
            {
                m_centerCargoSelected = value;
                // The raised name must stay identical to the property name for the binding to
                // update.
                RaisePropertyChanged("CenterCargoSelected");
            }
        }

        /// <summary>
        /// Gets or sets the import selected Objects.
        /// </summary>
        /// <value>The import selected Objects.</value>
        public object SideCargoSelected
        {
            get { return m_sideCargoSelected; }
            set
            {
                m_sideCargoSelected = value;
                // The raised name must stay identical to the property name for the binding to
                // update.
                RaisePropertyChanged("SideCargoSelected");
            }
        }

        /// <summary>
        /// Gets or sets the import selected Objects.
        /// </summary>
        /// <value>The import selected Objects.</value>
        public object RuleDefineTankSelected
        {
            get { return m_ruleDefineTankSelected; }
            set
            {
                m_ruleDefineTankSelected = value;
                // The raised name must stay identical to the property name for the binding to
                // update.
                RaisePropertyChanged("RuleDefineTankSelected");
            }
        }

        /// <summary>
        /// Gets or sets the import selected Objects.
        /// </summary>
        /// <value>The import selected Objects.</value>
        public object AdditionalHoldSelected
        {
            get { return m_additionalHoldSelected; }
            set
            {
                m_additionalHoldSelected = value;
                // The raised name must stay identical to the property name for the binding to
                // update.
                RaisePropertyChanged("AdditionalHoldSelected");
            }
        }

        /// <summary>
        /// This holds no list until one is assigned, so readers must handle null.
        /// </summary>
        public List<object> SelectedCargo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is center cargo visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is center cargo visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsCenterTankLabelVisible
        {
            // The backing field is declared below the region and starts false, so the label is
            // hidden until set.
            get { return m_isCenterTankLabelVisible; }
            set
            {
                m_isCenterTankLabelVisible = value;
                RaisePropertyChanged("IsCenterTankLabelVisible");
            }
        }

        /// <summary>
        /// Gets or sets the side tank text.
        /// </summary>
        /// <value>
        /// The side tank text.
        /// </value>
        public string SideTankText
        {
            // The backing field starts as an empty string rather than null.
            get { return m_sideTankText; }
            set
            {
                m_sideTankText = value;
                RaisePropertyChanged("SideTankText");
            }
        }

        /// <summary>
        /// Null means no value is held. The property is nullable so that zero can be a real value.
        /// </summary>
        public double? VTS { get; set; }
        #endregion Properties
        /// <summary>
        /// These flags start false and record whether the matching values have been worked out yet.
        /// </summary>
        bool m_isVTSCalculated = false, m_isCenterTankLabelVisible = false;
        string m_sideTankText = string.Empty;
        double m_bh = 0, m_bib = 0, m_hhpl = 0;
        /// <summary>
        /// The nullable dimensions start null, meaning not yet known, which keeps them apart from a
        /// real value of zero.
        /// </summary>
        double? m_breadth = null, m_b80 = null, m_btop = null, m_btopside = null, m_lfs = null;
        bool m_isCenterTankCalculated = false, m_isSideTankCalculated = false;
        /// <summary>
        /// The midship frame and offset both start at zero until they are assigned.
        /// </summary>
        int m_midshipFrameNo = 0, m_midshipOffset = 0;
        const string m_engineRoom = "Engine Room";
        BaseCommand m_contextMenuCommand;
        /// <summary>
        /// These two delegate shapes are the values stored in the two decision tables below, which
        /// are keyed by string.
        /// </summary>
        delegate void RowIdPropertyNameDelegate(int rowId, string propertyName, string type);
        delegate void RowIdDelegate(int rowId);
        private RowIdPropertyNameDelegate _inputTypeColorRow;
        private RowIdDelegate _midHoldInfotmation;
        Dictionary<string, RowIdDelegate> m_setMidHoldVisibilityDecisionTable;
        Dictionary<string, RowIdPropertyNameDelegate> m_setInputTypeColorDecisionTable;
        private BaseCommand m_deletingCommand;
        private BaseCommand m_selectionChangedCT;
        #region override
        /// <summary>
        /// Called when [navigated to].
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Events are subscribed each time this view is navigated to.
            SubscribeCargoTankEvents();
        }

        /// <summary>
        /// Called when [navigated from].
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Only the base behaviour runs when leaving this view.
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Confirms the navigation request.
        /// </summary>
        /// <param name="navigationContext">NavigationContext value.</param>
        /// <param name="continuationCallback">Action{bool} value.</param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Validation runs before the base confirmation and before the hold or tank view is
            // requested, so the rule-define collection is checked in the state the user left it.
            ValidateCargoHolds(CargoTankModel.CTBCColl.CHRuleDefineColl);
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
            // The hold or tank view is requested only while the first tab is active. On any other
            // tab, this confirmation does not navigate.
            if (_tabIndex == 0)
            {
                // Bulk carriers get the hold view and every other ship type gets the tank view.
                // The choice reads the hull data's ship type each time a request is confirmed.
                if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                {
                    RegionManager.RequestNavigate(LoadsConstants.GridRegion, "CargoHoldView");
                }
                else
                {
                    RegionManager.RequestNavigate(LoadsConstants.GridRegion, "CargoTankView");
                }
            }
            // Subscribe to the ItemChanged event
            CargoTankModel.CTBCColl.CHRuleDefineColl.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CHRuleDefineColl_ItemChanged);
            CargoTankModel.CTDHOTColl.TankInfoColl.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(TankInfoColl_ItemChanged);
            CargoTankModel.CTDHOTColl.CTPortSideColl.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CTPortSideColl_ItemChanged);
           
        }
        #endregion
        /// <summary>
        /// Gets the localize attribute cargo tank description.
        /// </summary>
        /// <param name="key">Key value.</param>
        /// <returns>object value.</returns>
        public string  GetLocalizeAttributeCargoTankDescription(string key)
        {
            // With no resource provider, the method returns an empty string instead of a localized
            // text.
            if (m_cargoTankResourceProvider != null)
                return m_cargoTankResourceProvider[key].ToString();
            return string.Empty;
        }
    }
}
