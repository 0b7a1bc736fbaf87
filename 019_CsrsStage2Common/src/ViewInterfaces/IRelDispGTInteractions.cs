/*
 * Group-tree calls that add relative displacement groups and refresh the view after deletes.
 */
using Csrs.DataModel.Entities;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IRelDispGTInteractions
    {
        void LaunchAddNew(RelDispFolderDefinition folder);
        void AddGroup(RelDispFolderDefinition folder, string name);
        void DeleteRefresh();
    }
}
