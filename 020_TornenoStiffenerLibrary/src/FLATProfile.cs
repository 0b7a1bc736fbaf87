/*
 * Builds a flat-bar stiffener from web thickness and depth plus placement options, assigning no
 * flange sizes, then calls OnChanged once every field is set; ApplyCorrosion later thins the web
 * by the corrosion value CS.
 */
using Csrs.StiffenerLibrary.Enumerations;
using devDept.Geometry;

namespace Csrs.StiffenerLibrary
{
    public class FLATProfile : TProfile
    {
        public FLATProfile(double tw, double dw, double wc = 0, double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null, double angle = 90, StiffenerProfileType M_ProfileType = 0)
        {
            this.DW = dw;
            this.TW = tw;

            this.WC = wc;

            this.PB = pb;
            this.PT = pt;
            this.PC = pc;

            this.WD = wd;
            this.FD = fd;

            this.RootPoint = rootpoint;
            this.Angle = angle;

            this.M_ProfileType = M_ProfileType;

            this.OnChanged();
        }

        /// <summary>
        ///     Applica la corrosione
        /// </summary>
        public override void ApplyCorrosion()
        {
            // With CS zero nothing changes; thickness loses the full CS but depth only half, e.g.
            // TW 10, DW 200, CS 2 gives TW 8, DW 199.
            if (this.CS != 0)
            {
                this.TW = this.TW - this.CS;
                this.DW = this.DW - this.CS / 2;
            }
        }
    }
}
