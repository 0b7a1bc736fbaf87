/*
 * Builds a bulb-type stiffener profile from dimension values, two flags, a root point and an
 * angle: the constructor copies each argument into an inherited property, then calls
 * InitializeProfile.
 */
using Csrs.StiffenerLibrary.Enumerations;
using devDept.Eyeshot;
using devDept.Geometry;

namespace Csrs.StiffenerLibrary
{
    public class HOLBProfile : BulbProfile
    {
        /// <summary>
        /// Only tw, dw and bf are required; the other dimensions default to 0, the flags to false,
        /// rootpoint to null, angle to 90 and the profile type to HOLB.
        /// </summary>
        public HOLBProfile(double tw,
                           double dw,
                           double bf,
                           double r1 = 0,
                           double r2 = 0,
                           double r3 = 0,
                           double wc = 0,
                           double fc = 0,
                           double pt = 0,
                           double pb = 0,
                           double pc = 0,
                           bool fd = false,
                           bool wd = false,
                           Point3D rootpoint = null,
                           double angle = 90,
                           StiffenerProfileType M_ProfileType = StiffenerProfileType.HOLB) : base()
        {

            DW = dw;
            TW = tw;
            BF = bf;
            R1 = r1;
            R2 = r2;
            R3 = r3;

            PB = pb;
            PT = pt;
            PC = pc;
            WC = wc;
            FC = fc;
            WD = wd;
            FD = fd;

            RootPoint = rootpoint;

            StartAngle = angle; 

            ProfileType = M_ProfileType;  

            // Runs only after every property above has been assigned.
            InitializeProfile();
        }
    }
}
