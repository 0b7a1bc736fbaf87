using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's ProjectModel, as a model of Root, with the attributes the built parts read (registered as ProjectModel.cs
    /// registers them). (ProjectModel.cs belongs to another version of the program: its validation rests on BaseController,
    /// LifeTimeController, ShipType.Commercial, ShipType.Naval and DataAttribute.Value() known nowhere in this program, and
    /// is not built.)
    /// </summary>
    [Serializable]
    public class ProjectModel : BaseItem
    {
        private DataAttribute<string> m_ProjName;
        private DataAttribute<string> m_ProjWorkingFolder;
        private DataAttribute<ShipType?> m_ShipType;
        private DataAttribute<DateTime?> m_ContractDate;

        public ProjectModel()
        {
            m_ProjName = RegisterNewProperty<string>("ProjectName", ValidateData, "Project name", true);
            m_ProjWorkingFolder = RegisterNewProperty<string>("ProjectFolder", ValidateData, "Project folder", true);
            m_ShipType = RegisterNewProperty<ShipType?>("ShipType", ValidateData, "Ship type", true);
            m_ContractDate = RegisterNewProperty<DateTime?>("ContractDate", ValidateData, "The Contract date", true);
        }

        public DataAttribute<string> ProjectName
        {
            get { return m_ProjName; }
            set { m_ProjName = value; }
        }

        public DataAttribute<string> ProjectFolder
        {
            get { return m_ProjWorkingFolder; }
            set { m_ProjWorkingFolder = value; }
        }

        public DataAttribute<ShipType?> ShipType
        {
            get { return m_ShipType; }
            set { m_ShipType = value; }
        }

        public DataAttribute<HullType?> HullType { get; set; } = new DataAttribute<HullType?>();

        public DataAttribute<DateTime?> ContractDate
        {
            get { return m_ContractDate; }
            set { m_ContractDate = value; }
        }
    }
}
