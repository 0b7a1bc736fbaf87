using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Written from its caller (the stiffener library's import): reads a resource of another project file (the
    /// stiffeners ModelManager.SaveProjectResourcesToSqlite stores under "StiffenerResource") through a data
    /// manager of that file, which it keeps for the copy the caller makes.
    /// </summary>
    public static class CsrsRunner
    {
        public static SqliteDBManager SqlDBManager { get; private set; }

        public static ObservableCollectionExtention<StiffenersModel> LoadStiffenerResourceDB(string resourceName, string fileName)
        {
            SqlDBManager = new SqliteDBManager();
            SqlDBManager.SetDatabaseFileName(fileName);
            return SqlDBManager.ReadResourceFromSqliteDB(resourceName, typeof(ObservableCollectionExtention<StiffenersModel>)) as ObservableCollectionExtention<StiffenersModel>;
        }
    }
}
