using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Volume of one tank of one FE model.
    /// </summary>
    [Serializable]
    public class TankVolumeData
    {
        public int ModelID { get; set; }

        public int TankID { get; set; }

        public string TankName { get; set; }

    }
}
