using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members of the compartment view model that its pieces call and none declares: the project's
    /// compartments, the holds they are listed against (the ID list), the rows added from the
    /// tabs' insert buttons, the frame positions sent to Patran, and the Patran view of the
    /// compartments shown when the screen is opened.
    /// </summary>
    public partial class CompartmentViewModel
    {
        private string m_strHeaderName;

        /// <summary>
        /// Compartment types of the tab shown, for the type column.
        /// </summary>
        public ObservableCollection<KeyValuePair<Compartmenttype, string>> BallastTypeList { get; } = new ObservableCollection<KeyValuePair<Compartmenttype, string>>();

        /// <summary>
        /// False once Patran reports a selection of compartments (the grid shows the selection).
        /// </summary>
        public bool IsDefinedCompartment { get; set; } = true;

        /// <summary>
        /// The holds the compartments are listed against (the ID list).
        /// </summary>
        public ObservableCollectionExtention<Cargos> Cargos
        {
            get { return iDList; }
        }

        /// <summary>
        /// Takes the project's compartments, principal particulars and bulkhead frame table, and
        /// lists its holds as the ID list, numbered from 1.
        /// </summary>
        private void LoadCompartments()
        {
            m_compartmentInformationModel = root.CompartmentInformationModel;
            if (m_compartmentInformationModel.CompInfoColl == null)
            {
                m_compartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation>();
            }
            CompartmentCollection = m_compartmentInformationModel.CompInfoColl;
            m_PrincipleParticularsModel = root.PrincipleParticularsModel;
            m_bulkheadFrameTableModel = root.BulkheadFrameTableModel;
            iDList = new ObservableCollectionExtention<Cargos>();
            if (m_bulkheadFrameTableModel.BHDInfo != null && m_bulkheadFrameTableModel.BHDInfo.CHCollection != null)
            {
                foreach (CargoHold hold in m_bulkheadFrameTableModel.BHDInfo.CHCollection)
                {
                    iDList.Add(new Cargos { Id = iDList.Count + 1, PatranID = hold.HoldId.Value, CargoTank = hold.CargoName.Value,
                        StartFrame = hold.StartFrame.Value ?? 0, EndFrame = hold.EndFrame.Value ?? 0, DeckHead = m_PrincipleParticularsModel?.MouldedDepth.Value ?? 0 });
                }
            }
        }

        /// <summary>
        /// The insert buttons of the cargo, ballast and spaces tabs add a compartment of their kind.
        /// </summary>
        private void ButtonCommandInProperty()
        {
            m_InsertingCargo = new BaseCommand(arg => AddCompartment(CompartmentTankType.Cargo));
            m_InsertingBallast = new BaseCommand(arg => AddCompartment(CompartmentTankType.Ballast));
            m_InsertingSpaces = new BaseCommand(arg => AddCompartment(CompartmentTankType.Other));
        }

        private CompartmentInformation AddCompartment(CompartmentTankType tankType)
        {
            var compartment = new CompartmentInformation();
            compartment.CompartmentID.Value = CompartmentCollection.Count == 0 ? 1 : CompartmentCollection.Max(c => c.CompartmentID.Value) + 1;
            compartment.CompartmentTankType.Value = tankType;
            CompartmentCollection.Add(compartment);
            return compartment;
        }

        /// <summary>The tank kind each tab (cargo, slop, ballast) lists, as the tab change checks it.</summary>
        private static readonly CompartmentTankType[] HeaderTankTypes = { CompartmentTankType.CargoTank, CompartmentTankType.SlopTank, CompartmentTankType.Ballast };

        private CompartmentTankType HeaderTankType => HeaderTankTypes[System.Math.Min(System.Math.Max(SelectedHeader, 0), HeaderTankTypes.Length - 1)];

        /// <summary>The compartment kinds offered for the tab shown (the type column's list).</summary>
        private ObservableCollection<KeyValuePair<Compartmenttype, string>> Compartmenttypes =>
            CompartTypeList ?? (CompartTypeList = new ObservableCollection<KeyValuePair<Compartmenttype, string>>());

        /// <summary>The tab changed: its first compartment becomes the one shown, and takes a kind the tab offers.</summary>
        private void UpdateCompartmentsForSelectedHeader()
        {
            m_SelectedComp = CompartmentCollection.FirstOrDefault(c => c.GetNoType() == HeaderTankType);
            if (m_SelectedComp != null && Compartmenttypes.Count > 0 && Compartmenttypes.All(t => t.Key != m_SelectedComp.Compartmenttype.Value))
                m_SelectedComp.Compartmenttype.Value = Compartmenttypes[0].Key;
        }

        /// <summary>A tab with no compartment gets a new one of its kind, bounded aft by the bulkhead given (0: none).</summary>
        private void TankSpaceCommand(int index, int bulkHeadId)
        {
            m_SelectedComp = AddCompartment(HeaderTankType);
            if (bulkHeadId != 0)
                m_SelectedComp.StartBulkHead = ModelManager.BulkheadInformation.FirstOrDefault(b => b.BulkHeadID.Value == bulkHeadId);
        }

        /// <summary>The tab shown (0 cargo, 1 ballast, 2 spaces), as the item check names it.</summary>
        private int SelectedTabIndex => SelectedHeader;

        /// <summary>The row last changed by its hold (bulkhead) choice.</summary>
        private int ActiveCompartment { get; set; }

        /// <summary>True where a centre hold's bulkhead details go when its type becomes a cargo hold or tank.</summary>
        private bool AssignCentreHold { get; set; }

        private List<KeyValuePair<CompartmentTankType, string>> Compartmentlist { get => CompartmentTankTypeList; set => CompartmentTankTypeList = value; }

        private List<KeyValuePair<CompartmentPosition, string>> CompartmentPositionLst { get => CompartmentPostion; set => CompartmentPostion = value; }

        /// <summary>The compartment kinds of fluted (corrugated) bulkhead zones.</summary>
        public ObservableCollection<KeyValuePair<Compartmenttype, string>> FlutedBulkheadZoneTypeList { get; set; }

        /// <summary>Whether the compartments' chamfers lie on the deck or the bottom.</summary>
        public bool ChamferOnDeckOrBottom { get; set; }

        /// <summary>The project's data as the compartment screen reads it: hands on to the data model module's getters.</summary>
        private sealed class ProjectData
        {
            public static readonly ProjectData Instance = new ProjectData();
            public PrincipleParticularsModel GetPrincipleParticulars() => Csrs.DataModelModule.ModelManager.GetPrincipleParticularsModel();
            public CompartmentInformationModel GetCompartmentInformationModel() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.CompartmentInformationModel;
            public BulkheadFrameTableModel GetBulkheadFrameTableModel() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.BulkheadFrameTableModel;
        }

        /// <summary>The bays (the holds listed against), built from the project's holds.</summary>
        private void CreateBayColl() => LoadCompartments();

        /// <summary>The screen's lists and selection taken again from the project (after a row's hold, name or position changed).</summary>
        private void ParameterInitializationAtStartup() => SelectedHeader = SelectedHeader;

        /// <summary>Every compartment row is checked again, so the grid shows its errors.</summary>
        private void ErrorHandlingForGrid()
        {
            foreach (CompartmentInformation compartment in CompartmentCollection)
                compartment.ValidateData();
        }

        private bool SetCompartmentPosition(CompartmentInformation compartment, CompartmentPosition position)
        {
            compartment.CompartmentPosition.Value = position;
            return true;
        }

        /// <summary>A ballast or spaces row whose frames changed takes the hold (bulkhead) those frames lie in.</summary>
        private void BulkHeadIdSelectionChanged(int index)
        {
            CompartmentInformation compartment = CompartmentCollection[index];
            Cargos hold = iDList.FirstOrDefault(c => c.StartFrame <= compartment.StartFrame.Value && compartment.EndFrame.Value <= c.EndFrame);
            if (hold != null)
            {
                compartment.BulkHeadId.Value = hold.BulkHeadId;
                compartment.BulkHeadName = hold.BulkHeadName;
            }
        }

        /// <summary>A compartment no longer a centre hold loses its bounding bulkheads.</summary>
        private void DeleteBulkHeadDetails(CompartmentInformation compartment)
        {
            compartment.StartBulkHead = null;
            compartment.EndBulkHead = null;
        }

        /// <summary>A compartment given a homogeneous density takes the BWE method given for it.</summary>
        private void UpdateHomogeniousDensity(CompartmentInformation compartment, BWEMethodType method)
        {
            if (compartment.HomogenousDensity?.Nvalue != null)
                compartment.BWEMethod.Value = method;
        }

        private double? ReadNDataAttribute(NDataAttribute<double> attribute) => attribute?.Nvalue;

        /// <summary>A value given (not the default) is shown flagged in the grid.</summary>
        private void UpdateHighlights(NDataAttribute<double> attribute, EnumInputType flag) => attribute.InputType = flag;

        /// <summary>
        /// The project model as the compartment pieces read it: the ship's frames, its principal
        /// particulars (ship type, class notation) and its bulkheads; hands on to the data model
        /// module's ModelManager.
        /// </summary>
        private static class ModelManager
        {
            public static IEnumerable<FrameLocation> FrameLocation =>
                FrameTableModel.Instance.FLCollection ?? Enumerable.Empty<FrameLocation>();

            public static PrincipleParticularsModel Ship => Csrs.DataModelModule.ModelManager.GetPrincipleParticularsModel();

            public static IEnumerable<BulkheadInformation> BulkheadInformation =>
                Csrs.DataModelModule.ModelManager.GetBulkheadInformation()?.BHDInfoColl ?? Enumerable.Empty<BulkheadInformation>();

            public static Csrs.Stage2.Common.Enumerations.PatranShipTypes DetermineShipTypeForPatran() =>
                Csrs.DataModelModule.ModelManager.DetermineShipTypeForPatran();
        }

        /// <summary>
        /// Patran shows the compartments again whenever one is added or removed.
        /// </summary>
        private void CompInfoColl_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            PlotComparments();
        }

        /// <summary>
        /// The compartment types listed for the tab shown: cargo, ballast or spaces.
        /// </summary>
        private void BallastTypes()
        {
            foreach (KeyValuePair<Compartmenttype, string> type in Compartmenttype.None.GetValuesForComboBox<Compartmenttype>())
            {
                BallastTypeList.Add(type);
            }
        }

        /// <summary>
        /// A selected compartment whose type the tab does not list takes the tab's first type.
        /// </summary>
        private void SetBallastType()
        {
            if (m_SelectedComp != null && BallastTypeList.Count > 0 && BallastTypeList.All(t => t.Key != m_SelectedComp.Compartmenttype.Value))
            {
                m_SelectedComp.Compartmenttype.Value = BallastTypeList[0].Key;
            }
        }

        /// <summary>
        /// Distance from the aft end of a frame (m), from the frame table; 0 for a frame it lacks.
        /// </summary>
        private static double FramePosition(int frameNumber)
        {
            FrameLocation frame = FrameTableModel.Instance.FLCollection == null ? null : FrameTableModel.Instance.FLCollection.FirstOrDefault(f => f.FrameNumber.Value == frameNumber);
            return frame == null ? 0 : frame.DistanceFromAE.Value;
        }

        /// <summary>
        /// The number of the hold a compartment is listed against, 1 when it is none of them.
        /// </summary>
        private int GetCargoId(string compartmentName)
        {
            Cargos cargo = iDList.FirstOrDefault(c => c.CargoTank == compartmentName || c.PatranID == compartmentName);
            return cargo == null ? 1 : cargo.Id;
        }

        /// <summary>
        /// The compartments of both sides shown in Patran over the ship, with its frames and bulkheads.
        /// </summary>
        private void AddPortAndStarboardCompartments()
        {
            IntializePatranCompartmentView();
            PlotFrames();
            PlotBulkheads();
        }

        /// <summary>The screen has loaded: a navigation waiting for it (the report's) hears its view's name.</summary>
        private void SendLoadingCompleteMessage(NavigationContext navigationContext)
        {
            EventAggregator?.GetEvent<Csrs.Common.EventAggregator.ReportNavigationCompleteEvent>().Publish(
                new Csrs.Common.EventAggregator.ReportNavigationEventArgs { ViewName = navigationContext?.Uri?.OriginalString });
        }

        private void OnChanged(string propertyName) => OnPropertyChanged(propertyName);

        /// <summary>The first of the rows chosen in the grid becomes the screen's compartment.</summary>
        private void OnSelChangingCompartmentModel()
        {
            if (SelectedGridRows.FirstOrDefault() is CompartmentInformation compartment)
                m_SelectedComp = compartment;
        }

        /// <summary>The compartments the sections' spaces were made of.</summary>
        private int CompartmentModelsCount =>
            Csrs.DataModelModule.ModelManager.GetLongModelingModel()?.SectionList.Sum(s => s.CompartmentList?.Count ?? 0) ?? 0;

        /// <summary>A row's value changed on the screen (row, column): the row is checked again and the compartments hold changes.</summary>
        private void ExtendedPropertyChanged(int rowIndex, int column)
        {
            if (rowIndex < 0 || rowIndex >= m_compartmentInformationModel.Compartments.Count)
                return;
            m_compartmentInformationModel.Compartments[rowIndex].ValidateData();
            m_compartmentInformationModel.IsCompartmentInfoDirty = true;
        }

        /// <summary>The contents a new row of the tab shown may hold (cargo, ballast and the other liquids, or dry and void).</summary>
        public ObservableCollection<KeyValuePair<Contenttype, string>> SelectedBallastCargoCollection { get; } = new ObservableCollection<KeyValuePair<Contenttype, string>>();

        /// <summary>The ship a new row belongs to (its principal particulars).</summary>
        private PrincipleParticularsModel ShipParameters => m_PrincipleParticularsModel;

        /// <summary>
        /// The kind of project the new rows are made for: an existing ship's project is a conversion,
        /// any other a newbuild (the program makes no dry-to-dry conversion project).
        /// </summary>
        private static class ModelParameters
        {
            public static ShipType ProjectType =>
                GlobalVariables.Stage1ShipMode == ShipModeTypes.Existing ? ShipType.Conversion : ShipType.Newbuild;
        }

        /// <summary>A new compartment row.</summary>
        private static class CompartmentDetailData
        {
            public static CompartmentInformation NewCompartment() => new CompartmentInformation();
        }

        /// <summary>The project's bulkheads, of the single and of the double hull oil tanker bulkhead tables.</summary>
        private static class BulkHeadModel
        {
            public static IEnumerable<BulkheadInformation> BulkheadInformationModel => ModelManager.BulkheadInformation;

            public static IEnumerable<BHDInformationDHOT> BHDInformationDHOTModel =>
                Csrs.DataModelModule.ModelManager.GetBulkheadInformation()?.BhdDHOTInfoColl ?? Enumerable.Empty<BHDInformationDHOT>();
        }

        /// <summary>The hold (bulkhead) a new row is added at (0: none), and the ID list entry of that hold.</summary>
        private sealed class BulkheadArgs
        {
            public int bulkHeadID;

            public bool IsCargoInBulkhead(Cargos cargo) => cargo.BulkHeadId == bulkHeadID;

            public bool IsCargoInBulkheadById(Cargos cargo) => IsCargoInBulkhead(cargo);

            public bool IsCargoOfBulkhead(Cargos cargo) => IsCargoInBulkhead(cargo);

            public bool IsCargoBulkheadMatch(Cargos cargo) => IsCargoInBulkhead(cargo);
        }

        /// <summary>The steps a new row's frames take from the ship's structure.</summary>
        private static class Utility
        {
            /// <summary>The row's aft and fore ends (m) at its first and last frames of the frame table, where it has them.</summary>
            public static void SetSpacingValues(CompartmentInformation row, FrameTableModel frameTable)
            {
                FrameLocation start = frameTable?.FLCollection?.FirstOrDefault(f => f.FrameNumber.Value == row.StartFrame.Value);
                FrameLocation end = frameTable?.FLCollection?.FirstOrDefault(f => f.FrameNumber.Value == row.EndFrame.Value);
                if (start != null)
                    row.Lmin.Value = start.DistanceFromAE.Value;
                if (end != null)
                    row.Lmax.Value = end.DistanceFromAE.Value;
            }
        }

        /// <summary>A new row takes its side (port, starboard or centre) from its name before it joins the list.</summary>
        private void ActionAfterAddingAnewCompartment(CompartmentInformation compartment) => AssignTankPostion(compartment);

        /// <summary>A new row added at a hold takes that hold's name (the ID list entry of its bulkhead).</summary>
        private void AddItemBhdCollection(int compartmentId)
        {
            CompartmentInformation compartment = m_compartmentInformationModel.CompInfoColl.FirstOrDefault(c => c.CompartmentID.Value == compartmentId);
            Cargos hold = compartment == null ? null : iDList.FirstOrDefault(c => c.BulkHeadId == compartment.BulkHeadId.Value);
            if (hold != null)
                compartment.BulkHeadName = hold.BulkHeadName;
        }

        /// <summary>The principal particulars screen's data, as the hold list step reads the ship type from it.</summary>
        private static class PrincipleViewModel
        {
            public static PrincipleParticularsModel GetPrincipleParticular() => ModelManager.Ship;
        }

        /// <summary>The holds the compartments are listed against (the ID list), as the hold list step fills it.</summary>
        private ObservableCollectionExtention<Cargos> CompartmentItemSource { get => iDList; set => iDList = value; }

        /// <summary>The project's compartments.</summary>
        private CompartmentInformationModel CompartmentModel => m_compartmentInformationModel;

        /// <summary>The hold list was made again: the compartments hold changes the project's save writes.</summary>
        private void SaveDataTable() => m_compartmentInformationModel.IsCompartmentInfoDirty = true;

        /// <summary>A message of the screen, into the program's log with its category and priority.</summary>
        private void SendMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }
}
