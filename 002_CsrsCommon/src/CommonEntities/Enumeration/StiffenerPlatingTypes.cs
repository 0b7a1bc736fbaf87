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
        Hard = 100,
        Soft,
        VSoft,
        Unknown,
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        NORMAL = 3,
        [Localize("None")]
        ShellPlating = 4,
        [Localize("None")]
        Stiffener = 5,
        [Localize("None")]
        Symmetrical = 6,
        [Localize("None")]
        TransverselyFramed = 7,
        // Members the ModelManager pieces use.
        [Localize("None")] Bar, [Localize("None")] Plating, [Localize("None")] INNERPLATING,
        // The unstiffened (flat) plating the plate buckling check tells apart.
        [Localize("None")] Flat,
        // The ultimate strength's name for the longitudinally stiffened panels it identifies stiffened plates on.
        PSP = Longitudinal
    }
}
