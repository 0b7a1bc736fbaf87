using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's LongModelinglModel, as a model of Root. (LongModelinglModel.cs belongs to another version of the program: it rests
    /// on Root.PrincipalParticularsModel, SectionModel.LastModifiedDate, LastModifiedDate, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class LongModelinglModel : BaseItem
    {
    }
}
