/*
 * Lets the group tree ask a view to reload its models.
 */
namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IGTDeleteModel
    {
        void RefreshModels();
    }
}
