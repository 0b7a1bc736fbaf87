/*
 * Five structure types, 0 (TransWebHopper) to 4 (HSTR), each localized under its own name.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum PSMStructureTypesEnum
    {
        [Localize("TransWebHopper")]
        TransWebHopper,
        [Localize("TransWebCOT")]
        TransWebCOT,
        [Localize("TransWebDB")]
        TransWebDB,
        [Localize("TransWebDS")]
        TransWebDS,
        [Localize("HSTR")]
        HSTR
    }
}
