/*
 * Builds an angle profile by storing each size argument in the inherited properties, then calls
 * InitializedProfile once every value is set.
 */
namespace Csrs.StiffenerLibrary {
    using devDept.Geometry;
    using System.Diagnostics.Eventing.Reader;

    public class UANGProfile : LProfile {

        public UANGProfile(double tw, double dw, double bf, double r1 = 0, double r2 = 0, double wc = 0, double fc = 0, double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null, double angle = 90) {
            Dw = dw;
            Tw = tw;
            R1 = r1;
            R2 = r2;
            Bf = bf;
            // Flange thickness is copied from the web thickness, since no separate value is
            // accepted.
            Tf = Tw;
            Pb = pb;
            Pt = pt;
            Pc = pc;
            Wc = wc;
            Fc = fc;
            Wd = wd;
            Fd = fd;
            Rootpoint = rootpoint;
            Angle = angle;
            InitializedProfile();
        }
    }
}
