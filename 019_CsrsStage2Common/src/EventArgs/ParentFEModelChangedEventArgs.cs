/*
 * Payload that carries the parent FEDataModel to subscribers of the model-changed event.
 */
using Csrs.DataModel.Entities;

namespace Csrs.Stage2.Common.EventArgs
{
    public class ParentFEModelChangedEventArgs
    {
        #region Properties

        public DataModel.Entities.FEDataModel ParentFEDataModel { get; set; }
        #endregion
    }
}
