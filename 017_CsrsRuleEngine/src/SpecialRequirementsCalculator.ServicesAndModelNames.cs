/*
 * Adapts the data model to the names that the special requirement calculator reads. Static
 * wrappers forward the thickness, width and radius steps to the calculator's PlateLS.
 * AttributeValue wraps an NDataAttribute<double> so that a value can be read as a number, with a
 * missing attribute reading as 0. Small facades pass logging to CsrsFrameworkHelper, return texts
 * unchanged, and read section names, the Unity container and the rule version from singletons.
 * Extension blocks map LSStrake and StrakeIntermediate results onto properties, and their setters
 * write the number into the model's existing attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;

namespace Csrs.RuleEngine
{
    /// <summary>The special requirement steps of a strake: the plate rules' special thickness, width and radius (PlateLocalScantling.LoadSetDependents).</summary>
    internal static class SpecialRequirementCalculateTSpl
    {
        internal static DataAttribute<double> CalculateTSpl(SpecialRequirementsCalculator calculator, int sectionId, StrakeModel strake, ICollection<LSStrake> strakeResults)
            => calculator.PlateLS.CalculateSpecialThickness(sectionId, strake, strakeResults);
    }

    internal static class SpecialRequirementCalculateWidth
    {
        internal static double CalculateWidth(SpecialRequirementsCalculator calculator, int sectionId, StrakeModel strake)
            => calculator.PlateLS.CalculateSpecialWidth(sectionId, strake);
    }

    internal static class SpecialRequirementCalculateRadius
    {
        /// <summary>
        /// Only the number inside tnetOff reaches the plate rules, so a wrapper around a null
        /// attribute passes 0.
        /// </summary>
        internal static double CalculateRadius(SpecialRequirementsCalculator calculator, int sectionId, StrakeModel strake, AttributeValue tnetOff)
            => calculator.PlateLS.CalculateSpecialRadius(sectionId, strake, tnetOff.Value);
    }

    /// <summary>The value of a result attribute, read and written as a number.</summary>
    internal sealed class AttributeValue
    {
        private readonly NDataAttribute<double> m_attribute;

        internal AttributeValue(NDataAttribute<double> attribute) { m_attribute = attribute; }

        /// <summary>
        /// A wrapper around a null attribute reads as 0, for example FirstPanelThickness on a
        /// strake with no intermediates.
        /// </summary>
        internal double Value => m_attribute?.Value ?? 0;

        /// <summary>
        /// Only Value is assigned, so the setters below write into the model's own attribute object
        /// rather than replacing it.
        /// </summary>
        internal void CopyTo(NDataAttribute<double> attribute) { attribute.Value = Value; }

        /// <summary>
        /// A plain double becomes a wrapper around a new attribute, so t_specialReq can be assigned
        /// from a number.
        /// </summary>
        public static implicit operator AttributeValue(double value) => new AttributeValue(new NDataAttribute<double>(value));
    }

    /// <summary>The logging facade the calculators write through.</summary>
    internal static class LogApplication
    {
        internal static void AddLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);

        internal static void AddLog(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
    }

    /// <summary>The texts the calculators show (the program's texts are not translated at run time).</summary>
    internal sealed class TranslationHelper
    {
        internal static TranslationHelper Instance { get; } = new TranslationHelper();

        /// <summary>
        /// The input text is returned as it is.
        /// </summary>
        internal string GetText(string text) => text;
    }

    internal static class ItemsList
    {
        internal static class Localscantling
        {
            /// <summary>
            /// A section id that is not found gives an empty string.
            /// </summary>
            internal static string GetSectionName(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId)?.SectionName.Value ?? string.Empty;
        }
    }

    /// <summary>The container the data module resolves the rule classes in, and the rule version they stand under.</summary>
    internal sealed class DIContainer
    {
        internal static DIContainer Instance { get; } = new DIContainer();

        internal Unity.IUnityContainer ContainerForDatamodule => CsrsFrameworkHelper.UnityContainer;
    }

    internal static class LocalScantlingResults
    {
        internal static string AdjectiveName => Csrs.Common.AppContext.Instance.RuleVersion.ToString();
    }

    /// <summary>The model names the special requirement calculator reads, pointed at the members that hold them.</summary>
    internal static class SpecialRequirementsModelNames
    {
        extension(StrakeModel strake)
        {
            internal string Name => strake.StrakeName.Value;
        }

        extension(StrakeTypes? strakeType)
        {
            // A null strake type gives an empty string, because Convert.ToString returns
            // string.Empty for null.
            internal string ConvertToText() => Convert.ToString(strakeType);
        }

        /// <summary>
        /// The receiver is not used, and the list is always read from the results singleton.
        /// </summary>
        extension(LocalScantlingResultsModel results)
        {
            /// <summary>The project's strake results (the calculators make a results model to reach them).</summary>
            internal List<LSStrake> LSStrakeList => LocalScantlingResultsModel.Instance.LSStrakes;
        }

        /// <summary>A strake's results: its special (required net) thickness, its corrosion addition and its gross required thickness.</summary>
        extension(LSStrake strake)
        {
            // Searches every section's strakes for the first one with the same StrakeID. A section
            // without a strake list counts as empty, and the result is null when sections are
            // missing or nothing matches.
            internal string StrakeName => LongModelinglModel.Instance.SectionList?.SelectMany(p => p.StrakeList ?? new List<StrakeModel>()).FirstOrDefault(p => p.StrakeID.Value == strake.StrakeID.Value)?.StrakeName.Value;
            // The getter wraps TnetReq itself, and the setter copies only the number into TnetReq.
            internal AttributeValue t_specialReq { get => new AttributeValue(strake.TnetReq); set => value.CopyTo(strake.TnetReq); }
            internal AttributeValue Total_t_wastage => new AttributeValue(strake.CorrosionAddition);
            internal double TotalNetThickness { get => strake.TgrsReq.Value; set => strake.TgrsReq.Value = value; }
            // When StrakeIM is null, a new empty collection is returned on each call and is not
            // attached to the strake.
            internal ObservableCollectionExtention<StrakeIntermediate> IntermediateCollection => strake.StrakeIM ?? new ObservableCollectionExtention<StrakeIntermediate>();
            // This is false both when StrakeIM is null and when it is empty.
            internal bool FirstPanelExists => strake.StrakeIM?.Count > 0;
            internal AttributeValue FirstPanelThickness => new AttributeValue(strake.StrakeIM?.FirstOrDefault()?.Treq);
            // Only the Composite children of TnetReq are returned, and the sequence is empty when
            // it has no children.
            internal IEnumerable<Composite> CompositeSourceCollection => strake.TnetReq.Children?.OfType<Composite>() ?? Enumerable.Empty<Composite>();
            internal bool HasErrorOccured { get => strake.IsAssessmentFailed.Value; set => strake.IsAssessmentFailed.Value = value; }
        }

        /// <summary>An EPP's special thickness and the inputs that explain it.</summary>
        extension(StrakeIntermediate intermediate)
        {
            internal AttributeValue t_specialReq { get => new AttributeValue(intermediate.Treqspl); set => value.CopyTo(intermediate.Treqspl); }
            internal List<Composite> AverageComposite
            {
                // This is null when Treqspl has no children.
                get => intermediate.Treqspl.Children?.OfType<Composite>().ToList();
                // Only assigning null has an effect, which is to clear Treqspl's Body. A non-null
                // list is ignored.
                set { if (value == null) intermediate.Treqspl.Body = null; }
            }

            // The strake's special thickness is added as a calculation under this intermediate's
            // Treqspl, with the unit mm.
            internal void AveragingPanelToAverage(double strakeSpecialThickness)
                => intermediate.Treqspl.AddCalculation(new DataAttribute<double>(strakeSpecialThickness, "Required net thickness due to special requirements of the strake, t-spl", "mm"));

            internal void CompositeList(Composite input, string reference, string note)
            {
                // Inputs that are not IDataAttribute are skipped without adding anything.
                if (input is IDataAttribute attribute)
                    intermediate.Treqspl.AddCalculation(attribute, reference, note);
            }
        }
    }
}
