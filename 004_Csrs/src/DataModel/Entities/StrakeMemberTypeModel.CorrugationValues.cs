using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The members StrakeMemberTypeModel.cs uses and does not declare, and those the LCB
    /// calculations read.
    /// </summary>
    public partial class StrakeMemberTypeModel
    {
        /// <summary>
        /// Thickness (mm) of the bulkhead plate.
        /// </summary>
        public DataAttribute<double> Thickness { get; set; } = new DataAttribute<double>();

        /// <summary>The depth of corrugation, dcg (mm): the dimension d.</summary>
        public DataAttribute<double?> Dcg => DimensionD;

        /// <summary>The member's name (its strake's name).</summary>
        public DataAttribute<string> Name { get; set; } = new DataAttribute<string>(string.Empty);

        /// <summary>
        /// Whether the member-type row is new; SetDefaultValues marks a new row so.
        /// </summary>
        private DataAttribute<bool> isNew = new DataAttribute<bool>(false);

        /// <summary>
        /// The corrugation's web height and face projection, flange width and face projection, and
        /// its bracket (depth and offset, mm), which the plate buckling check takes the panel
        /// breadth from; null where the model holds none.
        /// </summary>
        public DataAttribute<double?> WebHeight { get; set; }
        public DataAttribute<double?> WebFaceProjection { get; set; }
        public DataAttribute<double?> FlangeWidth { get; set; }
        public DataAttribute<double?> FlangeFaceProjection { get; set; }
        public DataAttribute<double?> Bracket { get; set; }
        public DataAttribute<double?> BracketDepth { get; set; }
        public DataAttribute<double?> BracketOffset { get; set; }
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> MaterialId => MaterialID;

        /// <summary>The corrugation's maximum net section modulus (cm3) the LCB thickness steps start from; the model holds none (0).</summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> MaximumNetSectionModulus { get; } = new NDataAttribute<double>(0, "cm3") { DisplayName = "Maximum net section modulus" };
    }
}
