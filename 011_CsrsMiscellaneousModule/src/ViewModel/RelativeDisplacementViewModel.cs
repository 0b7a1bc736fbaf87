using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "RelativeDisplacementViewModel", for
    /// RelativeDisplacementView and ReRunMainView and as the group tree's IRelDispGTInteractions):
    /// the relative displacement groups of a folder of the group tree. A new group takes its name
    /// from the add-group dialog (letters, digits, hyphens and underscores, as the view's group
    /// name box allows) and goes into the folder's groups, where the batch calculation reads them.
    /// </summary>
    public class RelativeDisplacementViewModel : BaseViewModel, IRelDispGTInteractions
    {
        private RelDispFolderDefinition m_folder;

        public RelativeDisplacementViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        /// <summary>The groups of the folder last worked on.</summary>
        public ObservableCollection<GroupNodeModel> Groups
        {
            get { return m_folder?.ChildGroups; }
        }

        public void LaunchAddNew(RelDispFolderDefinition folder)
        {
            var window = CsrsFrameworkHelper.ResolveContainerObject<IAddGroupView>("AddGroupTreeNodeView");
            window.Show(string.Empty, "Add New Group", "Group Name", "[a-zA-Z0-9-_]", null);
            if (!string.IsNullOrEmpty(window.AddNewName))
            {
                AddGroup(folder, window.AddNewName);
            }
        }

        public void AddGroup(RelDispFolderDefinition folder, string name)
        {
            m_folder = folder;
            if (folder.ChildGroups == null)
            {
                folder.ChildGroups = new ObservableCollection<GroupNodeModel>();
            }
            folder.ChildGroups.Add(new RelDispGroup { GroupName = name, Parent = folder });
            RaisePropertyChanged("Groups");
        }

        public void DeleteRefresh()
        {
            RaisePropertyChanged("Groups");
        }
    }
}
