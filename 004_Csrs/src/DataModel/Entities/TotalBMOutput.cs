using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines BM output for all Load condition for particular frame
    /// </summary>
    public class TotalBMOutput : BaseItem
    {
        private NDataAttribute<int> m_frameNumber;
        private NDataAttribute<int> m_offset;
        private NDataAttribute<double> m_xLRatio;
        private NDataAttribute<double> m_x;

        private ObservableDictionary<EnumDesignLoadScenario, TotalBMItem> m_BMItem;

        private DataAttribute<double> m_fsw;
        private DataAttribute<double> m_fm;

        /// <summary>
        /// Constructor
        /// </summary>
        public TotalBMOutput()
        {
            // Marked as Info because this class holds calculated results rather than user input.
            ModelType = EnumModelType.Info;
            // The trailing false registers these location fields as not required, unlike the
            // required count in SteelCoilModel.
            m_frameNumber = RegisterNewNullProperty<int>(nameof(FrameNumber), ValidateData, "Frame Number", false);
            // Offset is in millimetres, while X is the coordinate of the calculation point.
            m_offset = RegisterNewNullProperty<int>(nameof(Offset), ValidateData, "Offset", "mm");
            m_xLRatio = RegisterNewNullProperty<double>(nameof(XLRatio), ValidateData, "X/LRatio",false);
            m_x = RegisterNewNullProperty<double>(nameof(X), ValidateData, "x-coordinate of calculation point with respect to coordinate system,x",false);

            // The scenario dictionary is not created here; BMItem stays null until it is assigned,
            // so callers must set it before reading it.
            m_BMItem = null;

            // Fsw and Fm are non-nullable attributes and always hold a value, with their default
            // before a calculation sets them.
            m_fsw = RegisterNewProperty<double>(nameof(Fsw), ValidateData, "Distribution factor along the ship length, f_sw ", "-");
            m_fm = RegisterNewProperty<double>(nameof(Fm), ValidateData, "Coefficient, f_m", "-");
        }

        /// <summary>
        /// corresonding  Frame Number
        /// </summary>
        public NDataAttribute<int> FrameNumber
        {
            get => m_frameNumber;
            set { m_frameNumber = value; }
        }

        /// <summary>
        /// corresonding  Offset
        /// </summary>
        public NDataAttribute<int> Offset
        {
            get => m_offset;
            set { m_offset = value; }
        }

        /// <summary>
        /// corresonding X Ratio
        /// </summary>
        public NDataAttribute<double> XLRatio
        {
            get => m_xLRatio;
            set { m_xLRatio = value; }
        }
        /// <summary>
        /// corresonding X Value
        /// </summary>
        public NDataAttribute<double> X
        {
            get => m_x;
            set { m_x = value; }
        }

        /// <summary>
        /// TotalBMItem => corresponding to each Load Scenario
        /// </summary>
        public ObservableDictionary<EnumDesignLoadScenario, TotalBMItem> BMItem
        {
            get { return m_BMItem; }
            set { m_BMItem = value; }
        }

        /// <summary>
        /// distribution factor along ship length , fsw
        /// </summary>
        public DataAttribute<double> Fsw
        {
            get => m_fsw;
            set { m_fsw = value; }
        }


        /// <summary>
        /// coefficient , fm
        /// </summary>
        public DataAttribute<double> Fm
        {
            get => m_fm;
            set { m_fm = value; }
        }

        /// <summary>
        /// Accepts the rule calculator for the cs based design load scenario
        /// </summary>
        /// <param name="calculator"></param>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            // Visitor dispatch: the calculator fills in this frame's values, and the work depends
            // on the concrete calculator passed in.
            calculator.DoRuleSetOperation(this);
        }
    
        /// <summary>The report charts' names: the moment factor, the items by scenario and the position.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> BMFactor => new DataAttribute<double?>(Fm.Value);
        [Newtonsoft.Json.JsonIgnore]
        public ObservableDictionary<EnumDesignLoadScenario, TotalBMItem> TotalBMItems => BMItem;
        [Newtonsoft.Json.JsonIgnore]
        public double XL => X.Value;
}
}
