using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Node of the intermediate-calculation tree built by the AIntermediateTreeCreator classes.
    /// </summary>
    [Serializable]
    public class IntermediateNode
    {
    }
}
