/*
 * Works out the web and flange thicknesses of a longitudinal corrugated bulkhead for one strake
 * member and records them, with their dominant load data, on the shared intermediate record
 * m_currentLCBInterm and on m_lsLCB. The common strake calculation runs first. Corrosion values,
 * pitch, query points and section moduli are then written to the record, m_lcbLocalScantling
 * computes base scantlings, and an LCBCompartmentCalculator visits each compartment of the member
 * and strake. From the largest dimensionless SWL, the material yield and the web and flange
 * breadths come three thicknesses Ta, Tb and Tc, which feed a branch chosen by the eccentricities
 * e1 and e2 and by how each flange breadth compares with the web breadth. The load sets are then
 * searched for the dominant pressure, Zb, Zt and Mcg entries. When Composite.IntermediateCalc is
 * set, derived values are also linked to the inputs they came from through ApplyCalcFormula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public partial class LocalScantlingLCBCalculator : ADataModelRuleCalculator, ILocalScantlingCalculator
    {
        /// <summary>
        /// Runs the whole bulkhead calculation for one strake member and returns nothing; every
        /// result is written into m_currentLCBInterm, m_lsLCB and the attributes of lcb. The steps
        /// run in a fixed order. The section moduli are checked before CalculateScantling. The load
        /// set is read only after the compartment visits. Ta, Tb and Tc exist before any thickness
        /// branch uses them. ZcgC and the flange thicknesses are set before the dominant load-set
        /// search compares against them.
        /// </summary>
        public override void Calculate(StrakeMemberTypeModel lcb)
        {
            // The common strake calculation runs first, on the bulkhead entity cast to
            // StrakeModel. The explicit cast throws InvalidCastException if BhdEntity holds any
            // other type, and a null BhdEntity passes through the cast as null.
            CoreLocalScantlingCalc((StrakeModel)lcb.BhdEntity);

            // Collects every strake of the current member whose type is
            // LongitudinalCorrugatedBulkhead. The Max and Min calls that follow throw
            // InvalidOperationException on an empty list, so the member needs at least one such
            // strake.
            List<StrakeModel> strakeModels = MemberModel.StrakeList.FindAll(p => p.TypeOfMember.Value == StrakeTypes.LongitudinalCorrugatedBulkhead);

            // The design corrosion bonus is the largest of all DamageAddition and StrengthBonus
            // values over those strakes. For example, strakes with (DamageAddition 1.0,
            // StrengthBonus 1.5) and (2.0, 0.5) give max(2.0, 1.5) = 2.0.
            m_currentLCBInterm.DesignCorrosionBonus.Value = Math.Max(strakeModels.Max(p => p.DamageAddition.Value), strakeModels.Max(p => p.StrengthBonus.Value));
            // Loss of material is the smallest of the same values over the same strakes. With the
            // two strakes above it is min(1.0, 0.5) = 0.5, so the bonus and the loss bracket all
            // the strake values.
            m_currentLCBInterm.LossOfMaterial.Value = Math.Min(strakeModels.Min(p => p.DamageAddition.Value), strakeModels.Min(p => p.StrengthBonus.Value));

            // The pitch is depth plus the mean of the upper and lower edge distances. For example,
            // depth 300 with edge distances 100 and 200 gives 300 + (100 + 200) / 2 = 450.
            DataAttribute<double> Scg = lcb.PitchOfCorrugation;
            Scg.Value = lcb.Depth.Value.Value + (lcb.DistanceOfUpperEdge.Value.Value + lcb.DistanceOfLowerEdge.Value.Value) / 2;
            m_LogWriter.Write(string.Format("Pitch of corrugation (Scg) : {0}", Scg.Value), EnumCategory.Information, EnumPriority.Low);

            // Builds the first query point from the member's X coordinate, a Y of zero and a Z
            // equal to the smaller of the current strake's DamageAddition and StrengthBonus
            // divided by 1000. For example, 2.0 and 1.5 give Z = 1.5 / 1000 = 0.0015.
            Point3D p3d = new Point3D();
            p3d.X.Value = MemberModel.XCoordinate.Value;
            p3d.Y.Value = 0;
            p3d.Z.Value = Math.Min(CurrentStrake.DamageAddition.Value, CurrentStrake.StrengthBonus.Value) / 1000;

            // A new list replaces any earlier QueryOrigin on each run, so points from a previous
            // member are not carried over. The order is fixed: the derived point at index 0, then
            // the model's four reference points RefP1 to RefP4.
            m_currentLCBInterm.QueryOrigin = new List<Point3D>();
            m_currentLCBInterm.QueryOrigin.Add(p3d);
            m_currentLCBInterm.QueryOrigin.Add(m_lcbModel.RefP1);
            m_currentLCBInterm.QueryOrigin.Add(m_lcbModel.RefP2);
            m_currentLCBInterm.QueryOrigin.Add(m_lcbModel.RefP3);
            m_currentLCBInterm.QueryOrigin.Add(m_lcbModel.RefP4);

            // Copies the lower and mid section moduli of both flanges from the bulkhead model into
            // the intermediate record, where the guard below checks them.
            m_currentLCBInterm.Flange1.LowerSectionModulus.Value = m_lcbModel.LowerSectionModulus1.Value;
            m_currentLCBInterm.Flange1.MidSectionModulus.Value = m_lcbModel.MidSectionModulus1.Value;
            m_currentLCBInterm.Flange2.LowerSectionModulus.Value = m_lcbModel.LowerSectionModulus2.Value;
            m_currentLCBInterm.Flange2.MidSectionModulus.Value = m_lcbModel.MidSectionModulus2.Value;

            // Stops the calculation with an exception if any of the four copied section moduli is
            // exactly zero. Nothing after this point runs for that member, so CalculateScantling
            // never sees a zero modulus.
            if (m_currentLCBInterm.Flange1.LowerSectionModulus.Value == 0 ||
                m_currentLCBInterm.Flange1.MidSectionModulus.Value == 0 ||
                m_currentLCBInterm.Flange2.LowerSectionModulus.Value == 0 ||
                m_currentLCBInterm.Flange2.MidSectionModulus.Value == 0)
            {
                throw new Exception("LCB offered section modulus is not calculated");
            }

            // Base scantlings are computed from the strake entity, the intermediate record and the
            // bulkhead model. The later branches read the web and flange breadths, Bw and Bf, from
            // the record after this call.
            m_lcbLocalScantling.CalculateScantling(lcb, m_currentLCBInterm, m_lcbModel);

            // The material is looked up by the strake's material id; its ReEderYield is the yield
            // value passed to every thickness formula below.
            MaterialModel material = Csrs.DataModelModule.ModelManager.GetMaterial(lcb.MaterialId.Value);
            // The load set of the scantling helper is cleared before a fresh compartment
            // calculator is built. The calculator receives the member, accelerations, local
            // scantling, strake entity, intermediate record and helper, so the visits below work
            // on the same shared objects this method later reads.
            m_lcbLocalScantling.ClearLoadSet();
            this.m_LCBcompartmentCalculator = new LCBCompartmentCalculator(MemberModel, m_currentAcceleration, m_currentLocalScantling, lcb, m_currentLCBInterm, m_lcbLocalScantling);

            // Fetches the compartment numbers linked to this member record and strake. Distinct
            // below makes sure a compartment listed more than once is visited only once.
            List<int> compartmentNumberList = this.m_dataQueryAPI.GetCompartmentNumberByMemberAndStrake(MemberModel.RecordId.Value, lcb.StrakeID.Value);
            CompartmentInformation compartmentInformation = null;
            foreach (var compIdDist in compartmentNumberList.Distinct())
            {
                // A compartment with no information returns null and is skipped; the loop still
                // goes on to the remaining compartments.
                compartmentInformation = CompartmentDataQuery.GetCompartmentInformation(compIdDist);
                if (compartmentInformation != null)
                {
                    // Accept passes the compartment to the LCBCompartmentCalculator visitor, which
                    // has access to the intermediate record and the helper. LoadSet is read right
                    // after the loop.
                    compartmentInformation.Accept(this.m_LCBcompartmentCalculator);
                }
            }

            // Takes the largest dimensionless SWL over all load sets and stores it as
            // minCargoInCompartment. For example, load sets with 0.6 and 0.9 give 0.9. If LoadSet
            // is empty, Max throws InvalidOperationException.
            double max_dimSwl = m_currentLCBInterm.LoadSet.Max(p => p.DimlessSWL.Value);
            m_currentLCBInterm.minCargoInCompartment.Value = max_dimSwl;

            // Ta, Tb and Tc come from the same function with the same SWL and yield and differ
            // only in the breadth passed in: the web breadth Bw for Ta, flange-1 breadth for Tb
            // and flange-2 breadth for Tc. A wider part therefore gets its own thickness figure
            // while load and material stay shared.
            m_currentLCBInterm.Ta.Value = m_lcbLocalScantling.StandardDataAttribute(m_currentLCBInterm.Web.Bw.Value, max_dimSwl, material.ReEderYield.Value);
            m_currentLCBInterm.Tb.Value = m_lcbLocalScantling.StandardDataAttribute(m_currentLCBInterm.Flange1.Bf.Value, max_dimSwl, material.ReEderYield.Value);
            m_currentLCBInterm.Tc.Value = m_lcbLocalScantling.StandardDataAttribute(m_currentLCBInterm.Flange2.Bf.Value, max_dimSwl, material.ReEderYield.Value);

            m_LogWriter.Write(string.Format("\r\nTa : {0}, Tb : {1}, Tc : {2}", m_currentLCBInterm.Ta.Value, m_currentLCBInterm.Tb.Value, m_currentLCBInterm.Tc.Value), EnumCategory.Information, EnumPriority.Low);

            // Offered net thicknesses are the gross thicknesses from the strake entity minus the
            // corrosion addition taken from m_lsLCB. For example, a flange of 14 with an addition
            // of 2 gives TfOffered 12. The offered net web thickness is kept only in the local
            // tw_off.
            double corrosionAddition = m_lsLCB.CorrosionAddition.Value;
            m_currentLCBInterm.Flange1.TfOffered.Value = lcb.FlangeThickness1.Value.Value - corrosionAddition;
            m_currentLCBInterm.Flange2.TfOffered.Value = lcb.FlangeThickness2.Value.Value - corrosionAddition;
            double tw_off = lcb.WebThickness.Value.Value - corrosionAddition;

            // Scratch attributes for the branches below all start at zero. Only the branch that
            // runs fills them, and their names are set only when intermediate output is on.
            DataAttribute<double> t1 = new DataAttribute<double>(0, "mm");
            DataAttribute<double> t3 = new DataAttribute<double>(0, "mm");
            DataAttribute<double> t4 = new DataAttribute<double>(0, "mm");
            DataAttribute<double> tw1 = new DataAttribute<double>(0, "Required net web thickness, tw1", "mm");
            DataAttribute<double> tw2 = new DataAttribute<double>(0, "Net thickness of web, tw2", "mm");

            // With intermediate output on, each of Ta, Tb and Tc is linked to the SWL value, the
            // breadth it used and the material yield, tagged with a reference string. TfCrit is
            // then linked to all three.
            if (Csrs.Common.Base.Composite.IntermediateCalc)
            {
                // Suffixes are appended to the existing flange breadth names so the two flanges
                // can be told apart in the output. The symmetric case below renames both back to
                // one common name.
                m_currentLCBInterm.Flange1.Bf.Name = m_currentLCBInterm.Flange1.Bf.Name + "-1, bf1";
                m_currentLCBInterm.Flange2.Bf.Name = m_currentLCBInterm.Flange2.Bf.Name + "-2, bf2";

                m_currentLCBInterm.Ta.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                m_currentLCBInterm.Ta.ApplyCalcFormula(m_currentLCBInterm.Web.Bw, "1-6-4/1.2.1");
                m_currentLCBInterm.Ta.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");

                m_currentLCBInterm.Tb.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                // Tb and Tc are linked to new attributes that carry the flange breadth value under
                // a flange-specific label, rather than to the Flange1.Bf and Flange2.Bf attributes
                // themselves.
                m_currentLCBInterm.Tb.ApplyCalcFormula(new DataAttribute<double>(m_currentLCBInterm.Flange1.Bf.Value, "Breadth of flange-1, bf1", "mm"), "1-6-4/1.2.1");
                m_currentLCBInterm.Tb.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");

                m_currentLCBInterm.Tc.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                m_currentLCBInterm.Tc.ApplyCalcFormula(new DataAttribute<double>(m_currentLCBInterm.Flange2.Bf.Value, "Breadth of flange-2, bf2", "mm"), "1-6-4/1.2.1");
                m_currentLCBInterm.Tc.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");

                m_currentLCBInterm.TfCrit.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                m_currentLCBInterm.TfCrit.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                m_currentLCBInterm.TfCrit.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");
            }

            // The eccentricities e1 and e2 choose one of four branches: both zero, only e2
            // positive, only e1 positive, or both positive. A negative e1 or e2 matches none of
            // them, so none of the branch assignments run for such a strake.
            var e1 = lcb.E1.Value;
            var e2 = lcb.E2.Value;

            if (e1 == 0 && e2 == 0)
            {
                m_LogWriter.Write(string.Format("\r\n e1 = e2"), EnumCategory.Information, EnumPriority.Low);
                // With both eccentricities zero, the critical flange thickness is the largest of
                // Ta, Tb and Tc. For example, 10, 12 and 11 give TfCrit 12.
                m_currentLCBInterm.TfCrit.Value = Math.Max(m_currentLCBInterm.Ta.Value, Math.Max(m_currentLCBInterm.Tb.Value, m_currentLCBInterm.Tc.Value));

                // Equal upper and lower edge distances mark the symmetric case. Only this case
                // uses CalculateSymmetricWebPress, and the Zb search further down tests the same
                // condition again.
                if (lcb.DistanceOfUpperEdge.Value == lcb.DistanceOfLowerEdge.Value)
                {
                    m_LogWriter.Write(string.Format("\r\n a1 = a2"), EnumCategory.Information, EnumPriority.Low);
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        m_currentLCBInterm.TwP.ApplyCalcFormula(m_currentLCBInterm.TfCrit, "1-6-4/1.2.1");
                    }

                    // After CalculateSymmetricWebPress runs, TwP is copied from the web thickness
                    // and TfP from flange-1 thickness as they stand after that call.
                    m_lcbLocalScantling.CalculateSymmetricWebPress();
                    m_currentLCBInterm.TwP.Value = m_currentLCBInterm.Web.Tw.Value;
                    m_currentLCBInterm.TfP.Value = m_currentLCBInterm.Flange1.Tf.Value;
                    // Flange2 is set to Flange1, so later reads of flange-2 values in this run,
                    // such as Zcg, TfP and the load sets, see flange-1 data.
                    m_currentLCBInterm.Flange2 = m_currentLCBInterm.Flange1;

                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        m_currentLCBInterm.Flange1.Bf.Name = "Breadth of flange, Bf";
                        m_currentLCBInterm.Flange2.Bf.Name = "Breadth of flange, Bf";
                        m_currentLCBInterm.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.Tf, "1-6-4/1.2.1");
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.TwP, "1-6-4/1.2.1");
                    }
                }
                else
                {
                    m_LogWriter.Write(string.Format("\r\n a1 != a2"), EnumCategory.Information, EnumPriority.Low);
                    // Unequal edge distances use CalculateWebPress. TfCritC is read right after
                    // that call to form TwP.
                    m_lcbLocalScantling.CalculateWebPress();
                    // The web thickness is the larger of TfCrit and TfCritC. For example, 12 and
                    // 13 give TwP 13.
                    m_currentLCBInterm.TwP.Value = Math.Max(m_currentLCBInterm.TfCrit.Value, m_currentLCBInterm.TfCritC.Value);
                    // The flange thickness must be at least TfCrit and at least each flange's
                    // minimum. For example, TfCrit 12 with minima 10 and 11 gives TfP 12.
                    m_currentLCBInterm.TfP.Value = Math.Max(m_currentLCBInterm.TfCrit.Value, Math.Max(m_currentLCBInterm.Flange1.TfMin.Value, m_currentLCBInterm.Flange2.TfMin.Value));
                    // ZcgC keeps the larger of the two flange Zcg values. The Zb search later
                    // compares ZcgC with each flange's Zcg, so equality there picks the flange
                    // that produced it.
                    m_currentLCBInterm.ZcgC.Value = Math.Max(m_currentLCBInterm.Flange1.Zcg.Value, m_currentLCBInterm.Flange2.Zcg.Value);

                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        m_currentLCBInterm.TfP.ApplyCalcFormula(m_currentLCBInterm.TfCrit, "1-6-4/1.2.2");
                        m_currentLCBInterm.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.TfMin, "2-2-3/2.2.3");
                        m_currentLCBInterm.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange2.TfMin, "2-2-3/2.2.3");
                    }
                }

                // TfOff is derived by OffNetMin from the offered net flange-1 thickness, that is,
                // gross flange-1 thickness minus the corrosion addition.
                m_lsLCB.TfOff.Value = m_lcbLocalScantling.OffNetMin(lcb.FlangeThickness1.Value.Value - corrosionAddition);

                if (Csrs.Common.Base.Composite.IntermediateCalc)
                {
                    m_lsLCB.TfOff.ApplyCalcFormula(new DataAttribute<double>(lcb.FlangeThickness1.Value.Value - corrosionAddition, "Offered net flange thickness, tf-off", "mm"), "1-12-1/3.2.1");
                }
                m_LogWriter.Write(string.Format("\r\nTw_p : {0}, Tf_p : {1}, Zcg_c : {2}", m_currentLCBInterm.TwP.Value, m_currentLCBInterm.TfP.Value, m_currentLCBInterm.ZcgC.Value), EnumCategory.Information, EnumPriority.Low);
            }
            else if (e1 == 0 && e2 > 0)
            {
                m_LogWriter.Write(string.Format("\r\n e1 = 0 && e2 > 0"), EnumCategory.Information, EnumPriority.Low);
                // With only e2 positive, the flange-2 breadth is compared with the web breadth.
                // Equal breadths fall to the else branch, even though its log text reads Bf < Bw.
                if (m_currentLCBInterm.Flange2.Bf.Value > m_currentLCBInterm.Web.Bw.Value)
                {
                    m_LogWriter.Write(string.Format("\r\n Bf > Bw"), EnumCategory.Information, EnumPriority.Low);
                    // The web takes the larger of Ta and Tb, and the offered web value is the
                    // larger of that and the offered net web thickness. For example, Ta 9, Tb 11
                    // and tw_off 10 give Tw 11 and TwOffered 11.
                    m_currentLCBInterm.Web.Tw.Value = Math.Max(m_currentLCBInterm.Ta.Value, m_currentLCBInterm.Tb.Value);
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(m_currentLCBInterm.Web.Tw.Value, tw_off);
                    // t1 is computed from the flange-2 breadth with that offered web thickness,
                    // and flange-2 takes the larger of t1 and Tc. Flange-1 is given the web
                    // thickness.
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Flange2.Bf.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);
                    m_currentLCBInterm.Flange2.Tf.Value = Math.Max(t1.Value, m_currentLCBInterm.Tc.Value);
                    m_currentLCBInterm.Flange1.Tf.Value = m_currentLCBInterm.Web.Tw.Value;
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(new DataAttribute<double>(tw_off, "Offered web thickness, tw_off", "mm"), "1-6-4/1.2.1");

                        t1.Name = "Calculated value of flange thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Flange2.Bf, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange2.Tf.Name = "Required net thickness of flange-2, tf2";
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange1.Tf.Name = "Required net thickness of flange-1, tf1";
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.2");
                    }
                }
                else
                {
                    m_LogWriter.Write(string.Format("\r\n Bf < Bw"), EnumCategory.Information, EnumPriority.Low);
                    // In the narrow-flange case the order is reversed. Flange-2 takes Tc first,
                    // and the offered web value is the larger of flange-2's required and offered
                    // thickness.
                    m_currentLCBInterm.Flange2.Tf.Value = m_currentLCBInterm.Tc.Value;
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(m_currentLCBInterm.Flange2.Tf.Value, m_currentLCBInterm.Flange2.TfOffered.Value);
                    // Here t1 is computed from the web breadth, not a flange breadth. It joins Ta
                    // and Tb in the web thickness.
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Web.Bw.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);

                    // The web thickness is the largest of Tb, t1 and Ta, and flange-1 gets the
                    // same value. For example, Tb 10, t1 12 and Ta 11 give 12 for both.
                    double webThickness = Math.Max(m_currentLCBInterm.Tb.Value, Math.Max(t1.Value, m_currentLCBInterm.Ta.Value));
                    m_currentLCBInterm.Web.Tw.Value = webThickness;
                    m_currentLCBInterm.Flange1.Tf.Value = webThickness;
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange2.Tf, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange2.TfOffered, "1-6-4/1.2.1");

                        t1.Name = "Calculated value of web thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.Bw, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange2.Tf.Name = "Required net thickness of flange-2, tf2";
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange1.Tf.Name = "Required net thickness of flange-1, tf1";
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.2");
                    }
                }
                m_LogWriter.Write(string.Format("\r\nTw : {0}, Tf_1 : {1}, Tf_2 : {2}", m_currentLCBInterm.Web.Tw.Value, m_currentLCBInterm.Flange1.Tf.Value, m_currentLCBInterm.Flange2.Tf.Value), EnumCategory.Information, EnumPriority.Low);
                // Shared tail of the e2-only case. CalculateWebPress runs with the branch results
                // already stored; then TwP is the larger of the web thickness and TfCritC, and
                // each flange's TfP is the larger of its minimum and its required thickness.
                m_lcbLocalScantling.CalculateWebPress();
                m_currentLCBInterm.TwP.Value = Math.Max(m_currentLCBInterm.Web.Tw.Value, m_currentLCBInterm.TfCritC.Value);
                m_currentLCBInterm.Flange1.TfP.Value = Math.Max(m_currentLCBInterm.Flange1.TfMin.Value, m_currentLCBInterm.Flange1.Tf.Value);
                m_currentLCBInterm.Flange2.TfP.Value = Math.Max(m_currentLCBInterm.Flange2.TfMin.Value, m_currentLCBInterm.Flange2.Tf.Value);
                // ZcgC again keeps the larger flange Zcg for the Zb search below.
                m_currentLCBInterm.ZcgC.Value = Math.Max(m_currentLCBInterm.Flange1.Zcg.Value, m_currentLCBInterm.Flange2.Zcg.Value);
                // TfOff here is derived from lcb.FlangeThickness, not FlangeThickness1, minus the
                // corrosion addition.
                m_lsLCB.TfOff.Value = m_lcbLocalScantling.OffNetMin(lcb.FlangeThickness.Value - corrosionAddition);

                if (Csrs.Common.Base.Composite.IntermediateCalc)
                {
                    m_currentLCBInterm.Flange1.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.Tf, "1-6-4/1.2.2");
                    m_currentLCBInterm.Flange1.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.TfMin, "2-2-3/2.2.3");
                    m_currentLCBInterm.Flange2.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange2.Tf, "1-6-4/1.2.2");
                    m_currentLCBInterm.Flange2.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange2.TfMin, "2-2-3/2.2.3");
                    m_currentLCBInterm.TwP.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.2");
                    m_lsLCB.TfOff.ApplyCalcFormula(new DataAttribute<double>(lcb.FlangeThickness1.Value.Value - corrosionAddition, "Offered net flange thickness, tf-off", "mm"), "1-12-1/3.2.1");
                }

                m_LogWriter.Write(string.Format("\r\nTw_p : {0}, Tf1_p : {1}, Tf2_p : {2},  Zcg_c : {3}", m_currentLCBInterm.TwP.Value, m_currentLCBInterm.Flange1.TfP.Value, m_currentLCBInterm.Flange2.TfP.Value, m_currentLCBInterm.ZcgC.Value), EnumCategory.Information, EnumPriority.Low);
            }
            else if (e1 > 0 && e2 == 0)
            {
                m_LogWriter.Write(string.Format("\r\n e1 > 0 && e2 = 0"), EnumCategory.Information, EnumPriority.Low);
                // Mirror of the e2-only case with the flanges swapped: flange-1 breadth is
                // compared with the web, Tc takes Tb's place in the web thickness, and flange-2
                // receives the web thickness.
                if (m_currentLCBInterm.Flange1.Bf.Value > m_currentLCBInterm.Web.Bw.Value)
                {
                    m_LogWriter.Write(string.Format("\r\n Bf > Bw"), EnumCategory.Information, EnumPriority.Low);
                    // For example, Ta 9, Tc 11 and tw_off 12 give Tw 11 and TwOffered 12. t1 then
                    // uses flange-1 breadth with 12.
                    m_currentLCBInterm.Web.Tw.Value = Math.Max(m_currentLCBInterm.Ta.Value, m_currentLCBInterm.Tc.Value);
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(m_currentLCBInterm.Web.Tw.Value, tw_off);
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Flange1.Bf.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);
                    m_currentLCBInterm.Flange1.Tf.Value = Math.Max(t1.Value, m_currentLCBInterm.Tb.Value);
                    m_currentLCBInterm.Flange2.Tf.Value = m_currentLCBInterm.Web.Tw.Value;
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(new DataAttribute<double>(tw_off, "Offered web thickness, tw_off", "mm"), "1-6-4/1.2.1");

                        t1.Name = "Calculated value of flange thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Flange1.Bf, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange1.Tf.Name = "Required net thickness of flange-1, tf1";
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange2.Tf.Name = "Required net thickness of flange-2, tf2";
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.2");
                    }
                }
                else
                {
                    m_LogWriter.Write(string.Format("\r\n Bf < Bw"), EnumCategory.Information, EnumPriority.Low);
                    // In the narrow-flange-1 case, flange-1 takes Tb, and the offered web value is
                    // the larger of flange-1's required and offered thickness.
                    m_currentLCBInterm.Flange1.Tf.Value = m_currentLCBInterm.Tb.Value;
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(m_currentLCBInterm.Flange1.Tf.Value, m_currentLCBInterm.Flange1.TfOffered.Value);
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Web.Bw.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);

                    // The web thickness is the largest of Tc, t1 and Ta, and flange-2 gets the
                    // same value.
                    double webThickness = Math.Max(m_currentLCBInterm.Tc.Value, Math.Max(t1.Value, m_currentLCBInterm.Ta.Value));
                    m_currentLCBInterm.Web.Tw.Value = webThickness;
                    m_currentLCBInterm.Flange2.Tf.Value = webThickness;
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.Tw.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange1.Tf, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange1.TfOffered, "1-6-4/1.2.1");

                        t1.Name = "Calculated value of web thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.Bw, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange2.Tf.Name = "Required net thickness of flange-2, tf2";
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.2");

                        m_currentLCBInterm.Flange1.Tf.Name = "Required net thickness of flange-1, tf1";
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                    }
                }

                m_LogWriter.Write(string.Format("\r\nTw : {0}, Tf_1 : {1}, Tf_2 : {2}", m_currentLCBInterm.Web.Tw.Value, m_currentLCBInterm.Flange1.Tf.Value, m_currentLCBInterm.Flange2.Tf.Value), EnumCategory.Information, EnumPriority.Low);
                // Shared tail of the e1-only case, the same as the e2-only tail: web pressure,
                // then TwP and per-flange TfP as maxima, then ZcgC.
                m_lcbLocalScantling.CalculateWebPress();
                m_currentLCBInterm.TwP.Value = Math.Max(m_currentLCBInterm.Web.Tw.Value, m_currentLCBInterm.TfCritC.Value);
                m_currentLCBInterm.Flange1.TfP.Value = Math.Max(m_currentLCBInterm.Flange1.TfMin.Value, m_currentLCBInterm.Flange1.Tf.Value);
                m_currentLCBInterm.Flange2.TfP.Value = Math.Max(m_currentLCBInterm.Flange2.TfMin.Value, m_currentLCBInterm.Flange2.Tf.Value);
                m_currentLCBInterm.ZcgC.Value = Math.Max(m_currentLCBInterm.Flange1.Zcg.Value, m_currentLCBInterm.Flange2.Zcg.Value);
                m_lsLCB.TfOff.Value = m_lcbLocalScantling.OffNetMin(lcb.FlangeThickness.Value - corrosionAddition);

                if (Csrs.Common.Base.Composite.IntermediateCalc)
                {
                    m_currentLCBInterm.Flange1.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.Tf, "1-6-4/1.2.2");
                    m_currentLCBInterm.Flange1.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.TfMin, "2-2-3/2.2.3");
                    m_currentLCBInterm.Flange2.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange2.Tf, "1-6-4/1.2.2");
                    m_currentLCBInterm.Flange2.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange2.TfMin, "2-2-3/2.2.3");
                    m_currentLCBInterm.TwP.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.2");
                    m_lsLCB.TfOff.ApplyCalcFormula(new DataAttribute<double>(lcb.FlangeThickness1.Value.Value - corrosionAddition, "Offered net flange thickness, tf-off", "mm"), "1-12-1/3.2.1");
                }

                m_LogWriter.Write(string.Format("\r\nTw_p : {0}, Tf1_p : {1}, Tf2_p : {2},  Zcg_c : {3}", m_currentLCBInterm.TwP.Value, m_currentLCBInterm.Flange1.TfP.Value, m_currentLCBInterm.Flange2.TfP.Value, m_currentLCBInterm.ZcgC.Value), EnumCategory.Information, EnumPriority.Low);
            }
            else if (e1 > 0 && e2 > 0)
            {
                m_LogWriter.Write(string.Format("\r\n e1 > 0 && e2 > 0"), EnumCategory.Information, EnumPriority.Low);
                // With both eccentricities positive, four sub-cases follow from each flange
                // breadth compared with the web breadth. Any equal breadth fails the three strict
                // tests and lands in the final branch.
                if (m_currentLCBInterm.Flange1.Bf.Value > m_currentLCBInterm.Web.Bw.Value && m_currentLCBInterm.Flange2.Bf.Value > m_currentLCBInterm.Web.Bw.Value)
                {
                    m_LogWriter.Write(string.Format("\r\n Bf1 > Bw && Bf2 > Bw "), EnumCategory.Information, EnumPriority.Low);
                    // Both flanges wider than the web: the web takes Ta alone, and the offered web
                    // value is the larger of Ta and tw_off.
                    tw1.Value = m_currentLCBInterm.Ta.Value;
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(tw1.Value, tw_off);
                    // t1 and t3 come from the flange-1 and flange-2 breadths using the same
                    // offered web thickness. Each flange then takes the larger of its own value
                    // and Tb or Tc.
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Flange1.Bf.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);
                    m_currentLCBInterm.Flange1.Tf.Value = Math.Max(t1.Value, m_currentLCBInterm.Tb.Value);
                    t3.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Flange2.Bf.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);
                    m_currentLCBInterm.Flange2.Tf.Value = Math.Max(t3.Value, m_currentLCBInterm.Tc.Value);
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        tw1.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(tw1, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(new DataAttribute<double>(tw_off, "Offered web thickness, tw_off", "mm"), "1-6-4/1.2.1");

                        t1.Name = "Calculated value of flange thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Flange1.Bf, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        t3.Name = "Net thickness of flange-2, t3";
                        t3.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t3.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t3.ApplyCalcFormula(m_currentLCBInterm.Flange2.Bf, "1-6-4/1.2.1");
                        t3.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(t3, "1-6-4/1.2.1");
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");
                    }
                }
                else if (m_currentLCBInterm.Flange1.Bf.Value < m_currentLCBInterm.Web.Bw.Value && m_currentLCBInterm.Flange2.Bf.Value > m_currentLCBInterm.Web.Bw.Value)
                {
                    m_LogWriter.Write(string.Format("\r\n Bf1 < Bw && Bf2 > Bw "), EnumCategory.Information, EnumPriority.Low);
                    m_currentLCBInterm.Flange1.Tf.Value = m_currentLCBInterm.Tb.Value;
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(m_currentLCBInterm.Flange1.Tf.Value, m_currentLCBInterm.Flange1.TfOffered.Value);
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Web.Bw.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);
                    // tw1 is the larger of t1 and Ta, and t3 is the larger of tw1 and tw_off. t4
                    // is then computed from the flange-2 breadth with t3. For example, t1 10, Ta
                    // 11 and tw_off 12 give tw1 11 and t3 12.
                    tw1.Value = Math.Max(t1.Value, m_currentLCBInterm.Ta.Value);
                    t3.Value = Math.Max(tw1.Value, tw_off);
                    t4.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Flange2.Bf.Value, max_dimSwl, material.ReEderYield.Value, t3.Value);
                    m_currentLCBInterm.Flange2.Tf.Value = Math.Max(t4.Value, m_currentLCBInterm.Tc.Value);
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        tw1.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        tw1.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange1.Tf, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange1.TfOffered, "1-6-4/1.2.1");

                        t1.Name = "Calculated value of web thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.Bw, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        t3.Name = "Thickness, t3";
                        t3.ApplyCalcFormula(tw1, "1-1-1/2.2.1");
                        t3.ApplyCalcFormula(new DataAttribute<double>(tw_off, "Offered web thickness, tw_off", "mm"), "1-6-4/1.2.1");

                        t4.Name = "Net thickness of flange-2, t4";
                        t4.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t4.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t4.ApplyCalcFormula(m_currentLCBInterm.Flange2.Bf, "1-6-4/1.2.1");
                        t4.ApplyCalcFormula(t3, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(t4, "1-6-4/1.2.1");
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");
                    }
                }
                else if (m_currentLCBInterm.Flange1.Bf.Value > m_currentLCBInterm.Web.Bw.Value && m_currentLCBInterm.Flange2.Bf.Value < m_currentLCBInterm.Web.Bw.Value)
                {
                    m_LogWriter.Write(string.Format("\r\n Bf1 > Bw && Bf2 < Bw "), EnumCategory.Information, EnumPriority.Low);
                    m_currentLCBInterm.Flange2.Tf.Value = m_currentLCBInterm.Tc.Value;
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(m_currentLCBInterm.Flange2.Tf.Value, m_currentLCBInterm.Flange2.TfOffered.Value);
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Web.Bw.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);
                    tw1.Value = Math.Max(t1.Value, m_currentLCBInterm.Ta.Value);
                    t3.Value = Math.Max(tw1.Value, tw_off);
                    t4.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Flange1.Bf.Value, max_dimSwl, material.ReEderYield.Value, t3.Value);
                    m_currentLCBInterm.Flange1.Tf.Value = Math.Max(t4.Value, m_currentLCBInterm.Tb.Value);
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        tw1.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        tw1.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange2.Tf, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange2.TfOffered, "1-6-4/1.2.1");

                        t1.Name = "Calculated value of web thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.Bw, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        t3.Name = "Thickness, t3";
                        t3.ApplyCalcFormula(tw1, "1-1-1/2.2.1");
                        t3.ApplyCalcFormula(new DataAttribute<double>(tw_off, "Offered web thickness, tw_off", "mm"), "1-6-4/1.2.1");

                        t4.Name = "Net thickness of flange-1, t4";
                        t4.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t4.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t4.ApplyCalcFormula(m_currentLCBInterm.Flange1.Bf, "1-6-4/1.2.1");
                        t4.ApplyCalcFormula(t3, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(t4, "1-6-4/1.2.2");
                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");
                    }
                }
                else
                {
                    // Both flanges narrower or an equal breadth: the web is checked twice against
                    // the web breadth, once with flange-1's offered value and once with
                    // flange-2's.
                    m_LogWriter.Write(string.Format("\r\n Bf1 < Bw && Bf2 < Bw "), EnumCategory.Information, EnumPriority.Low);
                    m_currentLCBInterm.Flange1.Tf.Value = m_currentLCBInterm.Tb.Value;
                    m_currentLCBInterm.Web.TwOffered.Value = Math.Max(m_currentLCBInterm.Flange1.Tf.Value, m_currentLCBInterm.Flange1.TfOffered.Value);
                    t1.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Web.Bw.Value, max_dimSwl, material.ReEderYield.Value, m_currentLCBInterm.Web.TwOffered.Value);
                    // tw2 is the larger of t1 and Ta. t3 is the larger of flange-2's Tc-based and
                    // offered thickness, t4 uses the web breadth with t3, and tw1 is the larger of
                    // t4 and tw2. For example, t1 10, Ta 11 and t4 13 give tw2 11 and tw1 13.
                    tw2.Value = Math.Max(t1.Value, m_currentLCBInterm.Ta.Value);
                    m_currentLCBInterm.Flange2.Tf.Value = m_currentLCBInterm.Tc.Value;
                    t3.Value = Math.Max(m_currentLCBInterm.Flange2.Tf.Value, m_currentLCBInterm.Flange2.TfOffered.Value);
                    t4.Value = m_lcbLocalScantling.LcbNoFinalPlate(m_currentLCBInterm.Web.Bw.Value, max_dimSwl, material.ReEderYield.Value, t3.Value);
                    tw1.Value = Math.Max(t4.Value, tw2.Value);
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        tw1.ApplyCalcFormula(tw2, "1-6-4/1.2.2");
                        tw1.ApplyCalcFormula(t4, "1-6-4/1.2.1");
                        tw2.ApplyCalcFormula(m_currentLCBInterm.Ta, "1-6-4/1.2.2");
                        tw2.ApplyCalcFormula(t1, "1-6-4/1.2.2");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange1.Tf, "1-6-4/1.2.1");
                        m_currentLCBInterm.Web.TwOffered.ApplyCalcFormula(m_currentLCBInterm.Flange1.TfOffered, "1-6-4/1.2.1");

                        t1.Name = "Calculated value of web thickness, t1";
                        t1.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.Bw, "1-6-4/1.2.1");
                        t1.ApplyCalcFormula(m_currentLCBInterm.Web.TwOffered, "1-6-4/1.2.1");

                        t3.Name = "Thickness, t3";
                        t3.ApplyCalcFormula(m_currentLCBInterm.Flange2.Tf, "1-1-1/2.2.1");
                        t3.ApplyCalcFormula(m_currentLCBInterm.Flange2.TfOffered, "1-6-4/1.2.1");

                        t4.Name = "Net thickness of web, t4";
                        t4.ApplyCalcFormula(material.ReEderYield, "1-1-1/2.2.1");
                        t4.ApplyCalcFormula(m_currentLCBInterm.minCargoInCompartment, "1-6-4/1.2.1");
                        t4.ApplyCalcFormula(m_currentLCBInterm.Web.Bw, "1-6-4/1.2.1");
                        t4.ApplyCalcFormula(t3, "1-6-4/1.2.1");

                        m_currentLCBInterm.Flange1.Tf.ApplyCalcFormula(m_currentLCBInterm.Tb, "1-6-4/1.2.1");
                        m_currentLCBInterm.Flange2.Tf.ApplyCalcFormula(m_currentLCBInterm.Tc, "1-6-4/1.2.1");
                    }
                }

                // Each of the four sub-cases leaves its web thickness in tw1, so a single
                // assignment after them sets Web.Tw.
                m_currentLCBInterm.Web.Tw.Value = tw1.Value;
                m_LogWriter.Write(string.Format("\r\nTw : {0}, Tf_1 : {1}, Tf_2 : {2}", m_currentLCBInterm.Web.Tw.Value, m_currentLCBInterm.Flange1.Tf.Value, m_currentLCBInterm.Flange2.Tf.Value), EnumCategory.Information, EnumPriority.Low);
                m_lcbLocalScantling.CalculateWebPress();
                // Shared tail of the both-positive case, with the same maxima as the other tails.
                // TfOff is not set in this case.
                m_currentLCBInterm.TwP.Value = Math.Max(m_currentLCBInterm.Web.Tw.Value, m_currentLCBInterm.TfCritC.Value);
                m_currentLCBInterm.Flange1.TfP.Value = Math.Max(m_currentLCBInterm.Flange1.TfMin.Value, m_currentLCBInterm.Flange1.Tf.Value);
                m_currentLCBInterm.Flange2.TfP.Value = Math.Max(m_currentLCBInterm.Flange2.TfMin.Value, m_currentLCBInterm.Flange2.Tf.Value);
                m_currentLCBInterm.ZcgC.Value = Math.Max(m_currentLCBInterm.Flange1.Zcg.Value, m_currentLCBInterm.Flange2.Zcg.Value);

                if (Csrs.Common.Base.Composite.IntermediateCalc)
                {
                    m_currentLCBInterm.Flange1.Tf.Name = "Required net thickness of flange-1, tf1";
                    m_currentLCBInterm.Flange2.Tf.Name = "Required net thickness of flange-2, tf2";
                    m_currentLCBInterm.Flange1.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.Tf, "1-6-4/1.2.2");
                    m_currentLCBInterm.Flange1.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange1.TfMin, "2-2-3/2.2.3");
                    m_currentLCBInterm.Flange2.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange2.Tf, "1-6-4/1.2.2");
                    m_currentLCBInterm.Flange2.TfP.ApplyCalcFormula(m_currentLCBInterm.Flange2.TfMin, "2-2-3/2.2.3");
                    m_currentLCBInterm.TwP.ApplyCalcFormula(m_currentLCBInterm.Web.Tw, "1-6-4/1.2.2");
                    m_currentLCBInterm.Web.Tw.ApplyCalcFormula(tw1, "1-6-4/1.2.1");
                }

                m_LogWriter.Write(string.Format("\r\nTw_p : {0}, Tf1_p : {1}, Tf2_p : {2},  Zcg_c : {3}", m_currentLCBInterm.TwP.Value, m_currentLCBInterm.Flange1.TfP.Value, m_currentLCBInterm.Flange2.TfP.Value, m_currentLCBInterm.ZcgC.Value), EnumCategory.Information, EnumPriority.Low);
            }

            // With intermediate output on, the web result in m_lsLCB is linked to ZcgC whichever
            // branch ran.
            if (Csrs.Common.Base.Composite.IntermediateCalc)
            {
                m_lsLCB.Tw.ApplyCalcFormula(m_currentLCBInterm.ZcgC, "2-2-3/2.2.4");
            }

            // The dominant pressure is the largest MaxPressure over all load sets. Max throws if
            // LoadSet is empty. The exact comparison finds a match because the maximum is one of
            // the stored values, and if several sets tie, FirstOrDefault takes the first.
            var Pr = new LCBDominantPressure();
            LCBIntermLoadCase corrIntermLoadcase = new LCBIntermLoadCase();
            Pr.Pressure.Value = m_currentLCBInterm.LoadSet.Max(p => p.MaxPressure.Value);
            LCBIntermLoadSet _CorrIntermLoadset = m_currentLCBInterm.LoadSet.FirstOrDefault(p => p.MaxPressure.Value == Pr.Pressure.Value);
            if (_CorrIntermLoadset != null)
            {
                // Only a load case of type Still supplies the name, sorting order and correction
                // factor. Without one, Pr keeps just the pressure value.
                corrIntermLoadcase = _CorrIntermLoadset.LoadCase.FirstOrDefault(p => p.LoadType == (int)EnumLoadCaseType.Still);
                if (corrIntermLoadcase != null)
                {
                    Pr.LoadCaseName.Value = corrIntermLoadcase.Name.Value;
                    Pr.SortingOrder.Value = _CorrIntermLoadset.Header.SortingOrder.Value;
                    Pr.CorrectionFactor.Value = _CorrIntermLoadset.Header.CorrectionFactor.Value;
                }
            }

            m_currentLCBInterm.Pr = Pr;
            // Zb and the other dominant records are built fresh, and the lookup variables are
            // reset so a match from the pressure search cannot leak into them.
            var Zb = new LCBDominantParameters();
            corrIntermLoadcase = null;
            _CorrIntermLoadset = null;
            // In the symmetric case the dominant set is the one with the highest shear force. The
            // maximum is recomputed for each element tested, and ties go to the first set in
            // order.
            if (e1 == 0 && e2 == 0 && lcb.DistanceOfUpperEdge.Value == lcb.DistanceOfLowerEdge.Value)
            {
                _CorrIntermLoadset = m_currentLCBInterm.LoadSet.FirstOrDefault(p => p.ShearForce.Value == m_currentLCBInterm.LoadSet.Max(p1 => p1.ShearForce.Value));
                if (_CorrIntermLoadset == null)
                {
                    // If no shear match is found, the set with the highest dimensionless SWL is
                    // used instead, with its Mcg and MomentUpperEnd, and MpGoffw takes MpGoffs.
                    _CorrIntermLoadset = m_currentLCBInterm.LoadSet.FirstOrDefault(p => p.DimlessSWL.Value == m_currentLCBInterm.LoadSet.Max(p1 => p1.DimlessSWL.Value));
                    m_currentLCBInterm.Mcg.Value = _CorrIntermLoadset.Mcg.Value;
                    Zb.DominantValue.Value = _CorrIntermLoadset.MomentUpperEnd.Value;
                    m_currentLCBInterm.MpGoffw.Value = m_currentLCBInterm.MpGoffs.Value;
                }
                else
                {
                    // When ZcgC equals the set's bending thickness, the bending Mcg and moment are
                    // taken; otherwise the shear Mcg and force are taken. Either way MpGoffw takes
                    // MpGoffb.
                    if (m_currentLCBInterm.ZcgC.Value == _CorrIntermLoadset.BendingThickness.Value)
                    {
                        m_currentLCBInterm.Mcg.Value = _CorrIntermLoadset.BendingMcg.Value;
                        Zb.DominantValue.Value = _CorrIntermLoadset.BendingMoment.Value;
                    }
                    else
                    {
                        m_currentLCBInterm.Mcg.Value = _CorrIntermLoadset.ShearMcg.Value;
                        Zb.DominantValue.Value = _CorrIntermLoadset.ShearForce.Value;
                    }
                    m_currentLCBInterm.MpGoffw.Value = m_currentLCBInterm.MpGoffb.Value;
                }
            }
            else
            {
                // Otherwise the dominant set is the one with the highest bending moment, supplying
                // Mcg and MomentUpperEnd. The flange-specific fallbacks below run only when that
                // search finds nothing.
                _CorrIntermLoadset = m_currentLCBInterm.LoadSet.FirstOrDefault(p => p.BendingMoment.Value == m_currentLCBInterm.LoadSet.Max(p1 => p1.BendingMoment.Value));
                if (_CorrIntermLoadset != null)
                {
                    m_currentLCBInterm.Mcg.Value = _CorrIntermLoadset.Mcg.Value;
                    Zb.DominantValue.Value = _CorrIntermLoadset.MomentUpperEnd.Value;
                }
                else if (m_currentLCBInterm.Flange1.Zcg.Value == m_currentLCBInterm.ZcgC.Value)
                {
                    // Fallback for the flange whose Zcg produced ZcgC: the bending load set is
                    // taken when its bending thickness is strictly larger than the shear set's
                    // shear thickness, and the shear set on a tie. The same test is repeated for
                    // flange-2 if flange-1 does not match.
                    if (m_currentLCBInterm.Flange1.BendingLoadSet.BendingThickness.Value > m_currentLCBInterm.Flange1.ShearLoadSet.ShearThickness.Value)
                    {
                        _CorrIntermLoadset = m_currentLCBInterm.Flange1.BendingLoadSet;
                        m_currentLCBInterm.Mcg.Value = m_currentLCBInterm.Flange1.BendingLoadSet.BendingMcg.Value;
                        Zb.DominantValue.Value = _CorrIntermLoadset.BendingMoment.Value;
                    }
                    else
                    {
                        _CorrIntermLoadset = m_currentLCBInterm.Flange1.ShearLoadSet;
                        m_currentLCBInterm.Mcg.Value = m_currentLCBInterm.Flange1.ShearLoadSet.ShearMcg.Value;
                        Zb.DominantValue.Value = _CorrIntermLoadset.ShearForce.Value;
                    }
                }
                else if (m_currentLCBInterm.Flange2.Zcg.Value == m_currentLCBInterm.ZcgC.Value)
                {
                    if (m_currentLCBInterm.Flange2.BendingLoadSet.BendingThickness.Value > m_currentLCBInterm.Flange2.ShearLoadSet.ShearThickness.Value)
                    {
                        _CorrIntermLoadset = m_currentLCBInterm.Flange2.BendingLoadSet;
                        m_currentLCBInterm.Mcg.Value = m_currentLCBInterm.Flange2.BendingLoadSet.BendingMcg.Value;
                        Zb.DominantValue.Value = _CorrIntermLoadset.BendingMoment.Value;
                    }
                    else
                    {
                        _CorrIntermLoadset = m_currentLCBInterm.Flange2.ShearLoadSet;
                        m_currentLCBInterm.Mcg.Value = m_currentLCBInterm.Flange2.ShearLoadSet.ShearMcg.Value;
                        Zb.DominantValue.Value = _CorrIntermLoadset.ShearForce.Value;
                    }
                }
            }

            if (_CorrIntermLoadset != null)
            {
                // Within the chosen set, the load case with the highest bending moment supplies
                // the labels and check values. OrderByDescending keeps the original order among
                // equal moments, so the first of them wins.
                corrIntermLoadcase = _CorrIntermLoadset.LoadCase.OrderByDescending(p => p.BendingMoment.Value).FirstOrDefault();

                if (corrIntermLoadcase != null)
                {
                    Zb.LoadCaseName.Value = corrIntermLoadcase.Name.Value;
                    Zb.SortingOrder.Value = _CorrIntermLoadset.Header.SortingOrder.Value;
                    Zb.CorrectionFactor.Value = _CorrIntermLoadset.Header.CorrectionFactor.Value;
                    Zb.StrengthCheckValue.Value = corrIntermLoadcase.LCBStrengthCheckValue.Value;
                    Zb.DimlessSwlCheckValue.Value = corrIntermLoadcase.LCBDimlessSwlCheckValue.Value;
                }
            }
            m_currentLCBInterm.Zb = Zb;

            var Zt = new LCBDominantParameters();
            corrIntermLoadcase = null;
            _CorrIntermLoadset = null;
            // Zt uses the set with the highest shear force, even in cases where Zb took another
            // set. Only a Still load case fills its labels and check values.
            _CorrIntermLoadset = m_currentLCBInterm.LoadSet.FirstOrDefault(p => p.ShearForce.Value == m_currentLCBInterm.LoadSet.Max(p1 => p1.ShearForce.Value));
            if (_CorrIntermLoadset != null)
            {
                corrIntermLoadcase = _CorrIntermLoadset.LoadCase.Where(p => p.LoadType == (int)EnumLoadCaseType.Still).FirstOrDefault();
            }
            if (corrIntermLoadcase != null)
            {
                Zt.LoadCaseName.Value = corrIntermLoadcase.Name.Value;
                Zt.SortingOrder.Value = _CorrIntermLoadset.Header.SortingOrder.Value;
                Zt.CorrectionFactor.Value = _CorrIntermLoadset.Header.CorrectionFactor.Value;
                Zt.StrengthCheckValue.Value = corrIntermLoadcase.LCBStrengthCheckValue.Value;
                Zt.DimlessSwlCheckValue.Value = corrIntermLoadcase.LCBDimlessSwlCheckValue.Value;
            }
            // The dominant Zt value is the set's SWL moment and is set whenever a set was found,
            // even if it has no Still load case.
            if (_CorrIntermLoadset != null)
            {
                Zt.DominantValue.Value = _CorrIntermLoadset.SwlMoment.Value;
            }
            m_currentLCBInterm.Zt = Zt;

            var dominantMcg = new LCBDominantParameters();
            corrIntermLoadcase = null;
            _CorrIntermLoadset = null;
            // The dominant Mcg is the largest bending moment or shear force across all sets. For
            // example, sets with (bending 50, shear 70) and (80, 20) give 80, and the second set
            // is the first whose own maximum equals 80.
            var _max_mcg = Math.Max(m_currentLCBInterm.LoadSet.Max(q => q.BendingMoment.Value),
                             m_currentLCBInterm.LoadSet.Max(q => q.ShearForce.Value));
            _CorrIntermLoadset = m_currentLCBInterm.LoadSet.FirstOrDefault(p => Math.Max(p.BendingMoment.Value, p.ShearForce.Value) == _max_mcg);
            dominantMcg.DominantValue.Value = _max_mcg;

            if (_CorrIntermLoadset != null)
            {
                corrIntermLoadcase = _CorrIntermLoadset.LoadCase.OrderByDescending(p => p.BendingMoment.Value).FirstOrDefault();
            }
            if (corrIntermLoadcase != null)
            {
                dominantMcg.LoadCaseName.Value = corrIntermLoadcase.Name.Value;
                dominantMcg.SortingOrder.Value = _CorrIntermLoadset.Header.SortingOrder.Value;
                dominantMcg.CorrectionFactor.Value = _CorrIntermLoadset.Header.CorrectionFactor.Value;
                dominantMcg.StrengthCheckValue.Value = corrIntermLoadcase.LCBStrengthCheckValue.Value;
                dominantMcg.DimlessSwlCheckValue.Value = corrIntermLoadcase.LCBDimlessSwlCheckValue.Value;
            }
            // Both the dominant Mcg and its offered counterpart are assigned the same dominantMcg
            // built here, so they carry identical values at the end of the run.
            m_currentLCBInterm.DominantMcg = dominantMcg;
            m_currentLCBInterm.DominantMcgOffered = dominantMcg;
        }
    }
}
