/*
 * Steel kinds 0 to 3, with Total last as 4.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum MaterialType
    {
        MildSteel,

        HTSteel,

        HT36,

        HT40,

        Total
    }
}
