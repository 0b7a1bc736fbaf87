/*
 * Backs a WPF compartment-information screen by holding the compartment, bulkhead frame table and
 * principle particulars models, exposing grid insert/delete commands through read-only properties
 * and supplying enum-based combo box lists. The constructor stores the injected services, resolves
 * the rule manager from the Unity container and wires the return, cell-value and paste commands to
 * their handlers. Display properties raise this class's own PropertyChanged so bound controls
 * refresh. Setting SelectedInd also rewrites the tank top and sloshing headers from the XCG of the
 * selected compartment row, so the compartment model must be assigned before any selection is
 * pushed in.
 */
#region using directives
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.RuleEngine;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
#endregion //Using Directives

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Rows of compartments; SelectedInd reads its Count and indexer, so it must be non-null by
        /// the time a selection index is assigned.
        /// </summary>
        DataModel.Entities.CompartmentInformationModel m_compartmentInformationModel;
        DataModel.Entities.BulkheadFrameTableModel m_bulkheadFrameTableModel;
        DataModel.Entities.PrincipleParticularsModel m_PrincipleParticularsModel;
        /// <summary>
        /// The command properties below only return these fields, so a binding sees null until
        /// something assigns them.
        /// </summary>
        BaseCommand m_insertingCommand = null;
        BaseCommand m_insertedCommand = null;
        BaseCommand m_deletedCommand = null;
        BaseCommand m_insertingCommandThreeDPoints = null;
        BaseCommand m_InsertingCargo;
        BaseCommand m_deletingCommand = null;
        BaseCommand m_canDeletingCommandThreeDPoints = null;
        BaseCommand m_canInsertCommandThreeDPoints = null;
        BaseCommand m_canDeletingCommand = null;
        BaseCommand m_deletingCommandThreeDPoints = null;
        /// <summary>
        /// Acts only as the receiver for the combo-list helper extensions; the type argument of
        /// each call, not this field's type, sets the key type of the returned list.
        /// </summary>
        CompartmentType m_CompartmentType;
        BMInputType m_BMInputType;
        double m_ZTop;
        /// <summary>
        /// Public and also wrapped by EnablePpv; writing the field directly raises no
        /// PropertyChanged, so bound controls keep the old value.
        /// </summary>
        public bool m_EnablePpv;
        private ObservableCollectionExtention<Cargos> iDList;
        bool m_IsDependentFilled;
        int m_SelIndex;
        DataModel.Entities.PrincipleParticularsModel m_PrincipleParticular;
        string m_executeCommName;
        BaseCommand m_TriggerSloshingPressureCalc;
        IUnityContainer m_unityContainer;
        IDialogService m_dialogService;
        IRuleManager m_ruleManager;
        ILoggerFacade m_logger;
        /// <summary>
        /// These three content-type lists start empty and are not filled anywhere in this class
        /// body.
        /// </summary>
        ObservableCollection<KeyValuePair<ContentType, string>> CHContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>();
        ObservableCollection<KeyValuePair<ContentType, string>> CTContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>();
        ObservableCollection<KeyValuePair<ContentType, string>> OtherContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>();
        string m_tankTopText;
        string m_openRatioText;
        /// <summary>
        /// Same pattern as m_EnablePpv: direct writes bypass the ReturnVisibility notification.
        /// </summary>
        public bool m_ReturnVisibility;
        INavigationMediator m_navMediator = null;
        CsrsNavigationContext m_currentNavContext;
        private IResourceProvider m_ResourceProvider;
        /// <summary>
        /// Nullable so a dialog result can be stored as is; starts as false.
        /// </summary>
        private bool? m_confirmDelete = false;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Runs once per view model instance; the commands created here are the only assignments of
        /// the get-only ReturnCommand.
        /// </summary>
        public CompartmentInformationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IUnityContainer _unityContainer, ILoggerFacade _logger, INavigationMediator navMediator, IDialogService _dialogservice)
                : base(regionManager, eventAggregator)
        {
            m_logger = _logger;
            m_unityContainer = _unityContainer;
            // Resolved eagerly, so the container needs an IRuleManager registration before this
            // view model is built, otherwise construction fails.
            m_ruleManager = m_unityContainer.Resolve<IRuleManager>();
            this.m_dialogService = _dialogservice;
            this.m_navMediator = navMediator;
            this.ReturnCommand = new DelegateCommand<object>(ExecuteReturn);
            this.CellValueCmpCommand = new Common.Command.BaseCommand(OnCellValueChanged);
            this.CellPasteDisable = new BaseCommand(DisableCellValuePaste);
            this.CellValuePasteCommand = new BaseCommand(OnCellValuePaste);
            // Starts the view model in the state where the next grid row is treated as an
            // addition.
            this.isAboutToAdd = true;
        }
        #endregion Constructor

        #region Notifiers
        /// <summary>
        /// Declared here to implement INotifyPropertyChanged directly; all setters in this class
        /// report through NotifyPropertyChanged below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void NotifyPropertyChanged(string propName)
        {
            // Skips raising when no handler is attached, which avoids a null reference on an event
            // with no subscribers.
            if (this.PropertyChanged != null)
            this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        #endregion //Notifiers

        public DelegateCommand<object> ReturnCommand { get; private set; }
        public BaseCommand CellValueCmpCommand { get; set; }

        public string OpenRatioText
        {
            get
            {
                return m_openRatioText;
            }
            set
            {
                m_openRatioText = value;
                this.NotifyPropertyChanged("OpenRatioText");
            }
        }

        public bool ReturnVisibility
        {
            get
            {
                return this.m_ReturnVisibility;
            }
            set
            {
                this.m_ReturnVisibility = value;
                NotifyPropertyChanged("ReturnVisibility");
            }
        }

        public string ExecuteCommandName
        {
            get
            {
                return this.m_executeCommName;
            }
            set
            {
                this.m_executeCommName = value;
                NotifyPropertyChanged("ExecuteCommandName");
            }
        }

        /// <summary>
        /// For Insert trigger
        /// </summary>
        public BaseCommand InsertingFS
        {
            get { return m_insertingCommand; }
        }
        /// <summary>
        /// For Inserted Trigger
        /// </summary>
        public BaseCommand InsertedFS
        {
            get { return m_insertedCommand; }
        }

        /// <summary>
        /// The setter raises no notification, so a bound control will not see changes made from
        /// code.
        /// </summary>
        public bool? ConfirmDelete
        {
            get { return this.m_confirmDelete; }
            set
            {
                this.m_confirmDelete = value;
            }
        }

        /// <summary>
        /// For Deleted Trigger
        /// </summary>
        public BaseCommand DeletedFS
        {
            get { return m_deletedCommand; }
        }

        /// <summary>
        /// DataGrid ThreeDPoints
        /// </summary>
        public BaseCommand InsertingFSThreeDPoints
        {
            get { return m_insertingCommandThreeDPoints; }
        }

        public BaseCommand InsertingCargo
        {
            get { return m_InsertingCargo; }
        }
        /// <summary>
        /// For IsDeleting trigger
        /// </summary>
        public BaseCommand DeletingFS
        {
            get { return m_deletingCommand; }
        }

        public BaseCommand CanDeleteFS
        {
            get { return m_canDeletingCommand; }
        }
        /// <summary>
        /// DataPresenter for Three Point 
        /// </summary>
        public BaseCommand CanDeleteFSThreeDPoints
        {
            get { return m_canDeletingCommandThreeDPoints; }
        }
        /// <summary>
        /// DataPresenter for Three Point 
        /// </summary>
        public BaseCommand CanInsertFSThreeDPoints
        {
            get { return m_canInsertCommandThreeDPoints; }
        }
        /// <summary>
        /// DataPresenter for Three Point 
        /// </summary>
        public BaseCommand DeletingFSThreeDPoints
        {
            get { return m_deletingCommandThreeDPoints; }
        }

        /// <summary>
        /// Replacing any of these model objects raises no PropertyChanged, so bindings to the old
        /// instance are not refreshed.
        /// </summary>
        public DataModel.Entities.CompartmentInformationModel CompartmentInformationModel
        {
            get
            {
                return this.m_compartmentInformationModel;
            }
            set
            {
                this.m_compartmentInformationModel = value;
            }
        }

        public DataModel.Entities.PrincipleParticularsModel PrincipleParticularsModel
        {
            get
            {
                return this.m_PrincipleParticularsModel;
            }
            set
            {
                this.m_PrincipleParticularsModel = value;
            }
        }

        public DataModel.Entities.BulkheadFrameTableModel BulkheadFrameTableModel
        {
            get
            {
                return this.m_bulkheadFrameTableModel;
            }
            set
            {
                this.m_bulkheadFrameTableModel = value;
            }
        }

        public FrameTableModel FrameTableModel
        {
            get;
            set;
        }

        /// <summary>
        /// Bind to “Compart Type” ComboBox
        /// </summary>
        public List<KeyValuePair<CompartmentType, string>> CompartTypeList { get; set; }

        /// <summary>
        /// Bind to “Compart Type” ComboBox
        /// </summary>
        public List<KeyValuePair<CompartmentType, string>> CompartmentTypeList
        {
            get
            {
                return this.m_CompartmentType.GetValuesForComboBoxBasedonCondition<CompartmentType>(this.m_PrincipleParticularsModel.VesselTypeEnum);
            }
        }
        /// <summary>
        /// Notifies so the combo bound to the cargo ids picks up a whole new collection.
        /// </summary>
        public ObservableCollectionExtention<Cargos> IDList
        {
            get
            {
                return iDList;
            }

            set
            {
                iDList = value;
                this.NotifyPropertyChanged("IDList");
            }
        }

        /// <summary>
        /// Unlike CompartmentTypeList, this list is not filtered by vessel type; a fresh list is
        /// built on each get.
        /// </summary>
        public List<KeyValuePair<ContentType, string>> ContentTypeList
        {
            get
            {
                return this.m_CompartmentType.GetValuesForComboBox<ContentType>();
            }
        }

        /// <summary>
        /// Bind to “Input type" ComboBox
        /// </summary>
        public List<KeyValuePair<BWEMethodType, string>> BMInputTypeList
        {
            // The list is keyed by BWEMethodType even though the receiver field is a BMInputType.
            get
            {
                return this.m_BMInputType.GetValuesForComboBox<BWEMethodType>();
            }
        }

        /// <summary>
        /// Shows the currently selected index of the grid
        /// </summary>
        public int SelectedInd
        {
            get
            {
                return this.m_SelIndex;
            }
            set
            {
                m_SelIndex = value;
                this.NotifyPropertyChanged("SelectedInd");

                // With no rows there is nothing to read a title from, so the headers keep their
                // previous text.
                if (this.m_compartmentInformationModel.Count < 1)
                    return;

                // A negative index such as -1 (no grid selection) leaves the headers unchanged;
                // there is no upper bound check, so the value must be below Count.
                if (this.SelectedInd >= 0)
                {
                    //Resetting the TankTop text
                    if (string.Empty == this.m_compartmentInformationModel[this.SelectedInd].XCG
                        || null == this.m_compartmentInformationModel[this.SelectedInd].XCG)
                    {
                        this.TankTopText = "Tank top table";
                        this.AuxilaryTitle = "Sloshing Data";
                    }
                    else
                    {
                        // For a row whose XCG is "C1" this gives "Tank top table for C1" and
                        // "Sloshing Data for C1".
                        this.TankTopText = "Tank top table for " +
                            this.m_compartmentInformationModel[this.SelectedInd].XCG;
                        this.AuxilaryTitle = "Sloshing Data for "
                            + this.m_compartmentInformationModel[this.SelectedInd].XCG;
                    }
                }
            }
        }

        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public double ZTop
        {
            get
            {
                return this.m_ZTop;
            }
            set
            {
                this.m_ZTop = value;
                NotifyPropertyChanged("ZTop");
            }
        }

        public bool EnablePpv
        {
            get { return m_EnablePpv; }
            set
            {
                m_EnablePpv = value;
                NotifyPropertyChanged("EnablePpv");
            }
        }

        /// <summary>
        /// Notifies so controls that depend on this flag can re-evaluate their state.
        /// </summary>
        public bool IsDependentFilled
        {
            get { return m_IsDependentFilled; }
            set { m_IsDependentFilled = value; this.NotifyPropertyChanged("IsDependentFilled"); }
        }

        /// <summary>
        /// Gets or sets value to display the tank top table header
        /// </summary>
        public string TankTopText
        {
            get
            {
                return this.m_tankTopText;
            }
            set
            {
                m_tankTopText = value;
                NotifyPropertyChanged("TankTopText");
            }
        }
        
        /// <summary>
        /// Gets or sets command for trigger “Sloshing” (main) calculation.
        /// </summary>
        public BaseCommand TriggerSloshingPressureCalc
        {
            get { return m_TriggerSloshingPressureCalc; }
        }
        /// <summary>
        /// Command for disabling cell value paste
        /// </summary>

        public BaseCommand CellPasteDisable
        {
            get;
            set;
        }
    }
}
