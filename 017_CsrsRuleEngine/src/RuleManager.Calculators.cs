using System;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The calculators the rule manager hands its assessments to, and the model lookups it uses.
    /// </summary>
    public partial class RuleManager
    {
        /// <summary>
        /// The local scantling of whole sections: their strakes and stiffeners (SectionCalculator).
        /// SectionCalculator hands on to the strake and stiffener calculators (StrakeCalculator, StiffenerCalculator).
        /// </summary>
        private ADataModelRuleCalculator GetDataModelRuleCalculator()
        {
            return new SectionCalculator();
        }

        /// <summary>
        /// The local scantling of the strakes (plates) of a section (StrakeCalculator; it hands the EPPs to EPPCalculator,
        /// corrugated bulkhead members to LongCorrBHDCalculator, special and shear requirements to SpecialRequirementsCalculator
        /// and ShearRequirementCalculator).
        /// </summary>
        private ADataModelRuleCalculator GetDataModelRuleCalculator(SectionModel section)
        {
            return new StrakeCalculator(section);
        }

        /// <summary>
        /// The local scantling of the stiffeners of a section (StiffenerCalculator). Its constructor resolves the
        /// project's principal particulars and library from the container: they are handed out as the project's.
        /// </summary>
        private ADataModelRuleCalculator GetStiffenerRuleCalculator(SectionModel section)
        {
            return StiffenerCalculator.ForSection(section);
        }

        /// <summary>
        /// The hull girder bending assessment. Its calculator (HullGirderBMCalculator) works
        /// through HullGirderBendingAssessment, whose steps rest on obfuscated holders and are
        /// not built, so the assessment is refused.
        /// </summary>
        private ADataModelRuleCalculator GetHullGirderRuleCalculator(SectionModel section)
        {
            throw new NotSupportedException("The hull girder bending assessment rests on HullGirderBendingAssessment, whose steps call obfuscated holders; it is not built.");
        }

        /// <summary>The hull girder results of the active section.</summary>
        private HullGirderResultsModel GetHullGirderResultsModel()
        {
            return LongModelinglModel.Instance.ActiveSectionModel?.HGmodel;
        }

        private ADataModelRuleCalculator GetCorrosionAdditionCalculator()
        {
            return new CorrosionCalculator();
        }

        private ShearFlowCalculator GetShearFlowCalculatorTemp(SectionModel section)
        {
            return new ShearFlowCalculator(section);
        }

        /// <summary>The ultimate strength assessment of a section (HullGirderUltimateCalculator).</summary>
        private ADataModelRuleCalculator GetHullGirderUltimateCalculator()
        {
            return new HullGirderUltimateCalculator();
        }

        private static SectionModel GetSectionById(int sectionID)
        {
            return LongModelinglModel.Instance.GetSection(sectionID);
        }

        private static SectionModel GetSectionModel(int sectionID)
        {
            return GetSectionById(sectionID);
        }

        private static LocalScantlingResultsModel GetLocalScantlingResultsModel()
        {
            return LocalScantlingResultsModel.Instance;
        }

        private static MaterialModel GetMaterialById(int materialID)
        {
            return ModelManager.GetMaterial(materialID);
        }
    }
}
