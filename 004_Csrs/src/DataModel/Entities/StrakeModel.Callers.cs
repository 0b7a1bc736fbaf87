using System;
using System.Collections.Generic;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// StrakeModel as the built entities and the rule calculator use it. (StrakeModel.cs belongs to another version of
    /// the program: it rests on members and types known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class StrakeModel : BaseItem
    {
        /// <summary>
        /// The strakes this strake is split into.
        /// </summary>
        public List<StrakeModel> SubStrake { get; set; }
    }
}
