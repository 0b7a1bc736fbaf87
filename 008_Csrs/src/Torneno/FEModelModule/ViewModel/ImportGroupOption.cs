using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// Plain settings holder for importing one named group; nothing here enforces that only one of
    /// Replace, Merge, CreateAnother or DontImport is set.
    /// </summary>
    public class ImportGroupOption
    {
        public ImportGroupOption()
        {
            
        }
        public bool Exists { get; set; }
        public bool Empty { get; set; }
        public bool ImportEmpty { get; set; }
        public string GroupName { get; set; }
        public bool Replace { get; set; }
        public bool CreateAnother { get; set; }
        public bool Merge { get; set; }
        public bool DontImport { get; set; }
        public string NewGroupName { get; set; }
        /// <summary>
        /// Whether the row is to be imported, whether Patran reported the name as unique, and
        /// whether a new group is preselected (no existing group, or one already processed).
        /// </summary>
        public bool GroupSelected { get; set; }
        public bool UniqueGroup { get; set; }
        public bool CreationOption { get; set; }
        /// <summary>
        /// Group already in the model under GroupName, when Exists is set.
        /// </summary>
        public GroupNodeModel ExistingGroup { get; set; }

    }
}
