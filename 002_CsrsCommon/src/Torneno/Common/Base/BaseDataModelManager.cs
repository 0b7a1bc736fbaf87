namespace Csrs.Common.Base
{
    /// <summary>
    /// Empty holder with only a parameterless constructor; it carries no state or behaviour of its
    /// own.
    /// </summary>
    public class BaseDataModelManager
    {
        public BaseDataModelManager()
        {
        }
    }
}
