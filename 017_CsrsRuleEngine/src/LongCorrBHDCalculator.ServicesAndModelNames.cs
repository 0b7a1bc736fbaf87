/*
 * Maps the names LongCorrBHDCalculator reads and writes onto members of the data model entities,
 * mostly as direct aliases that return the entity's own attribute objects, so writes through them
 * change the entity. Values the entities do not carry, such as net and as-built thicknesses,
 * material grades, the strake position and an intermediate's name, are read through
 * CompartmentEppModelNames.Held with a factory for the default and written through Hold, keyed by
 * the object and a string name. The partial class adds the material grading and result holding,
 * and the static classes give the calculator factory and the principal particulars.
 */
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    partial class LongCorrBHDCalculator
    {
        /// <summary>The material grade of the strake at its current net thickness (MaterialGradeProcedure's grading of the strake).</summary>
        private static MaterialGrade GetMaterialGradeBasedOnImoType(MaterialGradeProcedure procedure, StrakeModel strake) => procedure.GetMaterialGrade(strake);

        /// <summary>For an intermediate calculation: the bulkhead's results are kept with the member they were computed for.</summary>
        private void SetElementCalcComputations(LSLongCorrBHD result, StrakeMemberTypeModel member) => CompartmentEppModelNames.Hold(member, "LSLongCorrBHD", result);
    }

    /// <summary>The local scantling calculators of a section's members.</summary>
    internal static class CalculationProcedure
    {
        /// <summary>
        /// Each call builds a new LocalScantlingLCBCalculator for the section and intermediate and
        /// returns it as the base type, the form SetCalculator takes.
        /// </summary>
        public static ADataModelRuleCalculator GetLocalScantlingLCBCalculator(SectionModel section, LongCorrBHDIntermediate intermediate) => new LocalScantlingLCBCalculator(section, intermediate);
    }

    /// <summary>The ship's principal particulars.</summary>
    internal static class ShipParticulars
    {
        /// <summary>
        /// Reads the shared PrincipleParticularsModel.Instance on every access and keeps no copy.
        /// </summary>
        public static PrincipleParticularsModel Instance => PrincipleParticularsModel.Instance;
    }

    /// <summary>Members LongCorrBHDCalculator reads under the names of another version of the data model.</summary>
    internal static class LongCorrBHDModelNames
    {
        /// <summary>
        /// Static extension members, called as CsrsFrameworkHelper.Member. In
        /// ResolveContainerObject, any T other than MaterialModel goes to the compartment lookup,
        /// and the `as T` cast gives null when the object found is not a T.
        /// </summary>
        extension(CsrsFrameworkHelper)
        {
            internal static IUnityContainer CsrsUnityContainer => CsrsFrameworkHelper.UnityContainer;

            /// <summary>The material or the compartment of the given id.</summary>
            internal static T ResolveContainerObject<T>(int id) where T : class
                => typeof(T) == typeof(MaterialModel) ? ModelManager.GetMaterial(id) as T : ModelManager.GetCompartmentInformationIdfromBasicdata(id) as T;
        }

        /// <summary>
        /// ContainerName does not read principal: it is the current rule version as a string.
        /// </summary>
        extension(PrincipleParticularsModel principal)
        {
            /// <summary>The name the rule objects are registered under: the current rule version.</summary>
            internal string ContainerName => Csrs.Common.AppContext.Instance.RuleVersion.ToString();
            // Returns the particulars object itself, so material values are read from the same
            // attributes.
            internal PrincipleParticularsModel MaterialProperties => principal;
        }

        extension(SectionModel section)
        {
            // The section's own SectionID attribute, not a copy.
            internal DataAttribute<int> SectionAssessmentId => section.SectionID;
            internal SectionModel SectionGeometry => section;
        }

        extension(IDataQueryAPI api)
        {
            // The ids of the 3D compartments attached to the strake in that section, as the query
            // API gives them.
            internal List<int> GetAdjacentCompartments(int sectionId, int strakeId) => api.GetAttached3DCompartmentIdStarkeId(sectionId, strakeId);
        }

        extension(INonRuleManager manager)
        {
            // The manager's SectionalProperties, so section modulus calculations go through
            // StiffenerSectionModulus.
            internal StiffenerSectionModulus SectionPropertyCalculator => manager.SectionalProperties;
        }

        extension(StiffenerSectionModulus sectionModulus)
        {
            // Passes the section, member and corrosion addition unchanged to
            // CalcLCBSectionalModulus.
            internal double CalculateNetSectionModulus(int sectionId, StrakeMemberTypeModel member, double corrosionAddition) => sectionModulus.CalcLCBSectionalModulus(sectionId, member, corrosionAddition);
        }

        /// <summary>
        /// CalculateMinimumThickness builds its region list from the single region
        /// MinimumThicknessFormula_July2012.GetRegion returns and takes the vessel type from the
        /// principal particulars.
        /// </summary>
        extension(PlateLocalScantling plate)
        {
            /// <summary>The minimum net thickness of the strake's plating between its compartments (PlateLocalScantling.MinThickness).</summary>
            internal DataAttribute<double> CalculateMinimumThickness(PrincipleParticularsModel principal, List<CompartmentInformation> compartments, StrakeModel strake,
                SectionModel section, double ruleLength, double maxTankLength)
                => plate.MinThickness(principal.VesselTypeEnum, compartments, strake, new List<EnumCompartmentRegion> { MinimumThicknessFormula_July2012.GetRegion() }, ruleLength, 0);
        }

        extension(MaterialModel material)
        {
            // The material's MaterialName attribute.
            internal DataAttribute<string> Name => material.MaterialName;
        }

        extension(StrakeModel strake)
        {
            internal DataAttribute<int> StrakeId => strake.StrakeID;
            // StrakeNumber and StrakeId both return StrakeID, so the two names always carry the
            // same value.
            internal DataAttribute<int> StrakeNumber => strake.StrakeID;
            internal DataAttribute<StrakeRegions> StrakePosition => strake.StrakeRegion;
            // The setter copies only value.Value into the strake's existing attribute, so its name
            // and unit stay, and a null argument throws.
            internal DataAttribute<int> SectionAssessmentId { get => strake.SectionID; set => strake.SectionID.Value = value.Value; }
            // As SectionAssessmentId: only the string value moves into the strake's Material
            // attribute.
            internal DataAttribute<string> MaterialName { get => strake.Material; set => strake.Material.Value = value.Value; }
        }

        extension(StrakeMemberTypeModel member)
        {
            /// <summary>The strake the member belongs to.</summary>
            internal BaseItem Strake => member.Parent;
            // The id of the parent strake, where StrakeMaterialId below is the member's own
            // MaterialID.
            internal DataAttribute<int> StrakeId => member.ParentStrakeID;
            internal DataAttribute<int> StrakeMaterialId => member.MaterialID;
            internal DataAttribute<int> SectionAssessmentId => member.SectionID;
            internal DataAttribute<StrakeTypes> StrakeType => member.MemberType;
            // AsBuiltThickness and OfferedThickness both alias WebThickness, a nullable value, so
            // as-built and offered are the same number.
            internal DataAttribute<double?> AsBuiltThickness => member.WebThickness;
            internal DataAttribute<double?> OfferedThickness => member.WebThickness;
            // GrossThickness is the member's Thickness, not its web thickness.
            internal DataAttribute<double> GrossThickness => member.Thickness;
            // Not an entity attribute: held for the member under "NetThickness", with a 0 mm
            // attribute as the default.
            internal DataAttribute<double> NetThickness => CompartmentEppModelNames.Held(member, "NetThickness", () => new DataAttribute<double>(0, "Net thickness", "mm"));
            /// <summary>Attaches the member's local scantling calculator, which calculates the member at once.</summary>
            internal void SetCalculator(ADataModelRuleCalculator calculator) => member.Accept(calculator);
        }

        extension(LSStrake strake)
        {
            // All three corrosion additions alias the one CorrosionAddition attribute.
            internal NDataAttribute<double> CorrosionAdditionNet => strake.CorrosionAddition;
            // Web and flange of a corrugation lie between the same two compartments: the strake's corrosion addition.
            internal NDataAttribute<double> CorrosionAdditionWeb => strake.CorrosionAddition;
            internal NDataAttribute<double> CorrosionAdditionFlange => strake.CorrosionAddition;
            // The strake's IsAssessmentFailed flag.
            internal NDataAttribute<bool> CalculationFailed => strake.IsAssessmentFailed;
        }

        extension(LSLongCorrBHD result)
        {
            // The intermediate results object stored on the result.
            internal LongCorrBHDIntermediate StrakeMemberType => result.LongCorrBHDIM;
            internal NDataAttribute<int> StrakeId => result.StrakeID;
            // Net, web and flange corrosion additions all alias the result's single
            // CorrosionAddition.
            internal NDataAttribute<double> CorrosionAdditionNet => result.CorrosionAddition;
            internal NDataAttribute<double> CorrosionAdditionWeb => result.CorrosionAddition;
            internal NDataAttribute<double> CorrosionAdditionFlange => result.CorrosionAddition;
            internal NDataAttribute<double> RequiredNetSectionModulus => result.SMnetReq;
            // The offered (SMnetOff) modulus is used as the actual net section modulus.
            internal NDataAttribute<double> ActualNetSectionModulus => result.SMnetOff;
            internal NDataAttribute<double> RequiredNetWebThickness => result.TwnetReq;
            internal NDataAttribute<double> RequiredNetFlangeThickness => result.TfnetReq;
            internal NDataAttribute<double> RequiredGrossWebThickness => result.TwgrsReq;
            internal NDataAttribute<double> RequiredGrossFlangeThickness => result.TfgrsReq;
            // Offered net and gross thicknesses are the web values TwnetOff and TwgrsOff.
            internal NDataAttribute<double> OfferedNetThickness => result.TwnetOff;
            internal NDataAttribute<double> OfferedGrossThickness => result.TwgrsOff;
            // Each held value is keyed on this result by its name, with an empty string or 0 mm
            // attribute as the default.
            internal DataAttribute<string> MaterialGrade => CompartmentEppModelNames.Held(result, "MaterialGrade", () => new DataAttribute<string>(string.Empty, "Material grade", ""));
            internal DataAttribute<string> MaterialGradeNet => CompartmentEppModelNames.Held(result, "MaterialGradeNet", () => new DataAttribute<string>(string.Empty, "Material grade, net", ""));
            internal DataAttribute<double> NetThickness => CompartmentEppModelNames.Held(result, "NetThickness", () => new DataAttribute<double>(0, "Net thickness", "mm"));
            internal DataAttribute<double> AsBuiltNetThickness => CompartmentEppModelNames.Held(result, "AsBuiltNetThickness", () => new DataAttribute<double>(0, "As-built net thickness", "mm"));
            internal DataAttribute<double> AsBuiltGrossThickness => CompartmentEppModelNames.Held(result, "AsBuiltGrossThickness", () => new DataAttribute<double>(0, "As-built gross thickness", "mm"));
            internal DataAttribute<StrakeRegions> StrakePosition
            {
                // The default factory returns null, so a read before any write gives null.
                get => CompartmentEppModelNames.Held<DataAttribute<StrakeRegions>>(result, "StrakePosition", () => null);
                // Holds the attribute object given, under the same key the getter reads.
                set => CompartmentEppModelNames.Hold(result, "StrakePosition", value);
            }
        }

        extension(LongCorrBHDIntermediate intermediate)
        {
            internal NDataAttribute<double> WebMinimumThickness => intermediate.Twmin;
            internal NDataAttribute<double> FlangeMinimumThickness => intermediate.Tfmin;
            // SectionModulus and RequiredSectionModulus both alias SM, so writing one changes the
            // other.
            internal NDataAttribute<double> SectionModulus => intermediate.SM;
            internal NDataAttribute<double> RequiredSectionModulus => intermediate.SM;
            // Web and flange thicknesses required by pressure.
            internal NDataAttribute<double> WebPressureThickness => intermediate.Tw_p;
            internal NDataAttribute<double> FlangePressureThickness => intermediate.Tf_p;
            internal NDataAttribute<double> WebSloshingThickness => intermediate.Twslh;
            internal DataAttribute<string> Name
            {
                // Held on the intermediate with an empty-string attribute as the default.
                get => CompartmentEppModelNames.Held(intermediate, "Name", () => new DataAttribute<string>(string.Empty));
                set => CompartmentEppModelNames.Hold(intermediate, "Name", value);
            }
        }

        extension(LCBFlangeParameters flange)
        {
            // The flange's required net thickness Tf, and below it the sloshing thickness Tf_slh.
            internal NDataAttribute<double> RequiredNetThickness => flange.Tf;
            internal NDataAttribute<double> SloshingThickness => flange.Tf_slh;
        }
    }
}
