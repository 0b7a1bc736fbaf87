using System;

namespace Csrs.Modeler.Enum
{
    /// <summary>
    /// Enum the toolbars
    /// </summary>
    [FlagsAttribute]
    public enum EToolBars
    {
        /// <summary>
        /// OffsetButton
        /// </summary>
        OffsetButton = 0x0001,

        /// <summary>
        /// LineButton
        /// </summary>
        LineButton = 0x0002,

        /// <summary>
        /// ArcButton
        /// </summary>
        ArcButton = 0x0004,

        /// <summary>
        /// FilletButton
        /// </summary>
        FilletButton = 0x0008,

        /// <summary>
        /// SeamButton
        /// </summary>
        SeamButton = 0x0010,

        /// <summary>
        /// StiffenerButton
        /// </summary>
        StiffenerButton = 0x0020,

        /// <summary>
        /// TrippingBracketButton
        /// </summary>
        TrippingBracketButton = 0x0040,

        /// <summary>
        /// ManualSelectButton
        /// </summary>
        ManualSelectButton = 0x0080,

        /// <summary>
        /// RadialSelectButton
        /// </summary>
        RadialSelectButton = 0x0100,

        // The same buttons under the names the transverse viewport's toolbar reads.
        Offset = OffsetButton,
        Line = LineButton,
        Arc = ArcButton,
        Fillet = FilletButton,
        Seam = SeamButton,
        Stiffener = StiffenerButton,
        Tripper = TrippingBracketButton,
    }
}
