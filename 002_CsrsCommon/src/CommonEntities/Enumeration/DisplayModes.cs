/*
 * Display toggles, one bit each, combined with | into one ulong mask. Bits 0 to 4, 8, 9 and 12 to
 * 47 are in use; bits 5 to 7, 10 and 11 are free.
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    [Flags]
    public enum DisplayModes : ulong
    {
        /// <summary>
        /// HasFlag(None) is true for any mask, so test for no toggle with == None.
        /// </summary>
        None = 0,
        GeometryIDs = 1,
        StrakeIDs = 2,
        StiffenerIDs = 4,
        EppIDs = 8,
        CompartmentIDs = 16,
        /// <summary>
        /// StrakeMaterials starts at 256 (bit 8), leaving bits 5 to 7 unused after CompartmentIDs
        /// (16).
        /// </summary>
        StrakeMaterials = 256,
        StrakeThickness = 512,
        StiffenerMaterials = 4096,
        StiffenerProfiles = 8192,
        EPPDimension = 16384,
        StrakeCorrosion = 32768,
        StiffenerCorrosion = 65536,
        StarBoardSide = 131072,
        StrakeLabels = 262144,
        StiffenerLabels = 524288,
        EppLabels = 1048576,
        CorrosionLabels = 2097152,
        StrakeDimension = 4194304,
        HideNodes = 8388608,
        HideSeams = 16777216,
        HideStiffeners = 33554432,
        Wireframe = 67108864,
        // Members the modeler reads.
        BeamView = 134217728,
        EppDataView = 268435456,
        EppIDView = 536870912,
        FatigueWeightingView = 1073741824,
        /// <summary>
        /// HideSeamView is 2^31, beyond the int range, and the members below reach 2^47, so the
        /// ulong base is required.
        /// </summary>
        HideSeamView = 2147483648,
        HideStiffenerView = 4294967296,
        InputDataView = 8589934592,
        NodeLoadView = 17179869184,
        NodesView = 34359738368,
        PlateDeckView = 68719476736,
        PlateOSideView = 137438953472,
        PlateSttView = 274877906944,
        PlateView = 549755813888,
        SpaceView = 1099511627776,
        StiffenerDeckView = 2199023255552,
        StiffenerFatigueWeightingView = 4398046511104,
        StiffenerSttView = 8796093022208,
        StiffenerView = 17592186044416,
        StrakeView = 35184372088832,
        /// <summary>
        /// XBulkStiffenerView is 2^46 and Origin 2^47; the next new toggle would take 2^48.
        /// </summary>
        XBulkStiffenerView = 70368744177664,
        // The origin marker the shell's viewport toggles show.
        Origin = 140737488355328
    }
}
