using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// SectionModel as the built entities and the rule calculator use it. (SectionModel.cs belongs to another version of
    /// the program: it rests on members and types known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class SectionModel : BaseItem
    {
        private DataAttribute<int> m_sectionID;
        private DataAttribute<string> m_sectionName;

        public SectionModel()
        {
            m_sectionID = RegisterNewProperty<int>("SectionID", ValidateData, null, true, "", EnumInputType.Straight);
            m_sectionName = RegisterNewProperty<string>("SectionName", ValidateData, null, true, "", EnumInputType.Straight);
        }

        public DataAttribute<int> SectionID
        {
            get { return m_sectionID; }
            set { m_sectionID = value; }
        }

        public DataAttribute<string> SectionName
        {
            get { return m_sectionName; }
            set { m_sectionName.Value = value.Value; }
        }

        /// <summary>
        /// The strakes of the section.
        /// </summary>
        public List<StrakeModel> StrakeList { get; set; } = new List<StrakeModel>();

        /// <summary>
        /// Sectional properties (neutral axis height, moments of inertia) and local orientation of
        /// the section, as IntermediateHullGirder.Initialize reads them.
        /// </summary>
        public SectionalProperties m_stiffenerDefinition;
        public Point3D m_LocalOrientation;
    }
}
