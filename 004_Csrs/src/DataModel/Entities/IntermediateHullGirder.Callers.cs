using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's IntermediateHullGirder, as a model of Root. (IntermediateHullGirder.cs belongs to another version of the program: it rests
    /// on SectionModel.m_stiffenerDefinition, SectionModel.m_LocalOrientation, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class IntermediateHullGirder : BaseItem
    {
    }
}
