/*
 * Creates fatigue assessment groups and hot spots in a folder, and attaches or detaches the Patran
 * event handlers.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IGTFatigueAssessmentServices
    {
        void CreateFatigueAssessmentGroup(FolderModel folder, string foldername);
        void CreateFatigueHotSpot(FolderModel folder, string grpname);
        void SubscribePatranEvents();
        void UnSubrscribePatranEvents();
    }
}
