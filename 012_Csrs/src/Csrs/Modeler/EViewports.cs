namespace Csrs.Modeler
{
    /// <summary>
    /// The two viewports the frame sketcher draws into, for the side profile and the plan.
    /// </summary>
    public enum EViewports
    {
        LeftView,
        TopView
    }
}
