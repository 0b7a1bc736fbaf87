namespace Csrs.Modeler
{
    /// <summary>
    /// The two viewports the frame sketcher draws into, for the side profile and the plan.
    /// </summary>
    public enum EViewports
    {
        LeftView,
        TopView,
        // The section view under the name the transverse viewport's toolbar uses.
        ModelerView = LeftView
    }
}
