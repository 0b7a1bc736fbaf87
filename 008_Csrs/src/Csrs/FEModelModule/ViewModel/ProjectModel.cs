using System.Collections.ObjectModel;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The project node at the top of the group tree, as the import screen and the node colour
    /// converter name it: groups imported into it are its child nodes, and it is drawn black.
    /// </summary>
    public class ProjectModel : GroupNodeModel
    {
        public ObservableCollection<GroupNodeModel> ChildNodes
        {
            get { return GroupTreeItems; }
            set { GroupTreeItems = value; }
        }
    }
}
