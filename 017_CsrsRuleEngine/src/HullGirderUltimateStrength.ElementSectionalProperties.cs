/*
 * Works out combined net sectional properties for a group of plates in the hull girder ultimate
 * strength section, and runs the element identification and capacity steps in a fixed order.
 * CalculateElementSectionalProperty finds each plate's strake, takes that strake's stored net
 * properties and any statutory thickness increase, and passes them to the stiffener section
 * modulus calculator. It stores each result on the plate and folds it into a running total.
 * ElementIdentification logs the stiffener count, runs five identification steps, then logs the
 * sizes of the resulting element lists.
 */
namespace Csrs.RuleEngine
{
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.NonRuleCalculationsModule;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Hull girder Ultimate Strength User Defined class
    /// </summary>
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Calculates the element sectional property.
        /// </summary>
        /// <param name="plateDetails">The plate details.</param>
        /// <returns>SectionalProperties.</returns>
        private SectionalProperties CalculateElementSectionalProperty(List<PlateDetails> plateDetails)
        {
            // If plateDetails is null, this new object is returned unchanged and no moduli are
            // computed.
            SectionalProperties elementSectionalProperty = new SectionalProperties();
            if (plateDetails != null)
            {
                foreach (var plateDetail in plateDetails)
                {
                    // Single throws unless the plate ID appears in exactly one strake's panel
                    // list, so every plate must belong to one and only one strake.
                    var allStrakeIDWithPanelID = m_sectionModel.StrakeIDsWithPanelDetail.Single(c => c.Value.Contains(plateDetail.panelPlateDetail.PlateID)).Key;
                    object strakeNetAreaOutPut = null;
                    // A missing strake entry is logged as an error but does not stop the loop;
                    // null is then passed to the calculator as the strake properties.
                    if (m_strakesNetSectionalProperty.ContainsKey(allStrakeIDWithPanelID))
                    {
                        strakeNetAreaOutPut = m_strakesNetSectionalProperty[allStrakeIDWithPanelID];
                    }
                    else
                    {
                        RuleEngineLog(string.Format("HG Ultimate Exception- Sectional properties not found for Strake ID: {0} ", allStrakeIDWithPanelID), EnumCategory.Error, EnumPriority.High);
                    }

                    /* FIG 3.2.1b_FLANGE PANEL */
                    var corners = new double[]
                   {
                       0, Math.Abs(plateDetail.panelPlateDetail.StartY), Math.Abs(plateDetail.panelPlateDetail.StartZ),
                       0, Math.Abs(plateDetail.panelPlateDetail.EndY), Math.Abs(plateDetail.panelPlateDetail.EndZ)
                   };

                    /* Handling null Exception for Increased Net Thickness */
                    var strakeModelDetail = m_sectionModel.StrakeModels.FirstOrDefault(c => c.StrakeID == allStrakeIDWithPanelID);
                    // Stays null when no strake model matches the strake ID, and that null goes to
                    // the calculator.
                    double[] increaseNetThicknessByStatuatoryReq = null;
                    if (strakeModelDetail != null)
                    {
                        increaseNetThicknessByStatuatoryReq = strakeModelDetail.StrakeAssessmentInformation.IncreaseNetThicknessByStatuatoryReq;
                    }

                    // A null result means this plate adds nothing to the total and is only logged
                    // below.
                    var panelNetAreaOutput = m_stiffenerSectionModulusInfo.CalculateUltimateSectionalProperties(strakeNetAreaOutPut, corners, increaseNetThicknessByStatuatoryReq);
                    if (panelNetAreaOutput != null)
                    {
                        plateDetail.panelPlateDetail.FlangePlateSectionalProperty = panelNetAreaOutput;

                        // The neutral axis is an area-weighted running mean, so it must be
                        // computed before m_Area is increased below. Example: a running NAy of 2
                        // over area 10 plus a plate with NAy 5 over area 30 gives (20 + 150) / 40
                        // = 4.25.
                        elementSectionalProperty.m_NAy = ((elementSectionalProperty.m_NAy * elementSectionalProperty.m_Area) + (panelNetAreaOutput.m_NAy * panelNetAreaOutput.m_Area)) / (elementSectionalProperty.m_Area + panelNetAreaOutput.m_Area);
                        elementSectionalProperty.m_NAz = ((elementSectionalProperty.m_NAz * elementSectionalProperty.m_Area) + (panelNetAreaOutput.m_NAz * panelNetAreaOutput.m_Area)) / (elementSectionalProperty.m_Area + panelNetAreaOutput.m_Area);
                        elementSectionalProperty.m_Area += panelNetAreaOutput.m_Area;
                        // Inertias are summed as returned, and the area-centroid products are
                        // accumulated separately.
                        elementSectionalProperty.m_Iyy += panelNetAreaOutput.m_Iyy;
                        elementSectionalProperty.m_Izz += panelNetAreaOutput.m_Izz;
                        elementSectionalProperty.m_Iyz += panelNetAreaOutput.m_Iyz;
                        elementSectionalProperty.m_AreaCentroidProdcutIyy += panelNetAreaOutput.m_AreaCentroidProdcutIyy;
                        elementSectionalProperty.m_AreaCentroidProdcutIzz += panelNetAreaOutput.m_AreaCentroidProdcutIzz;
                    }
                    else
                    {
                        RuleEngineLog(string.Format("HG Ultimate- Sectional properties null for plate start y: {0} z: {1}", corners[1], corners[2]), EnumCategory.Information, EnumPriority.High);
                    }
                }

                // Runs after the loop even if no plate contributed. The bottom modulus divides by
                // the combined NAz, and the top modulus divides by the absolute value of the
                // section's largest Z coordinate. Max throws if CoOrdinateZ is empty.
                elementSectionalProperty.m_SMbot = elementSectionalProperty.m_Iyy / elementSectionalProperty.m_NAz;
                elementSectionalProperty.m_SMtop = elementSectionalProperty.m_Iyy / Math.Abs(this.m_sectionModel.CoOrdinateZ.Max());
            }

            return elementSectionalProperty;
        }

