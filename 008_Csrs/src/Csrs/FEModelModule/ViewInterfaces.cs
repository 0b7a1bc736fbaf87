namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// The import FE model dialog, as the module registers it.
    /// </summary>
    public interface IImportFEModel
    {
    }

    /// <summary>
    /// The import groups dialog, as the module registers it.
    /// </summary>
    public interface IImportGroupsView
    {
    }
}
