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
    /// <summary>
    /// Serialized by reference so a definition shared by several objects is written once and keeps
    /// its identity when read back.
    /// </summary>
    [Serializable, JsonObject(IsReference = true)]
    public class ColumnDefinition : BaseItem
    {
        public const string Name_Prop = "Name";
        public const string MatType_Prop = "MatType";
        public const string StructureType_Prop = "StructureType";
        public const string Direction_Prop = "Direction";
        public const string MemberLength_Prop = "MemberLength";
        public const string EndConstraints_Prop = "EndConstraints";

        /// <summary>
        /// Properties must be registered before validation can look them up by key, and the
        /// evaluation exists from the start so ClearEvalResults has something to clear.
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
        [JsonProperty(IsReference = true)]
        public ColumnSectionDefinition Section { get; set; }
        [JsonProperty(IsReference = true)]
        public ColumnBucklingEvaluation Evaluation { get; set; }

        [JsonIgnore]
        public override string UniqueID => ID.ToString() + "_" + Name.Value.ToString();
        /// <summary>
        /// Resets every evaluation output, including the error flag, so no stale adequacy or
        /// governing element survives a change of input.
        /// </summary>
        public void ClearEvalResults()
        {
            Evaluation.EvalResults.Clear();
            Evaluation.MaxNormUtilFactor.ClearValue();
            Evaluation.WorstLoadCase.ClearValue();
            Evaluation.ResultPassed = false;
        }
        private void RegisterProperties()
        {
            string resourceFile = "Csrs.Resources.ColumnBucklingLabels";
            Name = RegisterNewProperty<string>(Name_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("ColumnNameStag", resourceFile));
            MatType = RegisterNewNullProperty<MaterialType>(MatType_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("MaterialTypeStag", resourceFile));
            StructureType = RegisterNewNullProperty<ColumnStructureType>(StructureType_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("StructureTypeStag", resourceFile));
            Direction = RegisterNewNullProperty<AxialDirection>(Direction_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("DirectionStag", resourceFile));
            MemberLength = RegisterNewNullProperty<double>(MemberLength_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("MemberLengthStag", resourceFile));
            EndConstraints = RegisterNewNullProperty<EndConstraints>(EndConstraints_Prop, ValidateData, CsrsFrameworkHelper.GetResourceText("EndConstrainStag", resourceFile));
            // All six registered properties go into the exclusion list together; a new property
            // registered here should be added to it as well.
            NotValidatable.AddRange(new string[] { Name.Name, MatType.Name, StructureType.Name, EndConstraints.Name, MemberLength.Name, Direction.Name });
        }
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, GetProperty(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// MemberLength must be present and strictly positive, so 0.0 or a negative length is
        /// rejected; every other property only needs a value.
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
                if (!prop.HasValue || (double)prop.Value <= 0.0)
                {
                    // The message is the field label, a resource text and the column name, so the
                    // user can tell which column failed.
                    string sErrMsg = prop.DisplayName + CsrsFrameworkHelper.GetErrorMessage("GLC0006") + string.Format(CsrsFrameworkHelper.GetResourceText("ColumnNameIdStag", "Csrs.Resources.ColumnBucklingLabels"), Name.Value);
                    // Errors are not published and are reported as UI errors tied to the current
                    // project.
                    ErrorInfo = new CsrsValidationError(prop.Name, "", sErrMsg, "ColumnBucklingModel", allowNavigation: false,
                        Common.CommonEntities.Enumeration.EnumErrorType.ValueCannotBeEmpty,
                        Common.CommonEntities.Enumeration.EnumErrorCategory.UIError, "", "", 0);
                }
            }
            else
            {
                if (!prop.HasValue)
                {
                    string sErrMsg = prop.DisplayName + CsrsFrameworkHelper.GetErrorMessage("GLC0008") + string.Format(CsrsFrameworkHelper.GetResourceText("ColumnNameIdStag", "Csrs.Resources.ColumnBucklingLabels"), Name.Value);
                    ErrorInfo = new CsrsValidationError(prop.Name, "", sErrMsg, "ColumnBucklingModel", allowNavigation: false,
                    Common.CommonEntities.Enumeration.EnumErrorType.ValueCannotBeEmpty,
                    Common.CommonEntities.Enumeration.EnumErrorCategory.UIError, "", "", 0);
                }
            }
        }
    }
}
