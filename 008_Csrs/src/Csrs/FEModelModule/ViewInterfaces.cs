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

    /// <summary>
    /// The model and group tree view, as the module registers it.
    /// </summary>
    public interface IModelTreeView
    {
    }

    /// <summary>
    /// The add model view, as its code-behind declares it.
    /// </summary>
    public interface IAddModel
    {
    }
}
