using Csrs.Stage2.Common.Enumerations;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// Represents the interface interfact with FEM view.
    /// </summary>
    public interface IFEMView
    {
        /// <summary>
        /// Set the view mode of FEM view.
        /// </summary>
        /// <param name="femViewMode">FEM view mode</param>
        void SetFEMViewMode(EnumFEMViewMode femViewMode);
    }
}
