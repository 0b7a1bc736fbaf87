using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// FEDataModel as the built parts use it (a finite-element model of the model tree). (FEDataModel.cs belongs to another
    /// version of the program: it rests on AppStrings, DataModelHelper, Root.DataModel and members known nowhere in this
    /// program, and is not built.)
    /// </summary>
    [Serializable]
    public class FEDataModel : BaseItem
    {
    }
}
