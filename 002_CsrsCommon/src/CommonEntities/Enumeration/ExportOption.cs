/*
 * Export targets 0 to 3; FemapCsv and PatranDb alias FEMAPCsv and PatranDB.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ExportOption
    {
        Excel,
        FEMAPCsv,
        PatranDB,
        None,
        FemapCsv = FEMAPCsv, PatranDb = PatranDB
    }
}
