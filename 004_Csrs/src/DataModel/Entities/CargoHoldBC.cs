using Csrs.Common.Base;
using Csrs.Common.Services;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Groups the hold rule definitions and the additional hold settings. Both start null until
    /// assigned.
    /// </summary>
    public class CargoHoldBC : BaseItem
    {
        private ObservableCollectionExtention<CHRuleDefine> m_cHRuleDefineColl;
        private CHAdditional m_cHAdditional;

        public CargoHoldBC()
        {
            this.m_cHRuleDefineColl = null;
            this.m_cHAdditional = null;
        }

        /// <summary>
        /// The hold rule rows (CHRuleDefineColl), as the cargo tank checks name them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<CHRuleDefine> CTBCColl
        {
            get { return CHRuleDefineColl; }
        }

        public ObservableCollectionExtention<CHRuleDefine> CHRuleDefineColl
        {

            get
            {
                return this.m_cHRuleDefineColl;
            }
            set
            {
                this.m_cHRuleDefineColl = value;
                // The setters set parents so that children report to this object. Assigning a
                // field directly would skip that.
                this.SetParent<CHRuleDefine>(value);
            }
        }

        /// <summary>
        /// The location the validator names in the messages of the hold rows ("{0} at " + Location).
        /// </summary>
        public string Location { get; set; }

        /// <summary>The rule rows and the additional holds (CHRuleDefineColl, CHAdditional), as the cargo hold view names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<CHRuleDefine> RuleDefine => CHRuleDefineColl;
        [Newtonsoft.Json.JsonIgnore]
        public CHAdditional AdditionalLoadCases => CHAdditional;

        public CHAdditional CHAdditional
        {
            get
            {
                return this.m_cHAdditional;
            }
            set
            {
                this.m_cHAdditional = value;
                this.SetParent(value);
            }
        }
    }
}
