/*
 * Computes the local plate scantling results for one strake of a section and writes them into the
 * shared local scantling results model. Calculate skips some strake types, hands longitudinal
 * corrugated bulkheads to their own calculator, and otherwise finds the matching result entry by
 * strake id. It then gathers stiffener and compartment data, gets the plate minimum thickness, and
 * attaches an EPP calculator to each EPP. Next it folds the intermediate records into a governing
 * thickness, required thickness, conclusion and material grade. Finally it runs the special or
 * shear requirement calculator that the strake type selects, and then either explains or strips
 * the intermediate record detail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.Common.Base;
using Csrs.StiffenerLibrary;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Strake Calculator
    /// </summary>
    public class StrakeCalculator : ADataModelRuleCalculator
    {
        /// <summary>
        /// Holds the last EppCalculator created in Calculate; a new one is built for each EPP of
        /// the strake.
        /// </summary>
        private ADataModelRuleCalculator m_eppCalculator;
        private IDataQueryAPI m_dataQueryAPI;
        /// <summary>
        /// Set from LocalScantlingResultsModel.Instance, so every calculator writes into the same
        /// results collection.
        /// </summary>
        private LocalScantlingResultsModel m_localscantlingResultsModel;
        private MaterialGradeProcedure m_materialGradeProcedure;
        private PlateLocalScantling m_plateLS;
        private SectionModel m_sectionModel;
        /// <summary>
        /// Chosen per call from a factory keyed by section id, and only for strake types that need
        /// the special or shear requirement.
        /// </summary>
        private ADataModelRuleCalculator m_specialRequirementsCalculator;
        private ADataModelRuleCalculator m_shearRequirementsCalculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="StrakeCalculator" /> class.
        /// </summary>
        /// <param name="sectionModel">The section model.</param>
        public StrakeCalculator(SectionModel sectionModel)
        {
            this.m_sectionModel = sectionModel;
            // Both procedures are resolved from the Unity container under the project container
            // key, using a fresh UnityContainerProvider for each lookup.
            this.m_materialGradeProcedure = new UnityContainerProvider().UnityContainer.Resolve<MaterialGradeProcedure>(CsrsFrameworkHelper.GetCsrsProjectContainerKey(new UnityContainerProvider()));
            this.m_plateLS = new UnityContainerProvider().UnityContainer.Resolve<PlateLocalScantling>(CsrsFrameworkHelper.GetCsrsProjectContainerKey(new UnityContainerProvider()));
            // Data queries go through the container object registered under the name
            // "ModelManager".
            this.m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            this.m_localscantlingResultsModel = LocalScantlingResultsModel.Instance;
        }

        /// <summary>
        /// Recalculate Strake
        /// </summary>
        /// <param name="strake">The strake.</param>
        public override void Calculate(StrakeModel strake)
        {
            #region StrakeCalc

            // Calculation strakes are skipped. So are strakes with a measured thickness attribute
            // whose value equals zero, and no results are touched for them.
            if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Calculation || (strake.MeasuredThickness != null && strake.MeasuredThickness.Value == 0))
                return;

            if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.LongitudinalCorrugatedBulkhead)
            {
                // A corrugated bulkhead strake must carry exactly one member type. Any other
                // count, including zero, reaches the throw below.
                if (strake.MemberTypes.Count() == 1)
                {
                    //LongCorrBHD 

                    LongCorrBHDCalculator lcbhd = new LongCorrBHDCalculator(m_sectionModel);

                    // Only the calculator is assigned here. Local scantling results for this
                    // strake are never looked up or changed on this path.
                    strake.MemberTypes[0].Calculator = lcbhd;
                    return;//return here as there is no local scantling assessment for  LongCorrBHD
                }

                throw new Exception(String.Format(
               "More than 1 LCB structures are associated with one Strake:{0}, Strake Name:{1}, Section Name:{2}",
               strake.Id, strake.Name, m_sectionModel.Name));

            }

            // SingleOrDefault returns null when no result entry has this id and throws when
            // several do; that throw happens outside the try below, so it reaches the caller.
            LSStrake LSStrake = m_localscantlingResultsModel.Strakes.SingleOrDefault(p => p.Id == strake.Id);

            if (LSStrake != null)
            {
                try
                {
                    // HasRecords is true while the results are built and is set false once they
                    // are complete; the catch sets it back to true.
                    LSStrake.StrakeRecords.HasRecords = true;
                    LSStrake.StrakeRecords.reguiredStandard = strake.Rules;

                    LSStrake.StrakeRecords.materialFactr = Common.Base.Composite.DefaultMaterialFactor;

                    // Stiffener ids come from the data query API for this section and strake, and
                    // are matched against the section's stiffener properties by PDE id.
                    List<int> _stiffenerId = m_dataQueryAPI.GetStiffenerIDs(m_sectionModel.Id, strake.Id);

                    List<StiffenerProperty> Stiffinfo = new List<StiffenerProperty>();

                    double webThickness = 0;
                    if (_stiffenerId.Count > 0)
                    {

                        Stiffinfo = m_sectionModel.StiffenerProperties.FindAll(p => _stiffenerId.Contains(p.PDE.Id));

                        if (Stiffinfo.Count > 0)
                        {
                            // The thickest matching stiffener web is used, e.g. webs of 10 and 12
                            // give 12; with no ids or no matches webThickness stays 0.
                            webThickness = Stiffinfo.Max(p => p.Properties.Thickness);
                        }
                    }

                    // Compartment ids map into the section's CompartmentInformation; entries that
                    // are not CompartmentInformation come back null from the as-cast and are
                    // dropped.
                    List<int> Compids = m_dataQueryAPI.GetCompartmentIDs(m_sectionModel.Id, strake.Id);

                    List<CompartmentInformation> CompartmentBase = new List<CompartmentInformation>();

                    foreach (var Compid in Compids)
                    {
                        CompartmentInformation c = m_sectionModel.CompartmentInformation[Compid] as CompartmentInformation;

                        if (c != null)
                        {
                            CompartmentBase.Add(c);
                        }
                    }

                    DataAttribute<double> plateminThk = new DataAttribute<double>(0);

                    // The minimum thickness depends on the compartments found, the strake, the
                    // section's LodCategory, the ship's rule length and the governing web
                    // thickness.
                    plateminThk = m_plateLS.CalculatePlateMinimumThickness(new UnityContainerProvider().UnityContainer,
                        CompartmentBase, strake, m_sectionModel.Location.LodCategory, ShipContext.Current.RuleLength.Value, webThickness);

                    LSStrake.StrakePlateResults.MinimumThickness = plateminThk.Value;

                    ErrorLogger.Log(string.Format("\r\nStrakeId:{0}, Minimum Thickness:{1}", LSStrake.StrakeID,
                    LSStrake.StrakePlateResults.MinimumThickness));

                    //calculate EPP required thickness , EPP Applicabilities and EPP Results are part of strake                 

                    foreach (EPPModel newEPP in strake.EPPs)
                    {
                        // Each EPP gets a new attribute that holds the plate minimum thickness
                        // value, not the same object as plateminThk.
                        newEPP.CorrosionMargin = new DataAttribute<double>(plateminThk.Value);

                        // The calculator is only attached here and not run; every EPP's calculator
                        // shares this strake's LSStrake result entry.
                        m_eppCalculator = new Csrs.RuleEngine.EppCalculator(LSStrake, m_sectionModel);

                        newEPP.Calculator = m_eppCalculator;
                    }

                    foreach (var item in LSStrake.StrakeRecords.IntermediateRecords)
                    {
                        // Each intermediate record receives the plate minimum thickness and its
                        // explanation in its corrosion margin.
                        item.CorrosionMargin.Value = Convert.ToDouble(plateminThk.Value);
                        item.CorrosionMargin.Explain = plateminThk.Explain;
                        // Value1 is a running maximum over all records, the five per-record
                        // thickness criteria and the plate minimum thickness, and it starts from
                        // whatever Value1 already holds. For example, criteria 8.5, 9.2, 7.0, 6.1,
                        // 8.0 and minimum 7.5 give 9.2.
                        LSStrake.StrakePlateResults.Value1 = System.Math.Max(Convert.ToDouble(LSStrake.StrakePlateResults.Value1),
                            System.Math.Max(Convert.ToDouble(item.MinThkPerAvgLoadforStiffenerBeam),
                            System.Math.Max(Convert.ToDouble(item.MinThkPerAvgPandUBforSpan),
                            System.Math.Max(Convert.ToDouble(item.MinThkPerAvgPressureforSpan),
                            System.Math.Max(Convert.ToDouble(item.MinThkPerSectionalArea),
                            System.Math.Max(Convert.ToDouble(item.minThkPerBdkWidth),
                            Convert.ToDouble(LSStrake.StrakePlateResults.MinimumThickness)))))));

                    }
                    // All returns true for an empty record list, so a strake with no intermediate
                    // records concludes "Pass".
                    LSStrake.StrakePlateResults.CalculationConclusion = LSStrake.StrakeRecords.IntermediateRecords.All(p => p.ConclusionStatus == "Pass") ? "Pass" : "Fail";

                    NDataAttribute<double> measuredThickness = LSStrake.StrakePlateResults.MeasuredThickness;

                    // A missing attribute or a null value is recorded as 0 measured thickness.
                    double measuredTHK = (strake.MeasuredThickness == null || strake.MeasuredThickness.Value == null) ? 0 : (double)strake.MeasuredThickness.Value;

                    // The value is written into the attribute object held by the plate results, so
                    // the results show the strake's measured thickness.
                    measuredThickness.Value = measuredTHK;

                    // Required thickness is the governing Value1 plus the results' corrosion
                    // margin, e.g. 9.2 + 1.5 = 10.7.
                    LSStrake.StrakePlateResults.RequiredThickness = LSStrake.StrakePlateResults.Value1 + LSStrake.StrakePlateResults.CorrosionMargin;

                    LSStrake.StrakeRecords.grade = Convert.ToString(m_materialGradeProcedure.GetMaterialGrade(strake));
                    LSStrake.StrakeRecords.HasRecords = false;
                    // These run only after the required thickness and grade are stored. The two
                    // calls select disjoint strake types, so at most one of them does any work for
                    // a given strake.
                    CalculateSpecialThickness(strake);
                    CalculateShearThickness(strake, LSStrake);

                    // With intermediate calculation on, each record's per-type explanation is
                    // extended; otherwise the detailed per-record breakdowns are discarded.
                    if (Composite.IntermediateCalc)
                    {
                        foreach (var item in LSStrake.StrakeRecords.IntermediateRecords)
                        {
                            List<double> mindeg4thkrecords = new List<double>();
                            // The requirement reference defaults to 1-6-4/2.1 and is replaced by
                            // the keel, bottom, inner bottom or tank bulkhead, tunnel or sheer
                            // strake reference by strake type.
                            string requirementId = "1-6-4/2.1";
                            if (item.PlateDefTypeValue != null)
                            {
                                if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Keel)
                                    requirementId = "1-6-4/2.2";
                                else if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Bottom)
                                    requirementId = "1-6-4/2.3";
                                else if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.InnerBottom || strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.BulkheadTank)
                                    requirementId = "1-6-4/2.4";
                                else if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Tunnel)
                                    requirementId = "1-6-4/2.5";
                                else if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.SheerStrake)
                                    requirementId = "2-1-5/6.3.1";

                                // The per-type entry is added only when the record has a plate
                                // definition type value; the add happens inside the if, so records
                                // without one keep their existing explanation entries.
                                item.ExplainMindegThkPerType.Add(item.PlateDefTypeValue, requirementId, "");

                            }

                            foreach (Composite comp in item.ExplainMindegThkPerType.Explain)
                            {
                                mindeg4thkrecords.Add(Convert.ToDouble(comp.Value));
                                // Value is reset to the running maximum at each step, so after the
                                // loop it holds the largest explained value, e.g. 6, 8, 7 leaves
                                // 8. An empty Explain leaves Value unchanged.
                                item.ExplainMindegThkPerType.Value = mindeg4thkrecords.Max();

                            }
                        }
                    }
                    else
                    {
                        // Clearing these fields keeps the stiffener web, flange and bracket width
                        // detail out of the results when intermediate calculation is off.
                        foreach (var item in LSStrake.StrakeRecords.IntermediateRecords)
                        {
                            item.MinThkPerNumStiffWeb.Clear();
                            item.MinThkStiffenerWeb = null;
                            item.MinThkStiffenerFlange = null;
                            item.MinThkPerBdkWidth.Clear();
                            item.MinThkStiffenerThkPerflangeWidth = null;

                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so Calculate returns normally and
                    // HasRecords stays true for the failed strake.
                    LSStrake.StrakeRecords.HasRecords = true;
                    var tempSectionName = "Longitudinal Assessment - " + m_sectionModel.Name;
                    var errorMsg = string.Format("Strake {0} {1} assessment calculation failed.", strake.Id, strake.Name);
                    var errorContext = string.Format("SectionName:{0},Strake Name:{1}", tempSectionName, strake.Name);

                    // The error key joins section id, "RE-LSSTRAKE-" and strake id, e.g. section 3
                    // and strake 17 give "3RE-LSSTRAKE-17".
                    CalculationFailedErrorItem error = new CalculationFailedErrorItem(errorContext, string.Empty, errorMsg,
                        LSStrake.GetType().Name, tempSectionName, true, EnumErrorType.Critical, EnumErrorCategory.None, string.Empty,
                        m_sectionModel.Id.ToString() + "RE-LSSTRAKE-" + strake.Id.ToString(), string.Empty);
                    ErrorLogger.Log(error);
                    ErrorLogger.Log(errorMsg, ex, EnumCategory.System, EnumPriority.High);
                } 
            }
            else
            {
                // With no result entry for the strake, the same critical error item is logged
                // without an exception; a new LSStrake is created only to take its type name.
                var tempSectionName = "Longitudinal Assessment - " + m_sectionModel.Name;
                var errorMsg = string.Format("Strake {0} {1} assessment calculation failed.", strake.Id, strake.Name);
                var errorContext = string.Format("SectionName:{0},Strake Name:{1}", tempSectionName, strake.Name);

                CalculationFailedErrorItem error = new CalculationFailedErrorItem(errorContext, string.Empty, errorMsg,
                (new LSStrake()).GetType().Name, tempSectionName, true, EnumErrorType.Critical, EnumErrorCategory.None, string.Empty,
                m_sectionModel.Id.ToString() + "RE-LSSTRAKE-" + strake.Id.ToString(), string.Empty);
                ErrorLogger.Log(error);
                
            }

            #endregion

        }

        /// <summary>
        /// Calculate Special Thickness for specific strake
        /// </summary>
        /// <param name="strake">The strake.</param>
        private void CalculateSpecialThickness(StrakeModel strake)
        {
            // Keel, sheer strake, bottom, tank bulkhead, inner bottom and tunnel strakes get the
            // special requirement; other types do nothing here.
            if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Keel ||
               strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.SheerStrake ||
               strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Bottom ||
               strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.BulkheadTank ||
               strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.InnerBottom ||
               strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.InnerBottom ||
               strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Tunnel)
            {
                // The calculator is chosen by section id and kept in a field, replacing any
                // earlier one.
                m_specialRequirementsCalculator = RequirementSpecialFactory.GetSpecialRequirementCalculator(m_sectionModel.Id);

                                
                ErrorLogger.Log("------------*Special requirement assessment - Start*----------");

                // Calculate special requirement for each EPP 
                strake.Calculate(m_specialRequirementsCalculator);

                ErrorLogger.Log("------------*Special requirement assessment - End *----------");
            }
        }

        /// <summary>
        /// Calculate Shear Thickness for specific strake
        /// </summary>
        /// <param name="strake">The strake.</param>
        private void CalculateShearThickness(StrakeModel strake, LSStrake lsstrake)
        {
            // Only side shell and bilge strakes get the shear thickness check.
            if (strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.SideShell ||
               strake.Type == (int)Common.CommonEntities.Enumeration.StrakeTypes.Bilge)
            {
                // The shear calculator gets both the section id and the strake's result entry, so
                // it works on the results that Calculate has just filled in.
                m_shearRequirementsCalculator = RequirementShearFactory.GetShearRequirementCalculator(m_sectionModel.Id, lsstrake);
                
                ErrorLogger.Log("------------*Shear Thickness assessment - Start*----------");

                strake.Calculate(m_shearRequirementsCalculator);

                ErrorLogger.Log("------------*Shear Thickness assessment - End*----------");
            }

        }
    }
}
