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
        // Members the ModelManager pieces use.
        [Localize("None")] Bar, [Localize("None")] Plating, [Localize("None")] Stiffener, [Localize("None")] INNERPLATING
    }
}
