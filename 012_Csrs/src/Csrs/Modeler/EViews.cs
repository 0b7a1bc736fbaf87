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
        ReportsView,
        // Names the 015 report graphics and the 010 deck-loading view pass to the viewers.
        ContactDiagram,
        TwoDimModeler = TwoDimensionalModelerView
    }
}