        /// <summary>
        /// Calculates the ultimate capcity.
        /// </summary>
        public void CalculateUltimateCapcity()
        {
            /* fig 3.2.1b_FLANGE PANEL */
            this.HardCornerSectionalPropertyCalculation();
            // Runs after the hard corner calculation.
            this.StiffenedPlateSectionalPropertyCalculation();
        }

        /// <summary>
        /// Elements the identification.
        /// </summary>
        public void ElementIdentification()
        {
            // Logs 0 when the stiffener list is null instead of failing.
            RuleEngineLog(
                string.Format(
                    "Total number of stiffener in the section: {0}",
                    this.m_sectionModel.StiffenerModuleInformations != null ? this.m_sectionModel.StiffenerModuleInformations.Count : 0), EnumCategory.Information, EnumPriority.High);
            /* Fig 3.2.2-1 Stiffener Idealisation*/
            this.PreStiffenedPlateRange();
            // Runs after the stiffened plate range step, followed in turn by stiffener, hard
            // corner and stiffened plate element identification.
            this.OrdinaryStiffenerIdentification();
            this.StiffenerElementIdentification();
            this.HardCornerElementIdentification();
            this.StiffenedPlateElementIdentification();
            // Counts the three element lists held in m_ultimateResidual once all identification
            // steps have run.
            RuleEngineLog(
                string.Format(
                "Total Identified element details, Stiffener element: {0}, Hard Corner: {1}, Stiffened Plate: {2} ",
                this.m_ultimateResidual.StiffenerElements.Count,
                this.m_ultimateResidual.HardCornerElements.Count,
                this.m_ultimateResidual.StiffPlateElements.Count), EnumCategory.Information, EnumPriority.High);
        }
    }
}
