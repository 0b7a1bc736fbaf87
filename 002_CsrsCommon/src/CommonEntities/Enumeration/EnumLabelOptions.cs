namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Ordinals run from 0 to 10 with no flag values, so these do not cast to DisplayModes. For
    /// example, HideNode is 8 here while HideNodes there is 8388608.
    /// </summary>
    public enum EnumLabelOptions
    {
        /// <summary>
        /// Node IDs
        /// </summary>
        NodeID,

        /// <summary>
        /// Strake Labels
        /// </summary>
        Strake,
     
        /// <summary>
        /// Stiffener Labels
        /// </summary>
        Stiffener,

        /// <summary>
        /// EPP Labels
        /// </summary>
        EPP,
 
        /// <summary>
        /// Corrosion Labels
        /// </summary>
        Corrosion,

        /// <summary>
        /// Strake Corrosion
        /// </summary>
        StrakeCorrosion,

        /// <summary>
        /// Stiffener Corrosion
        /// </summary>
        StiffenerCorrosion,

        /// <summary>
        /// Dimension
        /// </summary>
        Dimension,

        /// <summary>
        /// Hides the node
        /// </summary>
        HideNode,

        /// <summary>
        /// Hides the seam
        /// </summary>
        HideSeam,

        /// <summary>
        /// Hides the stiffener
        /// </summary>
        HideStiffener,

        // Labels the shell's ribbon menu resets.
        Cases, Additionalforces, PSM, StiffenerInput, Stiffenerdimension, Materials, Thermal, Postview, TransverseFraming, Contours, UltimateEnvelope
    }
}
