/*
 * Lets the group tree refresh a fatigue screening view after structure changes or deletions.
 */
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IFatigueScrnGTInteractions
    {
        void Refresh(StructureDetailType Type, FatigueFMSubStructure structure);
        void RefreshAfterDelete();
    }
}
