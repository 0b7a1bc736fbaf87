using System;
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
