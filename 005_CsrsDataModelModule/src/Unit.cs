/*
 * Lists three length units, mm, cm and m, as enum values.
 */
namespace Csrs.DataModelModule
{
    public enum Unit
    {
        mm,
        cm,
        m
    }
}
