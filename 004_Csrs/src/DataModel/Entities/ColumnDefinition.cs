/*
 * Defines one column for the buckling check and its validation rules. Name, material, structure
 * type, axial direction, member length and end constraints are registered as data attributes that
 * share one validation callback. Element ids, a section and an evaluation are attached, and the
 * last two are serialized as JSON references. Many JsonIgnore properties expose these same values
 * under other names, and the writable ones write straight through to them. ValidateObject passes
 * each key to ValidateProperty, which may replace the error before the base class handles it.
 * ColumnGroup wraps the column's name, and ColumnFlange links a top and a bottom flange to each
 * other.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Csrs.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Csrs.DataModel.Entities
{
    [Serializable, JsonObject(IsReference = true)]
    public class ColumnDefinition : BaseItem
    {
        /// <summary>
        /// These constants are the names the six attributes are registered under in
        /// RegisterProperties.
        /// </summary>
        public const string Name_Prop = "Name";
        public const string MatType_Prop = "MatType";
        public const string StructureType_Prop = "StructureType";
        public const string Direction_Prop = "Direction";
        public const string MemberLength_Prop = "MemberLength";
        public const string EndConstraints_Prop = "EndConstraints";

        /// <summary>
        /// ElementIds and the attributes are created before Evaluation, and IsLoaded is set last,
        /// once every member exists.
        /// </summary>
        public ColumnDefinition()
        {
            ElementIds = new ObservableCollection<int>();
            RegisterProperties();
            Evaluation = new ColumnBucklingEvaluation();
            IsLoaded = true;
        }

        public DataAttribute<string> Name { get; set; }

        public int ID { get; set; }
        public NDataAttribute<MaterialType> MatType { get; set; }
        public NDataAttribute<ColumnStructureType> StructureType { get; set; }
        public NDataAttribute<AxialDirection> Direction { get; set; }
        public ObservableCollection<int> ElementIds { get; set; }
        public NDataAttribute<double> MemberLength { get; set; }
        public NDataAttribute<EndConstraints> EndConstraints { get; set; }
        /// <summary>
        /// With IsReference, columns that share one section or evaluation object still share it
        /// after a JSON round trip.
        /// </summary>
        [JsonProperty(IsReference = true)]
        public ColumnSectionDefinition Section { get; set; }
        [JsonProperty(IsReference = true)]
        public ColumnBucklingEvaluation Evaluation { get; set; }

        /// <summary>
        /// Example: ID 3 with the name "C1" gives "3_C1".
        /// </summary>
        [JsonIgnore]
        public override string UniqueID => ID.ToString() + "_" + Name.Value.ToString();
        /// <summary>
        /// Resets every evaluation output, including the error flag, so no stale adequacy or
        /// governing element survives a change of input.
        /// </summary>
        // The column buckling screen reads the column under these names: its name and id, its
        // elements (plates, members, picked ids), its evaluation and results, and its group.
        [JsonIgnore]
        public string ColumnName { get => Name.Value; set => Name.Value = value; }
        [JsonIgnore]
        public string DefinitionName => Name.Value;
        [JsonIgnore]
        public string LinkedToLDR => Name.Value;
        [JsonIgnore]
        public int ColumnId => ID;
        [JsonIgnore]
        public int DisplayOrder => GroupNodeID;
        /// <summary>Checks the property again after its change was taken back.</summary>
        public void RevertPropertyChanges(string propertyName) => ValidateProperty(propertyName);
        public static ColumnDefinition CreateNew() => new ColumnDefinition();
        [JsonIgnore]
        public ObservableCollection<int> PlateIds => ElementIds;
        [JsonIgnore]
        public ObservableCollection<int> PanelOne => ElementIds;
        [JsonIgnore]
        public ObservableCollection<int> Member_Elements => ElementIds;
        [JsonIgnore]
        public ObservableCollection<int> SelectedElementIDs => ElementIds;
        [JsonIgnore]
        public ObservableCollection<int> ElemIds => ElementIds;
        /// <summary>
        /// Setting this property replaces Section itself, not its contents.
        /// </summary>
        [JsonIgnore]
        public ColumnSectionDefinition SectionDefinition { get => Section; set => Section = value; }
        [JsonIgnore]
        public NDataAttribute<ColumnStructureType> ColumnDefinitionType => StructureType;
        [JsonIgnore]
        public ColumnBucklingEvaluation EvaluationData => Evaluation;
        [JsonIgnore]
        public ColumnBucklingEvaluation ColumnBucklingResults => Evaluation;
        [JsonIgnore]
        public ColumnBucklingEvaluation EvaluationResult => Evaluation;
        /// <summary>
        /// This is the live collection of the evaluation, so Clear from ClearEvalResults empties it
        /// here as well.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<ColumnBucklingEvaluationResult> ColumnBucklingEvaluationResults => Evaluation.EvalResults;
        /// <summary>
        /// This reads and writes the same flag that ClearEvalResults sets to false.
        /// </summary>
        [JsonIgnore]
        public bool ColumnBucklingResult { get => Evaluation.ResultPassed; set => Evaluation.ResultPassed = value; }
        /// <summary>The utilisation of each evaluated load case.</summary>
        [JsonIgnore]
        public System.Collections.Generic.IDictionary<int, double> ActionValue => System.Linq.Enumerable.ToDictionary(Evaluation.EvalResults, r => r.LoadCase.Value, r => r.UtilFactor.Value);
        /// <summary>The column's material as its buckling data (the column itself).</summary>
        [JsonIgnore]
        public ColumnDefinition ColumnBucklingData => this;
        /// <summary>
        /// A null value means no material has been chosen, and it reads and writes MatType.Nvalue.
        /// </summary>
        [JsonIgnore]
        public MaterialType? MaterialType { get => MatType.Nvalue; set => MatType.Nvalue = value; }
        /// <summary>The group tree node of the column and the group it names in Patran (prefix and name).</summary>
        public int GroupNodeID { get; set; }
        [JsonIgnore]
        public int GroupOID => GroupNodeID;
        /// <summary>
        /// Always empty, so no prefix is ever added to the group name.
        /// </summary>
        [JsonIgnore]
        public string NamePrefix => string.Empty;
        /// <summary>
        /// A new wrapper is built on each read, but renaming it renames this column.
        /// </summary>
        [JsonIgnore]
        public ColumnGroup Group => new ColumnGroup(this);
        /// <summary>Whether the last evaluation passed, the fields changed since it, and the column's top flange (its opposite the bottom one).</summary>
        public bool Result { get; set; }
        /// <summary>
        /// Each column gets its own list, and it is not serialized.
        /// </summary>
        [JsonIgnore]
        public System.Collections.Generic.List<string> UpdatedFieldList { get; } = new System.Collections.Generic.List<string>();
        /// <summary>
        /// TopAndBottom returns the top flange, and the bottom one is reachable only through its
        /// OppositeFlange.
        /// </summary>
        [JsonIgnore]
        public ColumnFlange Flange { get; } = ColumnFlange.TopAndBottom();
        /// <summary>The actual section's area, axis and weak-axis moduli and plastic moduli (zero until given).</summary>
        public double ActualSection1_Area { get; set; }
        public double ActualSection1_ZAxis { get; set; }
        public double ActualSection1_ZWeak { get; set; }
        public double ActualSection1_PAxis { get; set; }
        public double ActualSection1_PWeak { get; set; }
        /// <summary>
        /// A null name is raised as "Section", so listeners always receive a property name.
        /// </summary>
        public void OnChildPropertyChanged(string propertyName) => OnPropertyChanged(propertyName ?? "Section");
        public void ClearErrors() => ClearValidationErrors();
        /// <summary>
        /// IsDeleted can only be set through this method and is not serialized, so a reloaded
        /// column is not marked deleted.
        /// </summary>
        public void MarkDeleted() => IsDeleted = true;
        [JsonIgnore]
        public bool IsDeleted { get; private set; }

        /// <summary>
        /// After this call the column reads as failed through ColumnBucklingResult until it is
        /// evaluated again.
        /// </summary>
        public void ClearEvalResults()
        {
            Evaluation.EvalResults.Clear();
            Evaluation.MaxNormUtilFactor.ClearValue();
            Evaluation.WorstLoadCase.ClearValue();
            Evaluation.ResultPassed = false;
        }
        /// <summary>
        /// This must run before anything reads Name or the other attributes, because they are null
        /// until assigned here. Each attribute gets ValidateData as its validator and a display
        /// label from the ColumnBucklingLabels resource.
        /// </summary>
        private void RegisterProperties()
        {
            string resourceFile = "Csrs.Resources.ColumnBucklingLabels";
            Name = RegisterNewProperty<string>(Name_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("ColumnNameStag", resourceFile));
            MatType = RegisterNewNullProperty<MaterialType>(MatType_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("MaterialTypeStag", resourceFile));
            StructureType = RegisterNewNullProperty<ColumnStructureType>(StructureType_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("StructureTypeStag", resourceFile));
            Direction = RegisterNewNullProperty<AxialDirection>(Direction_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("DirectionStag", resourceFile));
            MemberLength = RegisterNewNullProperty<double>(MemberLength_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("MemberLengthStag", resourceFile));
            EndConstraints = RegisterNewNullProperty<EndConstraints>(EndConstraints_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("EndConstrainStag", resourceFile));
            NotValidatable.AddRange(new string[] { Name.Name, MatType.Name, StructureType.Name, EndConstraints.Name, MemberLength.Name, Direction.Name });
        }
        /// <summary>
        /// ValidateProperty can replace ErrorInfo by ref, and the base class then receives the
        /// error it chose, or the caller's error if no rule fired.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, GetProperty(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// Rules: Direction is skipped when the structure is a Beam, MemberLength needs a value
        /// above zero, and every other attribute only needs a value. An attribute that passes
        /// leaves ErrorInfo unchanged.
        /// </summary>
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            // Do not validate fields that are not applicable for beams.
            if (prop.Equals(Direction) && StructureType.HasValue && StructureType.Value == ColumnStructureType.Beam)
            {
                return;
            }

            if (prop.Equals(MemberLength))
            {
                // Example: a length of 0.0 or -2.5 fails, 0.1 passes, and an empty length fails
                // before the cast is reached.
                if (!prop.HasValue || (double)prop.Value <= 0.0)
                {
                    // The message joins the display name, the text of error GLC0006 and the column
                    // name formatted by ColumnNameIdStag.
                    string sErrMsg = prop.DisplayName + CsrsFrameworkHelper.GetErrorMessage("GLC0006") + string.Format(CsrsFrameworkHelper.GetResourceText("ColumnNameIdStag", "Csrs.Resources.ColumnBucklingLabels"), Name.Value);
                    ErrorInfo = new CsrsValidationError(prop.Name, "", sErrMsg, "ColumnBucklingModel", allowNavigation: false,
                        Common.CommonEntities.Enumeration.EnumErrorType.ValueCannotBeEmpty,
                        Common.CommonEntities.Enumeration.EnumErrorCategory.UIError, "", "", 0);
                }
            }
            else
            {
                if (!prop.HasValue)
                {
                    // Same message shape as the length check, using error text GLC0008 for a
                    // missing value.
                    string sErrMsg = prop.DisplayName + CsrsFrameworkHelper.GetErrorMessage("GLC0008") + string.Format(CsrsFrameworkHelper.GetResourceText("ColumnNameIdStag", "Csrs.Resources.ColumnBucklingLabels"), Name.Value);
                    ErrorInfo = new CsrsValidationError(prop.Name, "", sErrMsg, "ColumnBucklingModel", allowNavigation: false,
                    Common.CommonEntities.Enumeration.EnumErrorType.ValueCannotBeEmpty,
                    Common.CommonEntities.Enumeration.EnumErrorCategory.UIError, "", "", 0);
                }
            }
        }
    }

    /// <summary>The Patran group of a column: its name is the column's.</summary>
    public class ColumnGroup
    {
        private readonly ColumnDefinition m_column;
        public ColumnGroup(ColumnDefinition column) { m_column = column; }
        public string Name { get => m_column.Name.Value; set => m_column.Name.Value = value; }
    }

    /// <summary>A flange of a column (top or bottom, each the other's opposite): its check result and the fields changed since.</summary>
    public class ColumnFlange
    {
        public bool Result { get; set; }
        public ColumnFlange OppositeFlange { get; private set; }
        public System.Collections.Generic.List<string> UpdatedFieldList { get; } = new System.Collections.Generic.List<string>();

        /// <summary>
        /// The object initializer sets the bottom flange's link back to top, and the assignment
        /// then links top to bottom; the private setter allows both because they run inside the
        /// class.
        /// </summary>
        public static ColumnFlange TopAndBottom()
        {
            var top = new ColumnFlange();
            top.OppositeFlange = new ColumnFlange { OppositeFlange = top };
            return top;
        }
    }
}
