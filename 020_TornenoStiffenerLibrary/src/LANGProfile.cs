/*
 * Builds an angle profile whose web and flange are sized separately, copying each constructor
 * argument into the matching inherited property and then calling ProfileRefresh once all are set.
 */
using devDept.Geometry;
using Csrs.StiffenerLibrary.Enumerations;

namespace Csrs.StiffenerLibrary
{
    public class LANGProfile : LProfile
    {
        /// <summary>
        /// Optional values default to zero or false, the root point to null and the angle to 90;
        /// M_ProfileType defaults to LANG, but a caller may pass another type.
        /// </summary>
        public LANGProfile(double tw, double dw, double bf, double tf, 
            double r1 = 0, double r2 = 0, double wc = 0, double fc = 0,
            double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, 
            Point3D rootpoint = null, double angle = 90, StiffenerProfileType M_ProfileType = StiffenerProfileType.LANG)
        {
            this.Web = dw;
            this.WebThickness = tw;
            this.FilletRadiusWeb = r1;
            this.FilletRadiusFlange = r2;
            this.FlangeThickness = tf;
            this.FlangeWidth = bf;
            this.SheerplateBotom = pb;
            this.SheerplateTop = pt;
            this.KnifeEdge = pc;
            this.WeldLegWeb = wc;
            this.WeldLegFlange = fc;
            this.WeldWebD = wd;
            this.WeldFlangeD = fd;
            this.RootPoint = rootpoint;
            this.Angle = angle;
            this.ProfileType = M_ProfileType;
            this.ProfileRefresh();
        }
    }
}
