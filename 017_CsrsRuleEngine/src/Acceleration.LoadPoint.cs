using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public partial class Acceleration
    {
        /// <summary>The load case the accelerations were last set up for.</summary>
        public DataAttribute<EnumLoadCase> Loadcase { get; } = new DataAttribute<EnumLoadCase>(EnumLoadCase.Unknown);

        /// <summary>
        /// The accelerations at a load point x (CSR Pt 1 Ch 4 Sec 3 [3.2]): the vertical pitch
        /// component at x and the envelope accelerations there; the vessel type enters through the
        /// roll terms already set for the load set.
        /// </summary>
        public void FillLoadPointValues(DataAttribute<double> x, ShipType vesselType)
        {
            var point = new Point3D();
            point.X_AE.Value = x.Value;
            this.VertAccPitch_Apitchz(point);
            this.EnvLongAcc_Axenv();
            this.EnvTransAcc_Ayenv();
            this.EnvVertAcc_Azenv();
        }
    }
}
