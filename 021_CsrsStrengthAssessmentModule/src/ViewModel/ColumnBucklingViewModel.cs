/*
 * Backs an editor for column buckling definitions, covering the selected column, its
 * cross-section, its load cases and its evaluation results, all exposed as properties that raise
 * change notifications. The constructor turns several ColumnBuckling enums into lookup collections
 * and drops Hull from the structure types when the model's ship type is Others. It then sets up
 * commands and event subscriptions. Selection flows through the object-typed TempColumn and
 * TempSection setters, which refresh sections, elements, editability and commands. Once a column
 * has evaluation results, switching its section or changing its section type goes ahead only when
 * ApplyUndo returns true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Data;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using Csrs.DataModel.Entities;
using Csrs.Common.HelperUtil;
using Csrs.Common.CommonEntities;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class ColumnBucklingViewModel : BaseViewModel
    {
        #region Private Fields
        private IUnityContainer m_Container;
        private Root m_root;
        private int m_ModelId;
        private ISocketServices m_SocketServices;

        private ColumnBucklingModel m_ColumnBucklingModel;
        private ColumnBucklingData m_ColumnBucklingData;

        private ColumnDefinition m_CurrentColumn;
        private ColumnSectionDefinition m_CurrentSection;

        private IEventAggregator m_eventAggregator;

        /// <summary>
        /// A single-character class of letters, digits, hyphen, underscore and whitespace;
        /// RegExForColumnName returns it unchanged.
        /// </summary>
        private String m_RegExForName = "[a-zA-Z0-9-_\\s]";

        private object m_userconContainerMaster;

        /// <summary>
        /// Compared by reference in the TempColumn setter so that reselecting the same column
        /// returns early. It is cleared only when null is assigned.
        /// </summary>
        private ColumnDefinition m_LastSelectedColumn;
        /// <summary>
        /// Plays the same role for TempSection: reselecting the same section instance returns
        /// before any refresh or notification.
        /// </summary>
        private ColumnSectionDefinition m_LastSelectedSection;

        private ColumnBucklingNodeModel m_ActiveGroupTreeNode;

        private String m_AddNewLabel;
        private String m_AddNewHeader;
        private String m_AddNewName;

        private bool m_IsNavigated;

        /// <summary>
        /// When true, the SelectedSectionType setter skips the undo check and the type-change
        /// handling, and writes the parsed type straight into the section.
        /// </summary>
        bool m_IsResetInProgress;

        /// <summary>
        /// For deciding the add operation in progress or transition in progress on add operation 
        /// </summary>
        bool m_IsAddNewInProgress;

        private DataAccess m_Dac;

        private bool m_AreSectionPropertiesEditable;

        /// <summary>
        /// To monitor whether the section rename is in progress
        /// We don't use the HasSectionNameChange method because it may be renamed and back to original
        /// </summary>
        bool m_IsInColumnRenameMode;

        /// <summary>
        /// Holds -1 when the current column has no results, as set at the end of the TempColumn
        /// setter.
        /// </summary>
        private int m_CurrentLoadCase;
        private ColumnBucklingEvaluationResult m_EvalResult;
        internal ColumnBucklingFolderModel m_ColumnBucklingFolder;
        private bool m_IsColumnObserved;
        private IDialogService m_dialogService;
        private Action<object> m_loadCaseDetailsCallBack;
        #endregion
        

        #region Commands
        public BaseCommand OpenLDCSelectionCmd { get; private set; }
        public BaseCommand OkCommand { get; private set; }
        public BaseCommand CancelCommand { get; private set; }
        public DelegateCommand<object> DeleteColumnCmd { get; private set; }
        public DelegateCommand<object> RenameColumnCmd { get; private set; }
        public DelegateCommand<object> DeleteSectionCmd { get; private set; }
        public DelegateCommand CalculateSectionCmd { get; private set; }
        public DelegateCommand<object> EvaluateCmd { get; private set; }
        public BaseCommand PickCommand { get; private set; }

        #endregion

        internal event PropertyChangedEventHandler NotifyReset;

        #region Constructor
        public ColumnBucklingViewModel(IUnityContainer container, Microsoft.Practices.Prism.Regions.IRegionManager regionManager, IEventAggregator eventAggregator,
                                        ISocketServices socketService, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            m_eventAggregator = eventAggregator;

            // Root is resolved by the name "Root" through CsrsFrameworkHelper, not through the
            // injected container.
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            m_SocketServices = socketService;
            
            m_Container = container;

            m_dialogService = dialogService;

            // Maps each enum value to its own name. ToDictionary would throw if the enum declared
            // two names sharing one value, because Enum.GetValues returns both.
            MaterialTypes = Enum.GetValues(typeof(Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.MaterialType)).Cast<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.MaterialType>()
                           .ToDictionary(x => x, y => y.ToString());

            DirectionTypes = Enum.GetValues(typeof(Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.AxialDirection)).Cast<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.AxialDirection>()
                            .ToDictionary(x => x, y => y.ToString());

            // Section types are kept as plain names, so SelectedSectionType takes strings and
            // parses them back with Enum.Parse.
            SectionTypes = Enum.GetValues(typeof(Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType)).Cast<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType>()
                           .Select(x => x.ToString()).ToList();

            StructureTypes = GetEnumValues<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnStructureType>();

            //If model type is other than ship then remove Hull from structure types list
            if (CsrsFrameworkHelper.GetModelType().ShipType == ShipType.Others)
            {
                StructureTypes.Remove(Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnStructureType.Hull);
            }

            EndConstraints = GetEnumValues<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.EndConstraints>();

            // Created before any selection is made, because UpdateSectionProperties and
            // UpdateElements may be reached from the selection setters.
            ColSectionProp2 = new ObservableCollection<NDataAttribute<double>>();

            Elements = new HasParentObservableCollection<ColumnElementViewModel>();
            // The TempColumn and TempSection setters call RaiseCanExecuteChanged on
            // CalculateSectionCmd, EvaluateCmd and DeleteSectionCmd, so those commands must be
            // non-null before any selection is assigned.
            InitializeCommands();

            SubscribeEvents();
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets all available columns in the model
        /// </summary>
        public ObservableCollection<ColumnDefinition> Columns { get; private set; }

        /// <summary>
        /// Gets or sets the current column
        /// </summary>
        public ColumnDefinition CurrentColumn
        {
            // Typed view over TempColumn. The backing field is already a ColumnDefinition, so the
            // cast only passes that value or null through.
            get { return this.TempColumn as ColumnDefinition; }
            set { this.TempColumn = value; }
        }

        /// <summary>
        /// Typed as object so the bound selector can hand over any item. A ColumnDefinition is
        /// selected in full, another non-null value clears the column and its sections, and null
        /// also forgets the last selection.
        /// </summary>
        public object TempColumn
        {
            get
            {
                return m_CurrentColumn;
            }
            set
            {
                // During an add, the list passes a ContentControl placeholder row. Ignoring it
                // keeps the current column until the new entity arrives.
                if (m_IsAddNewInProgress && value is System.Windows.Controls.ContentControl)
                    return;

                if (value is ColumnDefinition)//added null check for invalid model open
                {
                    // Returning here also skips every notification below, so reselecting the same
                    // column has no side effects.
                    if (m_LastSelectedColumn != null && m_LastSelectedColumn == value)
                        // No need to update the Sections
                        return;

                    // Reset the panel properties before setting the next.
                    // This is required in case if we are moving to new column and the properties are editable
                    // then the current properties will remain enabled.
                    ResetPanelProperties();
                    // Must run before m_CurrentColumn is replaced, because it receives the
                    // outgoing column.
                    HandleUndoContext(m_CurrentColumn);

                    m_CurrentColumn = value as ColumnDefinition;
                    // Update the Sections with current Column's sections
                    SetColumnSection(m_CurrentColumn);

                    // Update the Editable property based on the new values.
                    UpdateEditableProperties();

                    // Runs the section setter with CurrentColumn already set to the new column.
                    // Assigning a column its own section never trips the result guard there, and a
                    // null section takes the clear-selection branch.
                    TempSection = m_CurrentColumn.Section;

                    // udate the last selected column
                    m_LastSelectedColumn = m_CurrentColumn;

                    UpdateElements();

                    // Dump the new node, so that the undo works properly.
                    DumpNewModelNode(true);
                }
                else if (value != null)//Added for invalid model Open
                {
                    // m_LastSelectedColumn is deliberately left untouched here, unlike the null
                    // branch below.
                    m_CurrentColumn = null;
                    SetColumnSection(null);
                }
                else
                {
                    // Clearing m_LastSelectedColumn lets a later click on the same column run the
                    // full selection path again.
                    m_CurrentColumn = null;//Handling Selection change, like on blank area click in datagrid
                    m_LastSelectedColumn = null;
                }

                OnPropertyChanged("TempColumn");
                OnPropertyChanged("SelectedLoadCases");
                OnPropertyChanged("IsCrossSectionEnabled");
                OnPropertyChanged("HasEvalResult");

                CalculateSectionCmd.RaiseCanExecuteChanged();
                EvaluateCmd.RaiseCanExecuteChanged();

                // With results, the first entry of LoadCasesToEvaluate is taken. For example, {3,
                // 7} gives 3, and the setter then looks up the result with LoadCase 3. Without
                // results or without a column the value is -1; an empty list with results yields 0
                // from FirstOrDefault.
                CurrentLoadCase = m_CurrentColumn != null && m_CurrentColumn.EvaluationData.Result.Any()
                    ? m_CurrentColumn.EvaluationData.LoadCasesToEvaluate.FirstOrDefault()
                    : -1;
            }
        }

        public bool AreSectionPropertiesEditable
        {
            get
            {
                // This is an ordinal string comparison against the enum name, so only the "Other"
                // section type makes the properties editable.
                if (!string.IsNullOrEmpty(SelectedSectionType))
                    return SelectedSectionType.Equals(Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Other.ToString());
                return false;
            }
        }

        public bool IsSectionInUse
        {
            get
            {
                if (CurrentSection != null)
                    return Columns.Where(c => c.Section != null).Count(c => c.Section == CurrentSection) > 1;
                return false;
            }
        }

        public bool IsCrossSectionEnabled
        {
            get
            {
                // For example, with results present but the section used only by this column, the
                // cross-section stays enabled. A shared section becomes locked once results exist.
                return TempSection != null && (!HasEvalResult || !IsSectionInUse);
            }
        }

        /// <summary>
        /// Gets or sets the current section
        /// </summary>
        public ColumnSectionDefinition CurrentSection
        {
            get { return this.TempSection as ColumnSectionDefinition; }
            set { this.TempSection = value; }
        }

        public object TempSection
        {
            get
            {
                return m_CurrentSection;
            }
            set
            {
                // The same add-in-progress placeholder guard as in TempColumn.
                if (m_IsAddNewInProgress && value is System.Windows.Controls.ContentControl)
                    return;

                if (value is ColumnSectionDefinition)
                {
                    if (m_LastSelectedSection != null && m_LastSelectedSection == value)
                        // No need to refresh
                        return;

                    // Runs while m_CurrentSection still holds the outgoing section.
                    ResetPanelProperties();

                    m_CurrentSection = value as ColumnSectionDefinition;

                    if (CurrentColumn != null)
                    {
                        // If there is SectionName Change, it should have already been undo explicitly, so why again comparing only SectionName
                        if (CurrentColumn.Section != null && CurrentColumn.EvaluationData.Result.Any() && m_CurrentSection != CurrentColumn.Section && !ApplyUndo(UndoContext.SectionName, null))
                        {
                            // The change is rejected: the column's own section is restored and the
                            // notification makes the selector snap back. m_LastSelectedSection is
                            // left unchanged.
                            m_CurrentSection = CurrentColumn.Section;
                            OnPropertyChanged("TempSection");
                            return; // Don't allow to switch
                        }
                        // Picking a section in the list reassigns it to the column, so the choice
                        // changes the model and not just the view.
                        CurrentColumn.Section = value as ColumnSectionDefinition;
                    }

                    UpdateSectionCrossSection();

                    m_LastSelectedSection = m_CurrentSection;
                    NotifyPropertyChanged();
                }
                else if (value is System.Windows.Controls.ContentControl)
                {
                    // This implies that add New in progress. In this case, we don't want to set any other section,
                    // so set to null and wait for new entity to come
                    m_CurrentSection = null;
                    // The column's sections are cleared while the placeholder row is active.
                    SetColumnSection(null);
                }
                else
                {
                    // This implies that we are setting no values, possibly through reflection.
                    m_CurrentSection = null;
                    // Clearing the last selection means the same section will be fully processed
                    // when it is next set.
                    m_LastSelectedSection = null;
                }
                // update the editable properties
                UpdateEditableProperties();
                // These steps run on every branch that did not return early, including the
                // placeholder and null cases.
                UpdateSectionProperties();
                OnPropertyChanged("TempSection");

                // The bitmap is reloaded on every path that reaches here, and DeleteSectionCmd is
                // requeried because its availability depends on the section.
                LoadBitMap();
                DeleteSectionCmd.RaiseCanExecuteChanged();
            }
        }
        public ObservableCollection<ColumnSectionDefinition> Sections { get; private set; }

        /// <summary>
        /// Gets properties relevant for the current column and section
        /// </summary>
        public ColumnBucklingEvaluationResult EvalResult
        {
            get
            {
                return m_EvalResult;
            }
            set
            {
                m_EvalResult = value;
                OnPropertyChanged("EvalResult");
            }
        }

        public string SelectedSectionType
        {
            get
            {
                // Returns null both when no section is selected and when its cross-section has no
                // type yet.
                if (CurrentSection == null)
                    return null;

                return CurrentSection.CrossSection.Type.HasValue ? CurrentSection.CrossSection.Type.Value.ToString() : null;
            }
            set
            {
                // Enum.Parse throws on null or on an unknown name. CurrentSection is dereferenced
                // next without a check, so a section must be selected.
                Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType val = (Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType)Enum.Parse(typeof(Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType), value);
                if (m_IsResetInProgress == false && CurrentSection.CrossSection.Type != val)
                {
                    // User has changed section type.
                    bool sectionTypeChange = true;

                    // ApplyUndo is consulted only when results exist, and it receives the old type
                    // name. Without results the change is always accepted.
                    if (CurrentColumn != null && CurrentColumn.EvaluationData.Result.Any())
                        sectionTypeChange = ApplyUndo(UndoContext.SectionType, CurrentSection.CrossSection.Type.ToString());

                    if (sectionTypeChange)
                        // We don't allow to change when result exists.
                        HandleSectionTypeChangeWithoutResult();
                    else
                    {
                        // The change was refused. Re-raising the notification makes the bound
                        // selector show the unchanged type again, and the assignment below is
                        // skipped.
                        OnPropertyChanged("SelectedSectionType");
                        return;
                    }
                }

                // When form not yet loaded, allow to set.
                CurrentSection.CrossSection.Type = val;
                // Editability follows the new type, because only "Other" makes the section
                // properties editable.
                UpdateEditableProperties();
                LoadBitMap();
            }
        }

        /// <summary>
        /// Gets flag to confirm if the result is available for the current column
        /// </summary>
        public bool HasEvalResult
        {
            get
            {
                return CurrentColumn != null && CurrentColumn.EvaluationData.Result.Any();
            }
        }
        public String PickContextLabel
        {
            get
            {
                // Every read calls UpdatePickContext as a side effect, while the label itself is
                // always "Apply". IsPickModeActive raises this property's change so that the
                // getter runs again.
                UpdatePickContext();
                return "Apply";
            }
        }

        private string m_PatranMessage;
        public string PatranMessage
        {
            get { return m_PatranMessage; }
            set
            {
                m_PatranMessage = value;
                OnPropertyChanged("PatranMessage");
            }
        }
        #region Patran Pick
        private bool m_IsPickModeActive;
        public bool IsPickModeActive
        {
            get
            {

                return m_IsPickModeActive;
            }
            set
            {
                m_IsPickModeActive = value;
                // Each toggle triggers centring or focus, even when the value assigned equals the
                // current one.
                if (value == false)
                {
                    CenterControlOnViewPort();
                }
                else
                {
                    SetPatranFocus();
                }

                OnPropertyChanged("IsPickModeActive");
                OnPropertyChanged("PickContextLabel");
            }
        }
        #endregion

        public IDictionary<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.MaterialType, string> MaterialTypes { get; private set; }
        public IDictionary<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.AxialDirection, string> DirectionTypes { get; private set; }
        public IList<string> SectionTypes { get; private set; }

        public IDictionary<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnStructureType, string> StructureTypes { get; private set; }

        public IDictionary<Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.EndConstraints, string> EndConstraints { get; private set; }

        public ColumnSectionDefinition BitmapValues
        {
            get
            {
                // Returns the same object as CurrentSection, under a name meant for binding the
                // section bitmap.
                return CurrentSection;
            }
        }

        public object UserContrlContainerMaster
        {
            get { return m_userconContainerMaster; }
            set { m_userconContainerMaster = value; OnPropertyChanged("UserContrlContainerMaster"); }
        }

        public HasParentObservableCollection<ColumnElementViewModel> Elements { get; private set; }

        public ColumnSectionProperties ColSectionProp1
        {
            get
            {
                // Returns null when no section is selected, so bindings show nothing rather than
                // failing.
                return (CurrentSection != null) ? CurrentSection.SectionProperties : null;
            }
        }

        public ObservableCollection<NDataAttribute<double>> ColSectionProp2 { get; private set; }

        public ObservableCollection<int> SelectedLoadCases
        {
            get
            {
                // Each read builds a new collection copied from the column's list, so edits to the
                // returned collection do not reach the column until it is assigned back.
                if (CurrentColumn != null)
                    return new ObservableCollection<int>(CurrentColumn.EvaluationData.LoadCasesToEvaluate);
                return null;
            }
            set
            {
                // Replaces the column's list with a copy of the value. Both CurrentColumn and
                // value must be non-null.
                CurrentColumn.EvaluationData.LoadCasesToEvaluate = value.ToList();
                OnPropertyChanged("SelectedLoadCases");
            }
        }

        private ObservableCollection<LoadCase> m_selectedLoadCases;

        public int CurrentLoadCase
        {
            get { return m_CurrentLoadCase; }
            set
            {
                m_CurrentLoadCase = value;
                OnPropertyChanged("CurrentLoadCase");
                // Finds the result whose LoadCase equals the new value. For example, -1 or a case
                // with no result gives null, as does having no column.
                EvalResult = CurrentColumn != null ? CurrentColumn.EvaluationData.Result.FirstOrDefault(r => r.LoadCase == value) : null;
            }
        }

        public bool IsRenaming
        {
            get { return m_IsInColumnRenameMode; }
            // Besides storing the flag, this requeries EvaluateCmd so that its availability
            // follows rename mode.
            set { m_IsInColumnRenameMode = value; OnPropertyChanged("IsInColumnRenameMode"); EvaluateCmd.RaiseCanExecuteChanged(); }
        }

        public string RegExForColumnName
        {
            get { return m_RegExForName; }
        }
        #endregion

    }
}
