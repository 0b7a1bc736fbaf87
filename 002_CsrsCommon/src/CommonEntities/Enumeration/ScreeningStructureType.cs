using System.ComponentModel;

namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ScreeningStructureType
    {
        /// <summary>
        /// Numbering starts at 1, so OtherDetails is 5.
        /// </summary>
        [Description("Small Opening")]
        SmallOpening = 1,

        [Description("Bracket Toe")]
        BracketToe,

        [Description("H. Stringer Heel")]
        Heel,

        [Description("Hatch Corner")]
        HatchCover,

        [Description("Other Details")]
        OtherDetails,

        // Members the strength fine-mesh screening uses: its whole-structure folder and the shapes of a structure's geometry.
        FineMesh, Quad, Triangle, CircPlate, RndCut, Irreg,

        // The names the strength fine-mesh screening gives the types above.
        BktToe = BracketToe, SmallOpen = SmallOpening, HStringerHeel = Heel, HatchCorner = HatchCover, Others = OtherDetails
    }
}
