using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Sub-structure of the strength fine-mesh screening (a group node of the fine-mesh tree, the
    /// twin of FatigueFMSubStructure).
    /// </summary>
    [Serializable]
    public class StrengthFMSubStructure : GroupModel
    {
        /// <summary>
        /// The FE file of the sub-structure's fine mesh (empty when none is given).
        /// </summary>
        public DataAttribute<string> FEMFileName { get; set; } = new DataAttribute<string>(string.Empty);

        /// <summary>How the sub-structure's opening definition was made (a screening folder's own).</summary>
        public Csrs.Common.CommonEntities.Enumeration.OpeningDefType OpenDefScreeningType { get; set; }

        public StrengthFMSubStructure()
        {
            RegisterScreeningInputs();
        }

        protected StrengthFMSubStructure(StrengthFMSubStructure group)
            : base(group)
        {
            RegisterScreeningInputs();
        }

        /// <summary>
        /// The inputs of the strength fine-mesh screening: the structure's type and detail, its
        /// opening (type, definition, dimensions) and bracket toe plate. None is mandatory; the
        /// screening says which a structure's geometry needs.
        /// </summary>
        private void RegisterScreeningInputs()
        {
            StructureType = RegisterNewProperty<short>("StructureType", ValidateData, "Structure Type", false);
            DetailType = RegisterNewNullProperty<Csrs.Common.CommonEntities.Enumeration.DetailType>("DetailType", ValidateData, "Detail Type", false);
            OpeningType = RegisterNewNullProperty<OpeningDefType>("OpeningType", ValidateData, "Opening Type", false);
            OpeningDefId = RegisterNewProperty<int?>("OpeningDefId", ValidateData, "Opening Definition", false);
            Dimension = RegisterNewProperty<double?>("Dimension", ValidateData, "Dimension", false);
            Width = RegisterNewProperty<double?>("Width", ValidateData, "Width", false);
            Height = RegisterNewProperty<double?>("Height", ValidateData, "Height", false);
            BrktToeID = RegisterNewProperty<int?>("BrktToeID", ValidateData, "Bracket Toe Plate", false);
            Tag = this;
            Geometry.StructureId = ID;
            Geometry.SubStructure = DisplayText;
        }

        /// <summary>The structure's type (a ScreeningStructureType value).</summary>
        public DataAttribute<short> StructureType { get; private set; }
        public NDataAttribute<Csrs.Common.CommonEntities.Enumeration.DetailType> DetailType { get; private set; }
        public NDataAttribute<OpeningDefType> OpeningType { get; private set; }
        public DataAttribute<int?> OpeningDefId { get; private set; }
        public DataAttribute<double?> Dimension { get; private set; }
        public DataAttribute<double?> Width { get; private set; }
        public DataAttribute<double?> Height { get; private set; }
        public DataAttribute<int?> BrktToeID { get; private set; }

        /// <summary>The detail under the name the screening's pictures read it by.</summary>
        public DataAttribute<Csrs.Common.CommonEntities.Enumeration.DetailType> Detail
        {
            get { return DetailType; }
        }

        public ScreeningStructureType ScreeningStructureType
        {
            get { return (ScreeningStructureType)StructureType.Value; }
        }

        /// <summary>The inputs whose change the screening hands to the structure builder.</summary>
        public IEnumerable<IDataAttribute> FriendlyNames
        {
            get { return new IDataAttribute[] { StructureType, DetailType, OpeningType, OpeningDefId, Dimension, Width, Height, BrktToeID }; }
        }

        public IDataAttribute GetAttribute(string propName)
        {
            return GetProperty(propName);
        }

        /// <summary>The title of the screening folder that holds the structure (its type's).</summary>
        public string ScreeningAreaIdentifier
        {
            get { return ScreeningStructureType.GetDescription(); }
        }

        /// <summary>The structure's name and id, and the root structure it belongs to.</summary>
        public string SubstructureName
        {
            get { return DisplayText; }
        }

        public string SubStructureLocation
        {
            get { return DisplayText; }
        }

        public int ModelID
        {
            get { return ID; }
        }

        /// <summary>The index in the structure's name (an opening definition's "Opening 3" is 3), else its id.</summary>
        public int StructureId
        {
            get { return ToString().GetIndexFromString() ?? ID; }
        }

        public int StructureRootID { get; set; }

        /// <summary>The elements of the structure's fine mesh (StrengthFMElements is the same list).</summary>
        public ObservableCollection<FineMeshElement> FineMeshElements { get; } = new ObservableCollection<FineMeshElement>();

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<FineMeshElement> StrengthFMElements
        {
            get { return FineMeshElements; }
        }

        public void ClearFineMeshElements()
        {
            FineMeshElements.Clear();
        }

        public void ClearOpeningDef()
        {
            OpeningDefId.Value = null;
        }

        /// <summary>The structure's geometry, assumed plate and the shapes' own dimensions.</summary>
        public FmSubStrGeometry Geometry { get; } = new FmSubStrGeometry();
        public FmAssumedPlateProperties AssumedPlateProperties { get; } = new FmAssumedPlateProperties();
        public FmSubStrTriangle FmSubStrTriangle { get; } = new FmSubStrTriangle();
        public FmSubStrCircPlate FmSubStrCircPlate { get; } = new FmSubStrCircPlate();
        public FmSubStrRndCutOut FmSubStrRndCutOut { get; } = new FmSubStrRndCutOut();

        /// <summary>
        /// The screening's results: the engine's return code and message, whether it validated the
        /// structure, the utilisation (SrUL; passed below 1) and its worst load case.
        /// </summary>
        public int SrResult { get; set; }
        public string SrErrMsg { get; set; }
        public bool SrValidated { get; set; }
        public double? SrUL { get; set; }
        public int? SrWorstLDCS { get; set; }
        public double? TotalFineMeshMM { get; set; }
        public double? TotalSubstructureMM { get; set; }

        /// <summary>The permissible over the acting stress: the reciprocal of the utilisation.</summary>
        public double? FMScreeningAllowableRatio
        {
            get { return SrUL > 0 ? 1 / SrUL : null; }
        }

        public void ClearResults()
        {
            SrResult = 0;
            SrErrMsg = null;
            SrValidated = false;
            SrUL = null;
            SrWorstLDCS = null;
        }

        /// <summary>
        /// The input errors of the structure, or null when it has none; raiseErrors validates its
        /// inputs first (which notifies their errors).
        /// </summary>
        public string ValidateInput(bool raiseErrors)
        {
            if (raiseErrors)
            {
                ValidateData();
            }
            return GetValidationErrors().Any() ? GetErrorDescription() : null;
        }

        public bool ValidateStructure()
        {
            return ValidateInput(false) == null;
        }

        public new bool IsValid
        {
            get { return ValidateStructure(); }
        }

        /// <summary>
        /// Whether the structure's elements differ from those accepted last (AcceptPanel).
        /// </summary>
        public bool HasPanelChanged()
        {
            return !FineMeshElements.Select(e => e.EID).SequenceEqual(m_acceptedElements);
        }

        public void AcceptPanel()
        {
            m_acceptedElements = FineMeshElements.Select(e => e.EID).ToList();
        }

        private List<int> m_acceptedElements = new List<int>();

        /// <summary>Marks the structure deleted.</summary>
        public void Delete()
        {
            IsActive = false;
        }

        public override GroupNodeModel Clone()
        {
            return new StrengthFMSubStructure(this);
        }
    }
    /// <summary>
    /// Geometry of a strength fine-mesh screening structure: its shape, the direction of its local
    /// x axis, the id the engine keeps its results under and its name.
    /// </summary>
    [Serializable]
    public class FmSubStrGeometry
    {
        public ScreeningStructureType LocalDirType { get; set; }
        public LocalDirType LocalXdirType { get; set; }
        public int StructureId { get; set; }
        public string SubStructure { get; set; }
    }

    /// <summary>The plate assumed around a screening structure's opening.</summary>
    [Serializable]
    public class FmAssumedPlateProperties
    {
        public OpeningDefType OpeningDefType { get; set; }
        public double? WidthOfOpening { get; set; }
        public double? HeightOfOpening { get; set; }
        public double? ThicknessOfPlate { get; set; }
        public FEMMaterial? Material { get; set; }
        public double? StiffenerDepth { get; set; }
        public bool? InsertPlate { get; set; }
        public double? MtrlYieldStress { get; set; }
    }

    /// <summary>A triangular screening structure: the plates of its two triangles and its depths.</summary>
    [Serializable]
    public class FmSubStrTriangle
    {
        public int? PlateOfFirstTriangle { get; set; }
        public int? PlateOfSecondTriangle { get; set; }
        public FEMMaterial? Material { get; set; }
        public double? StiffenerDepth { get; set; }
        public double? OpeningDepth { get; set; }
    }

    /// <summary>A circular plate screening structure.</summary>
    [Serializable]
    public class FmSubStrCircPlate
    {
        public double? Thickness { get; set; }
        public double? Diameter { get; set; }
    }

    /// <summary>A round cut-out screening structure.</summary>
    [Serializable]
    public class FmSubStrRndCutOut
    {
        public double? Eccentricity { get; set; }
    }
}
