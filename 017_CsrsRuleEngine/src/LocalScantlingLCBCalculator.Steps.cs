global using LCBCompartmentCalculator = Csrs.RuleEngine.CompartmentLCBCalculator;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using static Csrs.RuleEngine.CompartmentEppModelNames;

namespace Csrs.RuleEngine
{
    /// <summary>The steps and names LocalScantlingLCBCalculator.Calculation (its Calculate) reads.</summary>
    public partial class LocalScantlingLCBCalculator
    {
        /// <summary>The section the bulkhead's members lie in (its strakes, x and id).</summary>
        private SectionModel MemberModel => m_CurrentSection;

        /// <summary>The strake of the member being sized.</summary>
        private StrakeModel CurrentStrake => m_strakeModel;

        private readonly LcbLogWriter m_LogWriter = new LcbLogWriter();

        /// <summary>The common start of a member's local scantling: the strake it belongs to.</summary>
        private void CoreLocalScantlingCalc(StrakeModel strake) => StrakeModel = strake;
    }

    /// <summary>The log LocalScantlingLCBCalculator writes its steps to: the program's logger.</summary>
    internal sealed class LcbLogWriter
    {
        internal void Write(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }

    /// <summary>The compartments of the project by their id.</summary>
    internal static class CompartmentDataQuery
    {
        internal static CompartmentInformation GetCompartmentInformation(int compartmentId) => ModelManager.GetCompartmentInformationIdfromBasicdata(compartmentId);
    }

    /// <summary>A load case's kind: the still water (intact) case or a dynamic one.</summary>
    internal enum EnumLoadCaseType
    {
        Still,
        Dynamic
    }

    /// <summary>The pressure that governs the bulkhead, with the load case and load set it comes from.</summary>
    public class LCBDominantPressure
    {
        public DataAttribute<double> Pressure { get; } = new DataAttribute<double>(0.0, "Dominant pressure, P", "kN/m2");
        public DataAttribute<string> LoadCaseName { get; } = new DataAttribute<string>(string.Empty);
        public DataAttribute<int> SortingOrder { get; } = new DataAttribute<int>(0);
        public DataAttribute<double> CorrectionFactor { get; } = new DataAttribute<double>(0.0);
    }

    /// <summary>The order and factor of a design load set as the dominant parameters name them.</summary>
    public class LCBLoadSetHeader
    {
        public DataAttribute<int> SortingOrder { get; } = new DataAttribute<int>(0);
        public DataAttribute<double> CorrectionFactor { get; } = new DataAttribute<double>(1.0);
    }

    /// <summary>
    /// The plating and bending steps of a corrugated bulkhead that LocalScantlingLCBCalculator hands to
    /// (CSR Pt 1 Ch 6 Sec 4 [1.2], corrugated bulkheads).
    /// </summary>
    public partial class LCBLocalScantling
    {
        /// <summary>Takes the member and fills the breadths of its flanges (a1, a2) and sloped web (bw).</summary>
        public void CalculateScantling(StrakeMemberTypeModel lcb, LongCorrBHDIntermediate lngCorrBhdInterm, LCBModel lcbModel)
        {
            Initialise(lcb, lngCorrBhdInterm, lcbModel);
            Calculate();
            lngCorrBhdInterm.Flange1.Bf.Value = Scantling.Flange1.Breadth.Value ?? 0;
            lngCorrBhdInterm.Flange2.Bf.Value = Scantling.Flange2.Breadth.Value ?? 0;
            lngCorrBhdInterm.Web.Bf.Value = Scantling.Web.Breadth.Value ?? 0;
        }

        /// <summary>Drops the load sets of an earlier run, before the compartments add theirs.</summary>
        public void ClearLoadSet() => m_lngCorrBhdInterm.LcbIntermLoadsets.Clear();

        /// <summary>Net plating thickness of a cold formed corrugation part of breadth b (mm): 0.0158 b sqrt(R / ReH), R = P / Ccb.</summary>
        public double StandardDataAttribute(double breadth, double ratio, double reh) => CalculateThicknessTnColdFormed(breadth, ratio, reh);

