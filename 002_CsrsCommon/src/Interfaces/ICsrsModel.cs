namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// A model of the root that can be switched off. Written from its one caller
    /// (BoundaryConditionsModel.HasModelError), with the one member it calls.
    /// </summary>
    public interface ICsrsModel
    {
        /// <summary>
        /// True when the model is in use for the current ship.
        /// </summary>
        bool IsEnable();
    }
}
