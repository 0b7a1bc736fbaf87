/*
 * Provides the steel coil and double-bottom girder shear thickness calculations for plate
 * scantlings. A static decision table is keyed by load set, strake type and plating type, and each
 * entry chooses whether the static or the total force sets the steel coil stress.
 * initSteelCoilThicknessTable must have filled that table before NetThicknessSteelCoil reads it.
 * NetThicknessSteelCoil chains the strake, collision and required thicknesses through this
 * instance's DataAttributes, so they must be computed in that order.
 * NetShearThicknessTshrn50_Griders_BC computes two shear thicknesses and keeps the larger.
 * LCPCalculation_Griders and Lshr both work from the same pair of long-member Z values on bulkhead
 * frames.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class PlateLocalScantling : LocalScantling
    {
        /// <summary>
        /// Initialise SteelCoilReturnValue for given loadset id, strake type and stiffener_plating_type
        /// </summary>
        public static void initSteelCoilThicknessTable()
        {
            // The table is built only when it does not exist yet, so a later call leaves the
            // existing entries as they are.
            if (sm_SteelCoilThicknessDecisionTable == null)
            {
                // Eight entries are added, all for NORMAL plating. Under seOPERATING, OWS, LBK,
                // FBK and UBK each use the static force, and under seDAMAGED the same four use the
                // total force. For example, (seDAMAGED, FBK, NORMAL) with staticForce 120 and
                // totalForce 180 gives 180.
                sm_SteelCoilThicknessDecisionTable = new ConcurrentDecisionTable<Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>, SteelCoilDelegate>();
                //OWS normal
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seOPERATING, StrakeTypes.OWS, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => staticForce);
                ////LBK normal
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seOPERATING, StrakeTypes.LBK, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => staticForce);
                //FBK normal
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seOPERATING, StrakeTypes.FBK, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => staticForce);
                //UBK normal
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seOPERATING, StrakeTypes.UBK, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => staticForce);

                //OWS other
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seDAMAGED, StrakeTypes.OWS, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => totalForce);
                ////LBK other
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seDAMAGED, StrakeTypes.LBK, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => totalForce);
                //FBK other
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seDAMAGED, StrakeTypes.FBK, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => totalForce);
                //UBK other
                sm_SteelCoilThicknessDecisionTable.TryAdd(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(
                    EnumLoadSetId.seDAMAGED, StrakeTypes.UBK, StiffenerPlatingTypes.NORMAL), (staticForce, totalForce) => totalForce);
            }
        }

        /// <summary>
        /// Purpose: This method calculates the net thickness of the current strake for steel coil condition.
        /// Input Parameters:
        ///        loadSetID,strakeType  and  stifferPlatingType : Elements for condition
        ///        s,reh,sectionID,staticForce,totalForce        : Fields to calculate
        ///        hullGirderLoads                               : HullGirderLoads Collection to get the bending moment to calculate
        /// Output Parameters: 
        ///       Steel Coil calculated net thickness  
        /// </summary>
        public override void NetThicknessSteelCoil(EnumLoadSetId loadSetId, StrakeTypes strakeType, StiffenerPlatingTypes stifferPlatingType,
             double s, double reh, int sectionID, double staticForce, double totalForce,
             HullGirderLoads hullGirderLoads)
        {
            // sigma stays 0 unless the key is found and at least one section frame is processed.
            double sigma = 0;
            var nonRuleManager = DataRepositoryFactory.Resolve<INonRuleManager>();

            // The static table must already exist. Any key combination that is not in the table,
            // such as non-NORMAL plating, makes the method return without changing any output.
            if (sm_SteelCoilThicknessDecisionTable.ContainsKey(new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(loadSetId, strakeType, stifferPlatingType)))
            {
                double llp = 0;
                double l = 0;
                // The calculation goes ahead only when a non-persistent section is found for
                // sectionID.
                SectionModel section = SectionUtility.Instance.GetExistingNonPersistentSection(sectionID);
                if (section != null)
                {
                    // l is taken once from the hull girder loads and is shared by every frame in
                    // the loop.
                    l = GetDistanceBetweenFloors(hullGirderLoads);

                    // Each frame overwrites the same outputs, so the values left at the end come
                    // from the last frame enumerated.
                    foreach (KeyValuePair<int, int> frame in GetSectionFrames(hullGirderLoads))
                    {
                        // When a frame has no entry, llp keeps the previous frame's value, or 0 if
                        // no earlier frame matched.
                        if (hullGirderLoads.FrameMinMaxSectionModulus.ContainsKey(frame.Key))
                        {
                            llp = hullGirderLoads.FrameMinMaxSectionModulus[frame.Key];
                        }

                        // The strake thickness must come first, because the collision thickness on
                        // the next line takes it as an input.
                        this.NetThicknessStrake().DisplayValue = IACS_VSR_2018.Instance.TminStrake(s, l, llp);

                        this.NetThicknessCollision().DisplayValue = IACS_VSR_2018.Instance.TminGrdColl(s, l, this.NetThicknessStrake().DisplayValue, llp);
                        // The delegate stored for the key picks the force used as the stress. For
                        // an seOPERATING key it returns staticForce whatever totalForce is.
                        sigma = sm_SteelCoilThicknessDecisionTable[new Tuple<EnumLoadSetId, StrakeTypes, StiffenerPlatingTypes>(loadSetId, strakeType, stifferPlatingType)](staticForce, totalForce);

                        // The required thickness is derived from the collision thickness, the
                        // chosen stress, coefficient Ca and the yield stress reh, and it becomes
                        // the steel coil result.
                        double reht = IACS_VSR_2018.CalculateReht(this.NetThicknessCollision().DisplayValue, sigma, this.CoefficientCa().DisplayValue, reh);

                        NetThicknessSteelCoil_cond.DisplayValue = reht;
                        Common.Logger.log(String.Format("\r\nCa:{0}, Steel Coil Treq:{1}", this.CoefficientCa().DisplayValue, reht), EnumCategory.Backend, EnumPriority.Medium);

                        //Create Intermediate steps only if the checkbox is checked
                        if (Composite.IntermediateCalc)
                        {
                            // Descriptions are added only when none exist yet, so repeated calls
                            // or later loop iterations do not duplicate the intermediate steps.
                            // The strake attribute itself is listed as an input to the collision
                            // thickness.
                            if (this.NetThicknessCollision().Description == null)
                            {
                                this.NetThicknessCollision().AddDescription(UnitConvertor.Convert(l, "Distance between floors,l", "m"), "1-4-6/Symbols", "");
                                this.NetThicknessCollision().AddDescription(UnitConvertor.Convert(s, "Breadth of EPP, b", "mm"), "1-1-4/2.4.1", "");
                                this.NetThicknessCollision().AddDescription(UnitConvertor.Convert(llp, "Distance between outermost  load point dunnages per EPP, llp", "m"), "1-4-6/Symbols", "");
                                this.NetThicknessCollision().AddDescription(this.NetThicknessStrake(), "2-1-3/2.3.1", "");
                            }
                            // The strake thickness records only b, l and llp as its inputs, added
                            // once in the same way.
                            if (this.NetThicknessStrake().Description == null)
                            {
                                this.NetThicknessStrake().AddDescription(UnitConvertor.Convert(s, "Breadth of EPP, b", "mm"), "1-1-4/2.4.1", "");
                                this.NetThicknessStrake().AddDescription(UnitConvertor.Convert(l, "Distance between floors,l", "m"), "1-4-6/Symbols", "");
                                this.NetThicknessStrake().AddDescription(UnitConvertor.Convert(llp, "Distance between outermost  load point dunnages per EPP, llp", "m"), "1-4-6/Symbols", "");
                            }
                        }

                    }

                }
            }
        }

        /// <summary>
        /// 'HACK' method to calculate reference height required for section modulus
        /// 'HACK' This is for bottom plates structure
        /// </summary>
        public Point3D LCPCalculation_Griders(SectionModel section, StrakeModel sm, bool isExternalPressure)
        {
            Point3D point3D = new Point3D();
            double longMemb_Z_UFA = 0.0D; double longMemb_Z_LFA = 0.0D; double LCP_Z = 0.0D;
            double LCP_Y = 0.0D; double LCP_lp_Bottom_GrdColl = 0.0D;

            // The same lookup is called with true and then with false, giving the two Z values
            // that bound the long member on bulkhead frames.
            longMemb_Z_UFA = StiffenerFacade.GetLongMemberZ_12_UFA(section.ID.Value, FrameType.FrameTypes_BULKHEADS, true);
            longMemb_Z_LFA = StiffenerFacade.GetLongMemberZ_12_UFA(section.ID.Value, FrameType.FrameTypes_BULKHEADS, false);
            // The midpoint of the two Z values is computed. For example, 2.0 and 5.0 give 2.0 +
            // 3.0 / 2.0 = 3.5, and this value is stored in the point's X component.
            LCP_Z = longMemb_Z_UFA + (longMemb_Z_LFA - longMemb_Z_UFA) / 2.0;

            // For external pressure the smaller of the coating-layer factor and the strake's
            // collision thickness is used; otherwise the larger is used. For example, 8 and 11
            // give 8 for external pressure and 11 otherwise.
            if (isExternalPressure)
            {
                LCP_lp_Bottom_GrdColl = Math.Min(sm.CoatingLayerNetThicknessFactor.DisplayValue, sm.NetThicknessCollision.DisplayValue);
            }
            else
            {
                LCP_lp_Bottom_GrdColl = Math.Max(sm.CoatingLayerNetThicknessFactor.DisplayValue, sm.NetThicknessCollision.DisplayValue);
            }

            // The components are first set in their source units: X in metres, Y and Z in
            // millimetres.
            point3D.X.DisplayValue = LCP_Z;
            point3D.Z.DisplayValue = LCP_lp_Bottom_GrdColl;
            point3D.Y.DisplayValue = sm.CenterY.DisplayValue;
            point3D.X.DisplayUnit = "m";
            point3D.Y.DisplayUnit = "mm";
            point3D.Z.DisplayUnit = "mm";

            if (point3D != null)
            {
                // Each component is read back converted to metres into the locals. LCP_Y gets its
                // value only here, from the strake's centre Y.
                point3D.X.GetValueIn("m", ref LCP_Z);
                point3D.Y.GetValueIn("m", ref LCP_Y);
                point3D.Z.GetValueIn("m", ref LCP_lp_Bottom_GrdColl);
            }

            // The display values are written back from the converted locals, so all three
            // components now hold metre values and their DisplayUnit is set to "m" to match.
            point3D.X.DisplayValue = LCP_Z;
            point3D.Z.DisplayValue = LCP_lp_Bottom_GrdColl;
            point3D.Y.DisplayValue = LCP_Y;
            point3D.Y.DisplayUnit = "m";
            point3D.Z.DisplayUnit = "m";

            return (point3D);
        }

        /// <summary>
        /// Returns the Z from the false call minus the Z from the true call, which is twice the
        /// offset of the midpoint used in LCPCalculation_Griders. For example, 5.0 and 2.0 give
        /// 3.0.
        /// </summary>
        public double Lshr(int sectionID)
        {
            double longMemb_Z_UFA=0.0D;
            double longMemb_Z_LFA=0.0D;
            longMemb_Z_UFA = StiffenerFacade.GetLongMemberZ_12_UFA(sectionID, FrameType.FrameTypes_BULKHEADS, true);
            longMemb_Z_LFA = StiffenerFacade.GetLongMemberZ_12_UFA(sectionID, FrameType.FrameTypes_BULKHEADS, false);

            return (longMemb_Z_LFA - longMemb_Z_UFA);
        }

        /// <summary>
        /// This method calculates the net thickness of shell strake/bottom strake for shear thickness(t1 and t2)
        /// of Griders in Double bottom.
        /// </summary>
        public override void NetShearThicknessTshrn50_Griders_BC(StrakeModel currentStrake, int sectionID, double p,
                double s, double d0, double d1, LoadType loadType, double theta_OpeningDepth,
                bool isReinforcedOpening, Double s1, double a)
        {
            //Output Variable
            DataAttribute<double> t1 = UnitConvertor.Convert(0.0, "Net thickness of girders in double bottom,t1", "mm");
            // The t1 created above is replaced by the value InternalTshr50 returns, while t2 is
            // filled in place.
            DataAttribute<double> t2 = UnitConvertor.Convert(0.0, "Net thickness of girders in double bottom,t2", "mm");
            // H is dimensionless and depends on the opening depth, whether the opening is
            // reinforced, and alpha.
            DataAttribute<double> h = UnitConvertor.Convert(0.0, "H", "-");
            //Input Variables
            DataAttribute<double> toueh = UnitConvertor.Convert(0.0, "Specified shear yield stress,TAU_eh", "N/mm2");

            double alpha = 0;
            double ctpr = 0;
            double ea_over_e1 = 0;
            EPPModel epp = null;
            double reh = 0;

            // The EPP with the smallest ZoneX is used. With no EPPs, epp stays null and Ctpr below
            // receives 0 for ZoneX.
            if (currentStrake.EPPs.Count > 0)
            {
                epp = currentStrake.EPPs.OrderBy(x => x.ZoneX).FirstOrDefault();
            }
            SectionModel section = SectionUtility.Instance.GetExistingNonPersistentSection(sectionID);
            MaterialModel m = MaterialUtility.Instance.GetMaterial(currentStrake.MaterialID.Value);
            // The plating type comes from the section's material factor, while the yield stress
            // comes from the strake's own material.
            StiffenerPlatingTypes stifferPlatingType = SectionStiffenerAttributeProperty.MaterialSerialization.Instance.GetMaterialStiffenerPlatingType((section.MaterialFactor));
            reh = m.Reh.DisplayValue;

            // alpha is the larger of s1 and a. For example, s1 800 and a 650 give 800.
            alpha = Math.Max(s1, a);
            h.DisplayValue = IACS_Rec_11_EntireAlgorithm.Instance.H(isReinforcedOpening, theta_OpeningDepth, alpha);
            //e/e1
            ea_over_e1 = MathUtilityLibrary.eaByeFunc(s1, a); // Function to find the ratio of e/e1 where e1 = MIN (a, s)
            // The shear yield stress is derived from reh alone.
            toueh.DisplayValue = IACS_Rec_11_EntireAlgorithm.Instance.Toueh(reh);
            // ctpr depends only on the load type and is passed to both thickness calculations.
            // ctpr1 additionally depends on the plating type, a, ZoneX and d0.
            ctpr = IACS_Rec_11_EntireAlgorithm.Instance.LoadTypeCoefficient(loadType);
            /******** 4.2 Parameters ********/
            // a : defined in Table 2
            double ctpr1;
            if (epp != null)
            {
                // With an EPP present, its ZoneX sets the position term of ctpr1.
                ctpr1 = IACS_Rec_11_EntireAlgorithm.Instance.Ctpr(stifferPlatingType, a, epp.ZoneX, d0);
            }
            else
            {
                ctpr1 = IACS_Rec_11_EntireAlgorithm.Instance.Ctpr(stifferPlatingType, a, 0, d0);
            }

            /******** 3.5 Requirements ********/
            /***** 5.1 Plate netThickness *****/
            t1 = this.InternalTshr50(sectionID, currentStrake, p, s, d0, d1, ctpr,
                toueh.DisplayValue, reh);

            /***** 5.2 Average shear strength *****/
            t2.DisplayValue = IACS_Rec_11_EntireAlgorithm.Instance.tNetBottomGriderInDoubleBottom(h.DisplayValue, ctpr1,
                                                        ctpr, toueh.DisplayValue, ea_over_e1, t1.DisplayValue);

            // The logs record the intermediate parameters and both thicknesses before the
            // governing value is stored.
            Csrs.Common.Logger.log(String.Format("\r\n reh: {0}, alpha: {1}, h: {2}", reh, alpha, h), EnumCategory.Backend, EnumPriority.Medium);
            Csrs.Common.Logger.log(String.Format("\r\n  c1Dash: {0}, toueh: {1}", ea_over_e1, toueh), EnumCategory.Backend, EnumPriority.Medium);
            Csrs.Common.Logger.log(String.Format("\r\n ctpr: {0}, a: {1}", ctpr, ctpr1), EnumCategory.Backend, EnumPriority.Medium);
            Csrs.Common.Logger.log(String.Format("\r\n P: {0}, d0: {1}", p, d0), EnumCategory.Backend, EnumPriority.Medium);
            Csrs.Common.Logger.log(String.Format("\r\n  t1: {0}, t2: {1}", t1, t2), EnumCategory.Backend, EnumPriority.Medium);
            // The larger of the two thicknesses governs. For example, t1 9.5 and t2 11.2 store
            // 11.2.
            this.NetShearThicknessTshrnBCGriderInBot().DisplayValue = Math.Max(t2.DisplayValue, t1.DisplayValue);
        }
    }
}
