using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Contains the formulas required for calculating shear flow stiffners,shear flow due to vertical shear force,shear flow due local stres, equivalence thickness, etc.
    /// </summary>
    public class ShearFlowFormula
    {
        public ShearFlowFormula()
        {

        }

        /// <summary>
        /// Length of element for different stiffners
        /// </summary>
        /// <param name="yi">Y-coordinate of element 'i'</param>
        /// <param name="zi">Z-coordinate of element 'i'</param>
        /// <param name="yk">Y-coordinate of element 'k'</param>
        /// <param name="zk">Z-coordinate of element 'k'</param>
        public double CalcLengthofElement(double yi, double zi, double yk, double zk)
        {
            double length = 0;
            // Order does not matter because each difference is squared. Equal end points give 0,
            // and callers later divide by this length.
            length= Math.Sqrt(Math.Pow((zk - zi), 2) + Math.Pow((yk - yi), 2));
            return length;
        }

        /// <summary>
        /// This method calculate the area of ements
        /// </summary>
        /// <param name="l">Length 'l'</param>
        /// <param name="t">Net thickness of structure'tnet' calculated in Non-rule cacl modeule</param>
        public double CalcAreaofElement(double l,double t)
        {
            double area = 0;
            // The 1e-6 factor converts mm × mm into m², assuming l and t are in mm. For example, l
            // = 600 and t = 10 give 0.006.
            area = Math.Pow(10, -6) * l * t;

            return area;
        }

        /// <summary>
        /// This method calculate the static moment area of elements
        /// </summary>
        /// <param name="a">'a'-Area is calculated from 'CalculateAreaofElement()' method</param>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        public double CalcSMOfElement(double a,double zk,double zi)
        {
            double staticmoment = 0;

            // This is the area times the midpoint z. For example, a = 0.006, zi = 1000 and zk =
            // 2000 give 9.
            staticmoment = a / 2 * (zk + zi);

            return staticmoment;
        }

        /// <summary>
        /// This method calculate the moment of inertia of certain element
        /// </summary>
        /// <param name="a">'a'-Area is calculated from 'CalculateAreaofElement()' method</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <returns>Moment of inertia 'I'</returns>
        public double CalcMOIOfElement(double a, double zk, double zi)
        {
            double momentofInertia = 0;

            // This is the exact integral of z² times the area along a straight element from zi to
            // zk. For example, a = 0.01, zi = 0 and zk = 3 give 0.01/3*9 = 0.03.
            momentofInertia = a / 3 * (zk * zk + zi * zk + zi * zi);

            return momentofInertia;
        }

        /// <summary>
        /// This method calculate the moment of inertia of sectional area 
        /// </summary>
        /// <param name="i">'i' calculated for all element fro each stiffner </param>
        /// <param name="zg">Z-coordinate of neutral axis</param>
        /// <param name="A">'A' calculated for all element fro each stiffner</param>
        public double CalcMOIOfSection(double i, double zg, double A)
        {
            double momentofInertia = 0;

            // This is the parallel-axis shift. The summed inertia about z = 0, minus zg² times the
            // total area, gives the inertia about the neutral axis. Both i and A must be sums over
            // the same set of elements. For example, i = 10, zg = 2 and A = 1.5 give 4.
            momentofInertia = i - zg * zg * A;

            return momentofInertia;
        }

        /// <summary>
        /// Determinate shear flow for enconteared elements
        /// </summary>
        /// <param name="qdi">Determinate shear flow of the structure are calculated in Non rule calc module.</param>
        /// <param name="t">Net thickness of structure calculated in Non rule calc module.</param>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zg">Z-coordinate at 'g' (neutral axis)</param>
        /// <param name="iy">'iy' is nothing but the moment of inertia of the entire sectional area.</param>
        /// <param name="_qdkStiff">Determinate shear flow due to stiffner is calculated in Non rule calc module.</param>
        public double CalcDeterminateShearFlow(double qdi, double t, double l, double zk, double zi, double zg, double iy,double _qdkStiff)
        {
            double determinateqd = 0;
            // The element's own contribution is t*l times the z of the element midpoint relative
            // to the neutral axis, (zk + zi)/2 - zg, divided by iy. The stiffener moments are
            // divided by iy too, and both are subtracted from the flow carried in from the
            // previous node. The order of elements along the path therefore decides which qdi is
            // passed in.
            determinateqd = qdi - t * l * (zk + zi - 2 * zg) / (2 * iy) - _qdkStiff / iy;
            return determinateqd;
        }

        /// <summary>
        /// Shear flow for stiffners
        /// </summary>
        /// <param name="asj">Sectional area of stiffner (For this sectional area calculation will use formula (Browsing table->(Acquire) Stiffner table)
        /// I have found the excel sheet as well "CSR_FormulaForCalculation_Rev_1.3.2")</param>
        /// <param name="zj">zj - is the Z-coordinate for this sectional area (mm)</param>
        /// <param name="zg">zg- is Z-coordinate neutral axis</param>
        public double CalcDeterminateSFForStiffeners(double asj, double zj, double zg)
        {
            double determinateqd = 0;
            determinateqd = asj * (zj - zg);
            return determinateqd;
        }

        /// <summary>
        /// CalcMSFStiffener
        /// </summary>
        /// <param name="qvi">'qvi': for location 'i' - the shearing force acting across this location. This is determinate at 
        /// the selected ship loading condition (at 'i' in mN).
        ///  qvi =0 for all, "Any positions which are not applicable for Cls 4.3.2.2b and 4.3.2.2c need to be interprated as 0"</param>
        /// <param name="iy">'Iy' is nothing but the moment of inertia of the entire sectional area.</param>
        /// <param name="t">Net thickness of structure calculated in Non rule calc module.</param>
        /// <param name="sj">'sj' - the distance in millimeters (mm) from 'i' to the stiffener 'j' directly above point i.
        ///  , or procided in header line of performing the calculation</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zg">Z-coordinate of neutral axis</param>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        /// <param name="_qvStiff">'delta_qvStiffnr' will be calculated from DBVerticalShearForceListItem override property 'QdForStiffnr'</param>
        public double CalcMSFStiffener(double qvi, double iy, double t, double sj, double zi,double zg, double zk, double l, double _qvStiff)
        {
            double shearflow = 0;
            // Here 1/iy multiplies the sum of the plate term, scaled by t*sj*1e-6, and the 1e-3
            // stiffener term, following the same form as CalcTotalShearFlow.
            shearflow = qvi - (1 / iy * (t * sj * (1 / Math.Pow(10, 6)) * (zi - zg + (zk - zi) * sj / (2 * l)) + 1 / Math.Pow(10, 3) * _qvStiff));
            return shearflow;
        }

        /// <summary>
        /// This method is used caculate the mean shearflow for EPP and appendix calculation
        /// </summary>
        /// <param name="qvi">'qvi': for location 'i' - the shearing force acting across this location. This is determined at 
        /// the selected ship loading condition (at 'i' in mN).
        ///  qvi =0 for all, "Any positions which are not applicable for Cls 4.3.2.2b and 4.3.2.2c need to be interprated as 0"</param>
        /// <param name="t">Net thickness of structure calculated in Non rule calc module.</param>
        /// <param name="iy">'Iy' is nothing but the moment of inertia of the entire sectional area.</param>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zg">Z-coordinate of neutral axis</param>
        /// <param name="sj">'sj' - the distance in millimeters (mm) from 'i' to the stiffener 'j' directly above point i.
        ///  , or procided in header line of performing the calculation</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        /// <param name="_qvStiff">'delta_qvStiffnr' will be calculated from DBVerticalShearForceListItem override property 'QdForStiffnr'</param>
        public double CalcMSFEpp(double qvi, double t, double iy, double zi,double zg, double sj, double zk, double l, double _qvStiff)
        {   
            double shearflow = 0;
            // The terms (sj + sj - 1) and (sj*sj + (sj*sj - 1) + (sj - 1)*(sj - 1)) take one unit
            // off sj, not the distance to stiffener j-1. Because of that, the result only matches
            // CalcEppMeanShearFlow when sj_1 happens to equal sj - 1. The _qvStiff term is divided
            // by l and sits inside the bracket scaled by t/(1e6*iy), so its units differ from
            // those of CalcEppMeanShearFlow.
            shearflow = qvi - t / (Math.Pow(10, 6) * iy) * ((zi - zg) * (sj + sj - 1) / 2 + (zk - zi) * (sj * sj + (sj * sj - 1) + (sj - 1) * (sj - 1)) / (6 * l)  - 1 / (Math.Pow(10, 3) * l) * _qvStiff);
            return shearflow;
        }

        /// <summary>
        /// This method calculate the shear flow for stiffners
        /// </summary>
        /// <param name="asj">Sectional area of stiffner (For this sectional area calculation will use formula (Browsing table->(Acquire) Stiffner table)
        /// I have found the excel sheet as well "CSR_FormulaForCalculation_Rev_1.3.2")</param>
        /// <param name="zj">zj - is the Z-coordinate for this sectional area (mm)</param>
        /// <param name="zg">zg- is Z-coordinate neutral axis</param>
        /// <param name="sj">'sj' - the distance in millimeters (mm) from 'i' to the stiffener 'j' directly above point i.
        ///  , or procided in header line of performing the calculation</param>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        public double CalcStiffPhi(double asj, double zj, double zg, double sj, double l)
        {
            double stiffShearFlow = 0;
            // The factor (1 - sj/l) spreads the stiffener's moment toward node i. It is 1 when the
            // stiffener sits at i (sj = 0) and 0 when it sits at k (sj = l). For example, asj =
            // 500, zj - zg = 800 and sj/l = 0.25 give 300000.
            stiffShearFlow = asj * (zj - zg) * (1 - sj / l);
            return stiffShearFlow;
        }

        /// <summary>
        /// This method calculates the first element of physical shear flow
        /// </summary>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zg">Z-coordinate of neutral axis</param>
        /// <param name="iy">'Iy' is nothing but the moment of inertia of the entire x-sectional area.</param>
        /// <param name="qdi">Determinate shear flow of the structure are calculated in Non rule calc module.</param>
        /// <param name="t">Net thickness of structure calculated in Non rule calc module.</param>
        /// <param name="_phiStiff"> Using method CalculateStiffPhi() - Calculate shear flow for each stiffeners, 
        /// then sum shear flows as Phi = sum(Phi_j) - sum over all stiffeners.</param>
        public double  CalcPhi(double l,double zk, double zi, double zg,double iy,double qdi,double t, double _phiStiff)
        {
            double phi = 0;
            // The first term integrates (z - zg) linearly along the element, l²(zk + 2zi - 3zg)/6.
            // For example, l = 600, zi = 1000, zk = 1600 and zg = 0 give 360000*3600/6 = 2.16e8,
            // and that is then divided by iy. Both qdi and the stiffener sum are scaled by l/t, so
            // t = 0 gives infinity or NaN.
            phi = -(l *l * (zk + 2* zi - 3 *zg))/(6 *iy) + qdi * (l/t)- l / (iy * t) * _phiStiff;
            return phi;
        }

        /// <summary>
        /// This method calculate the Z-coordinate of stiffner based on the Z - position
        /// </summary>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="sj">'sj' - the distance in millimeters (mm) from 'i' to the stiffener 'j' directly above point i.
        ///  , or procided in header line of performing the calculation</param>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        public double  ZCoordOfStiffenr(double zi, double zk, double sj, double l)
        {
            double zj = 0;
            // This interpolates z linearly along the element. For example, zi = 1000, zk = 1600,
            // sj = 200 and l = 600 give zj = 1200. sj > l extrapolates past k, and l = 0 gives
            // NaN.
            zj = zi * (1 - sj / l) + zk * (sj / l);
            return zj;
        }

        /// <summary>
        /////This method calculate the total Mean shear flow
        /// </summary>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        /// <param name="zg">Z-coordinate of neutral axis</param>
        /// <param name="iy">'Iy' is nothing but the moment of inertia of the entire x-sectional area.</param>
        /// <param name="t">Net thickness of structure calculated in Non rule calc module.</param>
        /// <param name="s">'s'- is the spacing (in millimeters) of stiffeners on the ship where they are alongside the bulkhead or wall structure.
        ///  If the nominal spacing of continuous stiffeners on the ship is greater than 800 mm, then s=800 mm,
        ///  and if the nominal spacing of continuous stiffeners on the ship is less than or equal to 800 mm
        ///  (for example, if the slots are used) then 's' is half of the spacing of these continuous stiffeners.
        /// </param>
        /// <param name="qvi">'qvi': for location 'i' - the shearing force acting across this location. This is determined at 
        /// the selected ship loading condition (at 'i' in mN).
        ///  qvi =0 for all, "Any positions which are not applicable for Cls 4.3.2.2b and 4.3.2.2c need to be interprated as 0"</param>
        /// <param name="qdStifnr">Determinate shear flow due to stiffner is calculated in Non rule calc module.</param>
        public double CalcTotalShearFlow(double zi,double zk,double l,double zg,double iy,double t,double s,double qvi,double qdStifnr)
        {
            double totalShearFlow = 0;
            // This is the determinate flow at distance s from i, where zj is taken as zi + (zk -
            // zi)*s/l. For example, t = 10, s = 400, zi - zg = 1000, zk - zi = 600 and l = 600
            // give 10*400*(1000 + 200) = 4.8e6. Adding qdStifnr and dividing by iy gives the
            // amount subtracted from qvi.
            totalShearFlow = qvi - (t * s* (zi - zg + (zk - zi) * s /(2 *l))+  qdStifnr ) / iy;
            return totalShearFlow;
        }

        /// <summary>
        /// This method calculate the equivalence thickness
        /// </summary>
        /// <param name="d">'d' - second moment of razius of torsional sectional area (in millimeters)</param>
        /// <param name="r">'r'(according to rules) - second moment of the point-wise radial distance between the web and web sets, defined as</param>
        /// <param name="theta">'θ'- angle defining the considered range of web.</param>
        /// <param name="t">Net thickness of structure calculated in Non rule calc module.</param>
        public double CalcEquivalenceThickness(double d, double r, double theta , double t)
        {
            // A zero d gives infinity or NaN because the division is done in double.
            return r * t * theta / d;
        }

        /// <summary>
        /// This method calculate the mean shear flow for EPP
        /// </summary>
        /// <param name="qvi">'qvi': for location 'i' - the shearing force acting across this location. This is determined at 
        /// the selected ship loading condition (at 'i' in mN).
        ///  qvi =0 for all, "Any positions which are not applicable for Cls 4.3.2.2b and 4.3.2.2c need to be interprated as 0"</param>
        /// <param name="t">Net thickness of structure calculated in Non rule calc module.</param>
        /// <param name="iy">'Iy' is nothing but the moment of inertia of the entire x-sectional area.</param>
        /// <param name="zi">Z-coordinate at 'i'</param>
        /// <param name="zk">Z-coordinate at 'k'</param>
        /// <param name="zg">Z-coordinate of neutral axis</param>
        /// <param name="sj">'sj' - the distance in millimeters (mm) from 'i' to the stiffener 'j' directly above point i.
        ///  , or procided in header line of performing the calculation</param>
        /// <param name="sj_1">'sj-1' - the distance from 'i' to the stiffener 'j-1' located above point i. This is equal to the distance to the next stiffner 'j' on the bulkhead 
        /// after subtracting the spacing between the stiffeners 'j' and 'j-1'.</param>
        /// <param name="l">'l'-length is calculated from 'CalculateLengthofElement()' method</param>
        /// <param name="stiffnrQd">'Qd-stiffnr' using method CalcMSFStiffener() - Calculate shear flow for each stiffeners, 
        /// then sum shear flows as Phi = sum(Phi_j) - sum over all stiffeners.</param>
        public double CalcEppMeanShearFlow(double qvi, double t, double iy,double zi, double zk, double zg, double sj, double sj_1, double l, double stiffnrQd)
        {
            // This is the mean of the determinate flow between stiffeners j-1 and j, integrated
            // over the linear z variation along the element. For example, zi = zg, zk - zi = 600,
            // l = 600, sj = 400, sj_1 = 200 and t = 10 give a bracket of 600*(160000 + 80000 +
            // 40000)/3600 ≈ 46667. Multiplied by t, that is about 466667 before it is divided by
            // iy. There is no guard, so l = 0 or iy = 0 gives infinity or NaN.
            double eppMeanShearFlow = qvi - t * ((zi - zg) * (sj + sj_1) / 2 + (zk - zi) * (sj * sj + sj * sj_1 +sj_1 *sj_1) / (6 * l)) / iy - stiffnrQd /iy;
            return eppMeanShearFlow;
        }


        /// <summary>
        /// This method calculate the equivalence thickness of cross breakin deckplat
        /// </summary>
        /// <param name="twgrss">Gross web thickness calcualted in Non-rule calc module</param>
        /// <param name="tfgrss">Gross flange thickness calcualted in Non-rule calc module</param>
        /// <param name="sc">The spacing of the continuous deck stiffeners.</param>
        /// <param name="a">'a' - the height of the stiffener,stiffeners are calucluated from DBStiffnerlistitem 'Hw' and 'TopPan.'.</param>
        /// <param name="c">'c'- is calculated from method 'CalculateC()'</param>
        /// <param name="tc">'tc' - the deck plate thickness properties are calucluated from DBStiffnerlistitem 'Plate Th.'.</param>
        public double CalcEffectiveThicknessOfCBD(double twgrss ,double tfgrss, double sc, double a ,double c ,double tc )
        {
            // This is the mean of the web and flange gross thicknesses, scaled by sc/(c + a). tc
            // is accepted but never used. A zero c + a gives infinity.
            double effectiveThickness = (twgrss + tfgrss) / 2 * (sc / (c+a) );

            return effectiveThickness;
        }

        /// <summary>
        /// This method calculate  the 'Sc'
        /// </summary>
        /// <param name="b">Projection of the upper hatch coaming, 'b'are calucluated from DBStiffnerlistitem 'Pos_b' and 'TopPan.'.</param>
        /// <param name="a1">Uppermain deck width,a1 are calucluated from DBStiffnerlistitem 'Pos_a' and 'Pos_a2'.</param>
        /// <param name="a2">Lower main deck width,a2 are calucluated from DBStiffnerlistitem 'Pos,b' and 'Pos,b1'.</param>
        public double CalcSc(double b,double a1,double a2)
        {
            // This is b plus the mean of the two deck widths. For example, b = 300, a1 = 1000 and
            // a2 = 800 give 1200.
            double sc = b + (a1 + a2)  / 2;
            return sc;
        }

        /// <summary>
        /// This method calculate the 'C'
        /// </summary>
        /// <param name="b">Projection of the upper hatch coaming</param>
        /// <param name="d">It is the sheer strake width, only for cargo area of bulk carriers, or;
        /// Depth or height of side shell strake , 'd' are calucluated from DBStiffnerlistitem 'Pos.d2' and 'dh1'</param>
        public double CalcC(double b,double d)
        {
            // This is the hypotenuse of b and d. For example, b = 300 and d = 400 give 500.
            return Math.Sqrt( Math.Pow(b,2) + Math.Pow(d,2));
        }


        /// <summary>
        /// Calculate allowable shear stress deviations for elements of integrated superstructures or deckhouses,
        /// where Scenario is full load and Ship type is single cargo and Classnotation is one of the bulk type;
        /// or else
        /// </summary>
        /// <param name="k">Material factor</param>
        public double CalcTauehPermissible(EnumDesignLoadScenario loadingScenario, ShipType shipType, EnumClassNotation notation, double k)
        {
            // FullLoad and NormalBallast always get the higher limit whatever the ship type or
            // notation; HX_R2 gets it only for SingleCargo ships whose notation is BulkCarrierESP
            // or BulkCarrierESPlusGrabLoad. Every other combination falls to the lower limit. With
            // k = 1 the limits are 120 and 105; with k = 0.78 they are about 153.8 and 134.6. A k
            // of zero gives positive infinity, not an exception, because the division is done in
            // double.
            if(loadingScenario == EnumDesignLoadScenario.FullLoad || loadingScenario == EnumDesignLoadScenario.NormalBallast
                || (loadingScenario == EnumDesignLoadScenario.HX_R2 && (shipType == ShipType.SingleCargo && (notation == EnumClassNotation.BulkCarrierESP 
                || notation == EnumClassNotation.BulkCarrierESPlusGrabLoad))))
                return 120/k;
            else
                return 105 / k;
        }


    }
}
