using Csrs.Common;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    /// <summary>
    /// Container access of the screening group nodes.
    /// </summary>
    internal static class CommonHelpers
    {
        public static IUnityContainer ResolveContainer()
        {
            return CsrsFrameworkHelper.UnityContainer;
        }
    }
}
