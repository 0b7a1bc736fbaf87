using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the local loads results.
    /// </summary>
    [Serializable]
    public class LocalLoadsDataModel : BaseItem
    {

        /// <summary>The local loads of each FE model.</summary>
        public ObservableCollection<LocalLoadsModel> LocalLoads { get; set; } = new ObservableCollection<LocalLoadsModel>();
    }
}
