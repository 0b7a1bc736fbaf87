using System.Collections.Generic;

namespace Csrs.Modeler
{
    /// <summary>Members of the end-point position its callers use that its file lacks (written from those callers).</summary>
    partial class EndPointPosition
    {
        /// <summary>Whether the position is drawn in the weld colours of the strake it lies on.</summary>
        internal bool IsWeldColorRequired { get; set; }
        /// <summary>The ids whose colours the position is drawn in.</summary>
        internal List<int> LineColors { get; } = new List<int>();
        /// <summary>Number of seams on the position (the seam marks are Seam's, which is not built, so none are counted).</summary>
        internal int NoofSeam { get; set; }

        /// <summary>The position was deleted (it stays drawn until the section is redrawn).</summary>
        internal bool IsDeleted { get; set; }
    }
}