        /// <summary>Net thickness of the wider plating of a built-up corrugation, its narrower plating of net thickness t2.</summary>
        public double LcbNoFinalPlate(double breadth, double ratio, double reh, double t2) => CalculateThicknessT1BuiltUp(breadth, ratio, reh, t2);

        /// <summary>The least offered net flange thickness (the thinner flange's gross less the corrosion addition), not below zero.</summary>
        public double OffNetMin(double offeredNetThickness) => Math.Max(0.0, offeredNetThickness);

        /// <summary>
        /// The web's shear and the flanges' bending requirements over the load sets (CSR Pt 1 Ch 6 Sec 4 [1.2]):
        /// tw-shr the largest of the load sets', each flange's required section modulus the largest of its Zcg-l,
        /// Zcg-m (with its Ce at the offered net thickness) and Zcg-u.
        /// </summary>
        public void CalculateWebPress()
        {
            List<LCBIntermLoadSet> loadSets = m_lngCorrBhdInterm.LcbIntermLoadsets;
            m_lngCorrBhdInterm.Tw_shr.Value = loadSets.Select(p => p.Tw_shr.Value).DefaultIfEmpty(0).Max();
            foreach (LCBFlangeParameters flange in new[] { m_lngCorrBhdInterm.Flange1, m_lngCorrBhdInterm.Flange2 }.Distinct())
            {
                CalculateSectionModulus(flange, flange.Tf_off.Value);
                flange.Zcg_b.Value = loadSets.Select(p => Math.Max(p.Zcg_u.Value, Math.Max(p.Zcg_l.Value, p.Zcg_m.Value))).DefaultIfEmpty(0).Max();
            }
        }

        /// <summary>
        /// A corrugation of equal flanges (a1 = a2, no built-up parts) is one plate thickness: the greater of the
        /// plating's tn and the web's tw-shr, for web and flanges alike.
        /// </summary>
        public void CalculateSymmetricWebPress()
        {
            CalculateWebPress();
            m_lngCorrBhdInterm.Web.Tf.Value = Math.Max(m_lngCorrBhdInterm.Tn.Value, m_lngCorrBhdInterm.Tw_shr.Value);
            m_lngCorrBhdInterm.Flange1.Tf.Value = m_lngCorrBhdInterm.Web.Tf.Value;
        }
    }

    /// <summary>Members LocalScantlingLCBCalculator.Calculation reads under the names of another version of the data model.</summary>
    internal static class LocalScantlingLCBModelNames
    {
        extension(DataAttribute<double> attribute)
        {
            /// <summary>Records an input of the value for the intermediate report.</summary>
            internal void ApplyCalcFormula(Csrs.Interfaces.IDataAttribute input, string reference) => attribute.AddInput(input, reference, string.Empty);
        }

        extension(SectionModel section)
        {
            internal DataAttribute<double> XCoordinate => section.X;
            internal DataAttribute<int> RecordId => section.SectionID;
        }

        extension(Csrs.DataModelModule.IDataQueryAPI api)
        {
            internal List<int> GetCompartmentNumberByMemberAndStrake(int sectionId, int strakeId) => api.GetAttached3DCompartmentIdStarkeId(sectionId, strakeId);
        }

        extension(StrakeModel strake)
        {
            internal DataAttribute<StrakeTypes?> TypeOfMember => strake.MemberType;
            // The strake's lower and upper edge heights (mm): the bulkhead's extent Zl / Zu and the query origin's z.
            internal DataAttribute<double> DamageAddition => strake.StartZ;
            internal NDataAttribute<double> StrengthBonus => strake.EndZ;
        }

