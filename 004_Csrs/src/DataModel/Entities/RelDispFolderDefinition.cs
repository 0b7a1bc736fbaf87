using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Folder node of the relative displacement tree; it holds RelDispGroup nodes.
    /// </summary>
    public class RelDispFolderDefinition : FolderModel
    {
        public RelDispFolderDefinition()
        {
        }

        protected RelDispFolderDefinition(RelDispFolderDefinition folder)
            : base(folder)
        {
        }

        public override GroupNodeModel Clone()
        {
            return new RelDispFolderDefinition(this);
        }
    }

    /// <summary>
    /// Root folder node of the relative displacement tree; it holds RelDispFolderDefinition nodes.
    /// </summary>
    public class RelDispRootFolderDefinition : FolderModel
    {
        public RelDispRootFolderDefinition()
        {
        }

        protected RelDispRootFolderDefinition(RelDispRootFolderDefinition folder)
            : base(folder)
        {
        }

        public override GroupNodeModel Clone()
        {
            return new RelDispRootFolderDefinition(this);
        }
    }
}
