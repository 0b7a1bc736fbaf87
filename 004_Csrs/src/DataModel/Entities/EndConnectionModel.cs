/*
 * Holds the parameters of one end connection as attribute objects on top of BaseItem: identifying
 * data (resource type, rule ID, connection type, ID, description, flip flag), theta and a long set
 * of Double dimensions, plus three plain fields for modeling use and a tripping bracket. Each
 * property only returns or replaces its backing field, with no checks or side effects, so setting
 * a property swaps the attribute object itself rather than its value. Most dimensions use
 * NDataAttribute<Double>, while theta, Bhd and Bhda use DataAttribute<Double>, so callers must
 * supply the wrapper type each property declares.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities.Model.Resources.Validation;
using System;

namespace Csrs.DataModel.Entities
{
    public partial class EndConnectionModel : BaseItem
    {
        #region Members
        /// <summary>
        /// m_ruleID holds an EnumRuleID and m_type an EndConnectionType as two separate attributes;
        /// the properties below never check one against the other.
        /// </summary>
        private DataAttribute<ResourceType> m_resourceType;
        private DataAttribute<EnumRuleID> m_ruleID;
        private DataAttribute<EndConnectionType> m_type;
        private DataAttribute<Int32> m_endConnectionID;
        private DataAttribute<String> m_description;
        private DataAttribute<Boolean> m_flip;
        /// <summary>
        /// All dimension fields use Double, so a size such as 12.5 can be stored, unlike the int
        /// sizes of CutoutModel. Every one except m_theta, m_bhd and m_bhda is an
        /// NDataAttribute&lt;Double&gt;; those three are DataAttribute&lt;Double&gt;.
        /// </summary>
        private NDataAttribute<Double> m_r1;
        private DataAttribute<Double> m_theta;
        private NDataAttribute<Double> m_la;
        private NDataAttribute<Double> m_ha;
        private NDataAttribute<Double> m_h1;
        private NDataAttribute<Double> m_h2;
        private NDataAttribute<Double> m_l3;
        private NDataAttribute<Double> m_ra;
        private NDataAttribute<Double> m_lf;
        private NDataAttribute<Double> m_hf;
        private NDataAttribute<Double> m_rf;
        private NDataAttribute<Double> m_h3;
        private NDataAttribute<Double> m_h4;
        private DataAttribute<Double> m_bhd;
        private NDataAttribute<Double> m_hb;
        private NDataAttribute<Double> m_l1;
        private NDataAttribute<Double> m_l2;
        private DataAttribute<Double> m_bhda;
        private NDataAttribute<Double> m_dw;
        private NDataAttribute<Double> m_d1;
        private NDataAttribute<Double> m_dwc;
        private NDataAttribute<Double> m_lh;
        private NDataAttribute<Double> m_hs;
        private NDataAttribute<Double> m_rh;

        /// <summary>
        /// Whether end connection is used in modeling or not
        /// </summary>
        private bool m_isUsedInModeling;

        /// <summary>
        /// End Connection used count
        /// </summary>
        private int m_UsedInModelingCnt;

        private bool m_hasTrippingBracket;

        #endregion

        #region Constructor
        #endregion

        #region Properties
        /// <summary>
        /// Each property below is a bare pass-through: the getter returns the stored attribute
        /// object and the setter replaces it with no null check, so assigning null makes the
        /// property return null.
        /// </summary>
        public DataAttribute<ResourceType> ResourceType
        {
            get { return m_resourceType; }
            set { m_resourceType = value; }
        }

        public DataAttribute<EndConnectionType> Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        public DataAttribute<EnumRuleID> RuleID
        {
            get { return m_ruleID; }
            set { m_ruleID = value; }
        }
        public DataAttribute<Int32> EndConnectionID
        {
            get { return m_endConnectionID; }
            set { m_endConnectionID = value; }
        }
        public DataAttribute<String> Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public DataAttribute<bool> Flip
        {
            get { return m_flip; }
            set { m_flip = value; }
        }

        /// <summary>
        /// The dimension properties are listed in a different order from their fields, but each
        /// reads and writes only the field with the matching name, e.g. DW uses m_dw and R1 uses
        /// m_r1.
        /// </summary>
        public NDataAttribute<Double> DW
        {
            get { return m_dw; }
            set { m_dw = value; }
        }
        public DataAttribute<Double> theta
        {
            get { return m_theta; }
            set { m_theta = value; }
        }
        public NDataAttribute<Double> LA
        {
            get { return m_la; }
            set { m_la = value; }
        }
        public NDataAttribute<Double> L3
        {
            get { return m_l3; }
            set { m_l3 = value; }
        }
        public NDataAttribute<Double> HA
        {
            get { return m_ha; }
            set { m_ha = value; }
        }
        public NDataAttribute<Double> H1
        {
            get { return m_h1; }
            set { m_h1 = value; }
        }
        public NDataAttribute<Double> H2
        {
            get { return m_h2; }
            set { m_h2 = value; }
        }
        public NDataAttribute<Double> RA
        {
            get { return m_ra; }
            set { m_ra = value; }
        }
        public NDataAttribute<Double> LF
        {
            get { return m_lf; }
            set { m_lf = value; }
        }
        public NDataAttribute<Double> HF
        {
            get { return m_hf; }
            set { m_hf = value; }
        }
        public NDataAttribute<Double> RF
        {
            get { return m_rf; }
            set { m_rf = value; }
        }
        public NDataAttribute<Double> H3
        {
            get { return m_h3; }
            set { m_h3 = value; }
        }
        public NDataAttribute<Double> H4
        {
            get { return m_h4; }
            set { m_h4 = value; }
        }
        public DataAttribute<Double> Bhd
        {
            get { return m_bhd; }
            set { m_bhd = value; }
        }
        public NDataAttribute<Double> HB
        {
            get { return m_hb; }
            set { m_hb = value; }
        }

        public NDataAttribute<double> D1
        {
            get { return m_d1; }
            set { m_d1 = value; }
        }
        public NDataAttribute<Double> HS
        {
            get { return m_hs; }
            set { m_hs = value; }
        }
        public NDataAttribute<Double> R1
        {
            get { return m_r1; }
            set { m_r1 = value; }
        }
        public NDataAttribute<Double> L1
        {
            get { return m_l1; }
            set { m_l1 = value; }
        }
        public NDataAttribute<Double> L2
        {
            get { return m_l2; }
            set { m_l2 = value; }
        }
        public DataAttribute<Double> Bhda
        {
            get { return m_bhda; }
            set { m_bhda = value; }
        }

        public NDataAttribute<Double> Dwc
        {
            get { return m_dwc; }
            set { m_dwc = value; }
        }

        public NDataAttribute<Double> LH
        {
            get { return m_lh; }
            set { m_lh = value; }
        }
        public NDataAttribute<Double> RH
        {
            get { return m_rh; }
            set { m_rh = value; }
        }

        /// <summary>
        /// Whether this end connection is used in modeling or not
        /// </summary>
        public bool IsUsedInModeling
        {
            // IsUsedInModeling and UsedInModelingCount are separate fields, and neither setter
            // updates the other, so a count of 0 with the flag true, or a count of 3 with the flag
            // false, can occur unless callers keep them consistent.
            get { return m_isUsedInModeling; }
            set { m_isUsedInModeling = value; }
        }

        /// <summary>
        /// How many times the end connection is used in modeling
        /// </summary>
        public int UsedInModelingCount
        {
            get { return m_UsedInModelingCnt; }
            set { m_UsedInModelingCnt = value; }
        }

        /// <summary>
        /// This is a plain bool rather than an attribute wrapper, so it holds its value directly
        /// and reads false until set; setting it changes no dimension attribute.
        /// </summary>
        public bool HasTrippingBracket
        { 
            get { return m_hasTrippingBracket; }
            set { m_hasTrippingBracket = value; } 
        }


        #endregion

        #region Methods

        #endregion
    }
}
