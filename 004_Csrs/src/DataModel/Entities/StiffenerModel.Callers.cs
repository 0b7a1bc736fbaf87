using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// StiffenerModel as the built parts use it (a stiffener of a section). (StiffenerModel.cs belongs to another version
    /// of the program: it rests on SectionEntityID, SubscribePropertyChange, StiffenerModel.Root, SectionModel.Geometries
    /// known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class StiffenerModel : BaseItem
    {
    }
}
