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

    }
}
