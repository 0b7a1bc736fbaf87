using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Hull girder results of a section.
    /// </summary>
    [Serializable]
    public class HullGirderResultsModel : BaseItem
    {
    }
}
