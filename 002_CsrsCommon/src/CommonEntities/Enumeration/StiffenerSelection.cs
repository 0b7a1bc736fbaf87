/*
 * Group (0) or single (1) selection, plus SelectEnd (2) and SelectSpan (3).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum StiffenerSelection
    {
        GroupSelection,

        SingleSelection,
        // Members the modeler reads.
        SelectEnd,
        SelectSpan
    }
}
