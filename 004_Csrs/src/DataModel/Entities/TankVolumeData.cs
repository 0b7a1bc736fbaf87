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

        /// <summary>The row's values under the batch re-run's tank volume names (their input types follow the engine's run).</summary>
        public DataAttribute<double?> InputType_Default => VFull;
        public DataAttribute<double?> InputType_Ballast_Water => VHC;
        public DataAttribute<double?> InputType_Foam => COGX;
        public DataAttribute<double?> InputType_DiffMass => COGY;
        public DataAttribute<double?> InputType_VOF => COGZ;

        /// <summary>How the row's centre of gravity, volume and sounding pipe length were given (an Override is the user's own value).</summary>
        public Csrs.Common.CommonEntities.Enumeration.EnumInputType X_CG_Type => COGX.InputType;
        public Csrs.Common.CommonEntities.Enumeration.EnumInputType Y_CG_Type => COGY.InputType;
        public Csrs.Common.CommonEntities.Enumeration.EnumInputType Z_CG_Type => COGZ.InputType;
        public Csrs.Common.CommonEntities.Enumeration.EnumInputType VOLUME_Type => VFull.InputType;
        public Csrs.Common.CommonEntities.Enumeration.EnumInputType SOUNDING_PIPE_LENGTH_Type { get; set; }

    }
}
