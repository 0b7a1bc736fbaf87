/*
 * Creates fine mesh structures in a folder, either by name or from an imported opening, and
 * attaches or detaches Patran event handlers.
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IGTFineMeshServices
    {
        void CreateFMStructure(ScreeningFolderModel folderModel, string finemeshStructure);
        void CreateFMStructure(ScreeningFolderModel folderModel, StrengthFMSubStructure importedOpening);
        void SubscribePatranEvents();
        void UnSubrscribePatranEvents();
    }
}