        extension(StrakeMemberTypeModel lcb)
        {
            internal BaseItem BhdEntity => lcb.Parent;
            internal DataAttribute<int> StrakeID => lcb.ParentStrakeID;
            /// <summary>The half pitch scg = c + (a1 + a2) / 2 (mm).</summary>
            internal DataAttribute<double> PitchOfCorrugation => lcb.Scg;
            internal DataAttribute<double?> Depth => lcb.DimensionC;
            internal DataAttribute<double?> DistanceOfUpperEdge => lcb.DimensionA1;
            internal DataAttribute<double?> DistanceOfLowerEdge => lcb.DimensionA2;
            internal DataAttribute<double?> E1 => lcb.DimensionE1;
            internal DataAttribute<double?> E2 => lcb.DimensionE2;
            // Flange 1 and 2 in the order the section modulus takes them (StiffenerSectionModulusInfo: FlgS, FlgP).
            internal DataAttribute<double?> FlangeThickness1 => lcb.FlgSThickness;
            internal DataAttribute<double?> FlangeThickness2 => lcb.FlgPThickness;
            /// <summary>The thinner of the flanges given (mm): the offered flange thickness the assessment takes.</summary>
            internal DataAttribute<double> FlangeThickness => new DataAttribute<double>(new[] { lcb.FlgSThickness.Value, lcb.FlgPThickness.Value }.Where(t => t.HasValue).Select(t => t.Value).DefaultIfEmpty(0).Min(), "Flange thickness", "mm");
        }

        extension(MaterialModel material)
        {
            internal NDataAttribute<double> ReEderYield => material.YieldStrength;
        }

        extension(LCBModel model)
        {
            // The corners of the corrugated part: aft lower and upper, fore upper and lower (the order of the load points).
            internal Point3D RefP1 => model.LeftLowerPoint;
            internal Point3D RefP2 => model.LeftUpperPoint;
            internal Point3D RefP3 => model.RightUpperPoint;
            internal Point3D RefP4 => model.RightLowerPoint;
            // The offered section moduli of the corrugation at its lower end and mid-span.
            internal DataAttribute<double> LowerSectionModulus1 => model._LowerSM_Min_StiffenerSM;
            internal DataAttribute<double> LowerSectionModulus2 => model._LowerSM_Min_StiffenerSM;
            internal DataAttribute<double> MidSectionModulus1 => model._MidSM_Min_StiffenerSM;
            internal DataAttribute<double> MidSectionModulus2 => model._MidSM_Min_StiffenerSM;
        }

        extension(LongCorrBHDIntermediate interm)
        {
            internal NDataAttribute<double> DesignCorrosionBonus => interm.Zu;
            internal NDataAttribute<double> LossOfMaterial => interm.Zl;
            internal List<Point3D> QueryOrigin { get => interm.LCPPoints; set => interm.LCPPoints = value; }
            internal List<LCBIntermLoadSet> LoadSet => interm.LcbIntermLoadsets;
            internal NDataAttribute<double> minCargoInCompartment => interm.RiMax;
            internal NDataAttribute<double> TfCrit => interm.Tn;
            internal NDataAttribute<double> TfCritC => interm.Tw_shr;
            internal NDataAttribute<double> TwP => interm.Tw_p;
            internal NDataAttribute<double> TfP => interm.Tf_p;
            internal NDataAttribute<double> ZcgC => interm.Zcg_c;
            internal DataAttribute<double> Mcg => Held(interm, "Mcg", () => new DataAttribute<double>(0.0, "Vertical bending moment, Mcg", "kNm"));
            internal DataAttribute<double> MpGoffw => Held(interm, "MpGoffw", () => new DataAttribute<double>(0.0));
            internal DataAttribute<double> MpGoffs => Held(interm, "MpGoffs", () => new DataAttribute<double>(0.0));
            internal DataAttribute<double> MpGoffb => Held(interm, "MpGoffb", () => new DataAttribute<double>(0.0));
            internal LCBDominantPressure Pr { get => Held(interm, "Pr", () => new LCBDominantPressure()); set => Hold(interm, "Pr", value); }
            internal LCBDominantParameters Zb { get => interm.DominantParameters_SectionModulus; set => interm.DominantParameters_SectionModulus = value; }
            internal LCBDominantParameters Zt { get => Held(interm, "Zt", () => new LCBDominantParameters()); set => Hold(interm, "Zt", value); }
            internal LCBDominantParameters DominantMcg { get => Held(interm, "DominantMcg", () => new LCBDominantParameters()); set => Hold(interm, "DominantMcg", value); }
            internal LCBDominantParameters DominantMcgOffered { get => Held(interm, "DominantMcgOffered", () => new LCBDominantParameters()); set => Hold(interm, "DominantMcgOffered", value); }
        }

