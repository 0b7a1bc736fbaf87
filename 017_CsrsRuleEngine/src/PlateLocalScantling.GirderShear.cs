/*
 * Computes net shear thicknesses for double-bottom girder plating in three cases. The first is a
 * BC-specific thickness t1, built from pressure, hopper-toe breadth and how far the calculation
 * point lies from the hold centre. The second is a shear-area thickness stored on the TShrn50
 * field, where the design shear force depends on whether the strake has longitudinal cargo
 * bulkheads. The third is a slamming thickness, taken as the larger of a shear-area result and a
 * minimum web thickness. The two shear-area paths turn ReH into a shear yield stress, convert the
 * design force into a net shear area and divide it by the girder depth left after the opening.
 * When Composite.IntermediateCalc is set, inputs are attached as rule-referenced descriptions, and
 * each calculation logs its intermediates through Output.Info.
 */
using System;
using System.Linq;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Common.Interfaces;
using Csrs.StiffenerLibrary;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class that encapsulates calculations for shell plating net scantlings as defined in class rules
    /// </summary>
    public partial class PlateLocalScantling : LocalScantling
    {
        #region Methods - BC/n50

        /// <summary>
        /// Net shear thickness in cargo region considering BC/n50
        /// </summary>
        /// <param name="sectionID">Section Id</param>
        /// <param name="d0">Depth of centre or side girder under consideration (m)</param>        
        /// <param name="d1">Depth of the opening at the point under consideration (m)</param>        
        /// <param name="p">Design pressure (kN/m2) </param>
        /// <param name="s">Distance between centre of the two spaces adjacent to tmpStiffProp centre plane (m)</param>
        /// <param name="ctpr">Permissible shear stress coefficient</param>
        /// <param name="toueh">Specified shear yield stress</param>
        /// <returns> Net Thickness </returns>
        private DataAttribute<double> CalcT1ShearBC(int sectionID, StrakeModel currentStrake, 
            double p, double s, double d0, double d1, double ctpr, double toueh, double reh)
        {            
            // Coordinates default to zero, so when no calculation point is found the result is
            // computed as if the point lay at x = 0 and y = 0.
            double x_xc = 0d;            
            double lcp_x = 0d;            
            double lcp_y = 0d;
            DataAttribute<double> tauEh = new DataAttribute<double>(toueh, "Specified shear yield stress,TAU_eh", "N/mm2");
            DataAttribute<double> t1 = new DataAttribute<double>(0.0, "Net thickness of girders in double bottom,t1", "mm");
            double BDB = 0.0;
            double c1 = 0d;
            double ldb = 0d;
            SectionModel sectionModel = this.SectionTableManager().GetSection(sectionID);
            Point3D lcp = null;

            // The point may be null; the check below keeps lcp_x and lcp_y at zero in that case
            // instead of dereferencing it.
            lcp = CommonProductSpecific.GetCalculationPoint(this, sectionModel, currentStrake,  true);

            if (object.Equals(lcp, null) == false)
            {
                lcp_x = lcp.X.MyValue;
                lcp_y = lcp.Y.MyValue;
            }

            //To get lbd - Length of double bottom structure of adjacent compartment
            ldb = this.GetLdb(Convert.ToInt16(sectionModel.Compartment.MyValue));

            BDB = this.GetBDB(sectionID);
            
            // C1 depends on both the hopper-toe breadth and the double bottom length, so GetLdb
            // and GetBDB must run first.
            c1 = GetC1Value(BDB, ldb); // calculate c1

            // The value is not a coordinate but a ratio: the distance of the point from the hold
            // centre divided by ldb.
            x_xc = this.CalcX_XC(sectionID, lcp_x, ldb);

            // Every quantity gathered above feeds this single call; the method only adds
            // descriptions and logging after it.
            t1.MyValue = CalcShears_1c1(p, s, x_xc, d0, d1, ctpr, toueh, lcp_y, BDB, c1);
            
            if (Composite.IntermediateCalc)
            {
                if (t1.Description == null)
                {
                    t1.SetDescription(new DataAttribute<double>(p, "Design pressure", "kN/m2"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(s, "Distance between the centres of the two spaces adjacent to the centre,S", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(BDB, "Distance between toes of hopper tanks at the position of the solid floor under consideration,B'DB", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(BDB, "Distance between the toes of hopper tanks at centre of lDB within hold under consideration,BDB", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(d0, "Depth of the centre or side girder under consideration,d0", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(d1, "Depth of the opening at the point under consideration,d1", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(c1, "Coefficient,C1", "-"), "2-1-4/4.3.1", "");
                    t1.SetDescription(tauEh, "2-1-4/4.3.1", "");

                    t1.SetDescription(new DataAttribute<double>(ctpr, "Permissible shear stress coefficient,Ct-pr", "-"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(lcp_y, "Y- coordinate of calculation point, y", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(x_xc, "X coordinate of the centre of double bottom structure,Xc", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(lcp_x, "X coordinate of calculation point, x", "m"), "2-1-4/4.3.1", "");
                    t1.SetDescription(new DataAttribute<double>(ldb, " Length of the double bottom within hold,lDB", "m"), "2-1-4/4.3.1", "");
                }
                // This is the only place reh is used in this method; it documents where the
                // passed-in shear yield stress comes from.
                if (tauEh.Description == null)
                {
                    tauEh.SetDescription(new DataAttribute<double>(reh, "Specified minimum yield stress,R_eh", "N/mm2"), "1-1-4/Table 3", "");
                }
            }

            // Logging only; it has no effect on the returned value.
            Output.Info<PlateLocalScantling>(string.Format("\r\n c1: {0}, x_xc: {1}, _ldb: {2}", c1, x_xc, ldb));
            Output.Info<PlateLocalScantling>(string.Format("\r\n lcp x: {0}, lcp y: {1}, t1: {2}", lcp_x, lcp_y, t1));

            return t1;
        }

        /// <summary>
        /// Calculates X_XC
        /// </summary>
        private double CalcX_XC(int sectionID, double x, double ldb)
        {
            double xdb = 0.0;
            double xc = 0.0;

            // The section's forward and aft frames bound the hold, and their midpoint becomes the
            // centre xc.
            INonRuleManager iNonRule = Csrs.NonRuleCalculationsModule.ApplicationSingletons.GetNonRuleManagerInstance();
            DataAttribute<int> frameNumFwd = iNonRule.GetFrameNumber(sectionID, true, false);
            DataAttribute<int> frameNumAft = iNonRule.GetFrameNumber(sectionID, false, false);

            // If either frame or either frame distance is missing, xc stays 0 and the result
            // becomes |x| / ldb.
            if ((object.Equals(frameNumFwd, null) == false) && (object.Equals(frameNumAft, null) == false))
            {
                DataAttribute<double> xAxisFwd = iNonRule.GetFrameDistance(frameNumFwd, 0.0);
                DataAttribute<double> xAxis = iNonRule.GetFrameDistance(frameNumAft, 0.0);

                if ((object.Equals(xAxisFwd, null) == false) && (object.Equals(xAxis, null) == false))
                {
                    xc = Number.FractionalABS((xAxisFwd.MyValue + xAxis.MyValue) / 2.0);
                }
            }

            // Example: x = 105, xc = 110, ldb = 20 gives 5 / 20 = 0.25. With ldb = 0 this
            // floating-point division gives infinity or NaN rather than throwing.
            xdb = Math.Abs(x - xc) / ldb;
            return xdb;
        }

        #endregion

        /// <summary>
        /// Net thickness of strake between transverse bulkheads
        /// </summary>
        /// <param name="sectionID">Section Id</param>
        /// <param name="strakeModel">Strake model data object</param>        
        /// <param name="d0">Depth of centre or side girder under consideration (m)</param>        
        /// <param name="d1">Depth of the opening at the point under consideration (m)</param>        
        /// <param name="P">Design pressure (kN/m2)</param>
        /// <param name="s">Distance between centre of the two spaces adjacent to tmpStiffProp centre plane (m)</param>
        public override void NetShearThicknessTshrn50_Griders_NBC(
            int sectionID,
            StrakeModel strakeModel,
            LoadType loadType,
            double d0, //Depth of centre or side girder under consideration
            double d1, //Depth of the opening at the point under consideration
            double P, //Design pressure
            double s //Distance between centre of the two spaces adjacent to tmpStiffProp centre plane
            )
        {

            DataAttribute<double> ashrn50 = new DataAttribute<double>(0.0, "Net shear area of centre girders,Ashr – n50","cm2");
            DataAttribute<double> q = new DataAttribute<double>(0.0, "Design shear force,Q", "kN");
            DataAttribute<double> n1 = new DataAttribute<double>(0.0, "Coefficient,n1", "-");
            DataAttribute<double> n2 = new DataAttribute<double>(0.0, "Coefficient,n2", "-");
            DataAttribute<double> lshr = new DataAttribute<double>(0.0, "Effective shear span,l-shr", "m");
            DataAttribute<double> toueh = new DataAttribute<double>(0.0, "Specified shear yield stress,TAU-eh", "N/mm2");
            double n3 = 0.0;
            double n4 = 0.0;
            double ctpr = 0.0;
            double reh = 0.0;
            bool blnNoLongCargoInGrider = false;

            // The effective shear span is needed by both the bulkhead and no-bulkhead branches.
            lshr.MyValue = this.GetLshr(sectionID);
            
            MaterialModel mmObj = CommonProductSpecific.GetMaterial(strakeModel.MaterialId.MyValue);
            reh = mmObj.ReH.MyValue;

            //Conditions for no longitudinal cargo bulkheads in side girder
            if((strakeModel.LCbStbd.MyValue == 0.0) && (strakeModel.LCbPort.MyValue == 0.0))
            {
                blnNoLongCargoInGrider = true;
            }

            if (blnNoLongCargoInGrider)
            {
                // n1 depends on both span and spacing, while n2 depends on spacing alone; both
                // feed the design shear force for the no-bulkhead case.
                n1.MyValue = Lshr_N1(lshr.MyValue, s);
                n2.MyValue = Lshr_N2(s);
                q.MyValue = Q_NoLongBulkheadCondition(n1.MyValue, n2.MyValue, P, lshr.MyValue);
            }
            else
            {
                // n3 and n4 are plain doubles, so in this branch n1 and n2 stay at zero and are
                // logged that way.
                n3 = Lshr_N3(lshr.MyValue, s);
                n4 = Lshr_N4(s);
                q.MyValue = Q_LongBulkheadCondition(n3, n4, P, lshr.MyValue);
            }
            // The permissible coefficient comes from the load type here, unlike the slamming
            // method, which uses a fixed value.
            toueh.MyValue = ToueH(reh);
            ctpr = GetChiValue(loadType);
            ashrn50.MyValue = AShrn50(q.MyValue, toueh.MyValue, ctpr);
            // d0 and d1 are in metres, so multiplying by 100 gives centimetres; cm2 / cm gives cm,
            // and × 10 gives mm. Example: 60 cm2 / (150 − 50) cm × 10 = 6 mm. If d0 equals d1, the
            // division yields infinity or NaN.
            this.TShrn50.MyValue = ashrn50.MyValue / (d0 * 100.0 - d1 * 100.0) * 10.0;

            if(Composite.IntermediateCalc)
            {
                // TShrn50 is an instance field, so the Hdb description is attached only while it
                // has none; it is the only input described for this result.
                if (this.TShrn50.Description == null)
                {
                    this.TShrn50.SetDescription(new DataAttribute<double>(this.SectionTableManager().GetSection(sectionID).Hdb.MyValue, "Height of double bottom, Hdb", "mm"), "2-2-3/1.4.2", "");                    
                }             
            }
                        
            // Logs both coefficient pairs, so the pair from the branch not taken appears as zeros.
            Output.Info<PlateLocalScantling>(string.Format("\r\n Lshr: {0}, S: {1}, Reh: {2}", lshr, s, reh));
            Output.Info<PlateLocalScantling>(string.Format("\r\n n1: {0}, n2: {1}, q: {2}", n1, n2, q));
            Output.Info<PlateLocalScantling>(string.Format("\r\n n3: {0}, n4: {1}, toueh: {2}", n3, n4, toueh));
            Output.Info<PlateLocalScantling>(string.Format("\r\n P: {0}", P));
            Output.Info<PlateLocalScantling>(string.Format("\r\n ctpr: {0}, ashrn50: {1}, tshrn50: {2}", ctpr, ashrn50, this.TShrn50.MyValue));

        }

        /// <summary>
        /// Net thickness of material in strake due to slamming
        /// </summary>
        /// <param name="section">Section containing strake data</param>
        /// <param name="sm">Strake model data object</param>
        public override double NetShearThicknessTshrn50_Slamming(SectionModel section,
            StrakeModel sm, int compartmentId, DataAttribute<double> NetShearThickness_Slamming)
        {            
            DataAttribute<double> ashrn50 = new DataAttribute<double>(0.0, "Net shear area", "cm2");
            DataAttribute<double> qsl = new DataAttribute<double>(0.0, "Greatest shear force due to slamming for the position being considered, Q_sl", "kN");
            DataAttribute<double> fsl = new DataAttribute<double>(0.0, "Patch load, F_sl", "kN");
            DataAttribute<double> toueh = new DataAttribute<double>(0.0, "Specified shear yield stress,TAU-eh", "N/mm2");

            double t3sl = 0.0;
            double tw = 0.0;
            double rEh = 0.0;
            double forceVsl = 0.0;
            double d0 = 0.0;
            double d1 = 0.0;
            // The coefficient is fixed at 0.9 for slamming instead of being taken from a load
            // type.
            double cTPr = 0.9;
            DataAttribute<double> dData = null;
            int frameNumber = 0;
            frameNumber = section.FrameNo.MyValue;

            //1. frame no PB/StBD
            double psStatus = this.GetPSStatus(section.Position.MyValue, frameNumber);
            // Girder depth comes back in millimetres; ApplyScale converts it to metres and writes
            // it into d0 through the ref argument.
            dData = new DataAttribute<double>(this.GetGirderDepth(frameNumber), "mm");
            dData.ApplyScale("m", ref d0);

            // The vertical slamming force is used only for the minimum web thickness tw, not for
            // the shear-area path.
            forceVsl = this.GetForceVslsl(section, sm.FrameNumber.MyValue, sm.LCbPort.MyValue);
            
            // d1 is subtracted from d0 below, so it must be in the same unit, metres.
            d1 = this.GetForceSlDB1(frameNumber, sm.FrameNumber.MyValue);

            MaterialModel mm = CommonProductSpecific.GetMaterial(sm.MaterialId.MyValue);
            rEh = mm.ReH.MyValue;

            // fsl is returned through the out parameter only so it can be listed among the
            // shear-area inputs.
            qsl = this.GetShearForceQsl(frameNumber, psStatus, sm.LCbStbd.MyValue, compartmentId, section.Position.MyValue, sm.StrakeType.Value, out fsl);
            toueh.MyValue = ToueH(rEh);
            
            // calculate ashrn50
            ashrn50.MyValue = GethAshr(qsl.MyValue, toueh.MyValue, cTPr);

            // The net shear area is in cm2 and the depth in m; 1 cm2 / 1 m is 0.1 mm, hence the
            // factor. Example: 60 cm2 / 1.0 m × 0.1 = 6 mm.
            t3sl = ashrn50.MyValue / (d0 - d1) * 0.1;

            // The minimum web thickness comes from the vertical slamming force and ReH,
            // independent of qsl.
            tw =       CalMinWTw(forceVsl, rEh);

            if (Composite.IntermediateCalc)
            {
                // The caller's attribute only receives a description that links it to the shear
                // area; its value is not set here, and the thickness is the returned double.
                if (NetShearThickness_Slamming.Description == null)
                {
                    NetShearThickness_Slamming.SetDescription(ashrn50, "1-10-1/3.2.7", "");
                }
                if (ashrn50.Description == null)
                {
                    ashrn50.SetDescription(qsl, "1-10-1/3.2.7", "");
                    ashrn50.SetDescription(fsl, "1-10-1/3.2.7", "");
                    ashrn50.SetDescription(toueh, "1-1-4/Table 3", "");
                    ashrn50.SetDescription(new DataAttribute<double>(cTPr, "Permissible shear stress coefficient,Ct", "-"), "1-10-1/3.2.7", "");
                }
                if (toueh.Description == null)
                {
                    toueh.SetDescription(new DataAttribute<double>(rEh, "Specified minimum stress,R-eh", "N/mm2"), "1-1-4/Table 3", "");
                }

            }

            Output.Info<PlateLocalScantling>(string.Format("\r\n toueh :{0}, qsl: {1}", toueh, qsl));
            Output.Info<PlateLocalScantling>(string.Format("\r\n Ashrn50 :{0}, d0:{1}, d1: {2}", ashrn50, d0, d1));
            Output.Info<PlateLocalScantling>(string.Format("\r\n Thickness :{0}, Thickness Tw:{1}", t3sl, tw));
            // The governing thickness is whichever is larger: the shear-area thickness or the
            // minimum web thickness.
            return Math.Max(t3sl, tw);
        }

    }
}
