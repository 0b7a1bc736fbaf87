using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.FEModelModule.Events;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The members of the transverse section screen that its pieces use and none of them writes,
    /// written from their calls: the project's shapes and frames, the selected shape and its
    /// points, the commands' other names, and the steps the pieces hand on to.
    /// </summary>
    public partial class DefineTransSectionViewModel
    {
        #region The project's shapes, frames and tanks

        /// <summary>The project (its frame table and shape definitions).</summary>
        private Root m_FEModelModelData
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"); }
        }

        private IUnityContainer m_container
        {
            get { return CsrsFrameworkHelper.UnityContainer; }
        }

        /// <summary>The shape definitions the screen edits (ShapeData, Shape and m_ShapeDefinitionEditor are other names).</summary>
        private ShapeDefinitionModel ShapeData => m_ShapeDefinitionModel;
        private ShapeDefinitionModel Shape => m_ShapeDefinitionModel;
        private ShapeDefinitionModel m_ShapeDefinitionEditor => m_ShapeDefinitionModel;

        public ObservableCollection<ShapeDefinition> ShapeDefinitions => m_ShapeDefinitionModel?.ShapeDefinitions;

        private IEnumerable<ShapeDefinition> ShapeDefinitionList => ShapeDefinitions ?? new ObservableCollection<ShapeDefinition>();

        /// <summary>The id of the activated FE model (0 when none is).</summary>
        private int ActiveModelId => CaseData.GetCaseData.FEDataModel?.ModelId.Value ?? 0;

        /// <summary>The tanks' sections of the activated model, and that model (file and length).</summary>
        public DTSTankDataCollection TankDataFe
        {
            get
            {
                DTSTankDataCollection tanks;
                return TankDetectionModel.Instance.DTSTankData.TryGetValue(ActiveModelId, out tanks) ? tanks : null;
            }
        }

        private DTSMaterial SelectedMaterial => TankDataFe?.Material ?? new DTSMaterial();

        /// <summary>The frame ranges of the tanks.</summary>
        public ObservableCollection<RangeTuple> FrameRanges => m_RangeOutside ?? (m_RangeOutside = new ObservableCollection<RangeTuple>());

        /// <summary>
        /// The default shape model: the project's shape definitions, with an empty entry row when it
        /// holds none.
        /// </summary>
        private void NewShapeDefinitionModel()
        {
            m_ShapeDefinitionModel = ShapeDefinitionModel.GetInstance();
            if (m_ShapeDefinitionModel.ShapeDefinitions.Count == 0)
            {
                m_ShapeDefinitionModel.ShapeDefinitions.Add(CreateDefaultTemplateShape());
            }
        }

        #endregion

        #region Selection

        /// <summary>The item the screen works on: the selected shape, its wire (YZ) points and reference frame.</summary>
        private DTSItem SelectedDTSItem => SelectedShape == null ? null : new DTSItem(SelectedShape);

        private class DTSItem
        {
            public DTSItem(ShapeDefinition shape)
            {
                SelectedShape = shape;
            }

            public ShapeDefinition SelectedShape { get; private set; }

            public ShapeDefinition SelectedYZPoints => SelectedShape;

            public ObservableCollection<YZPoint> YZPointWireCollection => SelectedShape.YZPoints;

            public int? XPositionRefFrameNo => SelectedShape.XPositionRefFrameNo;
        }

        private ShapeDefinition m_SelectedShape;

        public ShapeDefinition SelectedShape
        {
            get { return m_SelectedShape; }
            set
            {
                m_SelectedShape = value;
                RaisePropertyChanged("SelectedShape");
                AddPropagateStage2Events();
                RaiseCanExecuteChanged();
            }
        }

        private ShapeDefinition SelectedShapeData => SelectedShape;

        public string SelectedShapeName => SelectedShape?.ShapeName.Value;

        public ShapeDefinition SelectedShell
        {
            get { return m_SelectedShell; }
            set
            {
                m_SelectedShell = value;
                RaisePropertyChanged("SelectedShell");
            }
        }

        /// <summary>The shapes a shell may be chosen from.</summary>
        public ObservableCollectionExtention<ShapeDefinition> ShellSource => m_ShellSource;

        /// <summary>The selected rows of the points grid (SelectedShapePoints and SelectedYZPointsData are other names).</summary>
        private List<object> m_SelectedResult;

        public List<object> SelectedResult
        {
            get { return m_SelectedResult; }
            set
            {
                m_SelectedResult = value;
                RaisePropertyChanged("SelectedResult");
            }
        }

        private List<object> SelectedShapePoints { get => SelectedResult; set => SelectedResult = value; }
        private List<object> SelectedYZPointsData { get => SelectedResult; set => SelectedResult = value; }

        /// <summary>The selected row of the points grid (SelectedIndex and SelectedShapePointIndex are other names).</summary>
        private int SelectedIndex { get => SelectedYZPointIndex; set => SelectedYZPointIndex = value; }
        private int SelectedShapePointIndex { get => SelectedYZPointIndex; set => SelectedYZPointIndex = value; }

        private int TabSelectedIndex => SelectedTabIndex;

        /// <summary>The pending grid action (Paste while pasting).</summary>
        private string PasteDataType => ExecuteCommandName ?? string.Empty;

        public int RefFrameNumber { get; set; }

        public double FrameLocation { get; set; }

        public int ReferenceFrame { get; set; }

        public double FrameLocX { get; set; }

        public double SlicePosition { get; set; }

        public bool IsPointGridActive { get; set; }

        public bool IsAddPointEnabled { get; set; }

        public bool IsDeletePointEnabled { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsEditMode { get; set; }

        /// <summary>Whether the points come from the grid (the areas are then computed again).</summary>
        public bool IsFromTable { get; set; }

        /// <summary>A shape a tank uses may not be changed.</summary>
        private bool CanEditShape => !CheckShapeUsed();

        private bool CanDeleteShapePoints => CanEditShape && IsDeletePointEnabled;

        /// <summary>The named shapes differ from those the shell list was made of.</summary>
        private bool IsShapeLibraryChanged => m_ValidShapeDefinitions == null || !ShapeDefinitionList.Where(IsValidShape).SequenceEqual(m_ValidShapeDefinitions);

        private bool IsPickNodesEnabled => CanPickNodes();

        #endregion

        #region Commands

        public DelegateCommand CloseCommand_object { get; set; }
        public DelegateCommand ResetCommand_object { get; set; }
        public DelegateCommand AddShellCommand { get; set; }
        public DelegateCommand AddShapeButtonClick { get; set; }
        public DelegateCommand LinkAllTanksCommand { get; set; }
        public DelegateCommand CloseGapShapeCommand { get; set; }

        /// <summary>Other names of the commands the view binds.</summary>
        private DelegateCommand RFNChange { get => RFNChangedCommand; set => RFNChangedCommand = value; }
        private DelegateCommand<SelectionChangedEventArgs> ShapeSelectionChanged { get => ShapeSelectionChangedCommand; set => ShapeSelectionChangedCommand = value; }
        private DelegateCommand<object> OnEnter { get => RFNChangedOnKeyPressCommand; set => RFNChangedOnKeyPressCommand = value; }
        private DelegateCommand<EditModeStartingEventArgs> EditModeStartingCommand { get => TDEditModeStartingCommand; set => TDEditModeStartingCommand = value; }
        private DelegateCommand<CellActivatedEventArgs> CellActivatedCommand { get => RowSelectCommand; set => RowSelectCommand = value; }
        private DelegateCommand<CellUpdatedEventArgs> CellUpdatedCommand { get => CellUpdateCommand; set => CellUpdateCommand = value; }
        private DelegateCommand<CellUpdatedEventArgs> TankDataUpdatedCommand { get => TDCellUpdateCommand; set => TDCellUpdateCommand = value; }
        private DelegateCommand CombineProfileCommand { get => CombineCommand; set => CombineCommand = value; }
        private DelegateCommand CloseShapeCommand { get => ClosingCommand; set => ClosingCommand = value; }
        private DelegateCommand UnloadCommand { get => TabChangedCommand; set => TabChangedCommand = value; }

        /// <summary>The commands of the shapes, their points and the tanks (InitiateAllCommands, IntializeShapeMembers).</summary>
        private void DeclearCommands()
        {
            InitiateAllCommands();
            IntializeShapeMembers();
        }

        /// <summary>The reference frame's range (the model's frames) and the shapes a shell may be.</summary>
        private void InitalizeComboBoxes()
        {
            List<FrameLocation> frames = m_FEModelModelData.FrameTableModelData?.OrderBy(f => f.XLocation).ToList() ?? new List<FrameLocation>();
            if (frames.Count > 0)
            {
                m_MinFrame = frames.First();
                m_MaxFrame = frames.Last();
                m_Xmin = m_MinFrame.XLocation;
                m_Xmax = m_MaxFrame.XLocation;
            }
            m_ValidShapeDefinitions = new ObservableCollectionExtention<ShapeDefinition>();
            m_ShellSource.Clear();
            foreach (ShapeDefinition shape in ShapeDefinitionList.Where(IsValidShape))
            {
                m_ValidShapeDefinitions.Add(shape);
                m_ShellSource.Add(shape);
            }
        }

        /// <summary>Nothing in the program raises a clockwise event for the screen to follow.</summary>
        private void InitilizeMCClockwiseEvents()
        {
        }

        /// <summary>A shell chosen: its place among the shells is kept.</summary>
        private void InitilizeShellGuidCommand()
        {
            ShellChangedCommand = new DelegateCommand(() =>
            {
                m_ShellIndex = m_ShellSource.IndexOf(SelectedShell);
                RaiseCanExecuteChanged();
            });
        }

        /// <summary>Nothing tells of a code page the screen would choose.</summary>
        private void InitalizeCodePageCommand()
        {
        }

        private void IntializeViewCommands()
        {
            ClosedCommand = new DelegateCommand(HandleOnModuleClose);
            DemoPatternCommand = new DelegateCommand(() => AddShellCommand.Execute());
            DummyCommand = new DelegateCommand(() => { });
        }

        private void IntializeTankDefinitionCommands()
        {
            TDInserterd = new DelegateCommand(EvaluateTankData);
        }

        /// <summary>The screen's selections and values as they stand before any is made.</summary>
        private void ClearValues()
        {
            m_SelectedShape = null;
            m_SelectedShell = null;
            m_selectedShapeIndex = -1;
            m_selectedYZPointIndex = -1;
            m_TDActiveItem = null;
            m_SelectedResult = new List<object>();
        }

        private void RaiseCanExecuteChanged()
        {
            foreach (var property in GetType().GetProperties().Where(p => typeof(DelegateCommandBase).IsAssignableFrom(p.PropertyType)))
            {
                (property.GetValue(this) as DelegateCommandBase)?.RaiseCanExecuteChanged();
            }
        }

        private void RefreshCommands()
        {
            RaiseCanExecuteChanged();
        }

        #endregion

        #region Patran

        private void SendMessage(string message)
        {
            m_SocketService.SendCommand(message);
        }

        private void SendActivateSystemMessage()
        {
            SendMessage("csrs_shape.activate|");
        }

        private void SendShow3DModelMessage()
        {
            SendMessage("csrs_shape.show_3d_model|");
        }

        private void SendCloseActiveSystemMessage()
        {
            SendMessage("csrs_shape.close|");
        }

        private void DefineTransSecionView_Loaded()
        {
            LoadInitalData();
            CallPatranShow3DModel();
        }

        /// <summary>The shape is redrawn (its points sent to Patran's 2D view).</summary>
        private void RefreshShapePoints()
        {
            if (SelectedShape != null)
            {
                CallPatranSyncViewPort();
            }
        }

        private void DrawSlicePosition()
        {
            RaisePropertyChanged("SlicePosition");
        }

        /// <summary>Asks Patran to combine the shell with the shape; its reply (2DShapeCombine) gives the points.</summary>
        private void CombineShapes()
        {
            var message = new StringBuilder("csrs_shape.combine|");
            foreach (YZPoint point in SelectedShell.YZPoints.Where(IsValidYZPoint))
            {
                message.AppendFormat("{0},{1}|", point.WireY, point.WireZ);
            }
            message.Append("#|");
            foreach (YZPoint point in SelectedShape.YZPoints.Where(IsValidYZPoint))
            {
                message.AppendFormat("{0},{1}|", point.WireY, point.WireZ);
            }
            SendMessage(message.ToString());
        }

        /// <summary>The shell's points at x come from Patran (set_xloc, its slice reply).</summary>
        private void FillShellCoordinates(double xLocation)
        {
            CallPatranWithRFN(xLocation);
        }

        private void RaiseResetConfiguratorEvent()
        {
            CallPatranResetGraphics();
        }

        #endregion

        #region Shapes and points

        private static ShapeDefinition CreateDefaultTemplateShape()
        {
            var shape = new ShapeDefinition();
            shape.AddYZPoint();
            return shape;
        }

        private YZPoint CreateDummyYZPoints()
        {
            return new YZPoint { DefinitionNumber = SelectedShape.ID, PointNumber = SelectedShape.YZPoints.Count + 1 };
        }

        private void AddNewShapeRow()
        {
            m_ShapeDefinitionModel.ShapeDefinitions.Insert(0, CreateDefaultTemplateShape());
        }

        private void AddShape()
        {
            AddShapeDefintion();
        }

        private bool CanAddShape()
        {
            return CheckAddNewRow();
        }

        /// <summary>Deletes the selected shape unless a tank uses it.</summary>
        private void OnDeleteShape(object param)
        {
            if (SelectedShape == null)
            {
                return;
            }
            if (CheckShapeUsed())
            {
                m_dialogService.ShowMessage("Operation Denied", "The Shape requested to be deleted has an active reference with a tank.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            m_ShapeDefinitionModel.ShapeDefinitions.Remove(SelectedShape);
            SelectedShape = null;
            m_selectedShapeIndex = -1;
        }

        private bool IsValidShape(ShapeDefinition shape)
        {
            return IsShapeDefintionValid(shape);
        }

        private bool IsShapeInsertValid(ShapeDefinition shape)
        {
            return IsShapeDefintionValid(shape);
        }

        private bool IsSelectedShapeValid()
        {
            return IsShapeDefintionValid(SelectedShape);
        }

        private bool IsValidYZPoint(YZPoint point)
        {
            return IsShapeYZPointValid(point);
        }

        private bool IsShapeClosed(ShapeDefinition shape)
        {
            return shape != null && shape.IsClosed == true;
        }

        /// <summary>Closes the shape's gap: its first point is added again at its end.</summary>
        private void CloseGapShapeButtonClick()
        {
            YZPoint first = SelectedShape.YZPoints.FirstOrDefault(IsValidYZPoint);
            if (first != null && !IsShapeClosed(SelectedShape))
            {
                YZPoint last = CreateDummyYZPoints();
                last.WireY = first.WireY;
                last.WireZ = first.WireZ;
                SelectedShape.YZPoints.Add(last);
                ComputeShapeProperties();
            }
        }

        /// <summary>The rows deleted are the row at index of the grid's source; false when there is none.</summary>
        private bool FillRowSelectedEvent(CsrsRowDeletingEventArgs e, int index)
        {
            if (e.DataSourceColl == null || index < 0 || index >= e.DataSourceColl.Count)
            {
                return false;
            }
            e.Rows = new List<object> { e.DataSourceColl[index] };
            return true;
        }

        /// <summary>The points are numbered from 1 in their order.</summary>
        private void RenumberYZPoints()
        {
            if (SelectedShape == null)
            {
                return;
            }
            int number = 1;
            foreach (YZPoint point in SelectedShape.YZPoints)
            {
                point.PointNumber = number++;
            }
        }

        private void WireNumberOverlay()
        {
            RenumberYZPoints();
        }

        /// <summary>The wire's points are kept in the frame of the shape; its area is computed again.</summary>
        private void ValidateWireData()
        {
            ComputeShapeProperties();
        }

        private bool IsPointsGridDisabled()
        {
            return !IsPointGridActive;
        }

        /// <summary>The points grid gets its entry row again and it is selected.</summary>
        private void ResetPointsGrid()
        {
            if (SelectedShape == null)
            {
                return;
            }
            if (!SelectedShape.YZPoints.Any(p => !p.Y.HasValue && !p.Z.HasValue))
            {
                SelectedShape.AddYZPoint();
            }
            SelectedYZPointIndex = SelectedShape.YZPoints.Count - 1;
        }

        private void SetShapePointPropertyAsReadOnly()
        {
            SetPointGridActive();
        }

        private void ComputeShapeProperties()
        {
            SelectedShape?.ComputeProperties();
            RefreshDimensionLabels();
        }

        private void GetPhysicalCoordinates()
        {
            ComputeShapeProperties();
        }

        private void RefreshDimensionLabels()
        {
            RaisePropertyChanged("SelectedShape");
        }

        private void CalculateCrossSectionAreaOfAllShapes(DTSItem item)
        {
            foreach (ShapeDefinition shape in ShapeDefinitionList)
            {
                shape.ComputeProperties();
            }
        }

        private void RefreshShapeLibrary()
        {
            InitalizeComboBoxes();
        }

        /// <summary>A point was deleted from a shape without a reference frame: the shape is redrawn.</summary>
        private void SetYZPointDeletedEvent()
        {
            RefreshShapePoints();
        }

        private void SaveTransSectionShapes()
        {
            if (SelectedShape != null && IsValidShape(SelectedShape))
            {
                m_ShapeDefinitionEditor.UpdateAndSaveShapeDefinition(SelectedShape);
            }
        }

        /// <summary>The selected shape as the shape definitions hold it.</summary>
        private void RetriveTransSectionShapes()
        {
            ShapeDefinition saved = ShapeDefinitionList.FirstOrDefault(s => s.ID != 0 && s.ID == SelectedShape.ID);
            if (saved != null && saved != SelectedShape)
            {
                SelectedShape = saved;
            }
        }

        private void RestoreYZCoordinates()
        {
            RetriveTransSectionShapes();
        }

        private void ResetTransSectionPropertyValues()
        {
            RefFrameNumber = 0;
            FrameLocation = 0;
            SelectedShape.Area = 0;
        }

        private void ResetTransSectionObservableCollection()
        {
            SelectedResult = new List<object>();
        }

        private void UpdateShapePointGrid()
        {
            SetPointGridActive();
            RaisePropertyChanged("SelectedShape");
        }

        /// <summary>The reset: the selected shape's points are cleared and Patran's graphics reset.</summary>
        private void ResetButtonClickMethod()
        {
            if (SelectedShape != null && CanEditShape)
            {
                SelectedShape.YZPoints.Clear();
                m_DeleteThisCounter = 0;
                ComputeShapeProperties();
                CallPatranResetGraphics();
            }
        }

        /// <summary>A point row is added after an edit of the last one.</summary>
        private void AddTankDataRow()
        {
            AddShapeYZPoint();
        }

        #endregion

        #region Reference frame

        /// <summary>The reference frame chosen: it is kept for the next shape and the commands told.</summary>
        private void RFNChangedMethod()
        {
            if (SelectedShape != null && SelectedShape.XPositionRefFrameNo.HasValue)
            {
                StoreRefFrameNo(SelectedShape.XPositionRefFrameNo.Value);
            }
            RaiseCanExecuteChanged();
        }

        private void StoreRefFrameNo(int refNo)
        {
            m_previousRFN = refNo;
        }

        private void RefFrameNo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PreserverRFN();
        }

        /// <summary>The shape's points lie at its reference frame.</summary>
        private void CombineShellXAndShapeYorZ()
        {
            foreach (YZPoint point in SelectedShape.YZPoints)
            {
                point.XPositionRefFrameNo = ReferenceFrame;
            }
        }

        private void ClearSelectedFrame()
        {
            foreach (FrameLocation frame in m_FEModelModelData.FrameTableModelData ?? new ObservableCollectionExtention<FrameLocation>())
            {
                frame.IsSelected = false;
            }
        }

        private void ClearValidationError(string key)
        {
            RemoveErrorSource(key);
        }

        #endregion

        #region Tanks

        private void AddTDMethod()
        {
            TankDataFe.Add(new DTSTankData { ModelID = ActiveModelId });
        }

        private bool CanAddTDMethod()
        {
            return TankDataFe != null;
        }

        private void DeleteTDMethod()
        {
            TankDataFe.Remove(m_TDActiveItem);
            m_TDActiveItem = null;
        }

        private bool CanDeleteTDMethod()
        {
            return TankDataFe != null && m_TDActiveItem != null;
        }

        /// <summary>The tanks' sections are checked again.</summary>
        private void EvaluateTankData()
        {
            foreach (DTSTankData tank in TankDataFe ?? new DTSTankDataCollection())
            {
                tank.ValidateData();
            }
        }

        /// <summary>The shapes tab left: the shapes are kept; another tab: the tanks checked.</summary>
        private void UpdateTabItemWIthMethodAndDataModel(int tabIndex)
        {
            if (tabIndex == 0)
            {
                SaveTransSectionShapes();
            }
            else
            {
                EvaluateTankData();
            }
        }

        private void CloseShapeButtonClick()
        {
            RemoveEmptyRowsInShape();
            SaveTransSectionShapes();
        }

        private void HandleOnModuleClose()
        {
            DTSCleanUp();
        }

        #endregion

        #region Events

        /// <summary>The shape list's changes refresh the commands (attached once).</summary>
        private void AttachStage2PresentationEvents()
        {
            if (m_ShapeDefinitionModel != null)
            {
                m_ShapeDefinitionModel.ShapeDefinitions.CollectionChanged -= ShapeDefinitions_CollectionChanged;
                m_ShapeDefinitionModel.ShapeDefinitions.CollectionChanged += ShapeDefinitions_CollectionChanged;
            }
        }

        private void ShapeDefinitions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        /// <summary>A point added to the selected shape is told to the view (ShapePointAddedEvent, numbered from 1), which scrolls to it.</summary>
        private void AddPropagateStage2Events()
        {
            if (m_SelectedShape != null)
            {
                m_SelectedShape.YZPoints.CollectionChanged -= YZPoints_CollectionChanged;
                m_SelectedShape.YZPoints.CollectionChanged += YZPoints_CollectionChanged;
            }
        }

        private void YZPoints_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                m_eventAggregator.GetEvent<ShapePointAddedEvent>().Publish(e.NewStartingIndex + 1);
            }
        }

        #endregion
    }
}
