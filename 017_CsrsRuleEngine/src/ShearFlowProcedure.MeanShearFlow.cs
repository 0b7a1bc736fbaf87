/*
 * Computes shear-flow values for one EPP of the hull girder section and stores them as results.
 * EppMeanShearFlow takes a length-weighted mean of m_shearFlowFormula values over the shear
 * elements from a start element to an end element. StiffenersDeterminateSF sums determinate shear
 * flows already held in m_localScantling for the listed stiffeners. UpdateShearFlowModel packs
 * given start, end, determinate and indeterminate values, plus a neutral-axis value looked up from
 * m_shearNodes and m_shearElements, into a ShearInformation and appends it to
 * m_sectionHGResultModel. Node coordinates are compared to the neutral-axis height only after a
 * factor of 1000, and centre-line values are doubled.
 */
using Csrs.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Csrs.DataModel.Entities;



namespace Csrs.RuleEngine
{
   public partial class ShearFlowProcedure
    {
        /// <summary>
        /// Calculate the total mean shear flow of longitudinals or brackets 
        /// between the connection of stiffer or EPP or ship side plating or inner bottom
        /// </summary>
        /// <param name="epp"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="eppElement"></param>
        /// <param name="stfnrQd"></param>
        /// <param name="sj"></param>
        /// <param name="sj1"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private double EppMeanShearFlow(EPPModel epp, ShearElement start, ShearElement end,
            List<ShearElement> eppElement, double stfnrQd, double sj, double sj1, out double length)
        {
            //Initializing out variable length
            length = 0;

            // Holds the mean shear flow that is returned, after centre-line doubling.
            double mnsFlowDtrmntResult = 0;
            // Running sum of the weights deltaH, which also becomes the out length in the
            // multi-element case.
            double elemLength = 0;
            double totalLength = 0;

            if (start.ElementId.Value == end.ElementId.Value)
            {

                // A centre-line element uses half its thickness here, and the result is doubled at
                // the end.
                double halfPlt = start.IsCLElement ? start.Thickness.Value / 2 : start.Thickness.Value;

                // Single-element case: one formula call covers the whole EPP, with sj and sj1 as
                // the bounds and Pointa plus Pointb as the starting flow.
                mnsFlowDtrmntResult = m_shearFlowFormula.CalcEppMeanShearFlow(start.Pointa.Value + start.Pointb.Value,
                    halfPlt / 1000,
                    m_sectionModel.LongShearFlowModel.SectionMI.Value,
                    start.Point1.NodeZ.Value / 1000,
                    start.Point2.NodeZ.Value / 1000,
                    m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value,
                    sj / 1000,
                    sj1 / 1000,
                    start.Height.Value / 1000,
                    stfnrQd);


                // The length here is the straight distance between the EPP's end points, not a sum
                // of element heights.
                length = m_shearFlowFormula.CalcLengthofElement(epp.StartY.Value, epp.StartZ.Value,
                    epp.EndY.Value, epp.EndZ.Value);

            }
            else
            {


                // The filter's bounds run from the start element's second node to the end
                // element's first node, so it picks the elements lying between them.
                var betweenNodes = new NodeRegionFilter();
                betweenNodes._nodeY = new List<double> { start.Point2.NodeY.Value, end.Point1.NodeY.Value };
                betweenNodes._nodeZ = new List<double> { start.Point2.NodeZ.Value, end.Point1.NodeZ.Value };
                CsrsFrameworkHelper.Log("MeansF For EppId : " + epp.EPPId.Value, EnumCategory.General, EnumPriority.High);

                var connectedEle = new List<ShearElement>();
                connectedEle.Add(start);
                connectedEle.Add(end);
                // Start is added first, and Distinct keeps that order, so the start element is the
                // first one processed in the loop.
                connectedEle.AddRange(eppElement.FindAll(betweenNodes.IsWithinNodeBounds));
                if (connectedEle == null || connectedEle.Count == 0)
                {
                    return 0;
                }


                // Drops repeated entries so that start or end, if matched again by the filter, is
                // weighted once.
                connectedEle = connectedEle.Distinct().ToList();

                foreach (var element in connectedEle)
                {
                    double webOrPltLngthShfFlw = element.Height.Value;
                    double hDltSgmaOrHDltTauDsf = 0;
                    // Only the start element begins at sj1; every other element begins at its own
                    // origin.
                    hDltSgmaOrHDltTauDsf = element.ElementId.Value == start.ElementId.Value ? sj1 : 0;

                    // Only the end element stops at sj; every other element runs its full height.
                    double hDltSgmaOrHDltTauDsfNxt = element.ElementId.Value == end.ElementId.Value ? sj : element.Height.Value;

                    // The weight is the part of the element inside the span. For example, a start
                    // element of height 800 with sj1 300 gives 500, an end element with sj 200
                    // gives 200, and a middle element of height 600 gives 600.
                    double deltaH = element.ElementId.Value == start.ElementId.Value ?
                                    webOrPltLngthShfFlw - hDltSgmaOrHDltTauDsf :
                                    hDltSgmaOrHDltTauDsfNxt;


                    var meanShearFlow = m_shearFlowFormula.CalcEppMeanShearFlow(
                        element.Pointa.Value,
                        element.Thickness.Value / 1000,
                        m_sectionModel.LongShearFlowModel.SectionMI.Value,
                        element.Point1.NodeZ.Value / 1000,
                        element.Point2.NodeZ.Value / 1000,
                        m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value,
                        hDltSgmaOrHDltTauDsfNxt / 1000,
                        hDltSgmaOrHDltTauDsf / 1000,
                        webOrPltLngthShfFlw / 1000,
                        stfnrQd

                        );

                    // Despite its name, this accumulates shear flow times weight, which is divided
                    // by the summed weights below.
                    totalLength += meanShearFlow * deltaH;
                    elemLength += deltaH;
                    // Clearing stfnrQd means the stiffener term enters only the first formula
                    // call, which is the start element.
                    stfnrQd = 0;
                    CsrsFrameworkHelper.Log("elementId : " + element.ElementId.Value
                                        + ",MeanSF : " + meanShearFlow + " , strtDSF : " + element.Pointa.Value
                                        + " ,Sj :" + hDltSgmaOrHDltTauDsfNxt / 1000 + ", sj_1 : " + hDltSgmaOrHDltTauDsf / 1000
                                        + " thickness : " + element.Thickness.Value / 1000 + " StrtZ : " + element.Point1.NodeZ.Value / 1000
                                        + " ,EndZ :" + element.Point2.NodeZ.Value / 1000 + " , StfnrQd: : " + stfnrQd + " ", EnumCategory.General, EnumPriority.High);

                }
                length = elemLength;

               // Weighted mean, for example (10×500 + 20×200) / 700 ≈ 12.86, plus the start
               // element's Pointb as an offset.
               mnsFlowDtrmntResult = totalLength / elemLength + start.Pointb.Value;

            }//end of else

           // Doubles the result when the start element lies on the centre line, in both branches.
           mnsFlowDtrmntResult = start.IsCLElement ? mnsFlowDtrmntResult * 2 : mnsFlowDtrmntResult;
            return mnsFlowDtrmntResult;
        }

