/*
 * Computes, for one hull transverse section, the hull girder bending stresses and permissible
 * stresses at each structure type point for the design load scenarios that have moments, and
 * optionally builds report trees showing how each value was reached. The constructor resolves the
 * project's shared assessment and bending-moment info objects from the Unity container, binds the
 * assessment to the section id and prepares the bending-moment input table. Calculate clears
 * earlier results, lets the assessment initialise the bending-moment data, then walks every
 * StructureType to find its material, fill its section modulus entry and store its stresses. When
 * intermediate calculation is on, report nodes are attached along the way and HTSTreeCreation
 * summarises the high tensile steel extents last.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Rule calculator for one section; the section is fixed at construction and each Calculate
    /// call fills a HullGirderBM passed in by the caller.
    /// </summary>
    public class HullGirderBMCalculator : ADataModelRuleCalculator
    {
        /// <summary>
        /// Assessment object resolved per project name and shared through the container; it
        /// supplies the minimum modulus and inertia, the scenario list and the stress and
        /// admissible-stress formulas used by Calculate.
        /// </summary>
        private HullGirderBendingAssessment m_hullgirderassesment;
        /// <summary>
        /// Only the id is kept, so Calculate looks the section up again in DataModel and sees its
        /// current state rather than the object given to the constructor.
        /// </summary>
        private int m_sectionid;
        /// <summary>
        /// Bending-moment model captured once at construction; Calculate reads
        /// DataModel.BendingMomentModel afresh instead of using this field.
        /// </summary>
        private BendingMomentModel _currentBendingMomentModel;
        public BendingMomentInfo m_bendingMomentInfo;

        /// <summary>
        /// Expects section.Id to hold a value, since Id.Value is read directly.
        /// </summary>
        public HullGirderBMCalculator(SectionModel section)
        {
            // Both objects are resolved by the current project's name, so every calculator in the
            // same project receives the registrations held under that name.
            m_hullgirderassesment = Unity.UnityContainerInstance.Resolve<HullGirderBendingAssessment>(DataModel.CurrentProject.Name);
            m_bendingMomentInfo = Unity.UnityContainerInstance.Resolve<BendingMomentInfo>(DataModel.CurrentProject.Name);
            m_sectionid = section.Id.Value;
            // The section id must be set on the assessment before RegisterInstance, so that
            // whatever is registered carries this section.
            m_hullgirderassesment.m_sectionID = m_sectionid;

            m_hullgirderassesment.RegisterInstance();

            // When no bending-moment model exists, nothing is prepared and the constructor ends
            // after registration.
            _currentBendingMomentModel = DataModel.BendingMomentModel;
            if (_currentBendingMomentModel != null)
            {
                // First use: the dictionary keyed by input type does not exist yet, so it is
                // created with a single default PermissibleBM under the current input type and one
                // row is inserted.
                if (_currentBendingMomentModel.MSQxdictionarybmtype == null)
                {
                    _currentBendingMomentModel.MSQxdictionarybmtype = _currentBendingMomentModel.MSQxdictionarybmtype ?? new ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>>();
                    PermissibleBM permissiblebm = new PermissibleBM();
                    ObservableCollectionExtention<PermissibleBM> permissiblebmlist = new ObservableCollectionExtention<PermissibleBM>();
                    permissiblebmlist.Add(permissiblebm);
                    // Adding under bMInputType relies on the new dictionary being empty, so this
                    // key cannot clash.
                    _currentBendingMomentModel.MSQxdictionarybmtype.Add(_currentBendingMomentModel.bMInputType, permissiblebmlist);
                    m_bendingMomentInfo.insertRow();
                    // Leaving here means the FractionInput1 and FractionInput3 branches below are
                    // not also applied on first use.
                    return;
                }
                else if (_currentBendingMomentModel.bMInputType == BMInputType.FractionInput1)
                {
                    m_bendingMomentInfo.insertRow();
                }
                else if (_currentBendingMomentModel.bMInputType == BMInputType.FractionInput3)
                {
                    m_bendingMomentInfo.insertColumn();
                }
            }
        }



        /// <summary>
        /// Results are written into hullgriderbm; for each structure type a LSBending and a
        /// PermissibleStress object are stored under that type in StressResults.
        /// </summary>
        public override void Calculate(HullGirderBM hullgriderbm)
        {
            // Section, principal particulars and bending-moment model are read once here and used
            // by the report nodes inside the loop.
            var section = DataModel.SectionModelGetById(m_sectionid);
            var PP = DataModel.PrincipleParticularsModel;
            var _bmModel = DataModel.BendingMomentModel;

            // The top-level report nodes are created fresh only when intermediate results are
            // wanted; every later tree step is guarded by the same flag, so these nodes are never
            // touched when it is off.
            if (Composite.IntermediateCalc)
            {
                hullgriderbm.HWStressTreeNode = Reporter.TreeCreator("Normal stress, Sigma_L", "1-5-1/Table 2", "");
                hullgriderbm.PremissibleTreeNode = Reporter.TreeCreator("Permissible hull girder bending stress, Sigma_perm", "1-5-1/Table 1", "");
                hullgriderbm.DeckSectionModulusTreeNode = Reporter.TreeCreator("Section modulus at deck", "", "");
                hullgriderbm.BottomSectionModulusTreeNode = Reporter.TreeCreator("Section modulus at bottom", "", "");
                hullgriderbm.MomentOfInertiaTreeNode = Reporter.TreeCreator("Hull girder moment of inertia", "", "");
            }


            // Earlier results are emptied so the Add calls for each structure type start from
            // empty collections; HTSDictionary is not cleared, its entries are updated in place
            // below.
            hullgriderbm.TotalBMItems.Clear();
            hullgriderbm.HTSDictionaryAll.Clear();
            hullgriderbm.StressResults.PermissibleStresses.Clear();
            hullgriderbm.StressResults.BendingStresses.Clear();



            // The minimum moment of inertia does not depend on structure type, so it is set once
            // before the loop.
            hullgriderbm.MomentOfInertia.MinimumIy.Value = m_hullgirderassesment.MinimumMomentOfInertia;

            // Runs after TotalBMItems was cleared, so the scenario loop below only sees entries
            // present after this call.
            m_hullgirderassesment.InitializeDesignNB_RAO(hullgriderbm, m_sectionid);

            // Read once; the class notation decides below whether the flooded scenario values are
            // computed or set to zero.
            var notation = DataModel.PrincipleParticularsModel.SelectedClassNotation.Value;

            // Each structure type is handled inside its own try block, so a failure for one type
            // is logged and the loop goes on with the next type; results of a failed type may be
            // partly written.
            foreach (StructureType struc in Enum.GetValues(typeof(StructureType)))
            {
                try
                {
                    TreeComponent tcStressatStrucpoint = Reporter.TreeCreator("Normal stress at " + struc.ToString().ToLower() + " point, Sigma_L", "1-5-1/Table 2", "");
                    TreeComponent tcPermissibleBendingStress = Reporter.TreeCreator("Permissible hull girder bending stress at " + struc.ToString().ToLower() + ", Sigma_perm", "1-5-1/Table 1", "");

                    // SingleOrDefault gives null when no material zone names this structure type
                    // and throws when more than one does; a throw is caught and logged below.
                    var Ptmaterial = DataModel.SectionModelGetById(m_sectionid).SectionMaterialZones.SingleOrDefault(_p => _p.StructureType.Value == struc.ToString());
                    // With no matching zone or no material record, the yield point stays 0.0 and
                    // the grade stays null or empty, and these defaults flow into the modulus and
                    // admissible-stress calls.
                    string material = null;
                    double yield_point = 0.0;
                    MaterialModel materialModel = null;
                    Reporter.LogMessage(string.Format("\r\nStructure Type: {0}\n", struc), EnumCategory.Logs, EnumPriority.Medium);
                    if (Ptmaterial != null)
                    {
                        materialModel = Material.GetMaterial(Ptmaterial.MaterialRefId.Value);
                        yield_point = (materialModel != null) ? materialModel.MinimumYieldPoint.Value : 0.0;
                        material = ((materialModel != null) ? materialModel.Grade.Value : string.Empty);
                    }


                    // An existing entry keeps its other values (such as net and gross modulus) and
                    // only has minimum modulus, yield stress and material name refreshed; a
                    // missing entry is created with the same three values.
                    if (hullgriderbm.HTSDictionary.ContainsKey(struc))
                    {
                        hullgriderbm.HTSDictionary[struc].MinimumSectionModulus.Value = m_hullgirderassesment.MinimumSectionModulus(yield_point);
                        hullgriderbm.HTSDictionary[struc].YieldStress.Value = (materialModel != null) ? materialModel.MinimumYieldPoint.Value : 0.0;

                        string HTSgrade = ((materialModel != null) ? materialModel.Grade.Value : string.Empty);
                        // The grade is turned into a label such as "MS" or "HT…" by
                        // Htsmaterialname before storing.
                        hullgriderbm.HTSDictionary[struc].Material.Value = Htsmaterialname(HTSgrade, struc);
                    }
                    else
                    {
                        HGSectionModulus htsmaterialobj = new HGSectionModulus();
                        htsmaterialobj.YieldStress.Value = (materialModel != null) ? materialModel.MinimumYieldPoint.Value : 0.0;
                        string HTSgrade = ((materialModel != null) ? materialModel.Grade.Value : string.Empty);
                        htsmaterialobj.Material.Value = Htsmaterialname(HTSgrade, struc);
                        htsmaterialobj.MinimumSectionModulus.Value = m_hullgirderassesment.MinimumSectionModulus(yield_point);
                        hullgriderbm.HTSDictionary.Add(struc, htsmaterialobj);
                    }

                    // Reads back the entry just updated or added, so hts is never missing for this
                    // structure type.
                    HGSectionModulus hts = hullgriderbm.HTSDictionary[struc];

                    if (Composite.IntermediateCalc)
                    {
                        // Deck gets its own descriptions and tree node; every other structure type
                        // is described and reported as the bottom point.
                        if (struc == StructureType.Deck)
                        {
                            hts.NetSectionModulus.Description = "Net section modulus at deck point of a hull transverse section, ZD – n50";
                            hts.GrossSectionModulus.Description = "Gross section modulus at deck point of a hull transverse section, ZD – grs";
                            // Children are attached only while the node's Condition is still null,
                            // which keeps them from being attached again when the loop or a later
                            // run reaches this point a second time.
                            if (hullgriderbm.DeckSectionModulusTreeNode.Condition == null)
                            {
                                hullgriderbm.DeckSectionModulusTreeNode.AddTreeNode(hts.MinimumSectionModulus, "1-5-1/2.3.2", "");

                                hullgriderbm.DeckSectionModulusTreeNode.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");
                                hullgriderbm.DeckSectionModulusTreeNode.AddTreeNode(hts.GrossSectionModulus, "1-5-1/1.4.3", "");
                            }

                        }
                        else
                        {
                            hts.NetSectionModulus.Description = "Net section modulus at bottom point of a hull transverse section, ZB – n50";
                            hts.GrossSectionModulus.Description = "Gross section modulus at bottom point of a hull transverse section, ZB – grs";
                            if (hullgriderbm.BottomSectionModulusTreeNode.Condition == null)
                            {
                                hullgriderbm.BottomSectionModulusTreeNode.AddTreeNode(hts.MinimumSectionModulus, "", "");

                                hullgriderbm.BottomSectionModulusTreeNode.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");
                                hullgriderbm.BottomSectionModulusTreeNode.AddTreeNode(hts.GrossSectionModulus, "1-5-1/1.4.3", "");
                            }
                        }

                        // The inputs to the minimum modulus are reported only when a nonzero
                        // minimum was computed and it has no condition yet.
                        if (hts.MinimumSectionModulus.Value != 0.0 && hts.MinimumSectionModulus.Condition == null)
                        {
                            hts.MinimumSectionModulus.AddTreeNode(hts.YieldStress, "1-3-1/Table 2", "");
                            hts.MinimumSectionModulus.AddTreeNode(_bmModel.WaveCoefficient, "1-4-4/Symbols", "");
                            hts.MinimumSectionModulus.AddTreeNode(PP.Breadth, "1-1-4/Table 2", "");
                            hts.MinimumSectionModulus.AddTreeNode(PP.RuleLength, "1-1-4/Table 2", "");
                            hts.MinimumSectionModulus.AddTreeNode(PP.BlockCoefficient, "1-1-4/Table 2", "");
                        }
                    }

                    // True for any notation other than NONE or Other; in that case the flooded
                    // scenario stresses and permissible stress are forced to 0.0 instead of
                    // computed.
                    bool isValidClassNoc = notation != EnumClassNotation.NONE && notation != EnumClassNotation.Other;

                    // New result objects for each structure type; fields of scenarios that are
                    // skipped below keep their default values.
                    LSBending bendingStress = new LSBending();
                    PermissibleStress permissibleStress = new PermissibleStress();

                    // Stays 0.0 when the net section modulus has no value, and that zero is then
                    // passed to every stress call for this structure type.
                    double currentMinimumrequiredsectionModulus = 0.0;
                    if (hullgriderbm.HTSDictionary.ContainsKey(struc) && hts.NetSectionModulus.HasValue)
                    {
                        currentMinimumrequiredsectionModulus = CommonFunctions.Pos(hts.NetSectionModulus.Value, "Net Section Modulus");
                    }


                    // Scenario order comes from the assessment; each one is computed only if
                    // TotalBMItems holds it with both hogging and sagging still-water moments set.
                    foreach (EnumDesignLoadScenario designLoadScenario in m_hullgirderassesment.designLoadScenarios)
                    {
                        if (hullgriderbm.TotalBMItems.ContainsKey(designLoadScenario) && hullgriderbm.TotalBMItems[designLoadScenario].HoggingStillWaterBM.HasValue && hullgriderbm.TotalBMItems[designLoadScenario].SaggingStillWaterBM.HasValue)
                        {
                            var bmItem = hullgriderbm.TotalBMItems[designLoadScenario];
                            // The scenario's display name is looked up in the culture resources
                            // and used only in the report node label.
                            string loadScenario = CultureResources.GetValueByCulture("Csrs.Resources.Enumerations", designLoadScenario.ToString(), true);
                            TreeComponent tcstressinhoggingsagging = Reporter.TreeCreator("Normal stress at " + struc.ToString().ToLower() + " point in " + loadScenario + " condition, Sigma_L", "", "");

                            // Hogging and sagging stresses each pair the still-water and wave
                            // moment of that sense with the net modulus; the permissible stress
                            // depends on scenario and yield point only.
                            if (designLoadScenario == EnumDesignLoadScenario.StillWater)
                            {
                                bendingStress.HoggingStillWater.Value = m_hullgirderassesment.StillWater(designLoadScenario, currentMinimumrequiredsectionModulus, bmItem.HoggingStillWaterBM.Value, bmItem.HoggingWaveBM.Value);
                                bendingStress.SaggingStillWater.Value = m_hullgirderassesment.StillWater(designLoadScenario, currentMinimumrequiredsectionModulus, bmItem.SaggingStillWaterBM.Value, bmItem.SaggingWaveBM.Value);


                                permissibleStress.StillWater.Value = m_hullgirderassesment.Admissible(designLoadScenario, yield_point);

                                if (Composite.IntermediateCalc)
                                {
                                    // The description is set before the node is reported so the
                                    // tree shows the hogging wording.
                                    bendingStress.HoggingStillWater.Description = "Normal stress at " + struc.ToString().ToLower() + " point in hogging condition, Sigma_L";
                                    tcstressinhoggingsagging.AddTreeNode(bendingStress.HoggingStillWater, "1-5-1/Table 2", "");
                                    bendingStress.HoggingStillWater.AddTreeNode(bmItem.HoggingStillWaterBM, "1-4-4/2.2.2", "");
                                    bendingStress.HoggingStillWater.AddTreeNode(bmItem.HoggingWaveBM, "1-4-4/3.1", "");
                                    bendingStress.HoggingStillWater.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");

                                    tcstressinhoggingsagging.AddTreeNode(bendingStress.SaggingStillWater, "1-5-1/Table 2", "");
                                    bendingStress.SaggingStillWater.Description = "Normal stress at " + struc.ToString().ToLower() + " point in sagging condition, Sigma_L";
                                    bendingStress.SaggingStillWater.AddTreeNode(bmItem.SaggingStillWaterBM, "1-4-4/2.2.2", "");
                                    bendingStress.SaggingStillWater.AddTreeNode(bmItem.SaggingWaveBM, "1-4-4/3.1", "");
                                    bendingStress.SaggingStillWater.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");

                                    tcPermissibleBendingStress.AddTreeNode(permissibleStress.StillWater, "1-5-1/Table 1", "");
                                    permissibleStress.StillWater.AddTreeNode(hts.YieldStress, "1-3-1/Table 2", "");
                                    permissibleStress.StillWater.AddTreeNode(section.LongitudinalPosition, "1-5-1/Symbols", "");
                                    permissibleStress.StillWater.AddTreeNode(PP.RuleLength, "1-1-4/Table 2", "");
                                }
                            }

                            // Same pattern as still water, written to the operating-wave fields of
                            // the same result objects.
                            if (designLoadScenario == EnumDesignLoadScenario.OperatingWave)
                            {
                                bendingStress.HoggingOperatingWave.Value = m_hullgirderassesment.StillWater(designLoadScenario, currentMinimumrequiredsectionModulus, bmItem.HoggingStillWaterBM.Value, bmItem.HoggingWaveBM.Value);
                                bendingStress.SaggingOperatingWave.Value = m_hullgirderassesment.StillWater(designLoadScenario, currentMinimumrequiredsectionModulus, bmItem.SaggingStillWaterBM.Value, bmItem.SaggingWaveBM.Value);

                                permissibleStress.OperatingWave.Value = m_hullgirderassesment.Admissible(designLoadScenario, yield_point);

                                if (Composite.IntermediateCalc)
                                {
                                    tcstressinhoggingsagging.AddTreeNode(bendingStress.HoggingOperatingWave, "1-5-1/Table 2", "");
                                    bendingStress.HoggingOperatingWave.Description = "Normal stress at " + struc.ToString().ToLower() + " point in hogging condition, Sigma_L";
                                    bendingStress.HoggingOperatingWave.AddTreeNode(bmItem.HoggingStillWaterBM, "1-4-4/2.2.2", "");
                                    bendingStress.HoggingOperatingWave.AddTreeNode(bmItem.HoggingWaveBM, "1-4-4/3.1", "");
                                    bendingStress.HoggingOperatingWave.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");

                                    tcstressinhoggingsagging.AddTreeNode(bendingStress.SaggingOperatingWave, "1-5-1/Table 2", "");
                                    bendingStress.SaggingOperatingWave.Description = "Normal stress at " + struc.ToString().ToLower() + " point in sagging condition, Sigma_L";
                                    bendingStress.SaggingOperatingWave.AddTreeNode(bmItem.SaggingStillWaterBM, "1-4-4/2.2.2", "");
                                    bendingStress.SaggingOperatingWave.AddTreeNode(bmItem.SaggingWaveBM, "1-4-4/3.1", "");
                                    bendingStress.SaggingOperatingWave.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");

                                    tcPermissibleBendingStress.AddTreeNode(permissibleStress.OperatingWave, "1-5-1/Table 1", "");
                                    permissibleStress.OperatingWave.AddTreeNode(hts.YieldStress, "1-3-1/Table 2", "");
                                    permissibleStress.OperatingWave.AddTreeNode(section.LongitudinalPosition, "1-5-1/Symbols", "");
                                    permissibleStress.OperatingWave.AddTreeNode(PP.RuleLength, "1-1-4/Table 2", "");
                                }
                            }

                            // Flooded values are computed only when the class notation is NONE or
                            // Other; otherwise all three are 0.0, while the report nodes below are
                            // still attached.
                            if (designLoadScenario == EnumDesignLoadScenario.StillWaterFlooded)
                            {
                                bendingStress.HoggingStillWaterFlooded.Value = isValidClassNoc ? 0.0 : m_hullgirderassesment.StillWater(designLoadScenario, currentMinimumrequiredsectionModulus, bmItem.HoggingStillWaterBM.Value, bmItem.HoggingWaveBM.Value);
                                bendingStress.SaggingStillWaterFlooded.Value = isValidClassNoc ? 0.0 : m_hullgirderassesment.StillWater(designLoadScenario, currentMinimumrequiredsectionModulus, bmItem.SaggingStillWaterBM.Value, bmItem.SaggingWaveBM.Value);

                                permissibleStress.StillWaterFlooded.Value = isValidClassNoc ? 0.0 : m_hullgirderassesment.Admissible(designLoadScenario, yield_point);

                                if (Composite.IntermediateCalc)
                                {
                                    tcstressinhoggingsagging.AddTreeNode(bendingStress.HoggingStillWaterFlooded, "1-5-1/Table 2", "");
                                    bendingStress.HoggingStillWaterFlooded.Description = "Normal stress at " + struc.ToString().ToLower() + " point in hogging condition, Sigma_L";
                                    bendingStress.HoggingStillWaterFlooded.AddTreeNode(bmItem.HoggingStillWaterBM, "1-4-4/2.2.2", "");
                                    bendingStress.HoggingStillWaterFlooded.AddTreeNode(bmItem.HoggingWaveBM, "1-4-4/3.1", "");
                                    bendingStress.HoggingStillWaterFlooded.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");

                                    tcstressinhoggingsagging.AddTreeNode(bendingStress.SaggingStillWaterFlooded, "1-5-1/Table 2", "");
                                    bendingStress.SaggingStillWaterFlooded.Description = "Normal stress at " + struc.ToString().ToLower() + " point in sagging condition, Sigma_L";
                                    bendingStress.SaggingStillWaterFlooded.AddTreeNode(bmItem.SaggingStillWaterBM, "1-4-4/2.2.2", "");
                                    bendingStress.SaggingStillWaterFlooded.AddTreeNode(bmItem.SaggingWaveBM, "1-4-4/3.1", "");
                                    bendingStress.SaggingStillWaterFlooded.AddTreeNode(hts.NetSectionModulus, "1-5-1/1.4.3", "");

                                    tcPermissibleBendingStress.AddTreeNode(permissibleStress.StillWaterFlooded, "1-5-1/Table 1", "");
                                    permissibleStress.StillWaterFlooded.AddTreeNode(hts.YieldStress, "1-3-1/Table 2", "");
                                    permissibleStress.StillWaterFlooded.AddTreeNode(section.LongitudinalPosition, "1-5-1/Symbols", "");
                                    permissibleStress.StillWaterFlooded.AddTreeNode(PP.RuleLength, "1-1-4/Table 2", "");
                                }
                            }
                            // The scenario node is attached to the structure-point node even when
                            // intermediate calculation is off; only the later attach to
                            // HWStressTreeNode is guarded.
                            tcStressatStrucpoint.AddTreeNode(tcstressinhoggingsagging, "1-5-1/Table 2", "");

                        }

                    }

                    // Derivation of net and gross modulus and of the neutral-axis distances; each
                    // block is guarded by a null Condition so it is attached once even though deck
                    // and bottom share the section properties.
                    if (Composite.IntermediateCalc)
                    {
                        if (hts.NetSectionModulus.Condition == null)
                        {
                            hts.NetSectionModulus.AddTreeNode(Reporter.TreeCreator(section.NetSectionProperty.m_Iyy, "Net moment of inertia about horizontal neutral Axis, Iy_grs", "m4"), "-", "");
                            // Only the deck entry gets the neutral-axis distance as a child; the
                            // bottom entry shows the inertia only.
                            if (struc == StructureType.Deck)
                            {
                                hts.NetSectionModulus.AddTreeNode(section.NetSectionProperty.DistanceFromNeutralAxis, "1-5-1/1.4.3", "");
                            }
                        }
                        // The net distance node is shared by all structure types, so its children
                        // are attached on the first pass only.
                        if (section.NetSectionProperty.DistanceFromNeutralAxis.Condition == null)
                        {
                            section.NetSectionProperty.DistanceFromNeutralAxis.AddTreeNode(Reporter.TreeCreator(section.GrossSectionProperty.CalculationPointZ.Value, "Z coordinate of the calculation point, Zd", "m"), "1-5-1/1.4.3", "");

                            double NAz = section.NetSectionProperty.m_NAz;
                            DataAttribute<double> NAzParamaeter = Reporter.TreeCreator(NAz, "Z coordinate of horizontal neutral axis of the hull transverse section, Zn", "m");
                            section.NetSectionProperty.DistanceFromNeutralAxis.AddTreeNode(NAzParamaeter, "1-5-1/1.4.3", "");
                            // NetZd and NetZamend are reported only when the property uses the net
                            // scantling approach.
                            if (section.NetSectionProperty.IsNetScantlingApproach)
                            {
                                section.NetSectionProperty.DistanceFromNeutralAxis.AddTreeNode(section.NetSectionProperty.NetZd, "1-5-1/1.4.3", "");
                                section.NetSectionProperty.DistanceFromNeutralAxis.AddTreeNode(section.NetSectionProperty.NetZamend, "1-5-1/1.4.3", "");
                            }
                        }
                        // Gross modulus derivation mirrors the net one: inertia, neutral-axis
                        // height and, at deck only, the distance node.
                        if (hts.GrossSectionModulus.Condition == null)
                        {
                            hts.GrossSectionModulus.AddTreeNode(Reporter.TreeCreator(section.GrossSectionProperty.m_Iyy, "Gross moment of inertia about horizontal neutral Axis, Iy_grs", "m4"), "-", "");

                            hts.GrossSectionModulus.AddTreeNode(Reporter.TreeCreator(section.GrossSectionProperty.m_NAz, "Z coordinate of horizontal neutral axis of the hull transverse section, Zn", "m"), "1-5-1/1.4.3", "");
                            if (struc == StructureType.Deck)
                            {
                                hts.GrossSectionModulus.AddTreeNode(section.GrossSectionProperty.DistanceFromNeutralAxis, "1-5-1/1.4.3", "");
                            }
                        }
                        if (section.GrossSectionProperty.DistanceFromNeutralAxis.Condition == null)
                        {
                            section.GrossSectionProperty.DistanceFromNeutralAxis.AddTreeNode(Reporter.TreeCreator(section.GrossSectionProperty.CalculationPointZ.Value, "Z coordinate of the calculation point, Zd", "m"), "1-5-1/1.4.3", "");
                            section.GrossSectionProperty.DistanceFromNeutralAxis.AddTreeNode(Reporter.TreeCreator(section.GrossSectionProperty.m_NAz, "Z coordinate of horizontal neutral axis of the hull transverse section, Zn", "m"), "1-5-1/1.4.3", "");
                            if (section.GrossSectionProperty.IsNetScantlingApproach)
                            {
                                section.GrossSectionProperty.DistanceFromNeutralAxis.AddTreeNode(section.GrossSectionProperty.NetZd, "1-5-1/1.4.3", "");
                                section.GrossSectionProperty.DistanceFromNeutralAxis.AddTreeNode(section.GrossSectionProperty.NetZamend, "1-5-1/1.4.3", "");
                            }
                        }
                        // Per-structure nodes are hung under the top-level trees only here, after
                        // all scenarios have been added to them.
                        hullgriderbm.HWStressTreeNode.AddTreeNode(tcStressatStrucpoint, "1-5-1/Table 2", "");
                        hullgriderbm.PremissibleTreeNode.AddTreeNode(tcPermissibleBendingStress, "1-5-1/Table 1", "");
                        // The grade list is attached only when a material was found, since
                        // materialModel stays null otherwise.
                        if (hts.YieldStress.Condition == null && materialModel != null)
                        {
                            hts.YieldStress.AddTreeNode(materialModel.GradeList, "1-3-1/Table 1", "");
                        }
                    }
                    // Stored under the structure type key; the collections were cleared at the
                    // start so each type is added once per call.
                    hullgriderbm.StressResults.BendingStresses.Add(struc, bendingStress);
                    hullgriderbm.StressResults.PermissibleStresses.Add(struc, permissibleStress);

                    // Called for every structure type whether or not intermediate calculation is
                    // on, with the yield point and raw grade found above.
                    m_hullgirderassesment.ReportNetApproach(hullgriderbm, struc, yield_point, material);

                    // The moment of inertia tree is built on the first structure type that reaches
                    // this point and skipped afterwards once its node has a condition.
                    if (Composite.IntermediateCalc && hullgriderbm.MomentOfInertiaTreeNode.Condition == null)
                    {
                        hullgriderbm.MomentOfInertiaTreeNode.AddTreeNode(hullgriderbm.MomentOfInertia.MinimumIy, "1-5-1/2.3.1", "");
                        if (hullgriderbm.MomentOfInertia.MinimumIy.Condition == null)
                        {
                            hullgriderbm.MomentOfInertia.MinimumIy.AddTreeNode(_bmModel.WaveCoefficient, "1-4-4/Symbols", "");
                            hullgriderbm.MomentOfInertia.MinimumIy.AddTreeNode(PP.Breadth, "1-1-4/Table 2", "");
                            hullgriderbm.MomentOfInertia.MinimumIy.AddTreeNode(PP.RuleLength, "1-1-4/Table 2", "");
                            hullgriderbm.MomentOfInertia.MinimumIy.AddTreeNode(PP.BlockCoefficient, "1-1-4/Table 2", "");
                            hullgriderbm.MomentOfInertia.MinimumIy.AddTreeNode(hullgriderbm.MomentOfInertia.OfferedIy, "", "");
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logs the failure for this structure type and lets the foreach continue with
                    // the next one.
                    Reporter.LogMessageToFile("HullGirderBM - Exception", e, EnumCategory.Diagnostic, EnumPriority.High);
                }
            }

            // The high tensile steel summary is built last because it reads HTSDictionaryAll after
            // the loop has run.
            if (Composite.IntermediateCalc)
            {
                HTSTreeCreation(ref hullgriderbm);
            }
        }

        /// <summary>
        /// Maps a grade to a short label: "A" through "E" give "MS", null or empty gives an empty
        /// string, any other grade loses its first two characters and gets "HT" in front, so "AH36"
        /// gives "HT36".
        /// </summary>
        private string Htsmaterialname(string currentmaterialname, StructureType _structType)
        {
            string highertensilesteelspec = "";
            string high_tensile_spec = "";
            if (currentmaterialname == "A" || currentmaterialname == "B" || currentmaterialname == "C" || currentmaterialname == "D" || currentmaterialname == "E")
            {
                high_tensile_spec = "MS";
            }
            else if (string.IsNullOrEmpty(currentmaterialname))
            {
                high_tensile_spec = string.Empty;
            }
            else
            {
                // A grade shorter than two characters that is not "A"–"E" makes Remove throw; in
                // Calculate that is caught and logged for the current structure type.
                highertensilesteelspec = currentmaterialname.Remove(0, 2);//Removing first 2 positions
                high_tensile_spec = "HT" + highertensilesteelspec;
            }
            return high_tensile_spec;
        }

        /// <Summary>
        /// Creating higher tensile steel tree
        /// </Summary>
        private void HTSTreeCreation(ref HullGirderBM hullgirderBM)
        {
            bool isRequired = false;
            try
            {
                hullgirderBM.hullgirderReport = Reporter.TreeCreator("Required extent of high tensile steel", "1-5-1/2.4.1", "");
                foreach (StructureType struc in Enum.GetValues(typeof(StructureType)))
                {
                    // Reset for each structure type so a node with no matching entries is left out
                    // of the report.
                    isRequired = false;
                    TreeComponent strPointTreeNode = Reporter.TreeCreator("Vertical extent of higher strength steel at " + struc.ToString().ToLower() + ", zhts", "1-5-1/2.4.1", "");
                    // Every entry is scanned once per structure type; the first item of the key is
                    // not used here.
                    foreach (KeyValuePair<Tuple<int, StructureType>, HTSMaterials> result in hullgirderBM.HTSDictionaryAll)
                    {
                        if (result.Key.Item2 == struc)
                        {
                            isRequired = true;
                            // Each matching entry becomes one zhts parameter labelled with its
                            // material, carrying over that material's condition.
                            DataAttribute<double> ZhtsParam = Reporter.TreeCreator(result.Value.ZHts.Value, "Vertical extent of " + result.Value.Material.Value + ",zhts", "m");
                            ZhtsParam.AddCondition(result.Value.Material.Condition);
                            strPointTreeNode.AddTreeNode(ZhtsParam, "1-5-1/2.4.1", "");
                        }
                    }

                    // Structure types with no entry produce no node, so the report may hold fewer
                    // nodes than there are structure types, or none.
                    if (isRequired)
                    {
                        hullgirderBM.hullgirderReport.AddTreeNode(strPointTreeNode, "1-5-1/2.4.1", "");
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while building the tree is logged and the method returns with
                // whatever part of the report was already built.
                Reporter.LogMessageToFile("Hull girder - HTSMaterial Tree formation error", e, EnumCategory.Diagnostic, EnumPriority.High);
            }

        }
    }
}
