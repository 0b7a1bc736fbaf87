using System;
using System.Collections.Generic;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Local scantling results of the project: the results of each strake (LSStrake) and each
    /// stiffener (LSStiffener) that the rule engine assesses and the screens read.
    /// </summary>
    [Serializable]
    public class LocalScantlingResultsModel : BaseItem
    {
    }
}
