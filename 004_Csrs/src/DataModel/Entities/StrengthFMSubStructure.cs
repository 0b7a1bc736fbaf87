using System;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Sub-structure of the strength fine-mesh screening (a group node of the fine-mesh tree, the
    /// twin of FatigueFMSubStructure).
    /// </summary>
    [Serializable]
    public class StrengthFMSubStructure : GroupModel
    {
        /// <summary>
        /// The FE file of the sub-structure's fine mesh (empty when none is given).
        /// </summary>
        public DataAttribute<string> FEMFileName { get; set; } = new DataAttribute<string>(string.Empty);

        /// <summary>How the sub-structure's opening definition was made (a screening folder's own).</summary>
        public Csrs.Common.CommonEntities.Enumeration.OpeningDefType OpenDefScreeningType { get; set; }

        public StrengthFMSubStructure()
        {
        }

        protected StrengthFMSubStructure(StrengthFMSubStructure group)
            : base(group)
        {
        }

        public override GroupNodeModel Clone()
        {
            return new StrengthFMSubStructure(this);
        }
    }
}
