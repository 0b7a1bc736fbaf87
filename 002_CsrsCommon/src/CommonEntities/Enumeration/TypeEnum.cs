/*
 * Two-valued code: EPP is 0, Compartment is 1.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum TypeEnum
    {
        EPP = 0,
        Compartment = 1
    }
}
