using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common
{
    /// <summary>
    /// The Patran group names of the data model's groups.
    /// </summary>
    public partial class GroupNameHelper
    {
        public static string GetGroupNameForPatran(SearchGroup group)
        {
            return GetGroupNameForPatran((int)group.Id, group.Name);
        }

        public static string GetGroupNameForPatran(GroupNodeModel group)
        {
            // Child groups keep their plain name with no id prefix, so their names do not
            // round-trip through GetGroupNameForGUI to an id.
            return group.IsChild ? group.GroupName
                                 : GetFixedLengthID((int)group.Group.Id) + "-" + group.GroupName;
        }
    }
}
