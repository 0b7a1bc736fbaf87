/*
 * Computes the hull girder shear assessment and shear capacity for one EPP of a section under one
 * design load scenario, and writes the results onto that EPP's ShearInformation record from the
 * maximum shear distribution. Calculate finds that record, resolves the strake and its material,
 * then has the shared HullGirderShearAssessment set its attributes and run its calculation. For
 * bilge strake types it copies the assessment's thickness results into a per-scenario
 * LBDEppThicknessInfo. It then calculates capacity from the absolute maximum shear flow and stores
 * a per-scenario ShearStress. ShearCapacity carries over between Calculate calls on the same
 * instance as a running minimum of TauCrit.
 */
using System;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// Calculator to calcualte shear sssessment for the provided section
    /// </summary>
    partial class HullGirderShearAssesmentEppCalculator : ADataModelRuleCalculator
    {
        #region Fields and Instances

        private SectionModel m_currentSection;
        private EnumDesignLoadScenario m_currentLoadingScenario;
        /// <summary>
        /// Calculate changes this assessment object and reads its results back from its properties,
        /// so each read comes after the calculation call that fills it.
        /// </summary>
        private HullGirderShearAssessment m_hGShearAssesment;
        private HullGirderResultsModel m_hgResultModel;
        private IDataQueryAPI m_dataQueryApi;
        /// <summary>
        /// Holds the running minimum of TauCrit; a stored zero counts as unset.
        /// </summary>
        private DataAttribute<double> m_ShearCapacity;

        #endregion
        #region Constructor

        public HullGirderShearAssesmentEppCalculator(SectionModel section, EnumDesignLoadScenario designLoad, HullGirderShearAssessment hgShearAssesment, HullGirderResultsModel hgResult)
        {
            this.m_currentSection = section;
            this.m_currentLoadingScenario = designLoad;
            this.m_hGShearAssesment = hgShearAssesment;
            this.m_hgResultModel = hgResult;
            // Strake lookups go through a ModelManager that each calculator instance creates for
            // itself.
            this.m_dataQueryApi = new ModelManager();
            m_ShearCapacity = new DataAttribute<double>();
        }

        #endregion
        #region Property

        public DataAttribute<double> ShearCapacity
        {
            get { return m_ShearCapacity; }
            set { m_ShearCapacity = value; }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Method to Calculate the shear assessment of the provided section.
        /// </summary>
        /// <param name="epp"></param>
        public override void Calculate(EPPModel epp)
        {
            Logger.Log(string.Format("Caculatiion Started for EppId : {0}", epp.Id.Get()), EnumCategory.INFORMATION, EnumPriority.LOW);
            ShearInformation shearInformation = null;
            // If the result model, ShearResults or Shears is null, shearInformation stays null and
            // the panel is skipped without any result being written.
            if (m_hgResultModel?.ShearResults != null && m_hgResultModel.ShearResults.Shears != null)
            {
                // Only the Maximum distribution is searched, and only the first record whose EppId
                // matches the EPP is used.
                shearInformation = m_hgResultModel.ShearResults.Shears[ShearDistributionType.Maximum].FirstOrDefault(p => p.EppId.Get() == epp.Id.Get());
            }
            if (shearInformation == null)
            {
                return;
            }

            //Get material for the assesments
            int strakeId = m_dataQueryApi.GetStrakeIdsForSectionId(m_currentSection.Id.Get(), epp.Id.Get()).FirstOrDefault();
            StrakeModel currentStrake = m_currentSection.Strakes.FirstOrDefault(p => p.Id.Get() == strakeId);

            int materialId = 0;
            // Unsymmetrical bilge strakes take their material from the first member type, and all
            // other strake types take it from the strake itself.
            if (epp.StrakeType.Get() == StrakeTypes.WTDWNUNSYMMETRICALBILGE)
            {
                materialId = currentStrake.StrakeMemberTypes[0].MaterialId.Get();
            }
            else
            {
                materialId = currentStrake.MaterialId.Get();
            }
            MaterialModel material = LibraryManager.GetMaterial(materialId);
            if (material == null)
            {
                Logger.Log("material not found", EnumCategory.INFORMATION, EnumPriority.LOW);
                return;
            }

            // The assessment gets the scenario and material before CalculateHGShearAssessment runs
            // below.
            m_hGShearAssesment.SetEppAttributes(m_currentLoadingScenario, material);

            //deriving yna for the epp
            double yna = currentStrake.YNA.Get().HasValue ? currentStrake.YNA.Get().Value - currentStrake.Datum.Get() / 2 : 0;

            //Calculate the shear assessment
            m_hGShearAssesment.CalculateHGShearAssessment(epp, m_currentLoadingScenario, material, yna);

            #region Shear Capacity Calculation

            // Thickness details are recorded only for these three bilge strake types. Other types
            // go straight on to the psi, YNA and stress steps.
            if (epp.StrakeType.Get() == StrakeTypes.WTDWNSYMMETRICALBILGE
                || epp.StrakeType.Get() == StrakeTypes.WTDWNUNSYMMETRICALBILGE
                || epp.StrakeType.Get() == StrakeTypes.WUNSYMMETRICALBILGE)
            {
                LBDEppThicknessInfo thicknessInfo = new LBDEppThicknessInfo();
                thicknessInfo.RequiredThickness.Set(m_hGShearAssesment.RequiredThickness);
                thicknessInfo.OfferedThickness.Set(m_hGShearAssesment.OfferedThickness);
                thicknessInfo.GrossThickness.Set(m_hGShearAssesment.GrossThickness);
                thicknessInfo.NetThickness.Set(m_hGShearAssesment.NetThickness);
                thicknessInfo.CorrosionAddition.Set(m_hGShearAssesment.CorrosionAddition);
                thicknessInfo.PlateLength.Set(m_hGShearAssesment.PlateLength);
                thicknessInfo.PlateBreadth.Set(m_hGShearAssesment.PlateBreadth);
                thicknessInfo.AspectRatio.Set(m_hGShearAssesment.Aspect);
                thicknessInfo.BucklingFactor.Set(m_hGShearAssesment.BucklingFactor);
                thicknessInfo.ReductionFactor.Set(m_hGShearAssesment.ReductionFactor);
                thicknessInfo.ShearBucklingCapacity.Set(m_hGShearAssesment.ShearBucklingCapacity);

                // Takes the shorter of the EPP's length and width, divided by 1000. For example,
                // length 3200 and width 800 give 0.8.
                double deckStrakeLength = epp.Length.Get() < epp.Width.Get() ?
                                    epp.Length.Get() / 1000 : epp.Width.Get() / 1000;
                thicknessInfo.DeckStrakeLength.Set(deckStrakeLength);

                // Applies the same division by 1000 to the assessment's deck strake value near the
                // bilge, so 1500 becomes 1.5.
                double bilgeKeelStrakeLength = m_hGShearAssesment.DeckStrakeClioseToBilge / 1000;
                thicknessInfo.BilgeKeelStrakeLength.Set(bilgeKeelStrakeLength);

                // The container is created only when absent, and Set is keyed by scenario, so
                // thickness results stored earlier for other scenarios are kept.
                if (shearInformation.LoadScenarioThicknessInfo == null)
                {
                    shearInformation.LoadScenarioThicknessInfo = new LoadScenarioAttribute<LBDEppThicknessInfo>();
                }
                shearInformation.LoadScenarioThicknessInfo.Set(m_currentLoadingScenario, thicknessInfo);
                // Validated and HullGirderId are set only in this bilge branch.
                shearInformation.Validated = true;
                shearInformation.HullGirderId = m_hGShearAssesment.Id;

            }
            shearInformation.UpdatePsiInfo(material.YieldStrength.Get());
            // A strake with no YNA is stored as zero, as in the offset above.
            shearInformation.YNA.Set(currentStrake.YNA.Get().GetValueOrDefault());
            shearInformation.Datum.Set(currentStrake.Datum.Get());
            // Takes the absolute value of the maximum shear flow and scales it by 1e-06. For
            // example, -2,500,000 becomes 2.5.
            double shearFlow = Math.Abs(shearInformation.MaxShearFlow.Get()) * 1e-06;

            // An exactly zero flow returns before the capacity step, so ShearCapacity and the
            // scenario's ShearStress are left unchanged for this EPP.
            if (shearFlow == 0)
            {
                Logger.Log("Shear Capacity calculation will not be triggered for epp having 0 shear Flow", EnumCategory.INFORMATION, EnumPriority.LOW);
                return;
            }
            //Calculating the shear capcity 
            m_hGShearAssesment.CalculateShearCapacity(shearFlow);
            // Worked trace: a stored 0 with TauCrit 120 gives 120, a later TauCrit of 95 gives 95,
            // and then 110 keeps 95.
            m_ShearCapacity.Set(m_ShearCapacity.Get() == 0 ? m_hGShearAssesment.TauCrit : Math.Min(m_hGShearAssesment.TauCrit, m_ShearCapacity.Get()));
            //Calculating the sheat stress
            ShearStress shearStress = new ShearStress();
            shearStress.ShearStressCapacity.Set(m_hGShearAssesment.TauCrit);
            shearStress.PlateThickness.Set(m_hGShearAssesment.PlateThicknessC);
            // The stresses divide the unscaled, signed shear flows by PlateThicknessC, unlike the
            // scaled absolute value passed to CalculateShearCapacity.
            shearStress.StartShearStress.Set(shearInformation.StartShearFlow.Get() / m_hGShearAssesment.PlateThicknessC);
            shearStress.EndShearStress.Set(shearInformation.EndShearFlow.Get() / m_hGShearAssesment.PlateThicknessC);
            shearStress.MaxShearStress.Set(shearInformation.MaxShearFlow.Get() / m_hGShearAssesment.PlateThicknessC);
            shearStress.KsValue.Set(m_hGShearAssesment.CoeffKs);
            shearStress.MaterialFactor.Set(material.MaterialFactor.Get());
            // As with the thickness info, the container is created only when absent, which keeps
            // stresses stored for other scenarios.
            if (shearInformation.LoadScenarioShearStress == null)
            {
                shearInformation.LoadScenarioShearStress = new LoadScenarioAttribute<ShearStress>();
            }

            shearInformation.LoadScenarioShearStress.Set(m_currentLoadingScenario, shearStress);
            Logger.Log(string.Format("StartShearStress : {0} EndShearStress : {1}", shearStress.StartShearStress.Get(), shearStress.EndShearStress.Get()), EnumCategory.INFORMATION, EnumPriority.LOW);

            #endregion
        }

        #endregion
    }


}
