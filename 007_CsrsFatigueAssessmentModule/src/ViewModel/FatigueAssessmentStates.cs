using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities.Enums;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    // State objects that pieces of the fatigue assessment view model read and set through members
    // that no piece assigns, written from those readers: each holds just the values they name.

    /// <summary>A value of the screen with how it came about (entered, calculated ...).</summary>
    public class FatigueInputField
    {
        public EnumInputType InputType { get; set; }
        public double? Value { get; set; }

        /// <summary>The value in metres.</summary>
        public double? MetreValue
        {
            get { return Value; }
        }
    }

    /// <summary>The detail type chosen on the strength inputs ("TypeA", "TypeB", "FreeEdge" ...).</summary>
    public class FatigueStructureTypeChoice
    {
        public string Type { get; set; }
    }

    /// <summary>The burr grinding chosen on the strength inputs.</summary>
    public class FatigueGrindChoice
    {
        public BurrGrinding SelectedGrindType { get; set; }
    }

    /// <summary>The strength inputs of a detail.</summary>
    public class FatigueStrengthInputs
    {
        public FatigueGrindChoice BurrGrinding { get; } = new FatigueGrindChoice();
        public FatigueStructureTypeChoice SelectedStructureType { get; } = new FatigueStructureTypeChoice();
        public FatigueInputField NominalFatigueLife { get; } = new FatigueInputField();
        public FatigueInputField CReH { get; } = new FatigueInputField();
        public FatigueInputField MetreBeamDepth { get; } = new FatigueInputField();
        public FatigueInputField CPlateThicknessOnCrackWeld { get; } = new FatigueInputField();
        public FatigueInputField CPlateThicknessBracketToe { get; } = new FatigueInputField();
    }

    /// <summary>An element of a web image grid, with the time it was examined.</summary>
    public class FatigueImageElement
    {
        public FatigueExaminationTime ExaminationDurationTime { get; } = new FatigueExaminationTime();
    }

    public class FatigueExaminationTime
    {
        public int Hours { get; set; }

        public int ToInt()
        {
            return Hours;
        }
    }

    /// <summary>A selection of a detail part that records the key chosen for it.</summary>
    public class FatigueDetailSelection<T>
    {
        public T Key { get; private set; }

        public void SetMainElementIndex(T key)
        {
            Key = key;
        }
    }

    /// <summary>The weld joint category selection of a detail part.</summary>
    public class FatigueWeldSelection : FatigueDetailSelection<WeldJointCategory>
    {
        public WeldJointCategory WeldJointCategory
        {
            get { return Key; }
        }
    }

    public class FatigueStructuralDetail
    {
        public string DetailType { get; set; }
    }

    /// <summary>The main element of a detail with the selections of its parts.</summary>
    public class FatigueMainElement
    {
        public FatigueWeldSelection DetailSummary { get; } = new FatigueWeldSelection();
        public FatigueWeldSelection DetailSummaryLeg2 { get; } = new FatigueWeldSelection();
        public FatigueWeldSelection DetailSummaryBktToe { get; } = new FatigueWeldSelection();
        public FatigueDetailSelection<bool> DetailFinalOutput { get; } = new FatigueDetailSelection<bool>();
        public FatigueDetailSelection<FatigueStructureDetails> DetailStructureTypeData { get; } = new FatigueDetailSelection<FatigueStructureDetails>();
        public FatigueDetailSelection<FatigueHotSpotLocation> DetailStressConcenSN { get; } = new FatigueDetailSelection<FatigueHotSpotLocation>();
        public FatigueStructuralDetail StructuralDetail { get; } = new FatigueStructuralDetail();
        public string NormalStressRange { get; set; }
    }

    /// <summary>A hot spot definition of a fatigue result, with its plate angle and surface.</summary>
    public class FatigueResultHotSpot
    {
        public double PlateAngleAlpha { get; set; }
        public SurfaceType Surface { get; set; }
    }

    /// <summary>A fatigue result of a folder, with its calculation state.</summary>
    public class FatigueFolderResult
    {
        public int Id { get; set; }
        public EnumInputType CalculationStatus { get; set; }
        public List<FatigueResultHotSpot> FatigueHotSpotDefinition { get; } = new List<FatigueResultHotSpot>();
    }

    public class FatigueFolderMaster
    {
        public List<FatigueFolderResult> FatigueResult { get; } = new List<FatigueFolderResult>();
    }

    public class FatigueFolderAssessment
    {
        public FatigueFolderMaster FatigueAssessmentMaster { get; } = new FatigueFolderMaster();

        /// <summary>The beam ID group last marked valid or not for a result.</summary>
        public bool IsValidBeamIDGrpSelected(FatigueFolderResult result, bool isValid)
        {
            ValidBeamIdResult = isValid ? result : null;
            return isValid;
        }

        public FatigueFolderResult ValidBeamIdResult { get; private set; }
    }

    public class FatigueFolderViewModel
    {
        public FatigueFolderAssessment FatigueAssessment { get; } = new FatigueFolderAssessment();
    }

    /// <summary>The calculated lives at the top and bottom of a result.</summary>
    public class FatigueLifeInput
    {
        public double DlifetopCalculated { get; set; }
        public double DlifebottomCalculated { get; set; }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>An element of a drawn hot spot shape.</summary>
    public class FatigueElementShape
    {
        public int ElementId { get; set; }
    }

    /// <summary>The drawing inputs of a hot spot detail (stress read-out points and radii).</summary>
    public class FatigueDrawingModel
    {
        public FatigueStructureDetails DrawingType { get; set; }
        public ObservableCollection<Csrs.DataModel.Entities.FatigueHotSpotDefinition> SelectedHotSpot { get; } = new ObservableCollection<Csrs.DataModel.Entities.FatigueHotSpotDefinition>();
        public List<FatigueElementShape> ElementShapes { get; } = new List<FatigueElementShape>();
        public double? NegativeSrptRadialLocation { get; set; }
        public double? NegativePlateHuckRadialGap { get; set; }
        public double? OptionalPlateRMin { get; set; }
        public double? OptionalPlateRMax { get; set; }
        public double? OptionalPlateRnh { get; set; }
        public double OptionalPlatePointCount { get; set; }
        public double AllPointsCount { get; set; }
        public double SrpnhSCFPointCount { get; set; }
        public string Beta { get; set; }
        public string Kappa { get; set; }
        public WeldJointCategory? JointCategory { get; set; }
        public double? Ht { get; set; }
        public double? Hq { get; set; }
        public double? Hl { get; set; }
        public double? Hk { get; set; }
        public double? Hw { get; set; }
        public double? Y { get; set; }
        public FatigueEnvironment? FatigueEnvironment { get; set; }
        public StressLocation? StressLocation { get; set; }
        public bool? IsEdgeTreament { get; set; }
        public EdgeTreatment? EdgeTreatment { get; set; }
        public CuttingProcess? CuttingProcess { get; set; }
    }

    /// <summary>The beam of a detected element, with its minimum web thickness.</summary>
    public class FatigueDetectedBeam
    {
        public double? MinimumWT { get; set; }
        public EnumInputType Input { get; set; }
    }

    /// <summary>The beam segment of a detected element, with its detail type and surface.</summary>
    public class FatigueDetectedSegment
    {
        public string Type { get; set; }
        public SurfaceType SubType { get; set; }
    }

    /// <summary>An element found by picking, with its beam and segment.</summary>
    public class FatigueDetectedElement
    {
        public int Id { get; set; }
        public FatigueDetectedBeam SelectedBeamL { get; } = new FatigueDetectedBeam();
        public FatigueDetectedSegment SelectedBeamSeg { get; } = new FatigueDetectedSegment();
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>Sends a command to Patran over the socket link.</summary>
    public static class Messenger
    {
        public static void Send(Csrs.Stage2.Common.ViewInterfaces.ISocketServices socket, string command)
        {
            socket.SendCommand(command);
        }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>A slice of the model plotted in Patran, with the plate arrangement it shows.</summary>
    public class FatiguePlotSlice
    {
        public FatigueStructureDetails PlateArrangement { get; set; }
    }

    /// <summary>Slicing options of a ship.</summary>
    public static class ShipHelper
    {
        /// <summary>The direction a ship's slices run from: the program slices every ship from forward.</summary>
        public static ShipType GetDefaultDirectionForSlicingOptions(Csrs.DataModel.Entities.ProjectModel ship)
        {
            return ShipType.Forward;
        }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using System.ComponentModel;
    using Csrs.Common.Base;
    using Csrs.DataModel.Entities;

    /// <summary>
    /// An attribute of the hot spot as a nullable value, whose change handlers are those of the
    /// attribute.
    /// </summary>
    public class FatigueNullableField
    {
        private readonly NDataAttribute<double> m_attribute;

        public FatigueNullableField(NDataAttribute<double> attribute)
        {
            m_attribute = attribute;
        }

        public double? Value
        {
            get { return m_attribute.Nvalue; }
            set { m_attribute.Nvalue = value; }
        }

        public double? InputValue
        {
            get { return m_attribute.Nvalue; }
            set { m_attribute.Nvalue = value; }
        }

        public double? NullableValue
        {
            get { return m_attribute.Nvalue; }
            set { m_attribute.Nvalue = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { m_attribute.PropertyChanged += value; }
            remove { m_attribute.PropertyChanged -= value; }
        }

        public void RaisePropertyChanged()
        {
            m_attribute.NotifyPropertyChanged("Value");
        }

        public void NotifyValueChanged()
        {
            RaisePropertyChanged();
        }
    }

    /// <summary>A part of the screen that can be shown or hidden.</summary>
    public class FatigueVisiblePart
    {
        public bool IsVisible { get; set; }
    }

    /// <summary>
    /// The inputs of the selected hot spot with nullable values, as the joint type and location
    /// handlers read and set them.
    /// </summary>
    public class FatigueHotSpotInputs
    {
        private readonly FatigueHotSpotDefinition m_hotSpot;

        public FatigueHotSpotInputs(FatigueHotSpotDefinition hotSpot)
        {
            m_hotSpot = hotSpot;
            BeamDepth = new FatigueNullableField(hotSpot.BeamDepth);
            ReH = new FatigueNullableField(hotSpot.ReH);
        }

        public FatigueJointType? JointType
        {
            get { return m_hotSpot.JointType.Nvalue; }
            set { m_hotSpot.JointType.Nvalue = value; }
        }

        public FatigueStructureDetails? StructureDetail
        {
            get { return m_hotSpot.StructureDetail.Nvalue; }
        }

        public FatigueStructureDetails? FatigueStructureDetails
        {
            get { return m_hotSpot.StructureDetail.Nvalue; }
        }

        public FatigueHotSpotLocation? HotSpotLocation
        {
            get { return m_hotSpot.HotSpotLocation.Nvalue; }
        }

        public FatigueHotSpotLocation? FatigueHotSpotLocation
        {
            get { return m_hotSpot.HotSpotLocation.Nvalue; }
        }

        public FatigueEnvironment? CurEnv
        {
            get { return m_hotSpot.Environment.Nvalue; }
            set { m_hotSpot.Environment.Nvalue = value; }
        }

        /// <summary>The detail type of the hot spot ("TypeA", "CruciformWeb" ...).</summary>
        public string Type
        {
            get { return m_hotSpot.HotType.Value; }
            set { m_hotSpot.HotType.Value = value; }
        }

        public PostWeldTreated? PostWeldTreated
        {
            get { return m_hotSpot.FatiguePostWeldTreated.Nvalue; }
            set { m_hotSpot.FatiguePostWeldTreated.Nvalue = value; }
        }

        public BurrGrinding? BurrGrinding
        {
            get { return m_hotSpot.BurrGrindingProp.Nvalue; }
            set { m_hotSpot.BurrGrindingProp.Nvalue = value; }
        }

        public double? PlateAngle
        {
            get { return m_hotSpot.PlateAngle.Nvalue; }
            set { m_hotSpot.PlateAngle.Nvalue = value; }
        }

        /// <summary>Where along the beam the bending stress is read (1 end A, 2 mid, 3 end B).</summary>
        public int BendingStressLocation
        {
            get { return (int)m_hotSpot.BeamStressLocation.Value; }
            set { m_hotSpot.BeamStressLocation.Value = (StressLocation)value; }
        }

        public NDataAttribute<int> HotSpotNodeID
        {
            get { return m_hotSpot.HotSpotNodeID; }
        }

        public NDataAttribute<int> ElementID
        {
            get { return m_hotSpot.BeamID; }
        }

        public NDataAttribute<int> CornerPointID
        {
            get { return m_hotSpot.PlateID; }
        }

        public NDataAttribute<int> BeamID
        {
            get { return m_hotSpot.BeamID; }
        }

        public FatigueNullableField BeamDepth { get; }
        public FatigueNullableField ReH { get; }

        // The attributes whose changes the screen follows.
        public NDataAttribute<double> Thickness1 { get { return m_hotSpot.Thickness1; } }
        public NDataAttribute<double> Thickness2 { get { return m_hotSpot.Thickness2; } }
        public NDataAttribute<double> PltThcknessOnCrack { get { return m_hotSpot.PltThcknessOnCrack; } }
        public NDataAttribute<int> TempHtSpotNodeID { get { return m_hotSpot.XAxisNodeID; } }
        public NDataAttribute<int> StndHotSpotNode { get { return m_hotSpot.YAxisNodeID; } }

        public FatigueVisiblePart TopBottomArrow { get; } = new FatigueVisiblePart();
    }

    /// <summary>A state the screen switches (arrow on top, result summary shown ...).</summary>
    public class FatigueSwitch
    {
        public bool Value { get; set; }
    }

    /// <summary>The selected beam of the joint, edited on the screen.</summary>
    public class FatigueEditedBeam
    {
        public bool IsEdited { get; private set; }
        public bool IsPlateAngleEditAllowed { get; private set; }

        public void MarkEdited()
        {
            IsEdited = true;
        }

        public void SetPlateAngleEditAllowed()
        {
            IsPlateAngleEditAllowed = true;
        }
    }

    /// <summary>The joint assessment of a selected beam pair (to and from elements) and its switches.</summary>
    public class FatigueJointAssessment
    {
        public FatigueNullableField ReH { get; set; }
        public FatigueNullableField BeamDepth { get; set; }
        public FatigueSwitch PickCompletedState { get; } = new FatigueSwitch();
        public FatigueSwitch ArrowOnTopState { get; } = new FatigueSwitch();
        public FatigueSwitch ShowCruciTJointState { get; } = new FatigueSwitch();
        public FatigueSwitch ShowResultSummaryState { get; } = new FatigueSwitch();
        public FatigueEditedBeam SelectedBeam { get; } = new FatigueEditedBeam();
        public List<FatigueElement> SelectedFrominterSectElems { get; } = new List<FatigueElement>();
        public string ToID { get; set; }
        public string ToType { get; set; }
        public string FromType { get; set; }

        /// <summary>Marks the joint edited; returns null when it is complete, else what is missing.</summary>
        public string MarkEditDirty(bool isDirty)
        {
            return string.IsNullOrEmpty(ToID) ? "ToID" : null;
        }
    }

    /// <summary>Helpers of the fatigue screens for element IDs and view names.</summary>
    public static class CSHelper
    {
        /// <summary>The view and the model its errors are raised under ("FatigueAssessmentView" - "FatigueAssessmentModel").</summary>
        public static KeyValuePair<string, string> FindViewNameByType(string viewType)
        {
            return new KeyValuePair<string, string>(viewType, viewType.Replace("View", "Model"));
        }

        /// <summary>The element IDs of a comma-separated list, without the decimals Patran adds ("12.0,13.0" gives "12,13").</summary>
        public static string GetElementIds(string ids)
        {
            return ids == null ? null : string.Join(",", ids.Split(',').Select(GetDecimalStringToInt));
        }

        public static string GetDecimalStringToInt(object value)
        {
            if (value == null)
            {
                return null;
            }
            return double.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double d)
                ? ((long)d).ToString() : value.ToString();
        }
    }

    /// <summary>Sends graph commands to Patran.</summary>
    public static class Socket
    {
        public static void OnGenerateGraphs(Csrs.Stage2.Common.ViewInterfaces.ISocketServices socket, string command)
        {
            socket.SendCommand(command.Trim());
        }
    }

    /// <summary>The detail images of the picked elements of a web.</summary>
    public class FatigueDetailNode
    {
        public FatigueJointType? JointTypeIndex { get; set; }
        public int CalculationTypeIndex { get; set; }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>The details of a picked web node: its form, hot spot and structure.</summary>
    public class FatigueNodeDetails
    {
        public FatigueDetailNode FormDetails { get; } = new FatigueDetailNode();
        public FatigueNodeGeneral GeneralDetailsNavProperty { get; } = new FatigueNodeGeneral();
        public FatigueNodeHotSpot HotSpotNavProperty { get; } = new FatigueNodeHotSpot();
        public FatigueNodeStructure StructureDetailsNavProperty { get; } = new FatigueNodeStructure();
    }

    public class FatigueNodeGeneral
    {
        public bool IsExistingFormofREC { get; set; }
    }

    public class FatigueNodeHotSpot
    {
        public FatigueHotSpotLocation? HotSpotDetails { get; set; }
    }

    public class FatigueNodeStructure
    {
        public FatigueStructureDetails? StructureDetail { get; set; }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using System.Globalization;
    using System.Windows.Controls;
    using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

    /// <summary>
    /// The hot spot locations of a hot spot, looked up by its axis type as the detail handler does:
    /// the locations of its structural detail (none while it has no detail).
    /// </summary>
    public class FatigueLocationLists
    {
        private readonly Dictionary<FatigueStructureDetails, List<KeyValuePair<FatigueHotSpotLocation, string>>> m_locations;
        private readonly Csrs.DataModel.Entities.FatigueHotSpotDefinition m_hotSpot;

        public FatigueLocationLists(Dictionary<FatigueStructureDetails, List<KeyValuePair<FatigueHotSpotLocation, string>>> locations, Csrs.DataModel.Entities.FatigueHotSpotDefinition hotSpot)
        {
            m_locations = locations;
            m_hotSpot = hotSpot;
        }

        public bool TryGetValue(DefineAxisType axisType, out List<KeyValuePair<FatigueHotSpotLocation, string>> locations)
        {
            locations = null;
            FatigueStructureDetails? detail = m_hotSpot?.StructureDetail.Nvalue;
            return detail.HasValue && m_locations != null && m_locations.TryGetValue(detail.Value, out locations);
        }
    }

    /// <summary>Rejects a name that a node of the group already has.</summary>
    public class FatigueGroupNameValidator : ValidationRule
    {
        private readonly GroupNodeModel m_group;

        public FatigueGroupNameValidator(GroupNodeModel group)
        {
            m_group = group;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string name = value as string;
            if (string.IsNullOrEmpty(name))
            {
                return new ValidationResult(false, "Name can not be empty.");
            }
            if (m_group != null && m_group.RecurseCollection().Any(n => string.Equals(n.DisplayText, name, System.StringComparison.OrdinalIgnoreCase)))
            {
                return new ValidationResult(false, "This name is already in use. Please give different name.");
            }
            return new ValidationResult(true, null);
        }
    }

    /// <summary>An element of a picked model, with its ID.</summary>
    public class FatiguePickedElement
    {
        public int ID { get; set; }
    }

    /// <summary>The model the multi-beam picking works on: its elements by key.</summary>
    public class FatiguePickedFEModel
    {
        public Dictionary<int, FatiguePickedElement> ASMElementList { get; } = new Dictionary<int, FatiguePickedElement>();
    }

    public class FatiguePickedModel
    {
        public int BridgeID { get; set; }
        public FatiguePickedFEModel FEModel { get; } = new FatiguePickedFEModel();
    }

    /// <summary>The grid row the picked element goes to.</summary>
    public class FatiguePickedSource
    {
        public int SelectedElementSource { get; set; }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>The detail types of the fatigue assessment, by the names the screen compares with.</summary>
    public static class GlobalConstants
    {
        public enum FatigueType
        {
            CruciformFlange,
            CruciformWeb,
            TypeA,
            TypeB,
            FreeEdge
        }
    }

    /// <summary>The group types of the group tree, by the ID Patran's shared memory gives them.</summary>
    public enum GroupTreestructureNodeType
    {
        FatigueElements = 20
    }

    /// <summary>The user the program runs for.</summary>
    public static class AppManager
    {
        public static readonly FatigueUser curUserModel = new FatigueUser();
    }

    public class FatigueUser
    {
        public string UserID
        {
            get { return System.Environment.UserName; }
        }
    }

    /// <summary>Values the screens keep for a user by key (element groups' cached values).</summary>
    public class DBUtility
    {
        public static readonly DBUtility Instance = new DBUtility();

        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public object GetValue(string key, object defaultValue)
        {
            return m_values.TryGetValue(key, out object value) ? value : defaultValue;
        }

        public void SetValue(string key, object value)
        {
            m_values[key] = value;
        }

        public void DeleteValue(string key)
        {
            m_values.Remove(key);
        }
    }

    /// <summary>Settings of the fatigue screens: the mesh level index and Patran's name separator.</summary>
    public class CommonSettings
    {
        public static readonly CommonSettings Instance = new CommonSettings();

        public int FatigueMLIndex { get; set; }
        public FatiguePatranSettings PatranSettings { get; } = new FatiguePatranSettings();
    }

    public class FatiguePatranSettings
    {
        public string PatranCsrsSeperator { get; set; } = "_";
    }

    public static class CsrUtility
    {
        /// <summary>The mesh level of an index (levels count from 1).</summary>
        public static int GetMLIndex(int index)
        {
            return index + 1;
        }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using System.Collections.ObjectModel;
    using Csrs.DataModel.Entities;

    /// <summary>A value of a detail's inputs with how it came about, which can be calculated afresh.</summary>
    public class FatigueCalculatedField : FatigueInputField
    {
        /// <summary>Marks the value as one to be calculated (it is left empty until then).</summary>
        public void FillAutoCalcField()
        {
            InputType = EnumInputType.Calculated;
        }
    }

    /// <summary>An assembly of a structure: its property and its elements.</summary>
    public class FatigueAssembly
    {
        public int PropertyId { get; set; }
        public string Type { get; set; }
        public List<FatigueAssemblyElement> FatigueElements { get; } = new List<FatigueAssemblyElement>();
    }

    public class FatigueAssemblyElement
    {
        public int PropertyId { get; set; }
    }

    /// <summary>The stress inputs of a structure: beam depth and yield strength, found or entered.</summary>
    public class FatigueStressStructure
    {
        public FatigueCalculatedField BeamDepth { get; } = new FatigueCalculatedField();
        public FatigueCalculatedField ReH { get; } = new FatigueCalculatedField();
        public bool BeamDepthBoolean { get; set; }
        public bool ReHBoolean { get; set; }
        public string BeamDepth_Property { get; set; }
        public string ReH_Property { get; set; }
        public FatigueAssembly SelectedAssembly { get; } = new FatigueAssembly();
    }

    public class FatigueEnvironmentViewModel
    {
        public FatigueStressStructure FatigueStress_Structure { get; } = new FatigueStressStructure();
    }

    /// <summary>The key of the data model a look-up is for.</summary>
    public class FatigueKeyHandler
    {
        public FatigueModelKey DataModelKeyHandlerObj { get; } = new FatigueModelKey();
    }

    public class FatigueModelKey
    {
        public int Id { get; set; }

        public int GetId()
        {
            return Id;
        }
    }

    /// <summary>A part of a detail screen that can be enabled.</summary>
    public class FatigueEnabledPart
    {
        public bool IsEnabled { get; set; }
    }

    /// <summary>A material thickness of a detail, whose origin can change.</summary>
    public class FatigueMaterialValue
    {
        public double? Value { get; set; }
        public EnumInputType InputType { get; private set; }

        public void ChangeInput(EnumInputType inputType)
        {
            InputType = inputType;
        }
    }

    public class FatigueFsmCache
    {
        public bool? FSM_FATGUE { get; set; }
        public bool FsmFatigueValue { get; set; }
    }

    public class FatigueTextValue
    {
        public string Value { get; set; }
    }

    /// <summary>The elements and materials of a detail screen.</summary>
    public class FatigueElementsViewModel
    {
        public ObservableCollection<FatigueElement> FatigueElements { get; } = new ObservableCollection<FatigueElement>();
        public ObservableCollection<FatigueElement> FatigueLoads { get; } = new ObservableCollection<FatigueElement>();
        public ObservableCollection<FatigueElement> FatigueRollerWebStresses { get; } = new ObservableCollection<FatigueElement>();
        public FatigueFsmCache _FSMItemsCache { get; } = new FatigueFsmCache();
        public FatigueMaterialValue Material1Ts1 { get; } = new FatigueMaterialValue();
        public FatigueMaterialValue Material1Ts2 { get; } = new FatigueMaterialValue();
        public FatigueEnabledPart MaterialThicknesst1Width { get; } = new FatigueEnabledPart();
        public FatigueEnabledPart MaterialThicknesstb1_length_x { get; } = new FatigueEnabledPart();
        public FatigueEnabledPart MaterialThicknesstb1_length_x_trans { get; } = new FatigueEnabledPart();
        public FatigueEnabledPart MaterialThicknesstb1_length_y { get; } = new FatigueEnabledPart();
        public FatigueEnabledPart MaterialThicknesstb1_length_y_trans { get; } = new FatigueEnabledPart();
        public FatigueEnabledPart MaterialThicknesstb1_thickness_t { get; } = new FatigueEnabledPart();
        public FatigueTextValue SelectedRadioButtonValue { get; } = new FatigueTextValue();
    }

    /// <summary>A labelled field of a detail screen, with its value and unit.</summary>
    public class FatigueLabelledField
    {
        public string Header { get; set; }
        public string Label { get; set; }
        public string Unit { get; set; }
        public double? Value { get; set; }
    }

    public class FatigueAxisChoice
    {
        public DefineAxisType AxisType { get; set; }
        public DefineAxisType DirectionType { get; set; }
    }

    public class FatigueOption
    {
        public bool IsChecked { get; set; }
    }

    public class FatigueTubularDetails
    {
        public WeldJointCategory? WeldJointCategory { get; set; }
        public WeldJointCategory SelectedWeldJointCategory { get; set; }
    }

    public class FatigueDetailsGrid
    {
        public FatigueStructureDetails StructuralDetails { get; set; }
        public FatigueHotSpotLocation HotSpotLocation { get; set; }
    }

    public class FatigueWeldCategoryDetails
    {
        public WeldJointCategory JointCategory { get; set; }
    }

    /// <summary>The element grid of a general tubular detail and its panels.</summary>
    public class FatigueElementGrid
    {
        public List<FatigueElement> ElementGrid { get; } = new List<FatigueElement>();
        public FatigueVisiblePart ElementsPanel { get; } = new FatigueVisiblePart();
        public FatigueVisiblePart GeneralTubularPanel { get; } = new FatigueVisiblePart();
        public FatigueVisiblePart LoadsPanel { get; } = new FatigueVisiblePart();
        public FatigueVisiblePart ResultsPanel { get; } = new FatigueVisiblePart();
        public FatigueLabelledField GTMemberOuterD { get; } = new FatigueLabelledField();
        public FatigueLabelledField GTThickness1D { get; } = new FatigueLabelledField();
        public FatigueLabelledField GTThickness2D { get; } = new FatigueLabelledField();
        public FatigueLabelledField StressRangeThicknessExponent { get; } = new FatigueLabelledField();
        public FatigueTubularDetails GeneralTubularDetails { get; } = new FatigueTubularDetails();
        public FatigueAxisChoice GlobalAxis { get; } = new FatigueAxisChoice();
        public FatigueAxisChoice LocalAxis { get; } = new FatigueAxisChoice();
        public FatigueDetailsGrid HotSpotLocationGrid { get; } = new FatigueDetailsGrid();
        public FatigueDetailsGrid StructuralDetailsGrid { get; } = new FatigueDetailsGrid();
        public FatigueWeldCategoryDetails WeldCategoryDetails { get; } = new FatigueWeldCategoryDetails();
    }

    public class FatigueStructuralElement
    {
        public int StructuralElementType { get; set; }
    }

    public class FatigueAssessmentStructure
    {
        public FatigueStructuralElement StructuralElement { get; } = new FatigueStructuralElement();
    }

    public class FatigueWeldJoint
    {
        public WeldJointCategory? Category { get; set; }
        public int? CategoryId { get; set; }
    }

    public class FatigueDetailElement
    {
        public double? StiffenerLength { get; set; }
    }

    public class FatigueStructureChoice
    {
        public FatigueStructureDetails FatigueStructureDetail { get; set; }
    }

    /// <summary>The detail of a web stiffener connection: axes, weld joints and joint options.</summary>
    public class FatigueDetailModel
    {
        public FatigueAxisChoice AxisX { get; } = new FatigueAxisChoice();
        public FatigueAxisChoice AxisY { get; } = new FatigueAxisChoice();
        public FatigueOption ButtJointOption { get; } = new FatigueOption();
        public FatigueOption CruciformFlangeOption { get; } = new FatigueOption();
        public FatigueOption CruciformWebOption { get; } = new FatigueOption();
        public FatigueOption TJointOption { get; } = new FatigueOption();
        public List<object> ElementInfoViewModels { get; } = new List<object>();
        public FatigueStructureChoice Fatigue { get; } = new FatigueStructureChoice();
        public FatigueWeldJoint FirstWeldJoint { get; } = new FatigueWeldJoint();
        public FatigueWeldJoint SecondWeldJoint { get; } = new FatigueWeldJoint();
        public FatigueDetailElement SelectedElement { get; } = new FatigueDetailElement();
    }

    /// <summary>An item of the detail screen's tree.</summary>
    public class TreeViewModel
    {
        public string Header { get; set; }
    }

    public class FatigueInputFieldLabel
    {
        public string Label { get; set; }
    }

    public class FatigueTypedValue
    {
        public EnumInputType InputType { get; set; }
    }

    /// <summary>The input data of a fatigue assessment: its thickness, weld and axis inputs.</summary>
    public class FatigueInputData
    {
        public FatigueVisiblePart AlternativeInput { get; } = new FatigueVisiblePart();
        public List<object> ArrowList { get; } = new List<object>();
        public FatigueTypedValue DefaultThicknessType { get; } = new FatigueTypedValue();
        public FatigueTypedValue DefaultThicknessType1 { get; } = new FatigueTypedValue();
        public FatigueAxisChoice FatigueStrengthDefinition { get; } = new FatigueAxisChoice();
        public FatigueAxisChoice StressAxisDefinition { get; } = new FatigueAxisChoice();
        public double? Thickness1 { get; set; }
        public FatigueInputFieldLabel Thickness1Field { get; } = new FatigueInputFieldLabel();
        public FatigueInputFieldLabel Thickness2Field { get; } = new FatigueInputFieldLabel();
        public FatigueVisiblePart TypeAInput { get; } = new FatigueVisiblePart();
        public FatigueVisiblePart TypeAWeldAngleInput { get; } = new FatigueVisiblePart();
        public FatigueVisiblePart TypeBInput { get; } = new FatigueVisiblePart();
        public double? WeldAngle { get; set; }
        public WeldJointCategory? WeldJointCategory { get; set; }
    }

    public class FatigueAssessmentInput
    {
        public FatigueInputData InputData { get; } = new FatigueInputData();
    }

    /// <summary>The fatigue assessment being defined on a detail screen.</summary>
    public class FatigueCurrentAssessment
    {
        public int AngleEntryType { get; set; }
        public int CurrentFatigueAssessmentSelectedIndex { get; set; }
        public FatigueAssessmentInput FatigueAssessmentModel { get; } = new FatigueAssessmentInput();
        public string ImageFilePath { get; set; }
        public bool PopulateThickness { get; set; }
        public TreeViewModel SelectedTreeViewModel { get; set; }
        public int WmSelection { get; set; }
        public bool LifeTypesInitialized { get; private set; }

        public void InitializeLifeTypesDropdown()
        {
            LifeTypesInitialized = true;
        }

        /// <summary>The thickness types start as the defaults.</summary>
        public void PopulateDefaultThicknessType()
        {
            FatigueAssessmentModel.InputData.DefaultThicknessType.InputType = EnumInputType.Default;
            FatigueAssessmentModel.InputData.DefaultThicknessType1.InputType = EnumInputType.Default;
        }

        public void UpdateDefaultThicknessType()
        {
            PopulateThickness = true;
        }
    }

    /// <summary>The attributes of a hot spot as the weld category handler reads them.</summary>
    public class FatigueAttributesView
    {
        private readonly FatigueHotSpotDefinition m_hotSpot;

        public FatigueAttributesView(FatigueHotSpotDefinition hotSpot)
        {
            m_hotSpot = hotSpot;
            ModelledT2 = new FatigueNullableField(hotSpot.Thickness2);
            ToeDist = new FatigueNullableField(hotSpot.ToeDistance);
        }

        public FatigueInputFieldLabel GeometryType { get { return new FatigueInputFieldLabel { Label = m_hotSpot.HotType.Value }; } }
        public Csrs.Common.Base.NDataAttribute<WeldJointCategory> WeldJointCategory { get { return m_hotSpot.WeldJointCategory; } }
        public Csrs.Common.Base.NDataAttribute<WeldJointCategory> PlateCategory { get { return m_hotSpot.WeldJointCategoryLeg2; } }
        public Csrs.Common.Base.NDataAttribute<double> PlateAngle { get { return m_hotSpot.PlateAngle; } }
        public Csrs.Common.Base.NDataAttribute<double> ReH { get { return m_hotSpot.ReH; } }
        public Csrs.Common.Base.NDataAttribute<double> BeamDepth { get { return m_hotSpot.BeamDepth; } }
        public Csrs.Common.Base.NDataAttribute<int> BeamID { get { return m_hotSpot.BeamID; } }
        public FatigueNullableField ModelledT2 { get; }
        public FatigueNullableField ToeDist { get; }
        public FatigueEnabledPart MeasuredToeDist { get; } = new FatigueEnabledPart();
        public FatigueEnabledPart MeasuredBeamCategory { get; } = new FatigueEnabledPart();
        public FatigueThicknessLabel Tn50 { get { return new FatigueThicknessLabel(m_hotSpot.Thickness1Lbl); } }
        public FatigueThicknessLabel T2n50 { get { return new FatigueThicknessLabel(m_hotSpot.Thickness2Lbl); } }
    }

    /// <summary>The label of a thickness of the hot spot.</summary>
    public class FatigueThicknessLabel
    {
        private readonly Csrs.Common.Base.DataAttribute<string> m_label;

        public FatigueThicknessLabel(Csrs.Common.Base.DataAttribute<string> label)
        {
            m_label = label;
        }

        public string Label
        {
            get { return m_label.Value; }
            set { m_label.Value = value; }
        }
    }

    /// <summary>Whether a view is open.</summary>
    public enum ViewStateEnum
    {
        Closed,
        Open
    }

    /// <summary>A validation error of a view in a given state.</summary>
    public class FatigueViewError
    {
        public ViewStateEnum Control { get; set; }
    }

    /// <summary>The states of the screens: the fatigue screens are open while shown.</summary>
    public class FatigueViewStates
    {
        public ViewStateEnum? GetState(string viewName)
        {
            return ViewStateEnum.Open;
        }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>A stress row of the fatigue form: whether its crack runs through several bores.</summary>
    public class ElementList
    {
        public bool isMultiBore { get; set; }
    }
}

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using System.Collections.ObjectModel;
    using Csrs.Common.Base;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

    /// <summary>The ship type of the open project.</summary>
    public static class ShipTypeGeometry
    {
        public static ShipType Type
        {
            get { return Csrs.Common.AppContext.Current.ShipType; }
        }
    }

    /// <summary>The group tree of the activated model as the screening screen reads it.</summary>
    public class FatigueShmStructure
    {
        public ObservableCollection<GroupNodeModel> GroupNodes
        {
            get { return FEModelRepository.Instance.GroupTree.Nodes; }
        }
    }

    /// <summary>The activated FE model the screens work on: its ID and group tree.</summary>
    public class FatigueCurrentStructure
    {
        public int LID
        {
            get { return FEDataModel.Instance == null ? 0 : FEDataModel.Instance.ModelId.Value; }
        }

        public DataAttribute<int> StructureID
        {
            get { return FEDataModel.Instance?.ModelId ?? new DataAttribute<int>(0); }
        }

        public FatigueShmStructure SHMStructure { get; } = new FatigueShmStructure();
    }

    /// <summary>The activated model and the Patran names of its groups.</summary>
    public static class TreeModelUtils
    {
        /// <summary>The activated model; null while none is activated.</summary>
        public static FatigueCurrentStructure CurrentStructure
        {
            get { return FEDataModel.Instance == null ? null : new FatigueCurrentStructure(); }
        }

        /// <summary>The group's name in Patran: its text.</summary>
        public static string GetGroupName(GroupNodeModel group)
        {
            return group.DisplayText;
        }
    }

    public static class SolutionUtils
    {
        public static FatigueCurrentStructure CurrentSubStructure
        {
            get { return new FatigueCurrentStructure(); }
        }
    }

    /// <summary>The groups of the activated model's tree by name.</summary>
    public static class GroupUtils
    {
        public static GroupNodeModel GetGroup(string name)
        {
            return FEModelRepository.Instance.GroupTree.Nodes.SelectMany(n => new[] { n }.Concat(n.RecurseCollection())).FirstOrDefault(n => n.DisplayText == name);
        }

        /// <summary>Takes the group out of the tree.</summary>
        public static void DeleteGroup(string name)
        {
            GroupNodeModel group = GetGroup(name);
            foreach (GroupNodeModel node in FEModelRepository.Instance.GroupTree.Nodes.SelectMany(n => new[] { n }.Concat(n.RecurseCollection())).ToList())
            {
                node.Children?.Remove(group);
            }
            FEModelRepository.Instance.GroupTree.Nodes.Remove(group);
        }
    }
}
