/*
 * Backs the shear force page: it keeps the permissible still-water shear force table
 * (SFModel.Permissible) and the computed total shear force output (SFModel.TotalSF), and turns
 * both into chart series and grid rows. Initialize must run after construction and before the view
 * uses the model properties. It resolves the models, maps each permissible column to its chart
 * builder, creates the collections, runs the rule engine's shear force calculation, draws the
 * series and makes sure the table has a row. Row edits, collection changes and the end of a paste
 * trigger validation and a redraw of the six permissible series. Changing LoadScenario or
 * SelectedTabIndex rebuilds the total shear force grid and its six series.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.LoadsModule.ViewModels;
using Unity.Resolution;
using Csrs.RuleEngine;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Csrs.BasicDataModule.ViewModels
{
  public partial class ShearForceViewModel : BaseViewModel
  {
    /// <summary>
    /// Maps a permissible column's property name to the method that redraws that column's chart
    /// series. OnRowEdited indexes it with the edited property name, so only the six keys added in
    /// Initialize can be looked up. Initialize replaces this instance with a new dictionary.
    /// </summary>
    private Dictionary<string, ShearForceViewModel.PermissibleSFDelegate> m_DGPermissible = new Dictionary<string, ShearForceViewModel.PermissibleSFDelegate>();
    /// <summary>
    /// Bound in Initialize to the six *Points methods. Each builder ignores its argument and
    /// redraws its whole series.
    /// </summary>
    private ShearForceViewModel.PermissibleSFDelegate m_QswPos;
    private ShearForceViewModel.PermissibleSFDelegate m_QswNeg;
    private ShearForceViewModel.PermissibleSFDelegate m_QswPPos;
    private ShearForceViewModel.PermissibleSFDelegate m_QswPNeg;
    private ShearForceViewModel.PermissibleSFDelegate m_QswfPos;
    private ShearForceViewModel.PermissibleSFDelegate m_QswfNeg;
    /// <summary>
    /// Backing value for LoadScenario. The setter rebuilds the total shear force data only when the
    /// assigned value differs from this one.
    /// </summary>
    private EnumDesignLoadScenario m_loadscenario;
    private bool m_isPermissibleTabSelected = false;
    private IRuleManager m_ruleManager;
    private IUnityContainer m_unityContainer;
    private ILoggerFacade m_logger;
    /// <summary>
    /// Backing store for Permissible. This is a separate collection from SFModel.Permissible, which
    /// is the collection the rest of this class edits, validates and charts.
    /// </summary>
    public ObservableCollectionExtention<PermissibleSF> m_permissible;
    /// <summary>
    /// Scratch list reused by CheckAndRemoveEmptyRows. Blank rows are collected here first, so
    /// SFModel.Permissible is not changed while it is being enumerated.
    /// </summary>
    private ObservableCollectionExtention<PermissibleSF> m_permSWSF;
    private int m_selectedTabIndex;
    private BaseCommand m_insertingCommand;
    private BaseCommand m_executedelete;
    /// <summary>
    /// Grid rows for the total shear force output of the current LoadScenario. CreateTSFItems
    /// rebuilds them.
    /// </summary>
    private ObservableCollection<TotalSFWrapper> m_TSFItems;
    /// <summary>
    /// Permissible series read from TotalSF. QswP/QswN use HogCdm, QswPP/QswPN use HarbourCdm and
    /// QswFP/QswFN use MinMaxCdm. Each positive series keeps values at or above zero, and each
    /// negative series keeps values at or below zero.
    /// </summary>
    private ObservableCollectionExtention<CsrsChartModel> m_QswP;
    private ObservableCollectionExtention<CsrsChartModel> m_QswN;
    private ObservableCollectionExtention<CsrsChartModel> m_QswPP;
    private ObservableCollectionExtention<CsrsChartModel> m_QswPN;
    private ObservableCollectionExtention<CsrsChartModel> m_QswFP;
    private ObservableCollectionExtention<CsrsChartModel> m_QswFN;
    /// <summary>
    /// Positive-side total series for the current LoadScenario (Qsw, Qwv and total). The three
    /// fields starting at QswNTSF hold the negative side.
    /// </summary>
    private ObservableCollectionExtention<CsrsChartModel> m_QswPTSF;
    private ObservableCollectionExtention<CsrsChartModel> m_QwvPTSF;
    private ObservableCollectionExtention<CsrsChartModel> m_QTotalP;
    private ObservableCollectionExtention<CsrsChartModel> m_QswNTSF;
    private ObservableCollectionExtention<CsrsChartModel> m_QwvNTSF;
    private ObservableCollectionExtention<CsrsChartModel> m_QTotalN;
    private IResourceProvider m_ResourceProvider;
    private BaseCommand m_deletedCommand;
    /// <summary>
    /// Name of the grid command in progress. While it is "Paste", OnRowEdited skips the per-cell
    /// validation and redraw work.
    /// </summary>
    private string m_executingCommandName;
    /// <summary>
    /// Upper frame bound for charting: the last spacing entry's To value, or its From value when To
    /// is empty. It is recomputed before each use in OnRowEdited and CreateTwoDGraph.
    /// </summary>
    private NDataAttribute<int> m_checkFrameNumber;

    /// <summary>
    /// Sets up only the resource provider and the logger here. SFModel, PPModel and FMModel stay
    /// null until Initialize assigns them.
    /// </summary>
    public ShearForceViewModel(
      IRegionManager regionManager,
      IEventAggregator eventAggregator,
      IUnityContainer unityContainer,
      ILoggerFacade _logger)
      : base(regionManager, eventAggregator)
    {
      this.m_unityContainer = unityContainer;
      this.m_logger = _logger;
      // The provider must exist before any GetLocalizeAttributeDescription call; without it, every
      // legend and header text comes back empty.
      this.SetLocalizeAttributeResource("Csrs.Resources.ShearForce");
      this.CreateUnityControls();
      // Clears the dirty flag so that construction does not count as a user edit.
      this.IsDirty = false;
    }

    public PrincipleParticularsModel PPModel { get; set; }

    public ShearForceModel SFModel { get; set; }

    public FrameTableModel FMModel { get; set; }

    public ObservableCollectionExtention<PermissibleSF> Permissible
    {
      get => this.m_permissible;
      set
      {
        this.m_permissible = value;
        this.OnPropertyChanged(nameof (Permissible));
      }
    }

    /// <summary>
    /// TSFItems is dereferenced when the value changes, so this setter can only be used after
    /// InitializeCollections. Property change is raised even when the value is the same.
    /// </summary>
    public EnumDesignLoadScenario LoadScenario
    {
      get => this.m_loadscenario;
      set
      {
        if (value != this.m_loadscenario)
        {
          this.m_loadscenario = value;
          this.TSFItems.Clear();
          this.CreateTSFItems();
        }
        this.OnPropertyChanged(nameof (LoadScenario));
      }
    }

    /// <summary>
    /// Every assignment rebuilds the total shear force grid and series, even when the index does
    /// not change.
    /// </summary>
    public int SelectedTabIndex
    {
      get => this.m_selectedTabIndex;
      set
      {
        this.m_selectedTabIndex = value;
        this.CreateTSFItems();
        this.OnPropertyChanged(nameof (SelectedTabIndex));
      }
    }

    public ObservableCollection<TotalSFWrapper> TSFItems
    {
      get => this.m_TSFItems;
      set
      {
        this.m_TSFItems = value;
        this.OnPropertyChanged(nameof (TSFItems));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswP
    {
      get => this.m_QswP;
      set
      {
        this.m_QswP = value;
        this.OnPropertyChanged(nameof (QswP));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswN
    {
      get => this.m_QswN;
      set
      {
        this.m_QswN = value;
        this.OnPropertyChanged(nameof (QswN));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswPP
    {
      get => this.m_QswPP;
      set
      {
        this.m_QswPP = value;
        this.OnPropertyChanged(nameof (QswPP));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswPN
    {
      get => this.m_QswPN;
      set
      {
        this.m_QswPN = value;
        this.OnPropertyChanged(nameof (QswPN));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswFP
    {
      get => this.m_QswFP;
      set
      {
        this.m_QswFP = value;
        this.OnPropertyChanged(nameof (QswFP));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswFN
    {
      get => this.m_QswFN;
      set
      {
        this.m_QswFN = value;
        this.OnPropertyChanged(nameof (QswFN));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswPTSF
    {
      get => this.m_QswPTSF;
      set
      {
        this.m_QswPTSF = value;
        this.OnPropertyChanged(nameof (QswPTSF));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QwvPTSF
    {
      get => this.m_QwvPTSF;
      set
      {
        this.m_QwvPTSF = value;
        this.OnPropertyChanged(nameof (QwvPTSF));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QTotalP
    {
      get => this.m_QTotalP;
      set
      {
        this.m_QTotalP = value;
        this.OnPropertyChanged(nameof (QTotalP));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QswNTSF
    {
      get => this.m_QswNTSF;
      set
      {
        this.m_QswNTSF = value;
        this.OnPropertyChanged(nameof (QswNTSF));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QwvNTSF
    {
      get => this.m_QwvNTSF;
      set
      {
        this.m_QwvNTSF = value;
        this.OnPropertyChanged(nameof (QwvNTSF));
      }
    }

    public ObservableCollectionExtention<CsrsChartModel> QTotalN
    {
      get => this.m_QTotalN;
      set
      {
        this.m_QTotalN = value;
        this.OnPropertyChanged(nameof (QTotalN));
      }
    }

    public BaseCommand InsertingCommand => this.m_insertingCommand;

    public BaseCommand DeletedCommand => this.m_deletedCommand;

    /// <summary>
    /// When a paste ends (the name goes from "Paste" to null), the whole table is validated and the
    /// permissible series are redrawn once. This makes up for OnRowEdited skipping that work for
    /// each pasted cell. The comparison must run before the stored name is overwritten.
    /// </summary>
    public string ExecutingCommand
    {
      get => this.m_executingCommandName;
      set
      {
        if (value == null && string.CompareOrdinal(this.m_executingCommandName, "Paste") == 0)
        {
          this.ValidateFields();
          this.CreateGraphForExisting();
        }
        this.m_executingCommandName = value;
      }
    }

    public bool IsPermissibleTabSelected
    {
      get => this.m_isPermissibleTabSelected;
      set
      {
        this.m_isPermissibleTabSelected = value;
        this.OnPropertyChanged(nameof (IsPermissibleTabSelected));
      }
    }

    protected override string Model => typeof (ShearForceModel).Name;

    /// <summary>
    /// Validates all rows before the base class decides on navigation. When IsCopyButtonClicked is
    /// 0, this notifies "ShearForceView" and detaches the row-change handler so edits are not
    /// processed while away; AddPermissibleEmptyRow attaches it again. AutoPropogate runs only when
    /// the previous navigation view value is below 7.
    /// </summary>
    public override void ConfirmNavigationRequest(
      NavigationContext navigationContext,
      Action<bool> continuationCallback)
    {
      this.ValidateFields();
      base.ConfirmNavigationRequest(navigationContext, continuationCallback);
      if (this.IsCopyButtonClicked == 0)
      {
        EventManager.NotifyMessage("ShearForceView", null);
        this.SFModel.Permissible.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(this.Item_PropertyChanged);
      }
      if (ApplicationContext.Instance.NavigationInfo.PrevNavigationToView >= 7)
        return;
      this.AutoPropogate();
    }

    /// <summary>
    /// Refreshes the model with IsNavigated set to true, then clears the flag afterwards. It
    /// applies the same AutoPropogate gate as ConfirmNavigationRequest.
    /// </summary>
    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
      this.SFModel.IsNavigated = true;
      this.SFModel.Refresh();
      this.SFModel.IsNavigated = false;
      if (ApplicationContext.Instance.NavigationInfo.PrevNavigationToView >= 7)
        return;
      this.AutoPropogate();
    }

    /// <summary>
    /// Clears the SWSF envelope validation errors before saving, so they are not carried off the
    /// page. Saving happens inside the IsNavigated window.
    /// </summary>
    public override void OnNavigatedFrom(NavigationContext navigationContext)
    {
      this.ValidateHarbourShelteredPermissibleValuesForDelete();
      this.SFModel.IsNavigated = true;
      this.SaveFieldValues();
      this.SFModel.IsNavigated = false;
      base.OnNavigatedFrom(navigationContext);
    }

    /// <summary>
    /// A row counts as blank when all eight of its fields have no value. With zero or one rows,
    /// nothing happens. If every row is blank, rows are removed until one is left: for example,
    /// three blank rows lose the first two. Otherwise, every blank row is removed. Each removal
    /// raises PSWSF_CollectionChanged.
    /// </summary>
    public void CheckAndRemoveEmptyRows()
    {
      if (this.SFModel.Permissible.Count <= 1)
        return;
      this.m_permSWSF.Clear();
      foreach (PermissibleSF permissibleSf in this.SFModel.Permissible)
      {
        if (!permissibleSf.FrameNo.Nvalue.HasValue && !permissibleSf.Offset.Nvalue.HasValue && !permissibleSf.QswPos.Nvalue.HasValue && !permissibleSf.QswNeg.Nvalue.HasValue && !permissibleSf.QswPPos.Nvalue.HasValue && !permissibleSf.QswPNeg.Nvalue.HasValue && !permissibleSf.QswFPos.Nvalue.HasValue && !permissibleSf.QswFNeg.Nvalue.HasValue)
          this.m_permSWSF.Add(permissibleSf);
      }
      if (this.m_permSWSF.Count == this.SFModel.Permissible.Count)
      {
        foreach (PermissibleSF p in this.m_permSWSF)
        {
          // Clears the row's validation errors before removing it, so no errors remain for a row
          // that no longer exists.
          p.ClearValidationErrors();
          if (this.SFModel.Permissible.Count > 1)
            this.SFModel.Permissible.Remove(p);
        }
      }
      else
      {
        foreach (PermissibleSF p in this.m_permSWSF)
        {
          p.ClearValidationErrors();
          this.SFModel.Permissible.Remove(p);
        }
      }
    }

    /// <summary>
    /// Must be called once after construction. The order matters: collections come before the
    /// calculation and charting, the empty row is added after the first drawing, and LoadScenario
    /// is set last because its setter uses TSFItems. Each call attaches the collection handlers
    /// again.
    /// </summary>
    public void Initialize()
    {
      this.m_ruleManager = this.m_unityContainer.Resolve<IRuleManager>(Array.Empty<ResolverOverride>());
      this.PPModel = PrincipleParticularsModel.Instance;
      this.SFModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShearForceModel;
      this.FMModel = FrameTableModel.Instance;
      this.m_QswPos = new ShearForceViewModel.PermissibleSFDelegate(this.QswPosPoints);
      this.m_QswNeg = new ShearForceViewModel.PermissibleSFDelegate(this.QswNegPoints);
      this.m_QswPPos = new ShearForceViewModel.PermissibleSFDelegate(this.QswPPosPoints);
      this.m_QswPNeg = new ShearForceViewModel.PermissibleSFDelegate(this.QswPNegPoints);
      this.m_QswfPos = new ShearForceViewModel.PermissibleSFDelegate(this.QswFPosPoints);
      this.m_QswfNeg = new ShearForceViewModel.PermissibleSFDelegate(this.QswFNegPoints);
      // The keys are the property names the grid reports in OnRowEdited.
      this.m_DGPermissible = new Dictionary<string, ShearForceViewModel.PermissibleSFDelegate>();
      this.m_DGPermissible.Add("QswPos", this.m_QswPos);
      this.m_DGPermissible.Add("QswNeg", this.m_QswNeg);
      this.m_DGPermissible.Add("QswPPos", this.m_QswPPos);
      this.m_DGPermissible.Add("QswPNeg", this.m_QswPNeg);
      this.m_DGPermissible.Add("QswFPos", this.m_QswfPos);
      this.m_DGPermissible.Add("QswFNeg", this.m_QswfNeg);
      this.InitializeCollections();
      // Fills SFModel.TotalSF through the rule engine, and the chart builders read from that.
      // Running it first means the initial drawing has data.
      this.LoadTotalShearForce();
      this.CreateGraphForExisting();
      this.AddPermissibleEmptyRow();
      this.m_insertingCommand = new BaseCommand(new Action<object>(this.ExecuteInsert));
      this.m_deletedCommand = new BaseCommand(new Action<object>(this.ExecuteDeleted));
      this.m_executedelete = new BaseCommand(new Action<object>(this.ExecuteDelete));
      // Builds the total shear force grid for HogCdm when that differs from the current scenario.
      this.LoadScenario = EnumDesignLoadScenario.HogCdm;
      this.IsPermissibleTabSelected = true;
      this.Header = this.GetLocalizeAttributeDescription("Shear_Force");
    }

    /// <summary>
    /// Keeps any existing collections so views already bound to them are not cut off. TSFItems is
    /// always replaced. The CollectionChanged subscription is added on every call.
    /// </summary>
    private void InitializeCollections()
    {
      this.QswP = this.QswP ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QswN = this.QswN ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QswPP = this.QswPP ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QswPN = this.QswPN ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QswFP = this.QswFP ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QswFN = this.QswFN ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QswPTSF = this.QswPTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QwvPTSF = this.QwvPTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QTotalP = this.QTotalP ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QswNTSF = this.QswNTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QwvNTSF = this.QwvNTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.QTotalN = this.QTotalN ?? new ObservableCollectionExtention<CsrsChartModel>();
      this.SFModel.TotalSF = this.SFModel.TotalSF ?? new ObservableCollectionExtention<TotalSFOutput>();
      this.SFModel.Permissible = this.SFModel.Permissible ?? new ObservableCollectionExtention<PermissibleSF>();
      this.Permissible = this.Permissible ?? new ObservableCollectionExtention<PermissibleSF>();
      this.TSFItems = new ObservableCollection<TotalSFWrapper>();
      this.m_permSWSF = this.m_permSWSF ?? new ObservableCollectionExtention<PermissibleSF>();
      this.SFModel.Permissible.CollectionChanged += new NotifyCollectionChangedEventHandler(this.PSWSF_CollectionChanged);
    }

    /// <summary>
    /// Makes sure the table has at least one editable row, then attaches the per-row change
    /// handler. ExecuteDeleted calls this again when a delete empties the table.
    /// </summary>
    private void AddPermissibleEmptyRow()
    {
      if (this.SFModel.Permissible.Count == 0)
      {
        this.SFModel.Permissible.Add(new PermissibleSF());
      }
      this.SFModel.Permissible.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(this.Item_PropertyChanged);
    }

    /// <summary>
    /// Handles an edit of one cell, where e.Index is the row and e.PropertyName is the column. For
    /// a value column, it redraws everything while the table is incomplete, stops on a validation
    /// error for that cell, and otherwise calls that column's builder for frames in range. For
    /// FrameNo or Offset, it revalidates the frames and then redraws for frames in range. A blank
    /// row may be appended at the end.
    /// </summary>
    private void OnRowEdited(object sender, NotifyCollectionChangeEventArgs e)
    {
      PermissibleSF _permissible;
      // During a paste, only frame-dependent validation runs when Offset changes. The full work is
      // done once when ExecutingCommand returns to null.
      if (string.CompareOrdinal(this.ExecutingCommand, "Paste") == 0)
      {
        if (e.PropertyName == "Offset")
          this.ValidateProperty();
        return;
      }
      _permissible = (sender as ObservableCollectionExtention<PermissibleSF>)[e.Index];
      if (e.PropertyName != "FrameNo" && e.PropertyName != "Offset")
      {
        if (!this.CheckForAllRowsHasValue())
        {
          this.ValidateFields();
          this.CreateGraphForExisting();
        }
        // The error key is the property name, row Id and "ShearForceModel" joined, for example
        // "QswPos" + Id + "ShearForceModel". Returning here also skips AddNewPermissibleRow.
        if (Enumerable.Count<CsrsValidationError>(Enumerable.Where<CsrsValidationError>(ValidationManager.ErrorList, Err => Err.Key.Equals(e.PropertyName + _permissible.Id + "ShearForceModel"))) > 0)
        {
          this.CreateGraphForExisting();
          return;
        }
        // Upper bound example: the last spacing entry has From 120 and To empty, so the bound is
        // 120.
        int lastIndex = this.PPModel.Spacing.Count - 1;
        if (!this.PPModel.Spacing[lastIndex].To.Nvalue.HasValue)
          this.m_checkFrameNumber = this.PPModel.Spacing[lastIndex].From;
        else
          this.m_checkFrameNumber = this.PPModel.Spacing[lastIndex].To;
        int? frameNo1 = _permissible.FrameNo.Nvalue;
        // Comparing a null int? gives false, so a row without a frame number is never charted
        // here.
        if (frameNo1 >= (int) this.PPModel.Spacing[0].From)
        {
          int? frameNo2 = _permissible.FrameNo.Nvalue;
          if (frameNo2 <= (int) this.m_checkFrameNumber)
          {
            this.ValidateFields();
            // Calls only the builder for the edited column, for example the "QswNeg" edit calls
            // QswNegPoints.
            this.m_DGPermissible[e.PropertyName]((PropertyChangedEventArgs) e);
          }
        }
      }
      else
      {
        if (e.PropertyName == "FrameNo" || e.PropertyName == "Offset")
        {
          this.ValidateProperty();
          // When FrameNo changed, the row's Offset is validated again if it has a value.
          if (_permissible != null && e.PropertyName == _permissible.FrameNo.PropertyName)
          {
            int? offset = _permissible.Offset.Nvalue;
            if (offset.HasValue)
              _permissible.ValidateProperty(_permissible.Offset.PropertyName);
          }
          // A FrameNo error for this row stops here after a redraw, so no row is appended.
          if (Enumerable.Count<CsrsValidationError>(Enumerable.Where<CsrsValidationError>(ValidationManager.ErrorList, Err => Err.Key.Equals("FrameNo" + _permissible.Id + "ShearForceModel"))) > 0)
          {
            this.CreateGraphForExisting();
            return;
          }
        }
        int? frameNo1 = _permissible.FrameNo.Nvalue;
        if (frameNo1.HasValue)
        {
          int lastIndex = this.PPModel.Spacing.Count - 1;
          if (!this.PPModel.Spacing[lastIndex].To.Nvalue.HasValue)
            this.m_checkFrameNumber = this.PPModel.Spacing[lastIndex].From;
          else
            this.m_checkFrameNumber = this.PPModel.Spacing[lastIndex].To;
          int? frameNo2 = _permissible.FrameNo.Nvalue;
          if (frameNo2 >= (int) this.PPModel.Spacing[0].From)
          {
            frameNo2 = _permissible.FrameNo.Nvalue;
            if (frameNo2 <= (int) this.m_checkFrameNumber)
            {
              this.ValidateFields();
              this.CreateGraphForExisting();
            }
          }
        }
      }
      this.AddNewPermissibleRow(e.Index);
    }

    /// <summary>
    /// True only when every attribute of every row has a value. It is also true for an empty table,
    /// because All on no rows returns true.
    /// </summary>
    private bool CheckForAllRowsHasValue()
    {
      return this.SFModel.Permissible.All<PermissibleSF>(p => p.Attributes.Values.All<IDataAttribute>(o => o.HasValue));
    }

    /// <summary>
    /// Appends a blank row only when all rows are complete and the edited index equals the last
    /// row's RowNo. A null RowNo never matches. Example: every row is filled, and an edit at the
    /// index equal to the last RowNo adds one row.
    /// </summary>
    private void AddNewPermissibleRow(int index)
    {
      PermissibleSF permissibleSf1 = this.SFModel.Permissible[index];
      bool flag = !permissibleSf1.FrameNo.Nvalue.HasValue;
      if (!this.SFModel.Permissible.All<PermissibleSF>(p => p.Attributes.Values.All<IDataAttribute>(o => o.HasValue)))
        return;
      int? rowNo = this.SFModel.Permissible[this.SFModel.Permissible.Count - 1].RowNo;
      if (index != rowNo)
        return;
      this.SFModel.Permissible.Add(new PermissibleSF());
    }

    /// <summary>
    /// Runs the rule engine calculation only when the frame table has locations. Exceptions are
    /// logged and not rethrown, so Initialize carries on with whatever TotalSF already holds.
    /// </summary>
    private void LoadTotalShearForce()
    {
      if (this.FMModel.FrameLocation != null)
      {
        try
        {
          this.m_ruleManager.LoadsInfo.CalculateShearForce();
        }
        catch (Exception ex)
        {
          this.m_logger.Log(ex.Message, (Category) 1, (Priority) 1);
        }
      }
    }

    /// <summary>
    /// Empties the six permissible series.
    /// </summary>
    private void ClearDefaultValues()
    {
      this.QswP.Clear();
      this.QswN.Clear();
      this.QswPP.Clear();
      this.QswPN.Clear();
      this.QswFP.Clear();
      this.QswFN.Clear();
    }

    /// <summary>
    /// Empties the six total series and the total grid rows together, so they stay in step.
    /// </summary>
    private void ClearDefaultTotalSFValues()
    {
      this.QswPTSF.Clear();
      this.QwvPTSF.Clear();
      this.QTotalP.Clear();
      this.QswNTSF.Clear();
      this.QwvNTSF.Clear();
      this.QTotalN.Clear();
      this.TSFItems.Clear();
    }

    /// <summary>
    /// Redraws all six permissible series whatever column changed. The builders ignore their
    /// argument, so null is passed.
    /// </summary>
    private void CreateGraphForExisting()
    {
      if (this.SFModel.Permissible == null)
        return;
      this.QswPosPoints(null);
      this.QswNegPoints(null);
      this.QswPPosPoints(null);
      this.QswPNegPoints(null);
      this.QswFPosPoints(null);
      this.QswFNegPoints(null);
    }

    /// <summary>
    /// Redraws only when the frame lies between the first spacing From and the upper bound, and the
    /// table is not yet fully filled. Example: with a range of 0 to 150, frame 200 returns without
    /// redrawing.
    /// </summary>
    public void CreateTwoDGraph(int _FrameNo)
    {
      int index = this.PPModel.Spacing.Count - 1;
      if (!this.PPModel.Spacing[index].To.Nvalue.HasValue)
        this.m_checkFrameNumber = this.PPModel.Spacing[index].From;
      else
        this.m_checkFrameNumber = this.PPModel.Spacing[index].To;
      int firstFrame = (int) this.PPModel.Spacing[0].From;
      if (!(_FrameNo >= firstFrame && _FrameNo <= (int) this.m_checkFrameNumber) || this.CheckForAllRowsHasValue())
        return;
      this.ValidateFields();
      this.CreateGraphForExisting();
    }

    private void ValidateFields()
    {
      // Validate(false) is run on every row. The meaning of the flag lives in PermissibleSF.
      foreach (PermissibleSF permissibleSf in this.SFModel.Permissible)
        permissibleSf.Validate(false);
    }

    /// <summary>
    /// Revalidates the FrameNo of each row that has one. Rows without a frame number are skipped.
    /// </summary>
    private void ValidateProperty()
    {
      foreach (PermissibleSF permissibleSf in this.SFModel.Permissible)
      {
        int? frameNo = permissibleSf.FrameNo.Nvalue;
        if (frameNo.HasValue)
          permissibleSf.ValidateProperty(permissibleSf.FrameNo.PropertyName);
      }
    }

    /// <summary>
    /// Rebuilds the total grid and series for the current LoadScenario. Each TotalSF output with a
    /// frame number adds a wrapper row and one point for each value that has a value. TotalSF
    /// values must contain an entry for the current scenario.
    /// </summary>
    private void CreateTSFItems()
    {
      this.ClearDefaultTotalSFValues();
      // Rows are validated first only when the model is marked modified.
      if (this.SFModel.IsModified)
        this.ValidateFields();
      string resourceName = null;
      // The enum name is used as the resource key for the scenario name shown in every legend, and
      // it is empty when there is no provider.
      resourceName = this.GetLocalizeAttributeDescription(this.LoadScenario.ToString());
      foreach (TotalSFOutput totalSfOutput in Enumerable.Where<TotalSFOutput>(this.SFModel.TotalSF, p => p.FrameNo.Nvalue.HasValue))
      {
        this.TSFItems.Add(new TotalSFWrapper(totalSfOutput, this.LoadScenario));
        if (totalSfOutput.Values[this.LoadScenario].QswPos.Nvalue.HasValue)
        {
          this.QswPTSF.Add(new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[this.LoadScenario].QswPos.Value, string.Format(this.GetLocalizeAttributeDescription("Legend_Qsw"), (object) resourceName)));
        }
        if (totalSfOutput.Values[this.LoadScenario].QwvPos.Nvalue.HasValue)
        {
          this.QwvPTSF.Add(new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[this.LoadScenario].QwvPos.Value, string.Format(this.GetLocalizeAttributeDescription("Legend_Qwv"), (object) resourceName)));
        }
        if (totalSfOutput.Values[this.LoadScenario].QTotalPos.Nvalue.HasValue)
        {
          this.QTotalP.Add(new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[this.LoadScenario].QTotalPos.Value, string.Format(this.GetLocalizeAttributeDescription("Legend_QTotal"), (object) resourceName)));
        }
        if (totalSfOutput.Values[this.LoadScenario].QswNeg.Nvalue.HasValue)
        {
          this.QswNTSF.Add(new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[this.LoadScenario].QswNeg.Value, string.Format(this.GetLocalizeAttributeDescription("Legend_Qsw"), (object) resourceName)));
        }
        if (totalSfOutput.Values[this.LoadScenario].QwvNeg.Nvalue.HasValue)
        {
          this.QwvNTSF.Add(new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[this.LoadScenario].QwvNeg.Value, string.Format(this.GetLocalizeAttributeDescription("Legend_Qwv"), (object) resourceName)));
        }
        if (totalSfOutput.Values[this.LoadScenario].QTotalNeg.Nvalue.HasValue)
        {
          this.QTotalN.Add(new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[this.LoadScenario].QTotalNeg.Value, string.Format(this.GetLocalizeAttributeDescription("Legend_QTotal"), (object) resourceName)));
        }
      }
    }

    /// <summary>
    /// The permissible rows only decide whether the series is shown: if no row has a QswPos value,
    /// the series is cleared. The points themselves come from TotalSF under HogCdm, placed at each
    /// output's position. Negative values are dropped; for example, -5 is skipped and 0 is kept.
    /// </summary>
    private void QswPosPoints(PropertyChangedEventArgs e)
    {
      if (Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => p.QswPos.Nvalue.HasValue)) == 0 || Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => !p.QswPos.Nvalue.HasValue)) == this.SFModel.Permissible.Count)
      {
        this.QswP.Clear();
      }
      else
      {
        this.QswP.Clear();
        CsrsChartModel _value = null;
        foreach (TotalSFOutput totalSfOutput in Enumerable.Where<TotalSFOutput>(this.SFModel.TotalSF, p => p.FrameNo.Nvalue.HasValue))
        {
          _value = new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[EnumDesignLoadScenario.HogCdm].QswPos.Value, this.GetLocalizeAttributeDescription("Legend_Qsw_Seagoing"));
          if (!(_value.YValue < 0.0))
            this.QswP.Add(_value);
        }
      }
    }

    /// <summary>
    /// Same rule as QswPosPoints for QswNeg under HogCdm, but it keeps values at or below zero, so
    /// 3 is skipped and -3 is kept.
    /// </summary>
    private void QswNegPoints(PropertyChangedEventArgs e)
    {
      if (Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => p.QswNeg.Nvalue.HasValue)) == 0 || Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => !p.QswNeg.Nvalue.HasValue)) == this.SFModel.Permissible.Count)
      {
        this.QswN.Clear();
      }
      else
      {
        this.QswN.Clear();
        CsrsChartModel _value = null;
        foreach (TotalSFOutput totalSfOutput in Enumerable.Where<TotalSFOutput>(this.SFModel.TotalSF, p => p.FrameNo.Nvalue.HasValue))
        {
          _value = new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[EnumDesignLoadScenario.HogCdm].QswNeg.Value, this.GetLocalizeAttributeDescription("Legend_Qsw_Seagoing"));
          if (!(_value.YValue > 0.0))
            this.QswN.Add(_value);
        }
      }
    }

    /// <summary>
    /// Draws the HarbourCdm QswPos curve when any row has a QswPPos value, and keeps only values at
    /// or above zero.
    /// </summary>
    private void QswPPosPoints(PropertyChangedEventArgs e)
    {
      if (Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => p.QswPPos.Nvalue.HasValue)) == 0 || Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => !p.QswPPos.Nvalue.HasValue)) == this.SFModel.Permissible.Count)
      {
        this.QswPP.Clear();
      }
      else
      {
        this.QswPP.Clear();
        CsrsChartModel _value = null;
        foreach (TotalSFOutput totalSfOutput in Enumerable.Where<TotalSFOutput>(this.SFModel.TotalSF, p => p.FrameNo.Nvalue.HasValue))
        {
          _value = new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[EnumDesignLoadScenario.HarbourCdm].QswPos.Value, this.GetLocalizeAttributeDescription("Legend_Qsw_HarbourTesting"));
          if (!(_value.YValue < 0.0))
            this.QswPP.Add(_value);
        }
      }
    }

    /// <summary>
    /// Draws the HarbourCdm QswNeg curve when any row has a QswPNeg value, and keeps only values at
    /// or below zero.
    /// </summary>
    private void QswPNegPoints(PropertyChangedEventArgs e)
    {
      if (Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => p.QswPNeg.Nvalue.HasValue)) == 0 || Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => !p.QswPNeg.Nvalue.HasValue)) == this.SFModel.Permissible.Count)
      {
        this.QswPN.Clear();
      }
      else
      {
        this.QswPN.Clear();
        CsrsChartModel _value = null;
        foreach (TotalSFOutput totalSfOutput in Enumerable.Where<TotalSFOutput>(this.SFModel.TotalSF, p => p.FrameNo.Nvalue.HasValue))
        {
          _value = new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[EnumDesignLoadScenario.HarbourCdm].QswNeg.Value, this.GetLocalizeAttributeDescription("Legend_Qsw_HarbourTesting"));
          if (!(_value.YValue > 0.0))
            this.QswPN.Add(_value);
        }
      }
    }

    /// <summary>
    /// Draws the MinMaxCdm QswPos curve when any row has a QswFPos value, and keeps only values at
    /// or above zero.
    /// </summary>
    private void QswFPosPoints(PropertyChangedEventArgs e)
    {
      if (Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => p.QswFPos.Nvalue.HasValue)) == 0 || Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => !p.QswFPos.Nvalue.HasValue)) == this.SFModel.Permissible.Count)
      {
        this.QswFP.Clear();
      }
      else
      {
        this.QswFP.Clear();
        CsrsChartModel _value = null;
        foreach (TotalSFOutput totalSfOutput in Enumerable.Where<TotalSFOutput>(this.SFModel.TotalSF, p => p.FrameNo.Nvalue.HasValue))
        {
          _value = new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[EnumDesignLoadScenario.MinMaxCdm].QswPos.Value, this.GetLocalizeAttributeDescription("Legend_Qswf_FloodedatSea"));
          if (!(_value.YValue < 0.0))
            this.QswFP.Add(_value);
        }
      }
    }

    /// <summary>
    /// Removes every validation error with the "Clsname_Permissible_SWSF" class name, which is the
    /// class given to the harbour envelope errors.
    /// </summary>
    private void ValidateHarbourShelteredPermissibleValuesForDelete()
    {
      foreach (CsrsValidationError csrsValidationError in Enumerable.Where<CsrsValidationError>(ValidationManager.ErrorList, Err => Err.ClassName == "Clsname_Permissible_SWSF"))
        ValidationManager.RemoveError(csrsValidationError);
    }

    /// <summary>
    /// Draws the MinMaxCdm QswNeg curve when any row has a QswFNeg value, and keeps only values at
    /// or below zero.
    /// </summary>
    private void QswFNegPoints(PropertyChangedEventArgs e)
    {
      if (Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => p.QswFNeg.Nvalue.HasValue)) == 0 || Enumerable.Count<PermissibleSF>(Enumerable.Where<PermissibleSF>(this.SFModel.Permissible, p => !p.QswFNeg.Nvalue.HasValue)) == this.SFModel.Permissible.Count)
      {
        this.QswFN.Clear();
      }
      else
      {
        this.QswFN.Clear();
        CsrsChartModel _value = null;
        foreach (TotalSFOutput totalSfOutput in Enumerable.Where<TotalSFOutput>(this.SFModel.TotalSF, p => p.FrameNo.Nvalue.HasValue))
        {
          _value = new CsrsChartModel((double) totalSfOutput.Position, totalSfOutput.Values[EnumDesignLoadScenario.MinMaxCdm].QswNeg.Value, this.GetLocalizeAttributeDescription("Legend_Qswf_FloodedatSea"));
          if (!(_value.YValue > 0.0))
            this.QswFN.Add(_value);
        }
      }
    }

    private void SetLocalizeAttributeResource(string _EnumFile)
    {
      this.m_ResourceProvider = Global.Container.Resolve<IResourceProvider>(Array.Empty<ResolverOverride>());
      this.m_ResourceProvider.Initialize(_EnumFile);
    }

    /// <summary>
    /// Returns an empty string when no provider is set. Otherwise it returns the provider's value
    /// for the key as text.
    /// </summary>
    private string GetLocalizeAttributeDescription(string _Key)
    {
      return this.m_ResourceProvider != null ? this.m_ResourceProvider.Get(_Key).ToString() : string.Empty;
    }

    /// <summary>
    /// Runs after the grid deletes rows: it saves, validates and redraws. If the table ends up
    /// empty, a blank row is added back and the row handler is attached again.
    /// </summary>
    private void ExecuteDeleted(object p_objParam)
    {
      this.SFModel.IsNavigated = true;
      this.SaveFieldValues();
      this.SFModel.IsNavigated = false;
      this.ValidateFields();
      this.CreateGraphForExisting();
      if (this.SFModel.Permissible.Count != 0)
        return;
      this.AddPermissibleEmptyRow();
    }

    private void ExecuteDelete(object p_objParam)
    {
    }

    private void ExecuteInsert(object p_objParam)
    {
      CsrsRowInsertingEventArgs eventArgs = p_objParam as CsrsRowInsertingEventArgs;
    }

    /// <summary>
    /// For a removed row that has a frame number, removes its harbour positive and negative
    /// envelope errors. The frame number goes into the message text and the row number into the
    /// key.
    /// </summary>
    private void HarbourPersimisiableValidateMsg(object _profile, NotifyCollectionChangedAction e)
    {
      PermissibleSF permissibleSf = new PermissibleSF();
      if ((object) (_profile as PermissibleSF).FrameNo != null)
      {
        this.RemoverrorMessageHarbourPositiveValue(((int) (_profile as PermissibleSF).FrameNo).ToString().Trim(), (_profile as PermissibleSF).RowNo.Value.ToString());
        this.RemoveErrorMessageHarbourNegativeValue(((int) (_profile as PermissibleSF).FrameNo).ToString().Trim(), (_profile as PermissibleSF).RowNo.Value.ToString());
      }
    }

    /// <summary>
    /// Runs on any change to the permissible collection. On a removal when the previous navigation
    /// view value is 7 or more, it clears the envelope errors of the first removed item. It then
    /// stops if both load flags are false; otherwise it saves, validates and redraws.
    /// </summary>
    private void PSWSF_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Remove && ApplicationContext.Instance.NavigationInfo.PrevNavigationToView >= 7)
        this.HarbourPersimisiableValidateMsg(((object[]) e.OldItems.SyncRoot)[0], e.Action);
      if (!ApplicationContext.IsLoadCountFinish && !ApplicationContext.IsCommonDataLoad)
        return;
      this.SFModel.IsNavigated = true;
      this.SaveFieldValues();
      this.SFModel.IsNavigated = false;
      this.ValidateFields();
      this.CreateGraphForExisting();
    }

    private void RemoverrorMessageHarbourPositiveValue(string _FrameNo, string _RowNo)
    {
      string errorMessage = "";
      // Only errors whose trimmed message and key both match exactly are removed, so the frame
      // number text must be formatted the same way it was when the error was raised.
      errorMessage = "The permissible vertical SWSF in Harbour/Sheltered, Qsw-p(Pos), at the Frame No  " + _FrameNo + " does not envelop the permissible vertical SWSF in Seagoing, Qsw(Pos)";
      string errorKey = "BasicData_PermissibleSWSF_Qsw-p(Pos)_RowNo_" + _RowNo;
      foreach (CsrsValidationError csrsValidationError in Enumerable.Where<CsrsValidationError>(ValidationManager.ErrorList, Err => Err.ErrorMessage.Trim().Equals(errorMessage.Trim()) && Err.Key.Equals(errorKey.Trim())))
        ValidationManager.RemoveError(csrsValidationError);
    }

    private void RemoveErrorMessageHarbourNegativeValue(string _FrameNo, string _RowNo)
    {
      string errorMessage = "";
      errorMessage = "The permissible vertical SWSF in Harbour/Sheltered, Qsw-p(Neg), at the Frame No  " + _FrameNo + " does not envelop the permissible vertical SWSF in Seagoing, Qsw(Neg)";
      CsrsValidationError csrsValidationError1 = new CsrsValidationError("BasicData_PermissibleSWSF_Qsw-p(Neg)_RowNo_" + _RowNo, null, errorMessage, "ShearForceModel", false, EnumErrorType.DataError, EnumErrorCategory.Error, null, "Clsname_Permissible_SWSF", 0, 0);
      // Same matching rule as the positive case: both the message containing the frame number and
      // the key containing the row number must match.
      string errorKey = "BasicData_PermissibleSWSF_Qsw-p(Neg)_RowNo_" + _RowNo;
      foreach (CsrsValidationError csrsValidationError2 in Enumerable.Where<CsrsValidationError>(ValidationManager.ErrorList, Err => Err.ErrorMessage.Trim().Equals(errorMessage.Trim()) && Err.Key.Equals(errorKey.Trim())))
        ValidationManager.RemoveError(csrsValidationError2);
    }

    /// <summary>
    /// Shared signature that lets the six chart builders be stored in the dictionary and called
    /// with the grid's event arguments.
    /// </summary>
    private delegate void PermissibleSFDelegate(PropertyChangedEventArgs e);
  }
}
