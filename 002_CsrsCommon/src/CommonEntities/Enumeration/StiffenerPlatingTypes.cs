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
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        NORMAL,
        [Localize("None")]
        ShellPlating,
        [Localize("None")]
        Stiffener,
        [Localize("None")]
        Symmetrical,
        [Localize("None")]
        TransverselyFramed
    }
}
