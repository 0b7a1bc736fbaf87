using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// This is a bit mask, so combine options with |. Bits 32 to 128 and 1024 to 2048 are
    /// unassigned. For example, GeometryIDs | StrakeIDs = 3.
    /// </summary>
    [Flags]
    public enum DisplayModes
    {
        None = 0,
        GeometryIDs = 1,
        StrakeIDs = 2,
        StiffenerIDs = 4,
        EppIDs = 8,
        CompartmentIDs = 16,
        StrakeMaterials = 256,
        StrakeThickness = 512,
        StiffenerMaterials = 4096,
        StiffenerProfiles = 8192,
        EPPDimension = 16384,
        StrakeCorrosion = 32768,
        StiffenerCorrosion = 65536,
        /// <summary>
        /// The StarBoardSide bit and the Hide bits sit in the same mask as the label options, so
        /// clearing the whole mask also resets them.
        /// </summary>
        StarBoardSide = 131072,
        StrakeLabels = 262144,
        StiffenerLabels = 524288,
        EppLabels = 1048576,
        CorrosionLabels = 2097152,
        StrakeDimension = 4194304,
        HideNodes = 8388608,
        HideSeams = 16777216,
        HideStiffeners = 33554432,
        Wireframe = 67108864
    }
}
