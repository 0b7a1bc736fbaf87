/*
 * Builds an angle profile from one leg depth and one thickness, copying them onto the flange so
 * both legs match, then passes the filled-in inherited properties to ProfileRefresh.
 */
using devDept.Geometry;
using Csrs.StiffenerLibrary.Enumerations;

namespace Csrs.StiffenerLibrary
{
    public class EANGProfile : LProfile
    {
        public EANGProfile(double tw, double dw,
            double r1 = 0, double r2 = 0, double wc = 0, double fc = 0,
            double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false,
            Point3D rootpoint = null, double angle = 90)
        {
            this.Web = dw;
            this.WebThickness = tw;
            this.FilletRadiusWeb = r1;
            this.FilletRadiusFlange = r2;
            // The flange takes the web's thickness and depth, so tw = 8 and dw = 100 give two 100
            // by 8 legs.
            this.FlangeThickness = this.WebThickness;
            this.FlangeWidth = this.Web;
            this.SheerplateBotom = pb;
            this.SheerplateTop = pt;
            this.KnifeEdge = pc;
            this.WeldLegWeb = wc;
            this.WeldLegFlange = fc;
            this.WeldWebD = wd;
            this.WeldFlangeD = fd;
            this.RootPoint = rootpoint;
            this.Angle = angle;
            // Called last, after every property has been assigned.
            this.ProfileRefresh();
        }
    }
}
