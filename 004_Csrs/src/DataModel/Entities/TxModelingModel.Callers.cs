using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's TxModelingModel, as a model of Root. (TxModelingModel.cs belongs to another version of the program: it rests
    /// on TxSectionModel.ValidationTimestamp, UpdateValidationTimestamp, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class TxModelingModel : BaseItem
    {
    }
}
