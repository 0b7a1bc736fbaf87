/*
 * Computes the local scantling result for a longitudinal corrugated bulkhead strake and stores it
 * in the shared LocalScantlingResultsModel. Calculate reads corrosion additions from the strake's
 * LSStrake entry and replaces any earlier LSLongCorrBHD for the same strake with a new one. It
 * fills that result with material grades, a minimum thickness, net section moduli and required,
 * offered and as-built thicknesses. The constructor resolves its helpers from the Unity container
 * under the current project's container name, so ProjectContext.Current must be set first. Errors
 * inside the calculation are caught, flagged on the LSStrake and logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    partial class LongCorrBHDCalculator : ADataModelRuleCalculator
    {
        #region Constructor & Local variables

        /// <summary>
        /// Used only to list the compartments adjacent to the strake.
        /// </summary>
        IDataQueryAPI m_dataQueryAPI;
        LocalScantlingResultsModel m_localscantlingResultsModel;
        MaterialGradeProcedure m_materialGradeProcedure;
        PlateLocalScantling m_plateLS;
        SectionModel m_sectionModel;
        /// <summary>
        /// Replaced on every Calculate call by a calculator chosen for the result's member type,
        /// then attached to the input model.
        /// </summary>
        ADataModelRuleCalculator m_LocalScantlingLCBCalculator;
        INonRuleManager m_nonrulrmanager;

        public LongCorrBHDCalculator(SectionModel sectionModel)
        {
            m_sectionModel = sectionModel;
            // Both procedures are resolved by the current project's container name, so each
            // project context gets its own registered instances.
            m_materialGradeProcedure = CsrsFrameworkHelper.CsrsUnityContainer.Resolve<MaterialGradeProcedure>(ProjectContext.Current.ContainerName);
            m_plateLS = CsrsFrameworkHelper.CsrsUnityContainer.Resolve<PlateLocalScantling>(ProjectContext.Current.ContainerName);
            m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // Singleton, so results added here are visible to every other reader of the results
            // model.
            m_localscantlingResultsModel = LocalScantlingResultsModel.Instance;
            m_nonrulrmanager = new NonRuleManager();
        }

        #endregion 

        #region ADataModelRuleCalculator Methods

        /// <summary>
        /// Rebuilds the result for one strake. The strake's LSStrake entry must already exist,
        /// because its corrosion additions feed every net and gross thickness below.
        /// </summary>
        public override void Calculate(StrakeMemberTypeModel LCB)
        {
            int index = -1;
            StrakeModel strakeModel = (StrakeModel)LCB.Strake;
            // SingleOrDefault throws if more than one entry matches the strake id. These lookups
            // sit outside the try, so such an exception reaches the caller without being logged.
            LSStrake lsStrake = m_localscantlingResultsModel.LSStrakes.SingleOrDefault(p => p.StrakeId.Value == LCB.StrakeId.Value);
            LSLongCorrBHD existingLSLCB = m_localscantlingResultsModel.LSLongCorrBHDs.SingleOrDefault(p => p.StrakeId.Value == LCB.StrakeId.Value);

            // The old entry's position is kept so that the new result can be inserted in the same
            // slot. If a later step throws, the removed entry is not restored and no result for
            // this strake is added.
            if (existingLSLCB != null)
            {
                index = this.m_localscantlingResultsModel.LSLongCorrBHDs.IndexOf(existingLSLCB);
                this.m_localscantlingResultsModel.LSLongCorrBHDs.Remove(existingLSLCB);
                existingLSLCB = null;
            }
            existingLSLCB = new LSLongCorrBHD();

            existingLSLCB.StrakeId.Value = strakeModel.StrakeId.Value;
            existingLSLCB.StrakeName = new DataAttribute<string>(strakeModel.StrakeName.Value);

            try
            {
                // Copies the section assessment id and the input's material id onto the strake
                // before the grade lookups that read the strake.
                strakeModel.SectionAssessmentId = new DataAttribute<int>(m_sectionModel.SectionAssessmentId.Value);
                DataAttribute<int> strakeMaterialId = strakeModel.MaterialId;
                int materialId;
                LCB.StrakeMaterialId.Value = materialId = LCB.MaterialId.Value;
                strakeMaterialId.Value = materialId;
                // If no material resolves for the id, the strake keeps its previous material name.
                MaterialModel material = CsrsFrameworkHelper.ResolveContainerObject<MaterialModel>(LCB.MaterialId.Value);
                if (material != null)
                {
                    strakeModel.MaterialName = new DataAttribute<string>(material.Name.Value);
                }
                LCB.SectionAssessmentId.Value = m_sectionModel.SectionAssessmentId.Value;
                LCB.StrakeType.Value = StrakeTypes.LongitudinalCorrugatedBulkhead;

                string strStrakeDescription = $"*** Calculation started for Longitudinal Corrugated bulkhead: {existingLSLCB.StrakeName.Value} ***\r\n";
                LogUtil.WriteLog(strStrakeDescription, EnumCategory.Info, EnumPriority.Medium);

                existingLSLCB.CorrosionAdditionNet.Value = lsStrake.CorrosionAdditionNet.Value;
                existingLSLCB.CorrosionAdditionWeb.Value = lsStrake.CorrosionAdditionWeb.Value;
                existingLSLCB.CorrosionAdditionFlange.Value = lsStrake.CorrosionAdditionFlange.Value;

                m_LocalScantlingLCBCalculator = CalculationProcedure.GetLocalScantlingLCBCalculator(m_sectionModel, existingLSLCB.StrakeMemberType);

                LCB.SetCalculator(m_LocalScantlingLCBCalculator);

                // The strake's net thickness is set to as-built minus corrosion addition just
                // before the first grade lookup. It is set to gross minus corrosion addition
                // before the second, so the two lookups see different strake states. For example,
                // as-built 15 and addition 3 give 12. AsBuiltThickness must have a value, or the
                // nullable access throws and the catch handles it.
                DataAttribute<double> strakeNetThickness = strakeModel.NetThickness;
                strakeNetThickness.Value = LCB.AsBuiltThickness.Value.Value - existingLSLCB.CorrosionAdditionNet.Value;

                existingLSLCB.MaterialGrade.Value = Convert.ToString(GetMaterialGradeBasedOnImoType(this.m_materialGradeProcedure, strakeModel));

                strakeModel.NetThickness.Value = LCB.GrossThickness.Value - existingLSLCB.CorrosionAdditionNet.Value;

                existingLSLCB.MaterialGradeNet.Value = Convert.ToString(GetMaterialGradeBasedOnImoType(this.m_materialGradeProcedure, strakeModel));

                List<int> lstAdjComptIDs = m_dataQueryAPI.GetAdjacentCompartments(m_sectionModel.SectionAssessmentId.Value, strakeModel.StrakeId.Value);

                List<CompartmentInformation> adjStrakes = new List<CompartmentInformation>();

                // Each id is resolved to a CompartmentInformation, and ids that resolve to null
                // are skipped, so the list may be shorter than the id list.
                foreach (int strakeMemTypeID in lstAdjComptIDs)
                {
                    CompartmentInformation adjStrake = CsrsFrameworkHelper.ResolveContainerObject<CompartmentInformation>(strakeMemTypeID);

                    if (adjStrake != null)
                        adjStrakes.Add(adjStrake);
                }

                // A tank length of zero is always passed to the minimum thickness calculation.
                double maxTankLength = 0;

                DataAttribute<double> minThicknessRule = m_plateLS.CalculateMinimumThickness(ProjectContext.Current.MaterialProperties,
                                                                   adjStrakes, strakeModel, m_sectionModel.SectionGeometry, ShipParticulars.Instance.RuleLength.Value, maxTankLength);

                existingLSLCB.StrakeMemberType.WebMinimumThickness.Value = minThicknessRule.Value;
                // Web and flange share the same rule minimum thickness.
                existingLSLCB.StrakeMemberType.FlangeMinimumThickness.Value = existingLSLCB.StrakeMemberType.WebMinimumThickness.Value;
                LogUtil.WriteLog(string.Format("\r\nStrakeId : {0}, Minimum Thickness : {1}", existingLSLCB.StrakeName.Value, existingLSLCB.StrakeMemberType.WebMinimumThickness.Value), EnumCategory.Info, EnumPriority.Medium);

                existingLSLCB.ActualNetSectionModulus.Value = m_nonrulrmanager.SectionPropertyCalculator.CalculateNetSectionModulus(m_sectionModel.SectionAssessmentId.Value, LCB, existingLSLCB.CorrosionAdditionNet.Value);

                NDataAttribute<double> requiredNetSectionModulus = existingLSLCB.RequiredNetSectionModulus;
                double sectionModulus;
                // The required section modulus is taken from the member type's SectionModulus and
                // copied both into the member type's RequiredSectionModulus and into the result's
                // RequiredNetSectionModulus.
                existingLSLCB.StrakeMemberType.RequiredSectionModulus.Value = sectionModulus = existingLSLCB.StrakeMemberType.SectionModulus.Value;
                requiredNetSectionModulus.Value = sectionModulus;

                existingLSLCB.NetThickness.Value = LCB.NetThickness.Value;

                // Offered gross uses the gross thickness unless it is zero, in which case the
                // offered thickness is used. Gross 0 with offered 14 gives 14. Without an offered
                // thickness the field keeps its default, and the offered net below is still
                // computed from it.
                if (LCB.OfferedThickness.Value.HasValue)
                {
                    existingLSLCB.OfferedGrossThickness.Value = (LCB.GrossThickness.Value != 0) ? LCB.GrossThickness.Value : LCB.OfferedThickness.Value.Value;
                }

                // A flange pressure thickness of zero is treated as unset and replaced by the
                // larger flange required net thickness. Any non-zero value is kept.
                existingLSLCB.StrakeMemberType.FlangePressureThickness.Value = (existingLSLCB.StrakeMemberType.FlangePressureThickness.Value == 0) ? Math.Max(existingLSLCB.StrakeMemberType.Flange1.RequiredNetThickness.Value, existingLSLCB.StrakeMemberType.Flange2.RequiredNetThickness.Value) : existingLSLCB.StrakeMemberType.FlangePressureThickness.Value;
                // Required net flange thickness is the largest of the minimum, pressure and both
                // sloshing thicknesses. With minimum 6, pressure 7.5, sloshing 8 and 5 the result
                // is 8. Adding a corrosion addition of 3 gives a required gross of 11.
                existingLSLCB.RequiredNetFlangeThickness.Value = Math.Max(existingLSLCB.StrakeMemberType.FlangeMinimumThickness.Value, Math.Max(existingLSLCB.StrakeMemberType.FlangePressureThickness.Value, Math.Max(existingLSLCB.StrakeMemberType.Flange1.SloshingThickness.Value, existingLSLCB.StrakeMemberType.Flange2.SloshingThickness.Value)));
                existingLSLCB.OfferedNetThickness.Value = existingLSLCB.OfferedGrossThickness.Value - existingLSLCB.CorrosionAdditionNet.Value;
                existingLSLCB.RequiredGrossFlangeThickness.Value = existingLSLCB.RequiredNetFlangeThickness.Value + existingLSLCB.CorrosionAdditionNet.Value;
                existingLSLCB.StrakePosition = strakeModel.StrakePosition;

                existingLSLCB.AsBuiltNetThickness.Value = LCB.AsBuiltThickness.Value.Value - existingLSLCB.CorrosionAdditionNet.Value;
                // Required net web thickness is the largest of the web minimum, pressure and
                // sloshing thicknesses. Its gross value adds the same net corrosion addition used
                // for the flange.
                existingLSLCB.RequiredNetWebThickness.Value = Math.Max(existingLSLCB.StrakeMemberType.WebMinimumThickness.Value, Math.Max(existingLSLCB.StrakeMemberType.WebPressureThickness.Value, existingLSLCB.StrakeMemberType.WebSloshingThickness.Value));
                existingLSLCB.AsBuiltGrossThickness.Value = LCB.AsBuiltThickness.Value.Value;
                existingLSLCB.RequiredGrossWebThickness.Value = existingLSLCB.RequiredNetWebThickness.Value + existingLSLCB.CorrosionAdditionNet.Value;

                LogUtil.WriteLog($" \r\nWeb sloshing thickness (Tw_slh): {existingLSLCB.StrakeMemberType.WebSloshingThickness.Value}", EnumCategory.Info, EnumPriority.Medium);
                LogUtil.WriteLog($" \r\nFlange1 sloshing thickness (Tf1_slh): {existingLSLCB.StrakeMemberType.Flange1.SloshingThickness.Value}", EnumCategory.Info, EnumPriority.Medium);
                LogUtil.WriteLog($" \r\nFlange2 sloshing thickness (Tf2_slh): {existingLSLCB.StrakeMemberType.Flange2.SloshingThickness.Value}", EnumCategory.Info, EnumPriority.Medium);
                LogUtil.WriteLog($" \r\nRequired net web thickness (Tw_req): {existingLSLCB.RequiredNetWebThickness.Value}", EnumCategory.Info, EnumPriority.Medium);
                LogUtil.WriteLog($" \r\nRequired net flange thickness (Tf_req): {existingLSLCB.RequiredNetFlangeThickness.Value}", EnumCategory.Info, EnumPriority.Medium);
                LogUtil.WriteLog($" \r\nRequired net section modulus : {existingLSLCB.RequiredNetSectionModulus.Value}", EnumCategory.Info, EnumPriority.Medium);

                existingLSLCB.StrakeMemberType.Name = new DataAttribute<string>(strakeModel.StrakeName.Value, "", "");
                // Intermediate element computations are recorded only when the global
                // IntermediateCalc switch is on.
                if (Csrs.Common.Base.Composite.IntermediateCalc)
                {
                    this.SetElementCalcComputations(existingLSLCB, LCB);
                }

                lsStrake.CalculationFailed.Value = false;
                // An index of -1 means there was no earlier result, so the new one is appended.
                // Otherwise it goes back to the old position, which keeps the list order stable
                // across recalculations.
                if (index == -1)
                {
                    m_localscantlingResultsModel.LSLongCorrBHDs.Add(existingLSLCB);
                }
                else
                {
                    m_localscantlingResultsModel.LSLongCorrBHDs.Insert(index, existingLSLCB);
                }

                strStrakeDescription = $"\r\n*** Calculation ended for Longitudinal Corrugated bulkhead: {existingLSLCB.StrakeName.Value} ***\r\n";
                LogUtil.WriteLog(strStrakeDescription, EnumCategory.Info, EnumPriority.Medium);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. The failure is marked on the LSStrake, added to
                // the error log with the section and strake names, and written out with its
                // message and stack trace.
                lsStrake.CalculationFailed.Value = true;
                string sectionName = "Longitudinal Assessment - " + m_sectionModel.SectionName.Value;
                string message = string.Format("Strake {0} {1} assessment calculation failed.", strakeModel.StrakeNumber.Value, strakeModel.StrakeName.Value);
                string details = string.Format("SectionName:{0},Strake Name:{1}", sectionName, strakeModel.StrakeName.Value);
                ErrorLogManager.AddError(new ErrorDetail(details, string.Empty, message, existingLSLCB.GetType().Name, sectionName, true, EnumErrorType.Error, EnumErrorCategory.General, null, null, null, 0, 0));
                LogUtil.WriteLog(string.Format("Exception occured DateTime:{0}", DateTime.Now.ToString()), EnumCategory.Error, EnumPriority.High);
                LogUtil.WriteLog(message, EnumCategory.Error, EnumPriority.High);
                LogUtil.WriteLog("Exception Below:", EnumCategory.Error, EnumPriority.High);
                LogUtil.WriteLog(ex.Message, EnumCategory.Error, EnumPriority.High);
                LogUtil.WriteLog("Stack Trace Below:", EnumCategory.Error, EnumPriority.High);
                LogUtil.WriteLog(ex.StackTrace, EnumCategory.Error, EnumPriority.High);
            }
        }
        #endregion ADataModelRuleCalculator Methods
    }
}
