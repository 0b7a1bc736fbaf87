using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the FE model import screen.
    /// </summary>
    [Serializable]
    public class ImportModel : BaseItem
    {

    }
}