        /// <summary>
        /// Calculate SF for stiffeners by applying 
        /// Rule StiffenersDeterminateSF
        /// </summary>
        /// <returns></returns>
        private double StiffenersDeterminateSF(List<StiffenerProperty> stiffenerList)
        {
            double determinateSF = 0;

            foreach (var stiffener2 in stiffenerList)
            {
                // Stiffeners with no match in LSStiffeners add nothing. An empty list returns 0,
                // and an ID listed twice is summed twice.
                var stiffenersGroup = m_localScantling.LSStiffeners.FirstOrDefault(x => x.StiffenerID.Value == stiffener2.StiffenerID.Value);
                if (stiffenersGroup != null)
                {
                    determinateSF += stiffenersGroup.DeterminateShearFlow;
                }
            }

            return determinateSF;
        }

        /// <summary>
        /// Stores the shear calculation results of an EPP in a 
        /// ShearInformation object and adds it to the 
        /// hull girder shear stress results
        /// </summary>
        private void UpdateShearFlowModel(EPPModel epp, double startSF, double endSF, double startDSF, double endDSF,
            double indeterminate, DataAttribute<double> eppStrtStfnrArea,
            double thickness, bool centerLine, double eppStrtY, double eppEndY)
        {
            // The EppBounds instance supplies the predicate that finds the shear node on the
            // neutral axis.
            var eppSpan = new EppBounds();
            eppSpan.EppStartLevel = eppStrtY;
            eppSpan.eppEndY = eppEndY;
            // step - 5.1 depth of neutral axis
            eppSpan.neutralaxis = m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value * 1000;

            //Creating the instance of the ShearInformation class add the results to it
            var shearInfo = new ShearInformation();

            shearInfo.EPPID.Value = epp.EPPId.Value;



            // Coordinates are divided by 1000 for the result, while shear flows below are
            // multiplied by 1000.
            shearInfo.StartY.Value = epp.StartY.Value / 1000;
            shearInfo.EndY.Value = epp.EndY.Value / 1000;
            shearInfo.StartZ.Value = epp.StartZ.Value / 1000;
            shearInfo.EndZ.Value = epp.EndZ.Value / 1000;
            shearInfo.EppLabel.Value = epp.EPPLabel.Value;
            shearInfo.StrakeType = epp.MemberType.Value;

            // True only if the EPP strictly crosses the neutral axis. An end point lying exactly
            // on it does not count.
            if (epp.StartZ.Value < eppSpan.neutralaxis && epp.EndZ.Value > eppSpan.neutralaxis || epp.StartZ.Value > eppSpan.neutralaxis && epp.EndZ.Value < eppSpan.neutralaxis)
            {
                var node2 = m_shearNodes.FirstOrDefault(eppSpan.IsOnNeutralAxisSpan);
                //if the node found then only next proceed


                if (node2 != null)
                {
                    double oShrArea = 0;
                    // Takes the first element that has the neutral-axis node as either end.
                    var element = m_shearElements.FirstOrDefault(x => x.Point1.NodeNumber.Value == node2.NodeNumber.Value || x.Point2.NodeNumber.Value == node2.NodeNumber.Value);
                    if (element != null)
                    {
                        // Uses Pointa plus Pointb when the node is the element's first point, and
                        // Pointc plus Pointb otherwise.
                        oShrArea = element.Point1.NodeNumber.Value == node2.NodeNumber.Value ? (element.Pointa.Value + element.Pointb.Value) : element.Pointc.Value + element.Pointb.Value;
                        oShrArea = centerLine ? 2 * oShrArea : oShrArea;
                        shearInfo.NeutralAxisShearFlow.Value = oShrArea * 1000;
                    }
                }
            }

            // Start and end shear are only scaled, never doubled, unlike the DSF and indeterminate
            // values below.
            shearInfo.StartShear.Value = startSF * 1000;
            shearInfo.EndShear.Value = endSF * 1000;
            // Centre-line EPPs double the determinate and indeterminate flows, matching the
            // doubling of the neutral-axis flow.
            if (centerLine)
            {
                shearInfo.StartDSF.Value = 2 * startDSF * 1000;
                shearInfo.EndDSF.Value = 2 * endDSF * 1000;
                shearInfo.IndeterminateShearFlow.Value = 2 * indeterminate * 1000;

            }
            else
            {
                shearInfo.StartDSF.Value = startDSF * 1000;
                shearInfo.EndDSF.Value = endDSF * 1000;
                shearInfo.IndeterminateShearFlow.Value = indeterminate * 1000;
            }

            shearInfo.NetThickness.Value = thickness;
            // Keeps whichever end has the larger magnitude, with its sign. On a tie the end value
            // wins.
            shearInfo.MaxShearFlow.Value = Math.Abs(shearInfo.StartShear.Value) > Math.Abs(shearInfo.EndShear.Value) ? shearInfo.StartShear.Value : shearInfo.EndShear.Value;

            if (shearInfo.NeutralAxisShearFlow != null)
            {
                // The neutral-axis flow replaces the maximum if its magnitude is larger.
                shearInfo.MaxShearFlow.Value = Math.Abs(shearInfo.MaxShearFlow.Value) > Math.Abs(shearInfo.NeutralAxisShearFlow.Value) ? shearInfo.MaxShearFlow.Value : shearInfo.NeutralAxisShearFlow.Value;
            }

            // Stiffener area is copied only when it is supplied.
            if (eppStrtStfnrArea != null)
            {
                shearInfo.AreaOfStfnrOnEppStrt.Value = eppStrtStfnrArea.Value;
            }
            // Every call appends a new entry under DIST_WITHOUT_OPENING, so calling it twice for
            // one EPP records it twice.
            shearInfo.EppLength.Value = epp.EPPLength.Value.Value;

            //Adding the results to the list
            m_sectionHGResultModel.ShearForceBendingMomentResult[ShearDistributionType.DIST_WITHOUT_OPENING].Add(shearInfo);
        }
    }
}
