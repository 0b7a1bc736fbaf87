namespace Csrs.Common.Base
{
    /// <summary>
    /// Base of the data model managers; Container is the program's container, which they resolve
    /// the models through.
    /// </summary>
    public class BaseDataModelManager
    {
        public BaseDataModelManager()
        {
        }

        protected static Unity.IUnityContainer Container => CsrsFrameworkHelper.UnityContainer;
    }
}
