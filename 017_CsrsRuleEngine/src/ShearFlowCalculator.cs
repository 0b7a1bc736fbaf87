/*
 * Computes and records hull-girder shear results for one cross section. The constructor fetches
 * the section's result model from its assessment options and builds a shear flow procedure around
 * it. Calculate runs that procedure, then for each design load scenario attaches per-strake
 * calculators, runs the shared hull-girder shear assessment and stores a shear capacity summary.
 * ThicknessTreeCreation and ShearForceTreeCreation build trees of DataAttribute nodes, each tagged
 * with a rule reference, showing which inputs feed each thickness and shear-force value.
 * LogCalculatedValues writes stored per-EPP results to the log. All members share the section and
 * the result model, which stays null when the assessment has no permissible shear stress option.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;
using Csrs.Common;
using System.Linq;
using AnalysisType = Csrs.DataModelEntities.Model.ModelEnum.AnalysisType;

namespace Csrs.RuleEngine
{
    partial class ShearFlowCalculator : ADataModelRuleCalculator
    {
        /// <summary>
        /// Captures the section, then looks up its assessment section by identifier. Only when that
        /// assessment's options contain a PermissibleShearStress entry is the result model field
        /// set. Otherwise it stays null, and the shear flow procedure is still built, receiving
        /// null as its result model.
        /// </summary>
        public ShearFlowCalculator(SectionModel currentSection)
        {
            m_currentSection = currentSection;
            var assesmentSection = AssessmentSectionModel.GetAssessmentSection(m_currentSection.Identifier.Value);
            if (assesmentSection.Options.ContainsKey(AnalysisType.PermissibleShearStress))
            {
                // The option value is cast directly to HullGirderResultsModel, so an entry of any
                // other type under this key throws InvalidCastException here, during construction.
                m_sectionHullGirderResultModel = (HullGirderResultsModel)assesmentSection.Options[AnalysisType.PermissibleShearStress];
            }

            // The procedure is built once per calculator and reused: Calculate runs its main
            // calculation, and ThicknessTreeCreation asks it for the inner-bottom critical shear
            // flow.
            m_shearFlowProcedure = new ShearFlowProcedure(m_currentSection, m_sectionHullGirderResultModel);
        }

        #region Constructor & Public Methods
       
        /// <summary>
        /// The parameter is not read; all work is done on the section given to the constructor.
        /// Steps run in a fixed order: shear flow first, then a fresh shear assessment, then one
        /// pass per applicable design load scenario. Each pass attaches an EPP calculator to the
        /// strakes, runs the assessment for that scenario and stores a summary. Results go into the
        /// result model only when it is non-null. Logging of the summary happens either way.
        /// </summary>
        public override void Calculate(SectionModel currentSection)
        {
            // Runs before any assessment object for this call exists, so the shear flow results
            // are in place before the scenario loop below starts.
            m_shearFlowProcedure.CalculateShearFlowResult();

            #region Shear Assessment
            Logging.Info("\r\n\r\n  *******Shear Assessment started*********", EnumCategory.Status, EnumPriority.High);

            // One assessment instance is created per Calculate call and shared. It is passed to
            // the LBD calculator and to every per-scenario EPP calculator, and its QswPos, QswNeg,
            // QwvPos and QwvNeg are read back after each scenario's Calculate.
            m_hullGiderShearAssesment = new HullGirderShearAssessment(m_currentSection);

            // The LBD shear force calculator is attached only for ship types other than container,
            // and only with a result model to write its results to.
            if (VesselInformationModel.Instance.ShipType.Value != ShipType.Container && m_sectionHullGirderResultModel != null)
            {
                // Receives both the result model and the shared assessment. It is only created
                // when the model is non-null, so it always has somewhere to write.
                m_lbdShearForceCalculator =
                    new LBDShearForceCalculator(m_sectionHullGirderResultModel, m_hullGiderShearAssesment);
                // Registered as a child of the section; what happens on registration is decided by
                // AddChild, not here.
                m_currentSection.AddChild(m_lbdShearForceCalculator);
            }
            
            //loop for all design loadin scenario for the survey
            foreach (EnumDesignLoadScenario designLoadScenario in GetApplicableDesignLoadScenario())
            {
                // One log line per scenario, so the log shows HSID, HSIDSW and, where applicable,
                // SSD in list order.
                Logging.Info($"Calculation started for design load scenarion : {designLoadScenario}",
                    EnumCategory.Status, EnumPriority.High);
                // A new EPP calculator is made for each scenario and bound to it. The field is
                // overwritten on every pass, so after the loop it refers to the calculator of the
                // last scenario only.
                m_shearAssmentEppCalculator = new HullGirderShearAssesmentEppCalculator(m_currentSection,
                    designLoadScenario, m_hullGiderShearAssesment, m_sectionHullGirderResultModel);
                // The same calculator instance is added to every strake of the section. All
                // strakes therefore share one object for this scenario. Calculators attached in
                // earlier passes are not detached here.
                foreach (var epp in m_currentSection.Strakes)
                {
                    epp.AddChild(m_shearAssmentEppCalculator);
                }
                // Runs after the children are attached. The QrMin read below comes from the EPP
                // calculator, and the Qsw and Qwv values from this assessment, for this scenario.
                m_hullGiderShearAssesment.Calculate(designLoadScenario);

                // A fresh summary object is created per scenario, so each scenario stored in
                // TotalSF gets its own instance.
                ShearCapacityModel shearCapacityModel = new ShearCapacityModel();

                // QrMin is taken from the EPP calculator and the still-water and wave shear forces
                // from the assessment. Qsw values are DataAttributes read through .Value, while
                // Qwv values are plain numbers.
                shearCapacityModel.QrMin.Value = m_shearAssmentEppCalculator.QrMin.Value;
                shearCapacityModel.QswPos.Value = m_hullGiderShearAssesment.QswPos.Value;
                shearCapacityModel.QswNeg.Value = m_hullGiderShearAssesment.QswNeg.Value;
                shearCapacityModel.QwvPos.Value = m_hullGiderShearAssesment.QwvPos;
                shearCapacityModel.QwvNeg.Value = m_hullGiderShearAssesment.QwvNeg;

                // Capacity left after the wave force: QrMin minus the absolute wave shear. For
                // example, QrMin 5000 and QwvPos -1200 give 5000 - 1200 = 3800. Taking the
                // absolute value makes the sign of the wave force irrelevant.
                shearCapacityModel.QLCsPos.Value = m_shearAssmentEppCalculator.QrMin.Value -
                                                   Math.Abs(m_hullGiderShearAssesment.QwvPos);
                // Same subtraction for the negative side. For example, QrMin 5000 and QwvNeg 1500
                // give 3500. A wave force larger than QrMin makes the result negative.
                shearCapacityModel.QLCsNeg.Value = m_shearAssmentEppCalculator.QrMin.Value -
                                                   Math.Abs(m_hullGiderShearAssesment.QwvNeg);

                // The negative and positive detail forms get the same scenario and QrMin, but each
                // gets its own still-water and wave shear values.
                shearCapacityModel.CalculationDetailNeg.Value = m_hullGiderShearAssesment.GetCalculationFactorForm(designLoadScenario, m_hullGiderShearAssesment.QswNeg.Value, m_shearAssmentEppCalculator.QrMin.Value, m_hullGiderShearAssesment.QwvNeg);
                shearCapacityModel.CalculationDetailPos.Value = m_hullGiderShearAssesment.GetCalculationFactorForm(designLoadScenario, m_hullGiderShearAssesment.QswPos.Value, m_shearAssmentEppCalculator.QrMin.Value, m_hullGiderShearAssesment.QwvPos);
                // TotalSF is created lazily on the first scenario that finds it null. Later
                // scenarios reuse the same object and add their own entry.
                if (m_sectionHullGirderResultModel != null && m_sectionHullGirderResultModel.CalculationFactor.TotalSF == null)
                {
                    m_sectionHullGirderResultModel.CalculationFactor.TotalSF = new TotalSF();
                }
                // The null-conditional skips storing when the section has no result model. The
                // summary is then only visible in the log lines below.
                m_sectionHullGirderResultModel?.CalculationFactor.TotalSF.Item(designLoadScenario, shearCapacityModel);
                Logging.Info($"Minimum shear capacity for design Load scenario : {designLoadScenario}",
                EnumCategory.Status, EnumPriority.High);
                // Only QrMin and the four shear forces are logged. The derived QLCs values and the
                // calculation detail forms are stored but not written out.
                Logging.Info($"QrMin : {shearCapacityModel.QrMin.Value} , QswPos : {shearCapacityModel.QswPos.Value} , QswNeg : {shearCapacityModel.QswNeg.Value} , QwvPos : {shearCapacityModel.QwvPos.Value} ,QwvNeg : {shearCapacityModel.QwvNeg.Value}",
                    EnumCategory.Status, EnumPriority.High);
            }
            #endregion

            Logging.Info("\r\n\r\nShear Assessment ended", EnumCategory.Status, EnumPriority.High);
        }

        /// <summary>
        /// Reads the EPPContinuity entries from the result model's AttributesResultMap and writes
        /// each EPP's geometry, stiffener area, shear flow factors and effective thickness. It then
        /// writes that EPP's per-scenario shear stress values. Nothing is calculated here; it
        /// reports what earlier calculation stored, and it expects the result model to be set.
        /// </summary>
        public void LogCalculatedValues()
        {
            Logging.Info("******Shear Calculation********", EnumCategory.Status, EnumPriority.Medium);

            // Iterates in the stored order of the EPPContinuity collection, so log output follows
            // that order rather than any sorting of EPPs.
            foreach (var attResNres in m_sectionHullGirderResultModel.CalculationFactor.AttributesResultMap[ShearDistributionType.EPPContinuity])
            {
                Logging.Info($"Calculation started for Epp : {attResNres.EppIdentifier.Value} ", EnumCategory.Status, EnumPriority.Medium);
                Logging.Info($"EppStartY : {attResNres.EppStartPosition.Value} \t EppStartZ : {attResNres.EppStartHeight.Value} \t EppEndY : {attResNres.EppEndPosition.Value} \tEppEndZ : {attResNres.EppEndHeight.Value}", EnumCategory.Status, EnumPriority.Medium);
                Logging.Info($"AreaOfStfnrOnStrt : {attResNres.AreaOfStfnrOnStrt.Value} \t EppStartDSF : {attResNres.EppStartDSF.Value} \t  EppEndDSF : {attResNres.EppEndDSF.Value} \t EppEndIDSF : {attResNres.EppEndIDSF.Value} ", EnumCategory.Status, EnumPriority.Medium);
                Logging.Info($"EffectiveNetT : {attResNres.EffectiveNetT.Value} \t EppStartSF : {attResNres.EppStartSF.Value} \t  EppEndSF : {attResNres.EppEndSF.Value} \t EppMaxSF : {attResNres.EppMaxSF.Value} ", EnumCategory.Status, EnumPriority.Medium);

                Logging.Info("\nLoadingScenario dependent calculation", EnumCategory.Status, EnumPriority.Medium);
                // ShearStress is keyed by loading scenario. The key prints as the scenario label
                // and the value holds capacity, start, end and maximum stress and effective
                // thickness.
                foreach (var loadingScenarioShearStrss in attResNres.ShearStress)
                {
                    Logging.Info($"Calculation for Loading scenarion : {loadingScenarioShearStrss.Key} ", EnumCategory.Status, EnumPriority.Medium);
                    Logging.Info($"ShearCapacity : {loadingScenarioShearStrss.Value.ShearCapacity.Value}\t StartShrStrs : {loadingScenarioShearStrss.Value.StartShrStrs.Value}\t EndStartShrStrs : {loadingScenarioShearStrss.Value.EndShrStrs.Value}\t MaxShearStrs : {loadingScenarioShearStrss.Value.MaxShearStrs.Value}\t EffectiveThickness : {loadingScenarioShearStrss.Value.EffectiveThickness.Value} ", EnumCategory.Status, EnumPriority.Medium);
                }
            }

        }

        /// <summary>
        /// Builds the explanation tree for one EPP's shear-related thickness. It finds the EPP's
        /// shear record by identifier and adds an "EPP n" label and a thickness node under
        /// ThicknessResult. For container ships that node just shows effective net thickness with
        /// start and end shear flow. For other ships it gets one child per loading scenario, and
        /// inner-bottom EPPs also get the full chain of design shear force and correction factors.
        /// The thickness node's value is set at the end from startSrsZone.
        /// </summary>
        public void ThicknessTreeCreation(EPPModel epp)
        {
            //Require for calculation in thickness -n50 inspection terms
            double startSrsZone = 0.0;
            // Matches on identifier value. If several records share an identifier the first wins;
            // if none matches, the method returns before adding anything.
            var shearInformation =
            m_sectionHullGirderResultModel.CalculationFactor.AttributesResultMap[ShearDistributionType.EPPContinuity].FirstOrDefault(
                p => p.EppIdentifier.Value == epp.Identifier.Value);
            if (shearInformation == null)
            {
                return;
            }

            var shipType = VesselInformationModel.Instance.ShipType;
            // Starts as a fresh attribute. It is then either replaced through the out parameter
            // for InnerBottomMobo strakes or set to null, and the null later decides whether a
            // per-scenario critical shear node is attached.
            Csrs.Common.Base.DataAttribute<double> criticalShearForceAtTank =
                new Csrs.Common.Base.DataAttribute<double>();
            Csrs.Common.Base.DataAttribute<double> tOrigin =
            new Csrs.Common.Base.DataAttribute<double>();
            // Name combines the effective net thickness name with the ship type text in brackets,
            // so the tree shows which ship-type rule the value belongs to.
            tOrigin.Name = shearInformation.EffectiveNetT.Name + " (" + shipType.Value.ToString() + ")";
            tOrigin.Units = "mm";
            // tResult is the node hung under ThicknessResult and later given its final value.
            // Every per-scenario node t is added beneath it.
            Csrs.Common.Base.DataAttribute<double> tResult = tOrigin;

            // Only InnerBottomMobo strakes ask the shear flow procedure for the critical shear
            // flow at the tank. All other strake types leave this node out of the tree.
            if (epp.StrakeName.Value == StrakeTypes.InnerBottomMobo)
            {
                m_shearFlowProcedure.GetCriticalShearFlowAppliedAtShearForceTank(out criticalShearForceAtTank, epp);
            }
            else
            {
                criticalShearForceAtTank = null;
            }
            // The "EPP n" label is added before the thickness node, so in the tree the label
            // precedes the thickness entry for the same EPP.
            shearInformation.AddChild(new Csrs.Common.Base.DataAttribute<string>("EPP " + epp.Index.Value, "", ""));

            // Attached before its value is known; the value is filled in at the end of the method
            // from startSrsZone.
            shearInformation.ThicknessResult.AddChildNode(tResult, "P1/5.1/3.2.1", "");
            // shipType is a wrapped value, hence the double .Value. Container ships take the short
            // branch and never enter the per-scenario loop.
            if (shipType.Value.Value == ShipType.Container)
            {
                // For container ships the reported thickness is simply the stored effective net
                // thickness, with no maximum taken over scenarios.
                startSrsZone = shearInformation.EffectiveNetT.Value;
                tResult.AddChildNode(shearInformation.StartShearFlow, "", "");
                tResult.AddChildNode(shearInformation.EndShearFlow, "", "");
            }
            else
            {
                // Returning here leaves tResult attached with whatever value it had at creation.
                // The final assignment of startSrsZone is never reached for such EPPs.
                if (shearInformation.ShearStress == null)
                {
                    return;
                }
                // Each loading scenario key produces its own child node t. The same key is used to
                // index ThicknessCriteria, so that map needs an entry for every key in
                // ShearStress.
                foreach (var loadingScenario in shearInformation.ShearStress.Keys)
                {
                    // Running maximum starting from 0.0. For example, effective thicknesses of
                    // 12.5 and 13.1 over two scenarios leave startSrsZone at 13.1, which becomes
                    // tResult's value.
                    startSrsZone = Math.Max(startSrsZone, shearInformation.ShearStress[loadingScenario].EffectiveThickness.Value);
                    var t =
                        new Csrs.Common.Base.DataAttribute<double>();
                    // Name gets the scenario and an "ti-n50" suffix so each scenario's thickness
                    // is distinguishable in the tree.
                    t.Name = shearInformation.ShearStress[loadingScenario].EffectiveThickness.Name + " in " + loadingScenario.ToString() + " condition, ti-n50";
                    t.Units = "mm";
                    tResult.AddChildNode(t, "P1/5.3/3.4.1&3.5.1", "");
                    // The EPP's start and end shear flow nodes are attached under every scenario
                    // node, so the same two objects appear once per scenario.
                    t.AddChildNode(shearInformation.StartShearFlow, "", "");
                    t.AddChildNode(shearInformation.EndShearFlow, "", "");
                    // Value is assigned after the node is attached; tree building here only links
                    // nodes, and values can be filled in at any point before display.
                    t.Value = shearInformation.ShearStress[loadingScenario].EffectiveThickness.Value;

                    // Non-null only for InnerBottomMobo strakes, as set above.
                    if (criticalShearForceAtTank != null)
                        t.AddChildNode(criticalShearForceAtTank, "P1/5.1/3.4.6", "");

                    // Only inner-bottom records get the detailed design shear force chain. Other
                    // non-container strakes show just start and end shear flow under each
                    // scenario.
                    if (shearInformation.IsInnerBottom())
                    {
                        // The ShearFactors nodes live on the section-wide result model and are
                        // reached again for every inner-bottom EPP and every scenario. Their
                        // Parent is cleared before the AddChildNode calls below link them again.
                        // The per-scenario criteria nodes are cleared the same way.
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.PermissibleShearForce.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearResistance.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearArea.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourResistance.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearArea.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearForceCorrection.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection.Parent = null;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].TMin.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.Parent = null;
                        shearInformation.ShearStress[loadingScenario].PermissibleShearStress.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].TBulkhead.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].TLocal.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].ShearCorrection.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].CorrectionTerm.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].CargoTerm.Parent = null;
                        shearInformation.ThicknessCriteria[loadingScenario].BallastTerm.Parent = null;

                        // Builds the main chain: TMin depends on DesignShearForce, which depends
                        // on PermissibleShearForce. That in turn depends on ShearResistance, whose
                        // inputs are PermissibleStress and ShearArea, and ShearArea comes from net
                        // thickness, web height and yield factor.
                        shearInformation.ThicknessCriteria[loadingScenario].TMin.AddChildNode(
                            shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce, "1-5-1/3.4.2", "");
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.PermissibleShearForce, "1-5-1/3.4.2", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.PermissibleShearForce.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearResistance, "1-5-1/3.4.3", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearResistance.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.PermissibleStress, "1-5-1/3.4.3", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearResistance.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearArea, "", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearArea.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.NetThickness, "", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearArea.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.WebHeight, "", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearArea.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.YieldFactor, "", "");
                        // DesignShearForce also takes the EPP's shear flow ratio, the distribution
                        // factor and the permissible shear stress for this scenario. The
                        // permissible stress shows its material factor beneath it.
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.AddChildNode(
                            shearInformation.ThicknessCriteria[loadingScenario].ShearFlowRatio, "1-5-1/3.4.2", "");
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.DistributionFactor, "1-5-1/3.4.2", "");
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.AddChildNode(
                            shearInformation.ShearStress[loadingScenario].PermissibleShearStress, "1-5-1/Table 4", "");
                        shearInformation.ShearStress[loadingScenario].PermissibleShearStress.AddChildNode(
                            shearInformation.ShearStress[loadingScenario].MaterialFactor, "1-5-1/Table 4", "");

                        // A separate node is built from the still-water shear force's value, with
                        // its Description passed as the second constructor argument. The shared
                        // StillWaterShearForce object is attached under the harbour and correction
                        // nodes further down, and is not attached here.
                        Csrs.Common.Base.DataAttribute<double> stillWaterShear = new Csrs.Common.Base.DataAttribute<double>(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.StillWaterShearForce.Value,
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.StillWaterShearForce.Description,
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.StillWaterShearForce.Units);
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.AddChildNode(stillWaterShear, "1-5-1/3.4.2", "");
                        // Wave shear is copied into its own node the same way, so it can appear
                        // under DesignShearForce while the shared WaveShearForce is linked under
                        // bulkhead terms further down.
                        Csrs.Common.Base.DataAttribute<double> waveShear = new Csrs.Common.Base.DataAttribute<double>(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.WaveShearForce.Value,
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.WaveShearForce.Description,
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.WaveShearForce.Units);
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.AddChildNode(waveShear, "1-5-1/3.4.2", "");
                        shearInformation.ThicknessCriteria[loadingScenario].DesignShearForce.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.CorrectionFactor, "1-5-1/3.4.2", "");

                        // The harbour sub-tree is added only when HarbourShearForce holds a value.
                        // Without it ShearResistance shows only permissible stress, shear area
                        // and, below, the correction chain.
                        if (m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.Value != null)
                        {
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearResistance.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.StillWaterShearForce, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourStillWaterShearForce, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.NetThickness, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.WebHeight, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.YieldFactor, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourFactor, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourPermissibleStress, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearForce.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourResistance, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourResistance.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.PermissibleStress, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourResistance.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourPermissibleStress, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourResistance.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourNetThickness, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourResistance.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearArea, "1-5-1/3.4.4", "");
                            // HarbourShearArea is linked under HarbourResistance, and here gets
                            // its own harbour still-water force, net thickness and web height.
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearArea.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourStillWaterShearForce, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearArea.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourNetThickness, "1-5-1/3.4.4", "");
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourShearArea.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HarbourWebHeight, "1-5-1/3.4.4", "");
                        }

                        // PermissibleShearForce also depends on ShearForceCorrection. That node
                        // shows both its maximum and minimum correction below it.
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.PermissibleShearForce.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearForceCorrection, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection, "1-5-1/3.4.5", "");

                        // gAcc is just another reference to MaxShearForceCorrection. The gravity
                        // constant CGD.sm_g is wrapped in a new node and hung under it.
                        Csrs.Common.Base.NDataAttribute<double> gAcc = m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection;
                        Csrs.Common.Base.DataAttribute<double> gAccVal = new Csrs.Common.Base.DataAttribute<double>();
                        gAccVal.Value = CGD.sm_g;
                        gAccVal.Units = "m/s2";
                        gAccVal.Name = "Gravity acceleration, g";
                        gAcc.AddChildNode(gAccVal, "1-4-6/Symbols", "");
                        // The maximum correction lists cargo and ballast weight, hold length,
                        // still-water shear force and Wsmax as inputs.
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.CargoWeight, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.BallastWeight, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HoldLength, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.StillWaterShearForce, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.Wsmax, "1-5-1/3.4.5", "");

                        PrincipleParticularsModel principleParticular = PrincipleParticularsModel.Instance;
                        // Wsmax is written into the shared model here, on every inner-bottom pass,
                        // as 0.9 times the maximum displacement at sea. For example, 100000 gives
                        // 90000. This tree method is therefore also where Wsmax gets its value.
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.Wsmax.Value = 0.9 * principleParticular.MaxDisplacementAtSea.Value;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection.AddChildNode(
                            principleParticular.MaxDisplacementAtSea, "1-5-1/3.4.5", "");

                        // Again an alias of MaxShearForceCorrection. The sea water density
                        // constant CGD.sm_seaDensity is shown under it with its own name and
                        // units.
                        Csrs.Common.Base.NDataAttribute<double> waAcc = m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MaxShearForceCorrection;
                        Csrs.Common.Base.DataAttribute<double> waAccVal = new Csrs.Common.Base.DataAttribute<double>();
                        waAccVal.Value = CGD.sm_seaDensity;
                        waAccVal.Units = "t/m3";
                        waAccVal.Name = "Density of the sea water,  ρsw";
                        waAcc.AddChildNode(waAccVal, "1-5-1/3.4.5", "");

                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.ShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection, "1-5-1/3.4.5", "");

                        // wsmin refers to MinShearForceCorrection; a separate gravity node is
                        // created so the maximum and minimum corrections each own one.
                        Csrs.Common.Base.NDataAttribute<double> wsmin = m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection;
                        Csrs.Common.Base.DataAttribute<double> gravity = new Csrs.Common.Base.DataAttribute<double>();
                        gravity.Value = CGD.sm_g;
                        gravity.Units = "m/s2";
                        gravity.Name = "Gravity acceleration, g";
                        wsmin.AddChildNode(gravity, "1-4-6/Symbols", "");

                        // Cargo and ballast weights are copied into new nodes with downward-weight
                        // names and kN units. They appear under the minimum correction with labels
                        // distinct from the shared nodes under the maximum correction.
                        Csrs.Common.Base.DataAttribute<double> cargoWeight = new Csrs.Common.Base.DataAttribute<double>();
                        cargoWeight.Value = m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.CargoWeight.Value;
                        cargoWeight.Name = "Weight of cargo, WCT-Downward";
                        cargoWeight.Units = "kN";
                        Csrs.Common.Base.DataAttribute<double> ballastWeight = new Csrs.Common.Base.DataAttribute<double>();
                        ballastWeight.Value = m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.BallastWeight.Value;
                        ballastWeight.Name = "Weight of ballast, WCWBT-Downward";
                        ballastWeight.Units = "kN";
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(cargoWeight, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(ballastWeight, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.HoldLength, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.StillWaterShearForce, "1-5-1/3.4.5", "");

                        // A displacement node equal to 0.6 times the maximum displacement at sea,
                        // labelled with Wsmax's name and units. For example, 100000 gives 60000.
                        // Unlike Wsmax above, this value is not stored back into the model.
                        Csrs.Common.Base.DataAttribute<double> displacement = new Csrs.Common.Base.DataAttribute<double>();
                        displacement.Value = 0.6 * principleParticular.MaxDisplacementAtSea.Value;
                        displacement.Name = m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.Wsmax.Name;
                        displacement.Units = m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.Wsmax.Units;
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(displacement, "1-5-1/3.4.5", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(
                            principleParticular.MaxDisplacementAtSea, "1-5-1/3.4.5", "");

                        // Another alias of MinShearForceCorrection, receiving its own sea water
                        // density node.
                        Csrs.Common.Base.NDataAttribute<double> wdmaxT =
                     m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection;
                        Csrs.Common.Base.DataAttribute<double> densityT = new Csrs.Common.Base.DataAttribute<double>();
                        densityT.Value = CGD.sm_seaDensity;
                        densityT.Units = "t/m3";
                        densityT.Name = "Density of the sea water,  ρsw";
                        wdmaxT.AddChildNode(densityT, "1-5-1/3.4.5", "");

                        // Rho and RhoSwG are listed as symbols feeding the minimum correction.
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.Rho, "1-4-6/Symbols", "");
                        m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.MinShearForceCorrection.AddChildNode(
                            m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.RhoSwG, "1-4-6/Symbols", "");
                        #region thicknessFormula
                        // Bulkhead strakes show TBulkhead, built from TMin, TLocal and the
                        // permissible shear stress. TLocal breaks down into shear correction, TMin
                        // and stress factor, and the correction breaks down further into cargo,
                        // breadth, height and draft terms. Other inner-bottom strakes show only
                        // TMin.
                        if (shearInformation.IsStrakeTypeBulkhead())
                        {
                            t.AddChildNode(shearInformation.ThicknessCriteria[loadingScenario].TBulkhead, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].TBulkhead.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].TMin, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].TBulkhead.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].TLocal, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].TBulkhead.AddChildNode(
                                shearInformation.ShearStress[loadingScenario].PermissibleShearStress, "1-5-1/Table 4", "");
                            shearInformation.ThicknessCriteria[loadingScenario].TLocal.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].ShearCorrection, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].TLocal.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].TMin, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].TLocal.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].StressFactor, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].ShearCorrection.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].CorrectionTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].ShearCorrection.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].LengthTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].ShearCorrection.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.DistributionFactor, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].ShearCorrection.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.WaveShearForce, "1-5-1/3.5.1", "");
                            // CorrectionTerm groups the cargo, breadth, height and draft terms.
                            // CargoTerm in turn shows Rho and BallastTerm, and BallastTerm repeats
                            // the distribution factor, wave shear and height and draft terms.
                            shearInformation.ThicknessCriteria[loadingScenario].CorrectionTerm.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].CargoTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].CorrectionTerm.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].BreadthTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].CorrectionTerm.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].HeightTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].CorrectionTerm.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].DraftTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].CargoTerm.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.Rho, "1-4-6/Symbols", "");
                            shearInformation.ThicknessCriteria[loadingScenario].CargoTerm.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].BallastTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].BallastTerm.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.DistributionFactor, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].BallastTerm.AddChildNode(
                                m_sectionHullGirderResultModel.CalculationFactor.ShearFactors.WaveShearForce, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].BallastTerm.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].HeightTerm, "1-5-1/3.5.1", "");
                            shearInformation.ThicknessCriteria[loadingScenario].BallastTerm.AddChildNode(
                                shearInformation.ThicknessCriteria[loadingScenario].DraftTerm, "1-5-1/3.5.1", "");
                        }
                        else
                        {
                            // Non-bulkhead inner-bottom strakes link TMin directly under the
                            // scenario node. TMin already carries the design shear force chain
                            // built above.
                            t.AddChildNode(shearInformation.ThicknessCriteria[loadingScenario].TMin, "1-5-1/3.4.1", "");
                        }
                        #endregion
                    }
                }
            }
            // Sets the thickness node to the container net thickness or the largest scenario
            // thickness. It stays 0.0 only if the loop ran over no scenarios.
            tResult.Value = startSrsZone;
        }

        /// <summary>
        /// Builds the vertical shear force explanation tree under the result model's ShearForce
        /// node. It makes a new shear assessment, replacing the one Calculate left in the field.
        /// For non-container ships it derives a density and a cargo hold from the compartments
        /// around the lowest-ratio bottom EPP. It then evaluates shear forces once at the section
        /// displacement and adds still-water, positive-wave and negative-wave nodes for each
        /// scenario. Any exception is logged and swallowed, so nodes added before the failure
        /// remain.
        /// </summary>
        public void ShearForceTreeCreation()
        {
            try
            {
                #region Shear Assessment


                // The field is overwritten, so after this method the calculator's assessment holds
                // this method's per-scenario results rather than those from Calculate.
                m_hullGiderShearAssesment = new HullGirderShearAssessment(m_currentSection);

                var principleParticular = PrincipleParticularsModel.Instance;

                //Shear forces for given loading scenarios
                ShearForce vShearForce = ContainerFactory.Instance.Container.Resolve<ShearForce>(
                    ModuleSettings.Instance.RuleSetName);

                // Data query API used below to find compartments attached to the chosen EPP.
                IDataQueryAPI dataQueryApi = DataModuleFactory.Instance.GetAPI();

                // Starting density. The single-compartment branch replaces it outright, while the
                // multi-compartment branch only raises it through Math.Max.
                double density = 1.025;

                bool mFlag = true;
                //Consider the buoyancy force against cargo drcking in Yaw condition
                TankInformation ch = null;
                // Everything in this block, including density, centre compartment and cargo hold
                // lookup, is skipped for container ships.
                if (ModuleSettings.Instance.ShipType != ShipType.Container)
                {
                    // Picks, among inner bottom, bottom and inner-bottom-MOBO EPPs, the one with
                    // the smallest LDRatioValue. OrderBy keeps the first in list order when two
                    // ratios tie.
                    EPPModel lbdEpp =
                    m_currentSection.EppList.Where(p =>
                        p.StrakeName.Value == StrakeTypes.InnerBottom ||
                                p.StrakeName.Value == StrakeTypes.Bottom ||
                                p.StrakeName.Value == StrakeTypes.InnerBottomMobo).ToList().
                                OrderBy(p => p.LDRatioValue.Value).FirstOrDefault();
                    // Asks for compartments sharing common ends with that EPP in this section,
                    // then keeps the compartment records whose identifiers are in that list.
                    List<int> attachedCompId = dataQueryApi.GetAttachedCompIdWithCommonEndsForCompId(m_currentSection.Identifier.Value, lbdEpp.Identifier.Value);
                    var ciModel = CompartmentInformationModel.Instance;
                    var listFirstTwnCompInfo = ciModel.CompartmentInformation.Where(p => attachedCompId.Contains(p.Identifier)).ToList();
                    CompartmentInformation centerCompartment = null;
                    if (listFirstTwnCompInfo != null)
                    {
                        // With exactly one attached compartment, it is the centre compartment and
                        // its cargo density replaces the starting density, even when lower.
                        if (listFirstTwnCompInfo.Count == 1)
                        {
                            centerCompartment = listFirstTwnCompInfo.FirstOrDefault();
                            density = centerCompartment.CargoDensity.Value;
                        }
                        else
                        {
                            // With several, the centre is the first whose UpVol is below
                            // OriginalLbdRto divided by 1000. For example, 2500 gives a threshold
                            // of 2.5. Density becomes the largest of the starting value and every
                            // compartment's cargo density: densities 0.85 and 1.2 give 1.2.
                            centerCompartment = listFirstTwnCompInfo.FirstOrDefault(p => p.Geometry.UpVol.Value < lbdEpp.OriginalLbdRto.Value / 1000);
                            listFirstTwnCompInfo.ForEach(p => density = Math.Max(density, p.CargoDensity.Value));
                            mFlag = false;
                        }
                    }

                    // The aft bulkhead frame type decides which cargo hold table is searched for
                    // the hold whose Order equals the centre compartment's Order.
                    var bhAftFrame = BulkheadFrameTableModel.Instance;
                    List<CompartmentModel> tmptank = CompartmentModel.Tank(1);
                    CargoTankModel tanksPumpRoom = CargoTankModel.PumpRoom();
                    CargoHold cargoHold = null;
                    if (centerCompartment != null)
                    {
                        //Switch added if cargoTankMidFrame present in bulkheadFrameTabel then Last cargoHold Frame is Null
                        if (bhAftFrame.AftBulkHeadFrame.Value == BHDFrameType.FWD_Fr_MID_FWD_ATT_CHF
                            )
                        {
                            cargoHold = bhAftFrame.MidFrame.CargoHold615PAPS.CargoHolds
                                .FirstOrDefault(
                                    o => o.Order.Value == centerCompartment.Order.Value);
                        }

                        // Three other frame types search the aft hold list. Any other frame type
                        // leaves cargoHold null.
                        if (bhAftFrame.AftBulkHeadFrame.Value == BHDFrameType.FWD_MID_FR_FWD_ATT_CHF ||
                            bhAftFrame.AftBulkHeadFrame.Value == BHDFrameType.FWD_MID_FR_CH_ATT_CHF_INT ||
                            bhAftFrame.AftBulkHeadFrame.Value == BHDFrameType.FWD_FR_CH_ATT_CHF_INT)
                        {
                            cargoHold = bhAftFrame.CargoHold615AftPAPS.CargoHolds
                                .FirstOrDefault(
                                    o => o.Order.Value == centerCompartment.Order.Value);
                        }
                    }


                    // Every link from the pump room to its tank list is checked before the tank
                    // named like the cargo hold is looked up. ch stays null if any link is missing
                    // or no name matches.
                    if (cargoHold != null && tanksPumpRoom != null &&
                        tanksPumpRoom.TankInformation != null &&
                        tanksPumpRoom.TankInformation.Tanks != null)
                    {
                        ch = tanksPumpRoom.TankInformation.Tanks.FirstOrDefault(o => o.Name == cargoHold.Name);
                    }
                }

                // Header label added once per call to group the vertical shear force entries.
                m_sectionHullGirderResultModel.CalculationFactor.AddChild(new Csrs.Common.Base.DataAttribute<string>("Permissible  Vertical Shear force", "", ""));
                // Shear forces are evaluated once, at the section displacement. Each loop below
                // then takes the item for its scenario from this single output.
                TotalSFOutput mTotalSharedForceOutput = vShearForce.EvaluateShearForces(m_currentSection.Displacement.Value);

                // First pass: runs the assessment per scenario and attaches its QswPos and QswNeg.
                // All still-water nodes therefore come before any wave node in the tree.
                foreach (var designLoadScenario in GetApplicableDesignLoadScenario())
                {
                    m_hullGiderShearAssesment.Calculate(designLoadScenario);
                    m_sectionHullGirderResultModel.CalculationFactor.ShearForce.AddChildNode(m_hullGiderShearAssesment.QswPos,
                        "1-4-4/2.3.3", "");
                    m_sectionHullGirderResultModel.CalculationFactor.ShearForce.AddChildNode(m_hullGiderShearAssesment.QswNeg,
                        "1-4-4/2.3.3", "");
                }

                // Second pass builds the positive wave shear node per scenario. Its value is the
                // item's ShearForceCapability, and its children explain the WvcF factor, NPrime,
                // CWave and the principal dimensions.
                foreach (var designLoadScenario in GetApplicableDesignLoadScenario())
                {
                    TotalSFItem totalSharedForceItem = mTotalSharedForceOutput.Items.Item(designLoadScenario);
                    // Scenario text used inside the node names, so each wave node states which
                    // condition it belongs to.
                    string cnd = m_hullGiderShearAssesment.GetCndStr(designLoadScenario);
                    //Positive_vertical_wave_shear_force_in_Cnd_conditions
                    Csrs.Common.Base.DataAttribute<double> posWave =
                        new Csrs.Common.Base.DataAttribute<double>(
                            totalSharedForceItem.ShearForceCapability.Value,
                            $"Positive vertical wave shear force in {cnd} conditions, Qwv-pos", "kN");
                    posWave.Source("1-4-4/3.2.1");
                    // Source tags are set on the shared item nodes on every pass; only the last
                    // call's tag remains on each.
                    totalSharedForceItem.WvcF.Source("1-4-4/3.2.1");

                    totalSharedForceItem.LFactor.Source("1-4-4/3.1.1");
                    totalSharedForceItem.CF.Source("1-4-4/3.1.1");

                    // WvcF shows rule length, the evaluation X coordinate, CF and LFactor. Length
                    // and X are wrapped in new nodes rather than taken from the model.
                    totalSharedForceItem.WvcF.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.Length.Value, "Rule length, L", "m"), "1-1-4/Table 2", "");

                    totalSharedForceItem.WvcF.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(mTotalSharedForceOutput.EvaluatedAtX.Value, "X-coordinate of calculation point with respect to coordinate system, X", "m"), "1-4-4/2.2.2", "");
                    totalSharedForceItem.WvcF.AddChildNode(totalSharedForceItem.CF, "", "");

                    totalSharedForceItem.WvcF.AddChildNode(totalSharedForceItem.LFactor, "", "");
                    // The positive wave node collects the factor, NPrime and CWave, then rule
                    // length, moulded breadth and block coefficient as fresh nodes.
                    posWave.AddChildNode(totalSharedForceItem.WvcF, "", "");
                    posWave.AddChildNode(totalSharedForceItem.NPrime, "1-4-3/Symbols", "");
                    posWave.AddChildNode(totalSharedForceItem.CWave, "1-4-4/Symbols", "");

                    //Rule length
                    posWave.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.Length.Value, "Rule length, L", "m"), "1-1-4/Table 2", "");
                    //breadth for MOBO is mould breadth
                    posWave.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.Breadth.Value, "Moulded breadth of the ship, B", "m"), "1-1-4/Table 2", "");
                    posWave.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.BlockCoefficient.Value, "Block coefficient, CB", "-"), "1-1-4/Table 2", "");
                    // Attached under ShearForce after its children, completing the positive-wave
                    // entry for this scenario.
                    m_sectionHullGirderResultModel.CalculationFactor.ShearForce.AddChildNode(posWave, "",
                        "");
                }

                // Third pass mirrors the second for the negative side, using
                // ShearForceCapabilityNeg for the value and WvsF in place of WvcF.
                foreach (var designLoadScenario in GetApplicableDesignLoadScenario())
                {
                    TotalSFItem totalSharedForceItem = mTotalSharedForceOutput.Items.Item(designLoadScenario);
                    string cnd = m_hullGiderShearAssesment.GetCndStr(designLoadScenario);
                    Csrs.Common.Base.DataAttribute<double> negWave =
                        new Csrs.Common.Base.DataAttribute<double>(
                            totalSharedForceItem.ShearForceCapabilityNeg.Value,
                            $"Negative vertical wave shear force in {cnd} conditions, Qwv-neg", "kN");
                    negWave.Source("1-4-4/3.2.1");
                    // Shares LFactor and CF with the positive pass; their sources are set again to
                    // the same tags.
                    totalSharedForceItem.WvsF.Source("1-4-4/3.2.1");

                    totalSharedForceItem.LFactor.Source("1-4-4/3.1.1");
                    totalSharedForceItem.CF.Source("1-4-4/3.1.1");

                    totalSharedForceItem.WvsF.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.Length.Value, "Rule length, L", "m"), "1-1-4/Table 2", "");

                    // Same evaluation X coordinate as the positive side, since both come from the
                    // one shear force output.
                    totalSharedForceItem.WvsF.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(mTotalSharedForceOutput.EvaluatedAtX.Value, "X-coordinate of calculation point with respect to coordinate system, X", "m"), "1-4-4/2.2.2", "");
                    totalSharedForceItem.WvsF.AddChildNode(totalSharedForceItem.CF, "", "");
                    totalSharedForceItem.WvsF.AddChildNode(totalSharedForceItem.LFactor, "", "");
                    // Negative node children appear in the same order as the positive node's, so
                    // both entries read alike.
                    negWave.AddChildNode(totalSharedForceItem.WvsF, "", "");
                    negWave.AddChildNode(totalSharedForceItem.NPrime, "1-4-3/Symbols", "");
                    negWave.AddChildNode(totalSharedForceItem.CWave, "1-4-4/Symbols", "");

                    //Rule length
                    negWave.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.Length.Value, "Rule length, L", "m"), "1-1-4/Table 2", "");
                    //breadth for MOBO is mould breadth
                    negWave.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.Breadth.Value, "Moulded breadth of the ship, B", "m"), "1-1-4/Table 2", "");
                    negWave.AddChildNode(
                        new Csrs.Common.Base.DataAttribute<double>(principleParticular.BlockCoefficient.Value, "Block coefficient, CB", "-"), "1-1-4/Table 2", "");
                    // All negative-wave nodes end up after all positive-wave nodes under
                    // ShearForce.
                    m_sectionHullGirderResultModel.CalculationFactor.ShearForce.AddChildNode(negWave, "",
                        "");
                }
                #endregion
            }
            catch (Exception error)
            {
                // Failure is logged with the exception and not rethrown. Callers continue with
                // whatever part of the tree was built.
                Logging.Error("Shear force tree creation failed", error, EnumCategory.Error,
                    EnumPriority.Medium);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a new list on each call. HSID and HSIDSW are always included, in that order. SSD
        /// is appended only for container ships whose class notation is one of the two values
        /// checked. Calculate and ShearForceTreeCreation loop over this list, so its order is the
        /// order of their results.
        /// </summary>
        private List<EnumDesignLoadScenario> GetApplicableDesignLoadScenario()
        {
            List<EnumDesignLoadScenario> applicableLoadingScenarios = new List<EnumDesignLoadScenario>();
            //in all condition HSID and SIDSW condition is applicable
            if (VesselInformationModel.Instance.ShipType.Value == ShipType.Container)
            {
                // Ship type is read from VesselInformationModel here, while ShearForceTreeCreation
                // reads it from ModuleSettings.
                if (PrincipleParticularsModel.Instance.ClassNotation.Value ==
                    EnumClassNotation.Classed || PrincipleParticularsModel.Instance.ClassNotation.Value == EnumClassNotation.LR)
                {
                    applicableLoadingScenarios.Add(EnumDesignLoadScenario.HSID);
                    applicableLoadingScenarios.Add(EnumDesignLoadScenario.HSIDSW);
                    applicableLoadingScenarios.Add(EnumDesignLoadScenario.SSD);
                }
                else
                {
                    applicableLoadingScenarios.Add(EnumDesignLoadScenario.HSID);
                    applicableLoadingScenarios.Add(EnumDesignLoadScenario.HSIDSW);
                }
            }
            else
            {
                // Non-container ships always get the two-scenario list regardless of class
                // notation.
                applicableLoadingScenarios.Add(EnumDesignLoadScenario.HSID);
                applicableLoadingScenarios.Add(EnumDesignLoadScenario.HSIDSW);
            }
            return applicableLoadingScenarios;
        }

        #endregion

        #region Private Data members
        /// <summary>
        /// Section given to the constructor; every method works on it.
        /// </summary>
        SectionModel m_currentSection;
        /// <summary>
        /// Created in the constructor; Calculate runs it and ThicknessTreeCreation queries it.
        /// </summary>
        private ShearFlowProcedure m_shearFlowProcedure;
        /// <summary>
        /// Set only by Calculate for non-container ships with a result model.
        /// </summary>
        private LBDShearForceCalculator m_lbdShearForceCalculator;
        /// <summary>
        /// Replaced by each Calculate and each ShearForceTreeCreation call.
        /// </summary>
        private HullGirderShearAssessment m_hullGiderShearAssesment;
        /// <summary>
        /// Holds the EPP calculator of the most recent scenario processed by Calculate.
        /// </summary>
        private HullGirderShearAssesmentEppCalculator m_shearAssmentEppCalculator;
        /// <summary>
        /// Null when the assessment section has no PermissibleShearStress option.
        /// </summary>
        private HullGirderResultsModel m_sectionHullGirderResultModel;
        #endregion
    }
}
