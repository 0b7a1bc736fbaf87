namespace Csrs.Modeler
{
    /// <summary>
    /// The screens of the modeler that can be shown in the shell.
    /// </summary>
    public enum EViews
    {
        TwoDimensionalModelerView,
        LongFrame2DView,
        WebFrame2DView,
        BulkHead2DView,
        Compartment2DView,
        ShearForce2DGraphView,
        BendingMoment2DGraphView,
        AssessmentModelerView,
        ReportsView
    }
}
