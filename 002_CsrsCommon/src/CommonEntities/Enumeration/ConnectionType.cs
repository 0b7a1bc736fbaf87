namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ConnectionType
    {
        /// <summary>
        /// The first member is named Start but is labelled "None" for display.
        /// </summary>
        [Localize("None")]
        Start,

        [Localize("Line")]
        Line,

        [Localize("Arc")]
        Arc,

        [Localize("Spline")]
        Spline,
        // Members the data-model entities use.
        ClockwiseArc,
        Splined,
        // Members the ModelManager pieces use.
        [Localize("None")] CONNECTION_CONTINUOUS, [Localize("None")] CONNECTION_NONE, [Localize("None")] CONNECTION_END, [Localize("None")] Connected, [Localize("None")] CONNECTION_START,
        // Members the modeler reads.
        [Localize("None")]
        Fillet = 11,
        [Localize("None")]
        Polyline = 12
    }
}