        extension(LCBFlangeParameters part)
        {
            // The web is held as a part like the flanges: its breadth bw, thickness tw and offered tw-off.
            internal NDataAttribute<double> Bw => part.Bf;
            internal NDataAttribute<double> Tw => part.Tf;
            internal NDataAttribute<double> TwOffered => part.Tf_off;
            internal NDataAttribute<double> TfOffered => part.Tf_off;
            internal NDataAttribute<double> TfP => part.Tf_p;
            internal NDataAttribute<double> TfMin => part.Tf_bk;
            internal NDataAttribute<double> Zcg => part.Zcg_b;
            internal NDataAttribute<double> LowerSectionModulus => part.Zcg_l_off;
            internal NDataAttribute<double> MidSectionModulus => part.Zcg_m_off;
            internal LCBIntermLoadSet BendingLoadSet => part.GoverningLoadSet_m;
            internal LCBIntermLoadSet ShearLoadSet => part.GoverningLoadSet_l;
        }

        extension(LCBIntermLoadSet loadSet)
        {
            internal DataAttribute<double> DimlessSWL => loadSet.Ri;
            internal DataAttribute<double> MaxPressure => loadSet.Max_Pi;
            internal DataAttribute<double> ShearForce => loadSet.Qcg;
            internal DataAttribute<double> ShearThickness => loadSet.Tw_shr;
            internal DataAttribute<double> BendingThickness => loadSet.Zcg_m;
            internal DataAttribute<double> BendingMoment => loadSet.Mcg_m;
            internal DataAttribute<double> Mcg => loadSet.Mcg_m;
            internal DataAttribute<double> BendingMcg => loadSet.Mcg_m;
            internal DataAttribute<double> ShearMcg => loadSet.Mcg_l;
            internal DataAttribute<double> MomentUpperEnd => loadSet.Mcg_u;
            internal DataAttribute<double> SwlMoment => loadSet.Mcg_l;
            internal List<LCBIntermLoadCase> LoadCase => loadSet.LcbIntermLoadCase;
            internal LCBLoadSetHeader Header => Held(loadSet, "Header", () => new LCBLoadSetHeader());
        }

        extension(LCBIntermLoadCase loadCase)
        {
            internal DataAttribute<string> Name => new DataAttribute<string>(loadCase.LoadCase.Value.ToString());
            internal int LoadType => (int)(loadCase.LoadCase.Value == EnumLoadCase.Intact ? EnumLoadCaseType.Still : EnumLoadCaseType.Dynamic);
            // A case's bending moment follows its mean pressure (Mcg = Cm Pavg scg lcg² 10^-3).
            internal DataAttribute<double> BendingMoment => loadCase.Pavg;
            internal DataAttribute<double> LCBStrengthCheckValue => loadCase.Pressure;
            internal DataAttribute<double> LCBDimlessSwlCheckValue => Held(loadCase, "LCBDimlessSwlCheckValue", () => new DataAttribute<double>(0.0));
        }

        extension(LCBDominantParameters parameters)
        {
            internal NDataAttribute<double> DominantValue => parameters.Mcg;
            internal DataAttribute<string> LoadCaseName => Held(parameters, "LoadCaseName", () => new DataAttribute<string>(string.Empty));
            internal DataAttribute<int> SortingOrder => Held(parameters, "SortingOrder", () => new DataAttribute<int>(0));
            internal DataAttribute<double> CorrectionFactor => Held(parameters, "CorrectionFactor", () => new DataAttribute<double>(0.0));
            internal DataAttribute<double> StrengthCheckValue => Held(parameters, "StrengthCheckValue", () => new DataAttribute<double>(0.0));
            internal DataAttribute<double> DimlessSwlCheckValue => Held(parameters, "DimlessSwlCheckValue", () => new DataAttribute<double>(0.0));
        }

        extension(LSLongCorrBHD result)
        {
            internal NDataAttribute<double> TfOff => result.TfnetOff;
            internal NDataAttribute<double> Tw => result.TwnetReq;
        }
    }
}
