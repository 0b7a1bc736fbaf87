namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum StiffenerPlatingTypes
    {
        /// <summary>
        /// The Localize keys are prefixed with Epp and so differ from the member names.
        /// </summary>
        [Localize("EppLongitudinal")]
        Longitudinal,
        [Localize("EppTransverse")]
        Transverse,
        [Localize("None")]
        None,
        // The plating kinds the modeler reads (hard corners, stiffened plate lengths).
        Hard,
        Soft,
        VSoft,
        Unknown
    }
}
