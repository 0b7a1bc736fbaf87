/*
 * Computes the stool volume of a cargo hold from the bulkheads at its two ends. CalculateVolume
 * reads the double bottom height, finds the hold and the bulkhead records at its end and start
 * frames, and turns each record into the inputs of Calculate. Calculate picks a stool type from
 * which of hsa and hsf is larger and a scenario from where z_Int falls against them, then calls
 * one of the three CalculateVol_Scenario methods. Each bulkhead's result is doubled and the two
 * are added; the sum goes to the out parameter and, unless it was entered manually, to the hold's
 * VTS value.
 */
using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// This is to calculate the Stool volume.
    /// This file will be used for Calculating Stool
    /// </summary>
    public class TCBStoolCalculationInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TCBStoolCalculationInfo() { }

        /// <summary>
        /// Holds the  Frame Space Data for the Section.
        /// </summary>
        FrameSpaceCalculationInfo m_frameSpaceInfo { get; set; }


        /// <summary>
        /// Scenario_1Calculation.
        /// </summary>
        /// <param name="hsaCommon"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <param name="h1"></param>
        /// <param name="h2"></param>
        /// <param name="isBaft"></param>
        /// <param name="isType1Stool"></param>
        /// <returns></returns>
        public double CalculateVol_Scenario1(double hsaCommon, double a, double b, double c, double d, double b1,
            double b2, double b3, double b4, double h1, double h2, bool isBaft, bool isType1Stool)
        {
            // Adds trapezoidal prisms ((a + b) / 2 * hsaCommon * b1) and wedges ((2a + b) *
            // hsaCommon * b2 / 6) for the a/b side and for the c/d side, each with an upper block,
            // and returns one side's total.
            double l1 = 0.0, Volt1 = 0.0, Voltb1 = 0.0, Volbb2 = 0.0, Vol_tb1 = 0.0, Vol_tt1 = 0.0;
            double FinalVol = 0.0;

            // Example: a = 1, b = 3, hsaCommon = 2, b1 = 0.5 gives 4 * 2 * 0.5 / 2 = 2.0.
            l1 = (a + b) * hsaCommon * b1 / 2;
            Volt1 = (2.0 * a + b) * hsaCommon * b2 / 6;
            Voltb1 = a * h2 * (b1 + b2 + b4 / 3.0) / 2.0;
            Vol_tb1 = (c + d) * hsaCommon * b1 / 2.0;
            Vol_tt1 = (2.0 * c + d) * hsaCommon * b2 / 6.0;
            // Voltb1 is taken off the block over h1 that spans a and c, so Volbb2 is only the part
            // of that block outside Voltb1.
            Volbb2 = (a + c) * h1 * (b1 + b2 + b3 / 3.0) / 2.0 - Voltb1;

            // The c/d set is returned when isBaft equals isType1Stool and the a/b set when they
            // differ. Calculate sets isType1Stool to true only when hsa <= hsf.
            if (isBaft)
            {
                FinalVol = (isType1Stool) ? Vol_tb1 + Vol_tt1 + Volbb2 : l1 + Volt1 + Voltb1;
            }
            else
            {
                FinalVol = (isType1Stool) ? l1 + Volt1 + Voltb1 : Vol_tb1 + Vol_tt1 + Volbb2;
            }
            return FinalVol;
        }


        /// <summary>
        /// Scenario_2Calculation.
        /// </summary>
        /// <param name="hsaCommon"></param>
        /// <param name="hsfCommon"></param>
        /// <param name="zInt"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <param name="h1"></param>
        /// <param name="h2"></param>
        /// <param name="isBaft"></param>
        /// <param name="isType1Stool"></param>
        /// <returns></returns>
        public double CalculateVol_Scenario2(double hsaCommon, double hsfCommon, double zInt, double a, double b, double c,
            double d, double b1, double b2, double b3, double b4, double h1, double h2, bool isBaft, bool isType1Stool)
        {
            // Calculate uses this scenario when zInt is at or below hsaCommon, so each wedge is
            // split at height zInt.
            double l1 = 0.0, l2 = 0.0, Voltb1 = 0.0, Voltt1 = 0.0, Voltt2 = 0.0,
                Vol_tb1 = 0.0, Vol_tb2 = 0.0, Vol_tt1 = 0.0, Vol_tt2 = 0.0, Voltb2 = 0.0;
            double FinalVol = 0.0;

            // l1 runs linearly from a at zInt = hsaCommon to b at zInt = 0. Example: a = 1, b = 3,
            // hsaCommon = 4, zInt = 1 gives 1 + 0.75 * 2 = 2.5.
            l1 = a + ((hsaCommon - zInt) / hsaCommon) * (b - a);
            // l2 is interpolated the same way between c and d.
            l2 = c + ((hsaCommon - zInt) / hsaCommon) * (d - c);

            Vol_tb1 = (a + b) * hsaCommon * b1 / 2.0;
            // Only the part below zInt keeps the (2l + b) / 6 wedge shape. The part above zInt,
            // Voltb1, is a trapezoidal prism between a and l1.
            Vol_tb2 = (2.0 * l1 + b) * zInt * b2 / 6.0;
            Voltb1 = (a + l1) * (hsaCommon - zInt) * b2 / 2.0;
            Voltb2 = a * h2 * (b1 + b2) / 2.0;
            Vol_tt1 = (c + d) * hsaCommon * b1 / 2.0;
            Vol_tt2 = zInt * b2 * (2.0 * l2 + d) / 6.0;
            Voltt1 = (l2 + c) * (hsaCommon - zInt) * b2 / 2.0;
            // Voltb2 is taken off the block between hsaCommon and hsfCommon, just as scenario 1
            // does with Voltb1.
            Voltt2 = (a + c) * (hsfCommon - hsaCommon) * (b1 + b2) / 2.0 - Voltb2;

            // This uses the same selection rule as scenario 1: the c/d set when isBaft equals
            // isType1Stool.
            if (isBaft)
            {
                FinalVol = (isType1Stool) ? Vol_tt1 + Vol_tt2 + Voltt1 + Voltt2 : Vol_tb1 + Vol_tb2 + Voltb1 + Voltb2;
            }
            else
            {
                FinalVol = (isType1Stool) ? Vol_tb1 + Vol_tb2 + Voltb1 + Voltb2 : Vol_tt1 + Vol_tt2 + Voltt1 + Voltt2;
            }
            return FinalVol;
        }


        /// <summary>
        /// Scenario_3Calculation.
        /// </summary>
        /// <param name="hsaCommon"></param>
        /// <param name="hsfCommon"></param>
        /// <param name="zInt"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <param name="h1"></param>
        /// <param name="h2"></param>
        /// <param name="isBaft"></param>
        /// <param name="isType1Stool"></param>
        /// <returns></returns>
        public double CalculateVol_Scenario3(double hsaCommon, double hsfCommon, double zInt, double a, double b, double c,
            double d, double b1, double b2, double b3, double b4, double h1, double h2, bool isBaft, bool isType1Stool)
        {
            // Calculate uses this scenario only when zInt lies strictly between hsaCommon and
            // hsfCommon, so hsfCommon - hsaCommon is never zero here.
            double l2 = 0.0, Volt1 = 0.0, Voltb1 = 0.0, Voltbz1 = 0.0, Voltt1 = 0.0, Vol_tt1 = 0.0,
                Volbb1 = 0.0, Vol_tb1 = 0.0, Vol_tb2 = 0.0;
            double FinalVol = 0.0;

            // l2 is a at zInt = hsfCommon and c at zInt = hsaCommon. Example: a = 1, c = 2,
            // hsaCommon = 1, hsfCommon = 3, zInt = 2 gives 1 + 0.5 * 1 = 1.5.
            l2 = a + ((hsfCommon - zInt) / (hsfCommon - hsaCommon)) * (c - a);
            Voltb1 = (a + b) * hsaCommon * b1 / 2.0;
            Volt1 = (2.0 * a + b) * hsaCommon * b2 / 6.0;
            // This block has width a and rises from hsaCommon up to zInt.
            Volbb1 = a * (zInt - hsaCommon) * (b1 + b2 + b3 / 3.0) / 2.0;
            Vol_tb1 = (c + d) * hsaCommon * b1 / 2.0;
            Vol_tt1 = hsaCommon * b2 * (2 * c + d) / 6.0;
            Voltt1 = (l2 + c) * (zInt - hsaCommon) * (b1 + b2) / 2.0;
            Vol_tb2 = (zInt - hsaCommon) * (2.0 * l2 + c) * b3 / 6.0;
            // This block has width l2 and rises from zInt up to hsfCommon.
            Voltbz1 = l2 * (hsfCommon - zInt) * (b1 + b2 + b3) / 2.0;
            // The c/d set is returned when isBaft equals isType1Stool and the a/b set otherwise,
            // as in the other scenarios.
            if (isBaft)
            {
                FinalVol = (isType1Stool) ? Vol_tb1 + Vol_tt1 + Voltt1 + Vol_tb2 + Voltbz1 :
                Voltb1 + Volt1 + Volbb1;
            }
            else
            {
                FinalVol = (isType1Stool) ? Voltb1 + Volt1 + Volbb1 :
                Vol_tb1 + Vol_tt1 + Voltt1 + Vol_tb2 + Voltbz1;
            }
            return FinalVol;
        }


        /// <summary>
        /// Calculate.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="bOrD"></param>
        /// <param name="x_Ff"></param>
        /// <param name="x_Af"></param>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <param name="h1"></param>
        /// <param name="h2"></param>
        /// <param name="hsa"></param>
        /// <param name="hsf"></param>
        /// <param name="z_Int"></param>
        /// <param name="baft"></param>
        /// <returns></returns>
        public double Calculate(double a, double bOrD, double x_Ff, double x_Af, double b1, double b2, double b3,
            double b4, double h1, double h2, double hsa, double hsf, double z_Int, bool baft)
        {
            // Chooses the stool type from hsa against hsf, derives the missing widths, and hands
            // them to one scenario. The smaller of hsa and hsf is always passed as the scenario's
            // lower height.
            double FinalVol = 0;

            double c = 0.0, d = 0.0, l2 = 0.0;
            bool isType1Stool;
            // With hsa <= hsf the stool is type 1. Its far width c is the span between the forward
            // and aft frame positions less bOrD, and d is interpolated from a toward c at the
            // ratio h1 / hsf.
            if (hsa <= hsf)
            {
                c = x_Ff - x_Af - bOrD;
                d = a + (h1 / hsf) * (c - a);
                isType1Stool = true;
                // z_Int >= hsf selects scenario 1, z_Int <= hsa selects scenario 2, and anything
                // between selects scenario 3. When hsa == hsf, the first two tests cover every
                // z_Int.
                if (z_Int >= hsf)
                {
                    // The scenario methods receive (a, bOrD, d, c) as their (a, b, c, d), so their
                    // c is this method's d and their d is this method's c.
                    FinalVol = this.CalculateVol_Scenario1(hsa, a, bOrD, d, c, b1,
                        b2, b3, b4, h1, h2, baft, isType1Stool);
                }
                else if (z_Int <= hsa)
                {
                    FinalVol = this.CalculateVol_Scenario2(hsa, hsf, z_Int, a, bOrD, d, c, b1,
                                                b2, b3, b4, h1, h2, baft, isType1Stool);
                }
                else
                {
                    FinalVol = this.CalculateVol_Scenario3(hsa, hsf, z_Int, a, bOrD, d, c, b1,
                    b2, b3, b4, h1, h2, baft, isType1Stool);
                }
            }
            else
            {
                // Otherwise the heights swap roles: hsf is passed as the lower height and hsa as
                // the upper. l2 is the span less bOrD, and d is interpolated from a toward bOrD at
                // the ratio h1 / hsa.
                l2 = x_Ff - x_Af - bOrD;
                d = a + (h1 / hsa) * (bOrD - a);
                isType1Stool = false;
                if (z_Int >= hsa)
                {
                    // Here the scenarios receive (a, l2, d, bOrD) as their (a, b, c, d).
                    FinalVol = this.CalculateVol_Scenario1(hsf, a, l2, d, bOrD, b1,
                      b2, b3, b4, h1, h2, baft, isType1Stool);
                }
                else if (z_Int <= hsf)
                {
                    FinalVol = this.CalculateVol_Scenario2(hsf, hsa, z_Int, a, l2, d, bOrD, b1,
                                                b2, b3, b4, h1, h2, baft, isType1Stool);
                }
                else
                {
                    FinalVol = this.CalculateVol_Scenario3(hsf, hsa, z_Int, a, l2, d, bOrD, b1,
                    b2, b3, b4, h1, h2, baft, isType1Stool);
                }
            }
            return FinalVol;
        }

        /// <summary>
        /// CalculateVolume.
        /// </summary>
        /// <param name="cargoHoldID"></param>
        /// <param name="sectionID"></param>
        /// <param name="vts"></param>
        public void CalculateVolume(int cargoHoldID, int sectionID, out double? vts)
        {
            // vts stays null unless the cargo tank rule collections exist and no exception is
            // thrown first.
            vts = null;
            IDataQueryAPI o_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<IDataQueryAPI>("DataQueryAPI");

            double Vol_Stool_BB = 0;
            double Vol_Stool_SB = 0;
            double aVr_BB, bOrDVr_BB, d_hsf_SBframe, d_Hge_SBframe, d_halfHge_SBframe, d_bOrD_SBframe;
            double d_cb_SBframe = 0, sub_MagHge_SBframe = 0, sub_MagHgb_SBframe = 0, sub_HalfMagHgb_SBframe = 0;
            bool isFinalTypeStool = false;
            double x_Bh_SBframe = 0, x_AfVr_BB = 0, x_FfVr_BB = 0;
            // The section is fetched outside the try, so a failure here is not caught by the
            // handler below.
            DataModel.Entities.SectionModel section = LongModelinglModel.Instance.GetSection(sectionID);
            try
            {
                // A new frame-space helper is created on each call. It must exist before the frame
                // distances and positions are read.
                this.m_frameSpaceInfo = new FrameSpaceCalculationInfo();

                //Depth of Double bottom
                double H_DB = (o_dataQueryAPI.GetDoubleBottomHeight(sectionID) / 1000);
                //Access Csr_BulkheadFrameTable Table for Cargo Hold
                BulkheadFrameTableModel objFrameTable = BulkheadFrameTableModel.Instance;
                BulkheadInformationModel objBulkheadAft = BulkheadInformationModel.Instance;
                // The empty CargoHold is replaced by the first hold whose CargoID matches, or by
                // null when none matches. With null, neither bulkhead record is looked up.
                CargoHold o_cargoHold = new CargoHold();
                if (objFrameTable != null && objFrameTable.BHDInfo != null && objFrameTable.BHDInfo.CHCollection != null)
                {
                    o_cargoHold = (CargoHold)(objFrameTable.BHDInfo.CHCollection.FirstOrDefault(p => p.CargoID.Value == cargoHoldID));
                }

                BulkheadInformation o_itemSB = new BulkheadInformation();
                BulkheadInformation o_itemSBNext = new BulkheadInformation();
                // d_cb_SBframe is half the x distance between the section's frame and the next
                // frame.
                d_cb_SBframe = (m_frameSpaceInfo.GetXDistanceBetweenFrameLocations(section.FrameNo.Value, section.FrameNo.Value + 1)) / 2.0;

                if (objBulkheadAft != null && o_cargoHold != null)
                {
                    // The bulkhead at the hold's end frame is paired below with KeelHeight,
                    // DeckHeight and baft = true.
                    o_itemSB = (BulkheadInformation)(objBulkheadAft.BHDInfoColl.FirstOrDefault(p => p.FrameNumber.Value
                        == o_cargoHold.EndFrameNumber.Value));
                    // The bulkhead at the hold's start frame is paired below with the aft keel and
                    // deck heights and baft = false.
                    o_itemSBNext = (BulkheadInformation)(objBulkheadAft.BHDInfoColl.FirstOrDefault(p => p.FrameNumber.Value
                        == o_cargoHold.StartFrameNumber.Value));
                }

                // A bulkhead contributes only when both its after and forward heights pass
                // IsNotNullAndZero. Otherwise its volume stays 0.
                if (o_itemSB != null && ((ValueExtension<Double>)(o_itemSB.AfterHeight)).IsNotNullAndZero()
                    && ((ValueExtension<Double>)(o_itemSB.ForwardHeight)).IsNotNullAndZero())
                {
                    // aVr_BB is half of DistFrSteelAft / 1000. Example: 1200 gives 0.6.
                    aVr_BB = (o_itemSB.DistFrSteelAft.Value) / 2000;
                    bOrDVr_BB = (o_itemSB.DistAftToSteelFwd.Value) / 1000;
                    d_hsf_SBframe = (o_itemSB.WidthLowerStrakeDetailAft.Value) / 1000;
                    // The difference is taken in whichever order makes it non-negative. Example:
                    // 3000 and 2000 give 1.0 either way.
                    d_Hge_SBframe = o_itemSB.WidthLowerStrakeDetailAft.Value > o_itemSB.DistAftToSteelFwd.Value
                        ? d_hsf_SBframe - bOrDVr_BB : bOrDVr_BB - d_hsf_SBframe;
                    sub_MagHge_SBframe = section.KeelHeight.Value / 1000.0 - d_cb_SBframe;
                    // Because d_cb_SBframe cancels, this equals (DeckHeight - KeelHeight) / 1000.
                    // Example: deck 20000, keel 2000, d_cb 0.4 gives MagHge 1.6 and MagHgb 18.0.
                    sub_MagHgb_SBframe = section.DeckHeight.Value / 1000.0 - sub_MagHge_SBframe - d_cb_SBframe;
                    x_Bh_SBframe = m_frameSpaceInfo.GetFramePosition(o_itemSB.FrameNumber.Value, 0.0).Value;
                    x_AfVr_BB = m_frameSpaceInfo.GetFramePosition(o_itemSB.AfterFN.Value, 0.0).Value;
                    x_FfVr_BB = m_frameSpaceInfo.GetFramePosition(o_itemSB.ForwardFN.Value, 0.0).Value;
                    d_halfHge_SBframe = d_Hge_SBframe / 2.0;
                    sub_HalfMagHgb_SBframe = sub_MagHgb_SBframe / 2.0;
                    isFinalTypeStool = true;
                    // Fore adds aVr_BB to the bulkhead-to-aft-frame distance, Aft subtracts it,
                    // and any other direction uses the plain distance. Example: x_Bh 100, x_Af 98,
                    // a 0.6 gives 2.6, 1.4 or 2.0.
                    if (o_itemSB.CorrDirection.Value == CorrDirectionTypes.Fore)
                    {
                        d_bOrD_SBframe = x_Bh_SBframe - x_AfVr_BB + aVr_BB;
                    }
                    else
                    {
                        d_bOrD_SBframe = o_itemSB.CorrDirection.Value == CorrDirectionTypes.Aft
                            ? x_Bh_SBframe - x_AfVr_BB - aVr_BB : x_Bh_SBframe - x_AfVr_BB;
                    }
                    // d_cb is passed as b1, MagHge and MagHgb as b2 and b3, and their halves as b4
                    // and h2. Hge becomes h1, bOrDVr becomes hsa, the double bottom height becomes
                    // z_Int, and isFinalTypeStool becomes baft. The result is doubled.
                    Vol_Stool_SB = 2.0 * Calculate(aVr_BB, d_bOrD_SBframe, x_FfVr_BB, x_AfVr_BB, d_cb_SBframe,
                        sub_MagHge_SBframe, sub_MagHgb_SBframe, sub_HalfMagHgb_SBframe, d_Hge_SBframe, d_halfHge_SBframe,
                        bOrDVr_BB, d_hsf_SBframe, H_DB, isFinalTypeStool);
                }
                else
                {
                    Vol_Stool_SB = 0;
                }

                if (o_itemSBNext != null && ((ValueExtension<Double>)(o_itemSBNext.AfterHeight)).IsNotNullAndZero() &&
                    ((ValueExtension<Double>)(o_itemSBNext.ForwardHeight)).IsNotNullAndZero())
                {
                    // The start-frame bulkhead goes through the same derivation as the end-frame
                    // one.
                    aVr_BB = (o_itemSBNext.DistFrSteelAft.Value) / 2000;
                    bOrDVr_BB = (o_itemSBNext.DistAftToSteelFwd.Value) / 1000;
                    d_hsf_SBframe = (o_itemSBNext.WidthLowerStrakeDetailAft.Value) / 1000;
                    d_Hge_SBframe = o_itemSBNext.WidthLowerStrakeDetailAft.Value > o_itemSBNext.DistAftToSteelFwd.Value
                        ? d_hsf_SBframe - bOrDVr_BB : bOrDVr_BB - d_hsf_SBframe;
                    // The aft keel and deck heights are used here in place of the ones used for
                    // the end-frame bulkhead.
                    sub_MagHge_SBframe = section.AftKeelHeight.Value / 1000.0 - d_cb_SBframe;
                    sub_MagHgb_SBframe = section.AftDeckHeight.Value / 1000.0 - sub_MagHge_SBframe - d_cb_SBframe;
                    x_Bh_SBframe = m_frameSpaceInfo.GetFramePosition(o_itemSBNext.FrameNumber.Value, 0.0).Value;
                    x_AfVr_BB = m_frameSpaceInfo.GetFramePosition(o_itemSBNext.AfterFN.Value, 0.0).Value;
                    x_FfVr_BB = m_frameSpaceInfo.GetFramePosition(o_itemSBNext.ForwardFN.Value, 0.0).Value;
                    d_halfHge_SBframe = d_Hge_SBframe / 2.0;
                    sub_HalfMagHgb_SBframe = sub_MagHgb_SBframe / 2.0;
                    // With baft false, the scenario methods return the side opposite to the one
                    // the end-frame bulkhead gets for the same stool type.
                    isFinalTypeStool = false;
                    if (o_itemSBNext.CorrDirection.Value == CorrDirectionTypes.Fore)
                    {
                        d_bOrD_SBframe = x_Bh_SBframe - x_AfVr_BB + aVr_BB;
                    }
                    else
                    {
                        d_bOrD_SBframe = o_itemSBNext.CorrDirection.Value == CorrDirectionTypes.Aft
                            ? x_Bh_SBframe - x_AfVr_BB - aVr_BB : x_Bh_SBframe - x_AfVr_BB;
                    }
                    Vol_Stool_BB = 2.0 * Calculate(aVr_BB, d_bOrD_SBframe, x_FfVr_BB, x_AfVr_BB, d_cb_SBframe,
                        sub_MagHge_SBframe, sub_MagHgb_SBframe, sub_HalfMagHgb_SBframe, d_Hge_SBframe, d_halfHge_SBframe,
                        bOrDVr_BB, d_hsf_SBframe, H_DB, isFinalTypeStool);
                }
                else
                {
                    Vol_Stool_BB = 0;
                }


                CargoTankModel cargoTankModel = CargoTankModel.Instance;
                // The total is reported only when both rule collections exist. Otherwise vts stays
                // null even though the volumes were computed.
                if (cargoTankModel.CTBCColl != null && cargoTankModel.CTBCColl.CHRuleDefineColl != null)
                {
                    // The rule definition is matched by its HoldID against the hold's TankID.
                    CHRuleDefine o_CHRuleDefine = (CHRuleDefine)(cargoTankModel.CTBCColl.CHRuleDefineColl.FirstOrDefault(
                        o => o.HoldID.Value == o_cargoHold.TankID.Value));
                    // A manually entered VTS is kept, but vts still receives the computed sum.
                    if (o_CHRuleDefine != null && o_CHRuleDefine.VTS.InputType != EnumInputType.Manual)
                    {
                        o_CHRuleDefine.VTS.Value = (Vol_Stool_SB + Vol_Stool_BB);
                    }
                    vts = (Vol_Stool_SB + Vol_Stool_BB);
                }

                objFrameTable = null;
                objBulkheadAft = null;
                o_cargoHold = null;
                o_itemSB = null;
                o_itemSBNext = null;
            }
            catch (Exception ex)
            {
                // Any exception in the block is logged with high priority. If it is thrown before
                // vts is assigned, vts stays null.
                CsrsFrameworkHelper.Log(ex, EnumCategory.Model, EnumPriority.High);
            }
        }
    }
}
