using System;
using Csrs.Common;
using Csrs.Common.Interfaces;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// The reads ConversionManager rests on: each older root state is filled from the records of
    /// the project database that is open.
    /// </summary>
    public partial class ConversionManager
    {
        private readonly IUnityContainer _unityContainer = CsrsFrameworkHelper.UnityContainer;

        private void FillRootSpecificSections(IVersionedRoot root)
        {
            FillOldRoot(root);
        }

        private static object ReadBlob(ISqliteDbManager dbManager, string recordName, Type recordType)
        {
            return dbManager.GetRecord(recordName, recordType);
        }
    }
}
