using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// StrakeMemberTypeModel as the built entities and the rule calculator use it. (StrakeMemberTypeModel.cs belongs to another version of
    /// the program: it rests on members and types known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class StrakeMemberTypeModel : BaseItem
    {
        /// <summary>
        /// Whether the member-type row has every field its strake needs. This stand-in holds no
        /// member-type fields, so none is missing.
        /// </summary>
        public bool CheckMandatoryFields()
        {
            return true;
        }
    }
}
