using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members the constructor and the selected-row titles of the compartment information screen
    /// name and no piece holds: the return, the grid's cell change and paste commands and the
    /// sloshing table's title.
    /// </summary>
    public partial class CompartmentInformationViewModel
    {
        private string m_auxilaryTitle;

        /// <summary>Set while the screen waits for its first row.</summary>
        private bool isAboutToAdd;

        /// <summary>The grid command running now ("Paste", "Insert" ...), as the points' handler reads it.</summary>
        private string PasteInProgress => ExecuteCommandName;

        /// <summary>The grid's command under way ("Paste" while a paste fills the rows), as the content step reads it.</summary>
        private string GetContentScreenName => ExecuteCommandName;

        /// <summary>The ship's type, as the content step sets its defaults by it.</summary>
        private ShipType GetTypeOfShip => m_PrincipleParticular.VesselTypeEnum;

        /// <summary>The frames the first four points' X values are compared with.</summary>
        private FrameTableModel Structure => FrameTableModel;

        /// <summary>The highest top of the compartments, after one compartment's top moved to the given Z.</summary>
        private void UpdateMaxZ(double compartmentTop)
        {
            ZTop = System.Math.Max(compartmentTop, m_compartmentInformationModel.CompInfoColl.Max(c => c.ZTop.Value));
        }

        /// <summary>Command for a value pasted into a compartment cell.</summary>
        public BaseCommand CellValuePasteCommand { get; set; }

        /// <summary>Gets or sets the sloshing data table's header.</summary>
        public string AuxilaryTitle
        {
            get { return m_auxilaryTitle; }
            set
            {
                m_auxilaryTitle = value;
                NotifyPropertyChanged("AuxilaryTitle");
            }
        }

        /// <summary>The compartments the view's grid shows.</summary>
        public ObservableCollectionExtention<CompartmentInformation> ObservableCompartmentList
        {
            get { return m_compartmentInformationModel?.CompInfoColl; }
        }

        /// <summary>Whether the PPV column is shown and takes input.</summary>
        public bool IsPPVUserControlEnabled()
        {
            return EnablePpv;
        }

        /// <summary>
        /// Goes back to the screen this one was reached from, when its navigation context allows it.
        /// </summary>
        private void ExecuteReturn(object param)
        {
            CsrsNavigationContext context = m_navMediator?.Context;
            if (context == null || !context.AllowBack)
                return;
            m_navMediator.SelectTask(context.FromModule, context.FromTaskID,
                new CsrsNavigationContext("BasicDataModule", "CompartmentInformationView", context.Query));
        }

        /// <summary>
        /// A compartment cell changed: each row takes the name of its hold again from the ID list.
        /// </summary>
        private void OnCellValueChanged(object param)
        {
            if (iDList != null && m_compartmentInformationModel != null)
                SetCargoTankNames();
        }

        /// <summary>Turns back every value pasted into the grid.</summary>
        private void DisableCellValuePaste(object param)
        {
            if (param is CsrsCellValuePastingArgs args)
                args.PastingAction = CellValuePastingEnum.CancelAndContinue;
        }

        /// <summary>Whether the grid runs a command on a cell now (the view sets ExecuteCommandName).</summary>
        private bool HasActiveCell() => !string.IsNullOrEmpty(ExecuteCommandName);

        /// <summary>The command the grid of the screen runs now ("Paste", "Insert" ...).</summary>
        private static string GetActiveCell(CompartmentInformationViewModel screen) => screen.ExecuteCommandName;

        /// <summary>A row the grid inserts is not being edited: the view model holds no editor.</summary>
        private bool IsActiveCellInEditMode() => false;

        /// <summary>A compartment's centre of gravity changed: the compartment information holds unsaved changes.</summary>
        private void COG_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (m_compartmentInformationModel != null)
                m_compartmentInformationModel.IsCompartmentInfoDirty = true;
        }

        /// <summary>The grid row chosen, and the titles of its tank top and sloshing tables, as the row handler names them.</summary>
        private int SelectedCompartmentIndex => SelectedInd;
        private string TankTopTableHeader { get => TankTopText; set => TankTopText = value; }
        private string SloshingDataHeader { get => AuxilaryTitle; set => AuxilaryTitle = value; }

        /// <summary>A row's cell changed (the screen, the row): the view hears which kind of cell it was.</summary>
        public event System.Action<object, int> BulkHeadCellChanged = delegate { };
        public event System.Action<object, int> CompartmentInfoColl_CellChanged = delegate { };
        public event System.Action<object, int> CellChanged = delegate { };
        public event System.Action<object, int> StartFrameCellChanged = delegate { };
        public event System.Action<object, int> EndFrameCellChanged = delegate { };
        public event System.Action<object, int, object> CompartmentTypeChange = delegate { };

        /// <summary>The project's frames, where a compartment's frame cell takes the place of a frame from.</summary>
        private static class ModelCache
        {
            public static IEnumerable<FrameLocation> FrameLocationCollections =>
                (IEnumerable<FrameLocation>)FrameTableModel.Instance?.FLCollection ?? new FrameLocation[0];
        }

        /// <summary>The cargo list the holds and tanks name their cargo from.</summary>
        private ObservableCollectionExtention<Cargos> Cargos { get => iDList; set => iDList = value; }

        /// <summary>
        /// The compartment leaves the project: the volume rows of its tank in the global (FE) models go with it,
        /// and the models' volumes are due again.
        /// </summary>
        private void UpdateGMVolumeInComponent(CompartmentInformation compartment)
        {
            TankVolumeModel volumes = TankVolumeModel.GetInstance();
            foreach (TankVolumeData row in volumes.TankVolumeCollection.Where(t => t.TankID == compartment.BusinessObjectID).ToList())
                TankVolumeModel.RemoveTankVolume(row.ModelID, row.TankID);
            volumes.IsProjectChanged = true;
        }

        /// <summary>A point of a removed compartment is deleted: its validation errors go with it.</summary>
        private void OnMultipleValueDeleted(Point3D point)
        {
            point.ClearValidationErrors();
        }

        /// <summary>
        /// Loads the content type choices of the holds, the tanks and the other compartments from the
        /// content types (the first two, the first, third and fourth, the fourth to ninth), before
        /// ProcessCompartmentType hands the row the ones of its compartment type.
        /// </summary>
        private void LoadForContentType(int p_Index)
        {
            List<KeyValuePair<ContentType, string>> types = ContentTypeList;
            CHContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>(types.Take(2));
            CTContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>(new[] { types[0], types[2], types[3] });
            OtherContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>(types.Skip(3).Take(6));
        }

        /// <summary>The grid row chosen, and the titles of its tank top and sloshing tables, as the row steps name them.</summary>
        private int SelectedIndex { get => SelectedInd; set => SelectedInd = value; }
        private string CompartmentDescription { get => TankTopText; set => TankTopText = value; }
        private string CompGroup { get => AuxilaryTitle; set => AuxilaryTitle = value; }

        /// <summary>The compartment types the rows may take (filtered by the ship type).</summary>
        private List<KeyValuePair<CompartmentType, string>> ContentTypes { get; set; }

        /// <summary>The choice lists of the screen.</summary>
        private static class Helper
        {
            public static List<KeyValuePair<CompartmentType, string>> GetContenetTypes(CompartmentInformationViewModel screen) => screen.CompartmentTypeList;
        }

        /// <summary>The project's ship, as the content type step reads its type.</summary>
        private static class ModelManager
        {
            public static PrincipleParticularsModel GetShipParameter() => Csrs.DataModelModule.ModelManager.GetPrincipleParticularsModel();
        }

        /// <summary>A row moved in the list: it takes again the sloshing group its group data names (its group's row changes).</summary>
        private void RefreshCompartmentGroup(CompartmentInformation compartment)
        {
            compartment.CompartmentGroup = compartment.StagedTankGroupDataModel?.CompartmentGroup ?? compartment.CompartmentGroup;
            m_compartmentInformationModel.IsCompartmentInfoDirty = true;
        }

        /// <summary>A compartment is deleted: its tank volumes in the global models go with it.</summary>
        private void OnCompartmentRemoved(CompartmentInformation compartment) => UpdateGMVolumeInComponent(compartment);

        /// <summary>A point of a compartment is deleted.</summary>
        private void OnPoint3DRemoved(Point3D point) => OnMultipleValueDeleted(point);

        /// <summary>The screen stops hearing the compartments' changes.</summary>
        private void UnSubscribe()
        {
            if (m_compartmentInformationModel?.CompInfoColl == null)
                return;
            m_compartmentInformationModel.CompInfoColl.ItemChanged -= CompInfoColl_ItemChanged;
            m_compartmentInformationModel.CompInfoColl.CollectionChanged -= CompInfoColl_CollectionChanged;
        }

        /// <summary>The view stops hearing the screen's cell changes.</summary>
        private void ClearEvents()
        {
            BulkHeadCellChanged = delegate { };
            CompartmentInfoColl_CellChanged = delegate { };
            CellChanged = delegate { };
            StartFrameCellChanged = delegate { };
            EndFrameCellChanged = delegate { };
            CompartmentTypeChange = delegate { };
        }

        /// <summary>The holds take their compartments' names again (each row its hold's name from the ID list).</summary>
        private void UpdateCargoHoldInformation()
        {
            if (iDList != null && m_compartmentInformationModel != null)
                SetCargoTankNames();
        }

        /// <summary>The screen is left: its navigation context is done with.</summary>
        private void CloseCommandExecute() => m_currentNavContext = null;

        /// <summary>A row added or moved to the given place takes the content choices of its compartment type.</summary>
        private void FillData(int index) => LoadForContentType(index);

        /// <summary>The row at the given place is checked again.</summary>
        private void ValidateData(int index)
        {
            if (index >= 0 && index < m_compartmentInformationModel.CompInfoColl.Count)
                m_compartmentInformationModel.CompInfoColl[index].ValidateData();
        }

        /// <summary>A row was added or removed: the compartment information holds changes, and a new row is the one chosen.</summary>
        private void CompartmentInformationCollection_CollectionChanged(object row, System.Collections.Specialized.NotifyCollectionChangedAction action)
        {
            m_compartmentInformationModel.IsCompartmentInfoDirty = true;
            if (action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                SelectedInd = m_compartmentInformationModel.CompInfoColl.IndexOf(row as CompartmentInformation);
        }

        private string m_notProvidedReasonText;
        private CalculatedVolumes pzTotalVolumeProperty;

        /// <summary>True when the screen was opened from another module's screen, to go back to it.</summary>
        public bool IsNotModelModule { get; set; }

        /// <summary>Whether a row's compartment type may be copied into others (not on bulk carriers).</summary>
        public bool IsCopyTypeCompatible { get; set; }

        /// <summary>The resource file the screen's texts come from; setting it loads that file.</summary>
        private string NotProvidedReasonText
        {
            get { return m_notProvidedReasonText; }
            set
            {
                m_notProvidedReasonText = value;
                m_ResourceProvider = m_unityContainer.Resolve<Csrs.Common.Interfaces.IResourceProvider>();
                m_ResourceProvider.Initialize(value);
            }
        }

        /// <summary>A text of the screen's resource file (empty while none is loaded).</summary>
        private string GetResourceValue(string key) => m_ResourceProvider == null ? string.Empty : System.Convert.ToString(m_ResourceProvider.GetString(key));

        /// <summary>The project's data the screen starts from.</summary>
        private ProjectDataContext DataContext => ApplicationContext.IDataContext;

        private PrincipleParticularsModel PrincipleParticulars => DataContext.ShipParticulars.Model;

        /// <summary>The bulkhead frame table and the compartments, as the start step names them.</summary>
        private BulkheadFrameTableModel BulkheadFrameTable => m_bulkheadFrameTableModel;
        private CompartmentInformationModel CompartmentInfoModel => m_compartmentInformationModel;

        /// <summary>The grid's focused row, and the titles of the tank top and sloshing tables, as the start step names them.</summary>
        private int FocusedRowIndex { get => SelectedInd; set => SelectedInd = value; }
        private string TankTopTableName { get => TankTopText; set => TankTopText = value; }
        private string SloshingDataText { get => AuxilaryTitle; set => AuxilaryTitle = value; }

        /// <summary>The view takes the state of the PPV (plating) column again.</summary>
        private void UpdatePlatingColumns() => NotifyPropertyChanged("EnablePpv");

        /// <summary>The row at the given place is checked, so the grid highlights its errors.</summary>
        private void SetRowIndexToHighlight(int index, object column) => ValidateData(index);

        /// <summary>Every row is checked again against the holds.</summary>
        private void CheckCompInfoValues()
        {
            for (int index = 0; index < m_compartmentInformationModel.CompInfoColl.Count; index++)
                ValidateData(index);
        }

        /// <summary>The screen's values worked out from the rows: the highest top of the compartments.</summary>
        private void InitializeCalculatedProperties()
        {
            if (m_compartmentInformationModel.CompInfoColl.Count > 0)
                ZTop = m_compartmentInformationModel.CompInfoColl.Max(c => c.ZTop.Value);
        }

        /// <summary>Each compartment of the sections' models that no row stands for gets a row of its own.</summary>
        private void AddCompForUnMatchedCmptinModeling()
        {
            LongModelinglModel modeling = Csrs.DataModelModule.ModelManager.GetLongModelingModel();
            if (modeling?.SectionList == null)
                return;
            foreach (SectionModel section in modeling.SectionList.ToList())
                foreach (CompartmentModel compartment in (section.CompartmentList ?? new List<CompartmentModel>()).ToList())
                    if (!m_compartmentInformationModel.CompInfoColl.Any(c => c.CompartmentID.Value == compartment.CompartmentId.Value))
                        AddNewBasicDataCompartment(compartment, section.SectionID.Value);
        }

        /// <summary>The program's log, as the start step writes a failure into it.</summary>
        private static class LoggerService
        {
            public static class ErrorLoggerService
            {
                public static void WriteLogMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
            }
        }

        /// <summary>The screen is opened: it takes the project's compartments and holds and sets up its grid (Initialize).</summary>
        public override void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            Initialize();
        }
    }
}
