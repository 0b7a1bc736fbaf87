using System;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
    }
}
