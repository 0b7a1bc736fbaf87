/*
 * Report formats Pdf (0), the default, and Word (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ReportFormatType
    {
        Pdf,

        Word
    }
}
