/*
 * Summary (0), the default, or Intermediate (1) report.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ReportType
    {
        Summary,
        Intermediate
    }
}
