using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;

namespace Csrs.RuleEngine
{
    /// <summary>Report parameters: each value with its rule reference and a note; Items stays null until the first Add.</summary>
    public class ReportParameters
    {
        public List<Tuple<IDataAttribute, string, string>> Items { get; private set; }

        public void Add(IDataAttribute value, string reference, string note) =>
            (Items ?? (Items = new List<Tuple<IDataAttribute, string, string>>())).Add(Tuple.Create(value, reference, note));
    }

    /// <summary>The plate a stiffener is attached to: the strake of its member type in its section, at the stiffener's spacing.</summary>
    public class AttachedPanel
    {
        private readonly StiffenerProperty m_stiffener;

        public AttachedPanel(StiffenerProperty stiffener) { m_stiffener = stiffener; }

        public StrakeModel Strake => m_stiffener.Strake;
        public double LongitudinalStiffenerSpacing => m_stiffener.Spacing.Value;
        public double GrossThickness => Strake?.Thickness.Value ?? 0;
        public double Thickness => GrossThickness;
        public double NetThickness => GrossThickness - (Strake?.CorrosionAddition.Nvalue ?? 0);
        /// <summary>The attached plate's effective breadth for the stiffener's spacing.</summary>
        public double EffectiveBreadth => StiffenersFormula_July2012.CalcSeff(LongitudinalStiffenerSpacing);
        public MaterialModel GetCriteriaMaterial() => (Strake != null ? ModelManager.GetMaterial(Strake.MaterialID.Value) : null) ?? m_stiffener.GetCriteriaMaterial();
    }

    /// <summary>A hull girder moment per load set (kNm).</summary>
    public class LoadSetMoments
    {
        private readonly Func<EnumLoadSetId, double> m_moment;
        public LoadSetMoments(Func<EnumLoadSetId, double> moment) { m_moment = moment; }
        public double this[EnumLoadSetId loadSetId] => m_moment(loadSetId);
    }

    /// <summary>
    /// The names LocalScantlingStiffenerCalculator reads on the stiffener, its intermediate results,
    /// the hull girder loads and the local scantling, over the members that hold them.
    /// </summary>
    public static class LocalScantlingStiffenerModelNames
    {
        extension(StiffenerProperty stiffener)
        {
            public MaterialModel GetCriteriaMaterial() => ModelManager.GetMaterial(stiffener.MaterialID.Value);
            public AttachedPanel GetPanelAttached() => new AttachedPanel(stiffener);
            /// <summary>The strake of the stiffener's member type in its section (the first one where none matches).</summary>
            public StrakeModel Strake => ModelManager.GetSection(stiffener.SectionID.Value)?.StrakeList?
                .OrderByDescending(s => s.MemberType.Value == stiffener.MemberType.Value).FirstOrDefault();
            public double SpanLength => stiffener.TotalSpan.Value;
            public double WebAngle => stiffener.Angle.Value;
            /// <summary>Flat bars and T profiles of the project library are symmetric; angles and bulbs are not.</summary>
            public bool IsSymmetric
            {
                get
                {
                    StiffenersModel profile = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.ProjectLibrary?.StiffenersList?
                        .FirstOrDefault(p => p.StiffProfID.Value == stiffener.StiffProfile.Value);
                    return profile != null && StiffenerLocalScantling.IsSymmetric(profile.ProfileType.Value);
                }
            }
        }

        extension(StiffenerIntermediate intermediate)
        {
            public double ShearArea => intermediate.AreaEff.Nvalue ?? 0;
            public double SectionModulus => intermediate.ZNet.Nvalue ?? 0;
            public double WebThickness => intermediate.Tw.Nvalue ?? 0;
        }

        extension(HullGirderLoads loads)
        {
            /// <summary>The load set's vertical bending moment: still water (hogging for a hogging wave moment, else sagging) plus the load case's wave moment Mwv-LC.</summary>
            public LoadSetMoments VerticalBendingMoments => new LoadSetMoments(id => (loads.MwvLC.Value >= 0 ? loads.MswHog.Value : loads.MswSag.Value) + loads.MwvLC.Value);
            /// <summary>The largest total design vertical bending moment, |Msw + Mwv| in hogging or sagging.</summary>
            public LoadSetMoments MaxVerticalBendingMomentsTotal => new LoadSetMoments(id => Math.Max(Math.Abs(loads.MswHog.Value + loads.MwvHog.Value), Math.Abs(loads.MswSag.Value + loads.MwvSag.Value)));
        }

        extension(double value)
        {
            public DataAttribute<double> AppendUnit(string name, string unit) => new DataAttribute<double>(value, name, unit);
        }

        extension(NDataAttribute<double> attribute)
        {
            public DataAttribute<double> AppendUnit(string name, string unit) => (attribute.Nvalue ?? 0).AppendUnit(name, unit);
        }

        extension(LocalScantling scantling)
        {
            /// <summary>
            /// The stiffener's required net section modulus (CSR Pt 1 Ch 6 Sec 5 [1.1.2]): the modulus
            /// given times f_u, 1.0 for symmetric profiles and 1.15 for unsymmetric ones.
            /// </summary>
            public void ComputeRequiredSectionModulus(bool isSymmetric, double shearArea, double sectionModulus, double reh)
            {
                scantling.SectionModulus.Value = (isSymmetric ? 1.0 : 1.15) * sectionModulus;
                Logger.Write($" RequiredSectionModulus :: symmetric : {isSymmetric}, Ashr : {shearArea}, Z : {sectionModulus}, ReH : {reh}, Zreq : {scantling.SectionModulus.Value} \r\n", EnumCategory.General, EnumPriority.Normal);
            }

            /// <summary>
            /// Hatch coaming plating (CSR Pt 2 Ch 1 Sec 5 [6.1.1] a): the gross thickness against
            /// t = 14.9 s sqrt(1.15 p / ReH), s in m, ReH = 235 / k, p the larger of the pressures.
            /// </summary>
            public bool Check2_1_5_6_1_1_a(double internalPressure, double s, double grossThickness, double k, EnumLoadSetId loadSetId, double externalPressure) =>
                grossThickness >= CoamingThickness(internalPressure, externalPressure, s, 235 / k);

            /// <summary>As [6.1.1] a, for the net thickness at the yield stress given (e).</summary>
            public bool Check2_1_5_6_1_1_e(double internalPressure, double s, double reh, double netThickness, EnumLoadSetId loadSetId, double externalPressure) =>
                netThickness >= CoamingThickness(internalPressure, externalPressure, s, reh);

            /// <summary>Section modulus of a coaming stiffener (CSR Pt 2 Ch 1 Sec 5 [6.3.2]).</summary>
            public void Check2_1_5_6_3_2(double s, double l, double reh) => scantling.SectionModulus_HatchCoaming_Z(s, l, reh);

            /// <summary>The description of the minimum yield stress criterion, with the attached plate's values.</summary>
            public void CalculationDescriptionInsertRichText(double rehPlate, double webThickness, double effectiveBreadth, double plateThickness) =>
                scantling.CalculationDescription = $"The stiffener's yield stress exceeds 1.35 times the attached plate's (ReH_p = {rehPlate} N/mm2): " +
                    $"web thickness tw = {webThickness} mm, effective breadth beff = {effectiveBreadth} mm, plate thickness tp = {plateThickness} mm.";
        }

        private static double CoamingThickness(double internalPressure, double externalPressure, double s, double reh) =>
            reh > 0 ? 14.9 * s / 1000 * Math.Sqrt(1.15 * Math.Max(Math.Abs(internalPressure), Math.Abs(externalPressure)) / reh) : 0;
    }
}
