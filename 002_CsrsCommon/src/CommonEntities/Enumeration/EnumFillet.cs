using System.ComponentModel;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>The fillet ends a yielding evaluation is made for (the batch re-run's yielding keeps one for parallel fillet ends).</summary>
    public enum EnumFillet
    {
        [Description("Parallel fillet ends")]
        Parallel_fillet_ends
    }
}
