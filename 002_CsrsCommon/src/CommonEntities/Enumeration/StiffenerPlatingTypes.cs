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
        None
    }
}
