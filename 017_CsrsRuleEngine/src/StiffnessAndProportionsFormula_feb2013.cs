/*
 * Stateless instance formulas for plate, stiffener and pillar proportions and for buckling checks.
 * Each method returns one value computed only from its arguments. Parameter names line up so
 * results can be chained: iPol from NetPolarMomentOfInertia feeds ElasticTorsionalBucklingStress
 * and ShearCentreFactor, whose outputs feed ElasticTorsionalColumnBucklingStress, then the minimum
 * and critical stress methods and PermissibleLoad. The section helpers supply the Saint Venant,
 * warping and offset values. No method guards its divisors, so a zero denominator yields infinity
 * or NaN.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelModule;


namespace Csrs.RuleEngine
{
   public class StiffnessAndProportionsFormula_feb2013
    {
      
       public StiffnessAndProportionsFormula_feb2013()
        { }


        /// <summary>
        /// The ratio b/c is scaled by sqrt(reh/235); b=800, c=100 and reh=355 give 8 * 1.229, about
        /// 9.83.
        /// </summary>
        public double NetThicknessOfPlatePanel(double b, double c, double reh)
        {
            double xx = 0d;
            
            xx = (b/c) *(Math.Sqrt(reh/235));

        
            return xx;
        }


        /// <summary>
        /// Same scaling as NetThicknessOfPlatePanel with a fixed divisor of 100, so sw=1000 and
        /// reh=235 give 10.
        /// </summary>
        public double NetThickessWebPlatePsm(double sw, double reh)
        {
            double xx = 0d;
            double yy = 100;
            

            xx = sw / yy * (Math.Sqrt(reh / 235));
            
            return xx;

        }
            

        /// <summary>
        /// Computes the same value as NetThicknessOfStiffenerFlange; bfout=120 and reh=235 give 10.
        /// </summary>
        public double NetThickessFlangePlatePsm(double bfout, double reh)
        {
            double xx = 0d;
            double yy = 12;
          

            xx = bfout / yy * (Math.Sqrt(reh / 235));
           
            return xx;
        }




        /// <summary>
        /// lbdg enters to the fourth power and S to the third, so doubling S divides the result by
        /// 8; lbdg=2, S=1, s=1 and lst=1 give 300*16 = 4800.
        /// </summary>
        public double NetMomentOfInertiaOfDeckTransverse(double lbdg, double S, double s, double lst)
        {
            double xx = 0d;
            
            xx = 300*(Math.Pow(lbdg,4)*lst)/(Math.Pow(S,3)*s);
            
            return xx;
        }


        /// <summary>
        /// Unlike the plate variants, the slenderness divisor cw is passed in rather than fixed.
        /// </summary>
        public double NetThicknessOfStiffenerWebPlate(double hw, double cw, double reh)
        {
            double xx = 0d;

            xx = hw / cw*(Math.Sqrt(reh / 235));
            
            return xx;
        }


        public double NetThicknessOfStiffenerFlange(double bfout, double reh)
        {
            double xx = 0d;
            double yy = 12;

            xx = bfout / yy * (Math.Sqrt(reh / 235));
            
            return xx;
        }

        /// <summary>
        /// reh/235 is applied linearly here, not as a square root; c=1, l=2, aeff=10 and reh=470
        /// give 4*10*2 = 80.
        /// </summary>
        public double NetMomentOfInertia(double c, double l, double aeff, double reh)
        {
            double xx = 0d;
        
            xx = c * Math.Pow(l, 2) * aeff * (reh / 235); ;

            return xx;
        
        }


        public double NetMomentOfInertiaAngle(double l, double s, double tw, double reh)
        {
            double xx = 0d;
        
            // Inside the bracket, l is multiplied by 1000 before it is set against s, and the
            // whole product is scaled by 10^-5.
            xx = (1.14*l * Math.Pow(s, 2) * tw * (2.5 *(1000*l / s) - 2.0 * (s / (1000*l))) * (reh / 235)) * Math.Pow(10, -5) ;

            return xx;

        }


        /// <summary>
        /// p_Psm=100, bct=2 and S=3 give 600.
        /// </summary>
        public double DesignAxialLoadOnCrossTies(double p_Psm, double bct, double S)
        {
            double xx = 0d;

            xx = p_Psm * bct * S;

            return xx;
        }




        public double DesignAxialLoadOnCT(double p_In, double p_Ex, double lbdgvw, double lbdgst, double s)
        {
            double xx = 0d;

            // Averages two half-span contributions: p_In=100, lbdgvw=4, p_Ex=50, lbdgst=2 and s=1
            // give (200+50)/2 = 125.
            xx = (p_In * 0.5 * lbdgvw * s + p_Ex * 0.5 * lbdgst * s)/2;

            return xx;
        }


        /// <summary>
        /// Euler column stress pi^2*E*I/(A*l^2), further divided by 10^4.
        /// </summary>
        public double ElasticCompressiveColumn(double e, double fEnd, double iPsmn50, double aPsmn50, double lPsmn50)
        {
            double xx = 0d;

            xx = (Math.Pow(Math.PI, 2) *e * fEnd * iPsmn50) / (aPsmn50*Math.Pow(lPsmn50,2) * Math.Pow(10, 4));

            return xx;
        }


        /// <summary>
        /// Parallel-axis shift to the shear centre: iY=10, iZ=5, aPsmn50=2, y0=1 and z0=2 give 15 +
        /// 2*5 = 25.
        /// </summary>
        public double NetPolarMomentOfInertia(double iY, double iZ, double aPsmn50, double y0, double z0)
        {
            double xx = 0d;

            xx = iY + iZ + aPsmn50 * (Math.Pow(y0, 2) + Math.Pow(z0, 2));

            return xx;
        }

        public double ElasticTorsionalBucklingStress(double g, double iPol, double iSv, double e, double fEnd, double cWrap, double lPsmn50)
        {
            double xx = 0d;

            // The Saint Venant term g*iSv/iPol is constant, while the warping term falls with the
            // square of lPsmn50.
            xx = g * (iSv / iPol) + ((Math.Pow(Math.PI, 2.0) * e * fEnd * cWrap) / (iPol * Math.Pow(lPsmn50, 2) * Math.Pow(10, 4)));

            return xx;
        }

        public double ShearCentreFactor(double iPol, double y0, double z0, double aPsmn50)
        {
            double xx = 0d;

            // With the values from the NetPolarMomentOfInertia example, zeta = 1 - 5*2/25 = 0.6.
            xx = 1 - (Math.Pow(y0, 2.0) + Math.Pow(z0, 2.0)) * aPsmn50 / iPol;

            return xx;
        }


        public double ElasticTorsionalColumnBucklingStress(double sigmaET, double sigmaEC, double zeta)
        {
            double xx = 0d;

            // This is the smaller root of zeta*x^2 - (sigmaEC+sigmaET)*x + sigmaEC*sigmaET = 0.
            // sigmaEC=100, sigmaET=200 and zeta=0.6 give (300 - 204.94)/1.2, about 79.2. A
            // negative discriminant gives NaN from Math.Sqrt, and zeta=0 with positive stresses
            // gives 0/0.
            xx = (sigmaEC + sigmaET - Math.Sqrt(Math.Pow(sigmaEC + sigmaET, 2) - 4 * zeta * sigmaEC * sigmaET)) / (2 * zeta);

            return xx;

        }


        public double MinimumElasticCompressiveBucklingStress(double sigmaET, double sigmaEC)
        {
            double xx = 0d;

            // The governing stress is the lowest mode; Math.Min returns NaN if either input is
            // NaN, so a failed buckling mode propagates.
            xx = Math.Min(sigmaET, sigmaEC);
            
            return xx;
        }

        public double MinimumElasticCompressiveBucklingStress(double sigmaET, double sigmaEC, double sigmaETF)
        {
            double xx = 0d;
            double yy = 0d;
    
            
            // The three-argument overload also takes sigmaETF into the minimum.
            yy = Math.Min(sigmaET, sigmaEC);
            xx = Math.Min(yy, sigmaETF);

            return xx;
        }

        public double MinimumCriticalBucklingStress(double rehs, double sigmaE)
        {
            // With rehs=235, sigmaE=300 exceeds 117.5 and gives (1 - 235/1200)*235, about 189.0. A
            // sigmaE of zero takes the elastic branch, so the division by 4*sigmaE never sees
            // zero.
            double xx = 0d;

            // Elastic buckling up to half the yield stress, Johnson-Ostenfeld correction above it.
            xx = sigmaE <= rehs / 2 ? sigmaE : (1 - rehs / (4 * sigmaE)) * rehs;

            return xx;
        }

        public double PermissibleLoad(double aPsmn50, double nAll, double sigmaCr)
        {
            double xx = 0d;
           
            xx = 0.12 * aPsmn50 * nAll * sigmaCr;

            return xx;
        }


        public double ISectionVenantMomenttofInertia(double bf, double tf, double dwt, double tw)
        {
            double xx = 0d;

            xx = (2 * bf * Math.Pow(tf, 3) + dwt * Math.Pow(tw, 3)) / (3 * Math.Pow(10, 4));

            return xx;
        }
        public double TSectionVenantMomenttofInertia(double bf, double tf, double dwt, double tw)
        {
            double xx = 0d;

            xx = (bf * Math.Pow(tf, 3) + dwt * Math.Pow(tw, 3)) / (3 * Math.Pow(10, 4));

            return xx;
        }

        public double USectionVenantMomenttofInertia(double bfu, double tf, double dwt, double tw)
        {
            double xx = 0d;

            xx = (bfu * Math.Pow(tf, 3) + 2 * dwt * Math.Pow(tw, 3)) / (3 * Math.Pow(10, 4));

            return xx;
        }

        public double NUSectionVenantMomenttofInertia(double bf1, double bf2, double bf3, double tf1, double tf2, double tf3, double dwt, double tw)
        {
            double xx = 0d;

            // The non-uniform section sums flange bf1, two bf2 flanges, flange bf3 and the web.
            xx = (bf1 * Math.Pow(tf1, 3) + 2 * bf2 * Math.Pow(tf2, 3) + bf3 * Math.Pow(tf3, 3) + dwt * Math.Pow(tw, 3)) / (3 * Math.Pow(10, 4));

            return xx;

        }


        public double ISectionWrappingConstant(double dwt, double bf, double tf)
        {
            double xx = 0d;

            xx = Math.Pow(dwt, 2) * Math.Pow(bf, 3) * tf / (24 * Math.Pow(10, 6));

            return xx;
        }


        public double TSectionWrappingConstant(double dwt, double bf, double tf, double tw)
        {
            double xx = 0d;

            xx = (Math.Pow(bf, 3) * Math.Pow(tf, 3) + 4 * Math.Pow(dwt,3)*Math.Pow(tw,3)) * Math.Pow(10, -6) / 144;

            return xx;

        }



        public double USectionWrappingConstant(double dwt, double bfu, double tf, double tw)
        {
            double xx = 0d;

            xx = (Math.Pow(bfu, 2) * Math.Pow(dwt, 3) * tw * (3*dwt*tw+2*bfu*tf)) / (12 * Math.Pow(10,6)*(6*dwt*tw + bfu*tf));

            return xx;
        }




        public double TSectionZ0(double dwt, double tw, double bf, double tf)
        {
            double xx = 0d;

            // The result is negative for positive inputs; dwt=100, tw=10, bf=100 and tf=10 give
            // -(0.5*10000*10)/(2000*10) = -2.5.
            xx = - (0.5*Math.Pow(dwt,2) * tw / ((dwt*tw +bf * tf)*10));

            return xx;

        }




        public double USectionZ0(double dwt, double tw, double bf, double bfu, double tf)
        {
            double xx = 0d;

            // Both terms are subtracted, so the offset is the sum of two negative contributions.
            xx = -(Math.Pow(dwt, 2) * (tw / (10 * (2 * dwt * tw + bf * tf))))- 0.5*Math.Pow(dwt, 2) * tw / (10 * (dwt * tw + bfu * tf / 6));

            return xx;
        }




        public double CompositeFlangeInertia(double bf1, double bf2, double tf2, double tf1)
        {
            double xx = 0d;

            xx = (Math.Pow(bf1-tf2,3)*tf1/12+ bf2 * tf2* Math.Pow(bf1,2)/2) / Math.Pow(10, 4);

            return xx;

        }



        public double FlangeInertiaBf2(double bf2, double tf2)
        {
            double xx = 0d;

            // The 10^-4 factor is applied after the division by 12; FlangeInertiaBf3 repeats this
            // formula for the bf3 flange.
            xx = Math.Pow(bf2, 3) * tf2 / 12 * Math.Pow(10, -4);

            return xx;
        }


        public double FlangeInertiaBf3(double bf3, double tf3)
        {
            double xx = 0d;

            xx = Math.Pow(bf3, 3) * tf3 / 12 * Math.Pow(10, -4);

            return xx;
        }


        public double ShearCentreOffset(double if1, double if3, double dwt)
        {
            double xx = 0d;

            // The offset is dwt/10 weighted by the share of if3; equal if1 and if3 give dwt/20.
            xx = (if3 * dwt) / (10 * (if1 + if3));

            return xx;
        }


        public double CentroidHeight(double zs, double dwt, double tw, double bf1, double bf2, double bf3, double tf1, double tf2, double tf3)
        {
            double xx = 0d;

            // zs is reduced by the first moment of the web and the bf3 flange, divided by ten
            // times the total area of the web and all four flanges.
            xx = zs - (bf3 * dwt * tf3 + 0.5*Math.Pow(dwt, 2) * tw) / (10 * (dwt * tw + bf1 * tf1 + 2 * bf2 * tf2 + bf3 * tf3));

            return xx;

        }

        public double NonUniformCrossSectionWrappingConstant(double if1, double if2, double if3, double zs, double bf1, double dwt)
        {
            double xx = 0d;

            // The three flange inertias are weighted by squared lever arms zs, bf1/sqrt(2) and
            // dwt-zs, then divided by 100.
            xx = (if1 * Math.Pow(zs, 2) + if2 * Math.Pow(bf1, 2) / 2 + if3 * Math.Pow(dwt - zs, 2)) /Math.Pow(10, 2);

            return xx;
        }

    }
}
