using Csrs.StiffenerLibrary.Enumerations;
using devDept.Geometry;

namespace Csrs.StiffenerLibrary
{
    public class BTEEProfile : TProfile
    {
        public BTEEProfile(double tw, double dw, double bf, double tf, double r1 = 0, double r2 = 0, double wc = 0, double fc = 0, double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null, double angle = 90, StiffenerProfileType M_ProfileType = 0)
        {
            this.DW = dw;
            this.TW = tw;
            this.TF = tf;
            this.R1 = r1;
            this.R2 = r2;

            this.PB = pb;
            this.PT = pt;
            this.PC = pc;

            this.WC = wc;
            this.FC = fc;

            if (bf != 0)
            {
                // Each outstand is the flange width beyond one face of the web, e.g. bf 200 and tw
                // 10 give 95 on each side; TW must already be set here.
                this.DF2 = bf / 2 - this.TW / 2;
                this.DF1 = bf / 2 - this.TW / 2;
            }
            else
            {
                // A zero flange width leaves no outstands, so the tee has no flange.
                this.DF2 = 0;
                this.DF1 = 0;
            }
            // In Grillage thickness depends from the center of plates and not by real profile
            if (this.WC > 0 | this.FC > 0)
            {
                // The web depth is reduced by half the flange thickness, measuring to the
                // flange centre.
                this.DW = this.DW - this.TF / 2;
            }

            this.WD = wd;
            this.FD = fd;

            this.RootPoint = rootpoint;
            this.Angle = angle;

            this.M_ProfileType = M_ProfileType;

            // Called last so derived values see every field set above.
            this.OnChanged();
        }
    }
}
