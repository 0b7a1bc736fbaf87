/*
 * Supplies the screening model's dependent model by resolving the shared Root and handing it to
 * SingletonHolder1163.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Singletons;

namespace Csrs.DataModel.Entities
{
    public partial class FineMeshScreeningModel
    {
        public override BaseItem GetDependentModel()
        {
            // Root is resolved again on each call rather than kept.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return SingletonHolder1163.Get(root);
        }
    }
}
