/*
 * Two static stiffener sizing formulas, a section modulus and a net web thickness. Each has a
 * separate branch for the FrameLs24LastModulz and FrameLs23FirstModulZ load sets that sizes from a
 * concentrated force instead of pressure.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelModule;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public class StiffenersFormula_April2013 : StiffenersFormula_July2012
    {
        public StiffenersFormula_April2013() : base()
        {

        }

        public static double SectionModulus_Z(double p, double s, double lbdg, double fbdg, double si, double cs, double reh, double k3, EnumLoadSetId loadsetId, double force)
        {
            double xx = 0d;
            // For the two frame load sets, p, s, lbdg, fbdg and si are ignored, and only k3,
            // force, cs and reh are used.
            if (EnumLoadSetId.FrameLs24LastModulz == loadsetId || EnumLoadSetId.FrameLs23FirstModulZ == loadsetId)
            {
                xx = k3 * force * Math.Pow(10d, 3d) / (8 * cs * reh);
            }
            else
            {
                // Math.Abs makes the result independent of the pressure's sign, so suction and
                // pressure loads size alike.
                xx = Math.Abs(p) * s * Math.Pow(lbdg, 2d) / (fbdg * si * cs * reh);
            }

            return xx;
        }


        public static double NetWebThickness_tw(double fshr, double p, double s, double lshr, double dshr, double si, double ct, double taueH, EnumLoadSetId loadset, double force)
        {
            double xx = 0d;
            double yy = 0d;

            if (EnumLoadSetId.FrameLs24LastModulz == loadset || EnumLoadSetId.FrameLs23FirstModulZ == loadset)
            {
                xx = 5*force / (dshr * ct * taueH); 
            }
            else
            {
                // The product si*ct is capped at 1, so si=1.2 and ct=0.9 give 1.08, which becomes
                // 1.
                yy = Math.Min(1, (si * ct));
                xx= fshr * Math.Abs(p) * s * lshr / (dshr * yy * taueH);
            }
            return xx;
        }

    }
}
