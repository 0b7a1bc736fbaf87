using System;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// FatigueHotSpotDefinition as the built parts use it (a group node of the fatigue trees). (FatigueHotSpotDefinition.cs belongs to another
    /// version of the program: it rests on members and types known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FatigueHotSpotDefinition : GroupModel
    {
        public FatigueHotSpotDefinition()
        {
        }

        protected FatigueHotSpotDefinition(FatigueHotSpotDefinition group)
            : base(group)
        {
        }

        public override GroupNodeModel Clone()
        {
            return new FatigueHotSpotDefinition(this);
        }
    }
}
