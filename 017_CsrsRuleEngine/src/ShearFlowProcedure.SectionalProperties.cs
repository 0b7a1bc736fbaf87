/*
 * Computes the sectional properties of a cross-section for the shear flow procedure. For each
 * strake it sums the area, first moment and second moment of its shear elements, hands attached
 * stiffeners to CalcStiffenerProperties and appends one result row per strake. Element totals
 * build up with += in m_areaOfElements, m_elementsSM and m_elementsMI. These are then combined
 * with the stiffener totals, which this file reads but does not set. The neutral axis height comes
 * next, and the section moment of inertia about it is derived last because it uses that height.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        /// <summary>
        /// Writes results to both the section model and m_sectionHGResultModel, so the result
        /// model's ShearSectionalProperties must already exist.
        /// </summary>
        private void CalcSectionalProperties()
        {
            Csrs_Logger.Log("*******************Sectional Properties Calculation**********************", EnumCategory.BUILD, EnumPriority.INFORMATION);

            List<StiffenerProperty> stiffenersInElement;
            foreach (StrakeModel strake in m_sectionModel.StrakeList)
            {
                double totalAreaStrake = 0;
                double totalSMInStrake = 0;
                double totalMIInStrake = 0;
                double xPointValue = 0;
                List<ShearElement> Elements = m_shearElements.Where(x => x.Strake == strake).ToList();

                foreach (ShearElement element in Elements)
                {
                    // An element with zero shear efficiency is skipped, so that element adds
                    // nothing to the totals or stiffeners.
                    if (element.ShearEfficiency.Value == 0)
                        continue;
                    // Marks an element as on the centre line when both its inner and outer Y
                    // points are zero; the flag is only ever set here, never cleared.
                    if (element.YPointInner.Value == 0 && element.YPointOuter.Value == 0)
                        element.IsOnCenterLine = true;


                    List<double> _yPointList = new List<double>();
                    List<double> _zPointList = new List<double>();

                    Csrs_Logger.Log("ElementID  ShearEfficiencyThicknessLengthArea  MOI  SM  ", EnumCategory.BUILD, EnumPriority.INFORMATION);

                    stiffenersInElement = new List<StiffenerProperty>();
                    double area = m_shearFlowFormula.CalcAreaofElement(element.Length.Value, element.Thickness.Value);
                    // A non-straight element counts twice its formula area, so a formula result of
                    // 0.01 becomes 0.02.
                    area = element.IsStraight ? area : 2.0 * area;
                    totalAreaStrake += area;
                    // Sums element lengths for the strake; lengths 1500 and 2500 give 4000, later
                    // stored as 4 by the divide by 1000.
                    xPointValue += element.Length.Value;

                    // Z points are divided by 1000 before the formula, so first and second moments
                    // come out in metre-based units.
                    element.SMY.Value = m_shearFlowFormula.CalcSMOfElement(area, element.ZPointOuter.Value / 1000, element.ZPointInner.Value / 1000);// here calculateion of unit is done in meters;
                    element.MOIY.Value = m_shearFlowFormula.CalcMOIOfElement(area, element.ZPointOuter.Value / 1000, element.ZPointInner.Value / 1000);// here  calculateion of unit is done in meters.
                    totalSMInStrake += element.SMY.Value;
                    totalMIInStrake += element.MOIY.Value;

                    _yPointList.AddRange(new List<double>() { element.YPointInner.Value, element.YPointOuter.Value });
                    _zPointList.AddRange(new List<double>() { element.ZPointInner.Value, element.ZPointOuter.Value });

                    Csrs_Logger.Log("Element" + element.ElementID.Value + " ," + element.ShearEfficiency.Value + " ," + element.Thickness.Value + " ," + (element.Length.Value / 1000) + " ," + area + " ," + element.MOIY.Value + " ," + element.SMY.Value
                        , EnumCategory.BUILD, EnumPriority.INFORMATION);

                    StrakeModel stiffenerStrake = m_sectionModel.StrakeList.Find(x => x.StrakeID.Value == element.AssociatedStrakeID.Value);

                    Csrs_Logger.Log("StfnrID  ShearEfficiencyPoint  Area  MOI  SM  ", EnumCategory.BUILD, EnumPriority.INFORMATION);

                    if (element.AttachedStiffenerIdList != null)
                    {
                        // Picks the stiffeners whose IDs appear in this element's attached list.
                        List<StiffenerProperty> stiffenersAtLocation_crossSection = m_sectionModel.StiffenersList.FindAll(x => element.AttachedStiffenerIdList.Contains(x.StiffenerID.Value));

                        List<StiffenerProperty> stiffeners_SameType = m_sectionModel.StiffenersList.FindAll(x => stiffenersAtLocation_crossSection.Contains(x));
                        // Keeps only entries flagged IsStiffener, so other entries in the attached
                        // list add no properties.
                        stiffenersInElement = stiffeners_SameType.FindAll(x => x.IsStiffener.Value);

                        if (stiffenersInElement != null && stiffenersInElement.Count > 0)
                        {
                            // Each stiffener takes the element's shear efficiency before its
                            // properties are computed, and the same value is passed to
                            // CalcStiffenerProperties.
                            stiffenersInElement.ForEach(x => x.SetStiffenerShearEfficiencyParameterForSingleElement(element.ShearEfficiency));
                            CalcStiffenerProperties(stiffenersInElement, element, element.ShearEfficiency.Value);
                        }
                    }
                }

                // Strake sums are folded into the section-level element totals that are used after
                // the loop.
                m_elementsMI += totalMIInStrake;
                m_elementsSM += totalSMInStrake;
                m_areaOfElements += totalAreaStrake;

                var newStrake = new HGSStrakeSectionalProperties();

                newStrake.StrakeID.Value = strake.StrakeID.Value;

                newStrake.EffNetArea.Value = totalAreaStrake;

                newStrake.Length.Value = xPointValue / 1000;
                // Effective net thickness is area times 1e6 over summed length, with the length
                // doubled for a strake with a radius; area 0.012 over 1000 gives 12, or 6 when the
                // radius is nonzero. A zero length gives 0 instead of dividing.
                if (xPointValue != 0)
                    newStrake.TNetEffective.Value = ((strake.Radius.Value == 0) ? totalAreaStrake * 1000000 / xPointValue : totalAreaStrake * 1000000 / (2 * xPointValue));
                else
                    newStrake.TNetEffective.Value = 0;
                newStrake.IyN50.Value = totalMIInStrake;

                newStrake.SyN50.Value = totalSMInStrake;
                // Centroid height of the strake is first moment over area, e.g. 0.03 over 0.012
                // gives 2.5, and 0 when the area is zero.
                newStrake.Cz.Value = totalAreaStrake != 0 ? totalSMInStrake / totalAreaStrake : 0;
                // A null strake thickness counts as 0; thickness 15 with corrosion addition 3
                // gives 13.5.
                newStrake.NetThickness.Value = strake.Thickness.Value.GetValueOrDefault() - (strake.CorrosionAddition.Value / 2);

                // The collection is created on first use and rows are only added, so calling this
                // method again appends a second set of strake rows.
                if (m_sectionHGResultModel.ShearSectionalProperties.HgStrkSectionalPpt == null)
                {
                    m_sectionHGResultModel.ShearSectionalProperties.HgStrkSectionalPpt = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<HGSStrakeSectionalProperties>();
                }
                m_sectionHGResultModel.ShearSectionalProperties.HgStrkSectionalPpt.Add(newStrake);
            }
            

            m_totalArea = m_areaOfStiffeners + m_areaOfElements;
            m_totalMI = m_elementsMI + m_stiffenersMI;
            m_totalSM = m_elementsSM + m_stiffenersSM;

            m_sectionHGResultModel.ShearSectionalProperties.TotalAreaStfnr.Value = m_areaOfStiffeners;

            // The centroid fields receive the stiffener first moment and second moment, not the
            // section totals.
            m_sectionHGResultModel.ShearSectionalProperties.TotalAreaToCentriod.Value = m_stiffenersSM;

            m_sectionHGResultModel.ShearSectionalProperties.TotalAreaToCentriod2.Value = m_stiffenersMI;

            m_sectionHGResultModel.ShearSectionalProperties.TotalAreaStrake.Value = m_areaOfElements;

            m_sectionHGResultModel.ShearSectionalProperties.TotalIyStrake.Value = m_elementsMI;

            m_sectionHGResultModel.ShearSectionalProperties.TotalSmStrake.Value = m_elementsSM;

            m_sectionHGResultModel.ShearSectionalProperties.SectionArea.Value = m_totalArea;
            Csrs_Logger.Log("*********Final Properties for the section******", EnumCategory.BUILD, EnumPriority.INFORMATION);
            DataAttribute<double> neutralAxis = m_sectionModel.LongShearFlowModel.NeutralAxisHeight;

            // Neutral axis height is total first moment over total area, e.g. 5 over 2 gives 2.5,
            // and is stored in both the section model and the result model.
            neutralAxis.Value = m_sectionHGResultModel.ShearSectionalProperties.ZN50.Value = m_totalSM / m_totalArea;
            DataAttribute<double> m_Iy = m_sectionModel.LongShearFlowModel.SectionMI;


            // Must run after the neutral axis is set, because it reads that height back from the
            // section model to reduce the total second moment to the neutral axis.
            m_Iy.Value = m_sectionHGResultModel.ShearSectionalProperties.IyN50.Value = m_shearFlowFormula.CalcMOIOfSection(m_totalMI, m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value, m_totalArea);

            Csrs_Logger.Log(string.Format("NeutralAxis : {0},\n Iy0 : {1}", m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value, m_sectionModel.LongShearFlowModel.SectionMI.Value)
                , EnumCategory.BUILD, EnumPriority.INFORMATION);
        }
    }
}
