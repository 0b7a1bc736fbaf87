using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Grouping results for one stiffener group: average, maximum and net required web thickness
    /// and section modulus.
    /// </summary>
    public class LSStiffenerGroup : BaseItem
    {
        /// <summary>
        /// Group ID from stiffener module. 
        /// </summary>
        private int m_groupId;

        /// <summary>
        /// Average of Net Effective Thickness
        /// </summary>
        private DataAttribute<double> m_twGrpAvg;

        /// <summary>
        /// Maximum of  Net Effective Thickness
        /// </summary>
        private DataAttribute<double> m_twGrpMax;

        /// <summary>
        /// Group Net Effective Thickness
        /// </summary>
        private DataAttribute<double> m_twGrpNet;

        /// <summary>
        /// Max Group Neteffective thickness
        /// </summary>
        private DataAttribute<double> m_maxNetTw;

        /// <summary>
        /// Max Z Group 
        /// </summary>
        private DataAttribute<double> m_maxNetZ;

        /// <summary>
        /// Group Section Modulus
        /// </summary>
        private DataAttribute<double> m_zGrpAvg;

        /// <summary>
        /// Maximum of Group Sectional Modulus
        /// </summary>
        private double m_zGrpMax;

        /// <summary>
        /// Group Net Section Modulus
        /// </summary>
        private DataAttribute<double> m_zGrpNet;

        /// <summary>
        /// IDs of the stiffeners in the group; empty until filled.
        /// </summary>
        private List<int> m_stiffIds;

        /// <summary>
        /// Child constructor for stiffner group
        /// </summary>
        public LSStiffenerGroup()
        {
            m_groupId = 0;
            m_twGrpAvg = new DataAttribute<double>(0, "Average required net web thickness within the group", string.Format("mm"));
            // Unlike the other attributes this has an empty description, so it shows without a
            // caption.
            m_twGrpMax = new DataAttribute<double>(0, "", "mm");
            // Holds 90% of the group's maximum required net web thickness, e.g. a maximum of 12 mm
            // gives 10.8 mm.
            m_maxNetTw = new DataAttribute<double>(0, "90% of maximum required net web thickness within the group", string.Format("mm"));
            m_twGrpNet = new DataAttribute<double>(0, "Required  Net web thickness due to grouping requirements, tw-group", string.Format("mm"));
            // Section modulus labels carry the unit "mm" although a modulus is a volume; the unit
            // is only a display string.
            m_zGrpAvg = new DataAttribute<double>(0, "Average required net section modulus within the group", "mm");
            // Holds 90% of the group's maximum required net section modulus, e.g. a maximum of 500
            // gives 450.
            m_maxNetZ = new DataAttribute<double>(0, "90% of maximum required net section modulus within the group", "mm");
            // Unlike the other group values this is a plain double, so it has no label or unit of
            // its own.
            m_zGrpMax = 0;
            m_zGrpNet = new DataAttribute<double>(0, "Required  net section modulus due to grouping requirements, Z-group", "mm");
            m_stiffIds = new List<int>();
        }
        /// <summary>
        /// Group ID
        /// </summary>
        public int GroupId
        {
            get { return m_groupId; }
            set { m_groupId = value; }
        }

        /// <summary>
        /// Group Sectional Modulus (Avg.)
        /// </summary>
        public DataAttribute<double> ZGrpAvg
        {
            get { return m_zGrpAvg; }
            set { m_zGrpAvg = value; }
        }

        /// <summary>
        /// Group Sectional Modulus (Max.)
        /// </summary>
        public double ZGrpMax
        {
            get { return m_zGrpMax; }
            set { m_zGrpMax = value; }
        }

        /// <summary>
        /// Group Sectional Modulus (Net.)
        /// </summary>
        public DataAttribute<double> ZGrpNet
        {
            get { return m_zGrpNet; }
            set { m_zGrpNet = value; }
        }


        /// <summary>
        /// Group Net Effective Thickness (Avg.)
        /// </summary>
        public DataAttribute<double> TwGrpAvg
        {
            get { return m_twGrpAvg; }
            set { m_twGrpAvg = value; }
        }

        /// <summary>
        /// Group Net Effective Thickness (Max.)
        /// </summary>
        public DataAttribute<double> TwGrpMax
        {
            get { return m_twGrpMax; }
            set { m_twGrpMax = value; }
        }

        /// <summary>
        ///  Max Group Neteffective thickness
        /// </summary>
        public DataAttribute<double> MaxNetTw
        {
            get { return m_maxNetTw; }
            set { m_maxNetTw = value; }
        }

        /// <summary>
        /// Max Z Group 
        /// </summary>
        public DataAttribute<double> MaxNetZ
        {
            get { return m_maxNetZ; }
            set { m_maxNetZ = value; }
        }

        /// <summary>
        /// Group Net Effective Thickness (Net.)
        /// </summary>
        public DataAttribute<double> TwGrpNet
        {
            get { return m_twGrpNet; }
            set { m_twGrpNet = value; }
        }
        public List<int> StiffIds
        {
            get { return m_stiffIds; }
            set { m_stiffIds = value; }
        }
    }
}
