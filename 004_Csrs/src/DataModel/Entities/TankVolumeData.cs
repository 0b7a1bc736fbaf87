using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Volume of one tank of one FE model.
    /// </summary>
    [Serializable]
    public class TankVolumeData : TankVolumeValues
    {
        public int ModelID { get; set; }

        public int TankID { get; set; }

        public string TankName { get; set; }

        /// <summary>Set while the row's values are cleared, so the grid takes no edit from them.</summary>
        public bool IsReadOnly { get; set; }

    }
}
