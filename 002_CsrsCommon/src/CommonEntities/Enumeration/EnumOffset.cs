namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumOffset
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid offset reference.
        /// </summary>
        [Localize("Node")]
        Node = 1,
        [Localize("LastStiffener")]
        LastStiffener = 2,
        // Members the data-model entities use.
        EccentricOffset,
        MIDPLATE,
        RelativeOffset,
        // Members the modeler reads.
        [Localize("None")]
        BEFORE = 6,
        // Members the ModelManager pieces use.
        [Localize("None")] Boundary, [Localize("None")] OffsetMiddle,
        [Localize("None")]
        panel = 9,
        [Localize("None")]
        stiffener = 10
    }
}
