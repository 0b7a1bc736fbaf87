using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// CompartmentInformation as the built entities and the rule calculator use it. (CompartmentInformation.cs belongs to another version of
    /// the program: it rests on members and types known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class CompartmentInformation : BaseItem
    {
        /// <summary>
        /// Id of the compartment in the group tree.
        /// </summary>
        public int BusinessObjectID { get; set; }

        public CompartmentTankType CompartmentTankType { get; set; }

        public DataAttribute<int> CompartmentID { get; set; } = new DataAttribute<int>(0);
    }
}
