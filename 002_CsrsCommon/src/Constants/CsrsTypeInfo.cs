/*
 * Holds assembly-qualified type names in the form full type name, comma, assembly name, which
 * Type.GetType can resolve at run time.
 */
namespace Csrs.Common.Constants
{
    public class CsrsTypeInfo
    {
        public const string ResourceProvider = "Csrs.Common.CsrsResourceProvider,Csrs.Common";
        public const string DialogService = "Csrs.Common.CsrsDialogService,Csrs.Common";
        public const string NavigationMediator = "Csrs.Common.NavigationMediator,Csrs.Common";
        public const string Root = "Csrs.DataModel.Entities.Root,Csrs.DataModelEntities";
    }
}
