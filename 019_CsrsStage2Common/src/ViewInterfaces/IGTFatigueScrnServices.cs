/*
 * Creates screening structures in a folder, starts adding new ones, and attaches or detaches
 * Patran event handlers.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IGTFatigueScrnServices
    {
        void CreateFatigueScrnStructure(ScreeningFolderModel folderModel, string structureName);
        void SubscribePatranEvents();
        void UnSubrscribePatranEvents();
        void TriggerAddNew();
    }
}
