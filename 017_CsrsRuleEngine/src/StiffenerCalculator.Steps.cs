using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;

namespace Csrs.RuleEngine
{
    public partial class StiffenerCalculator
    {
        static int s_lastId;

        /// <summary>The calculator's own number, under which its constructor's section steps keep their results.</summary>
        public int Id { get; } = Interlocked.Increment(ref s_lastId);

        /// <summary>The display text of a loading condition's name.</summary>
        private string GetDisplayName(string key) => Csrs.Common.CsrsFrameworkHelper.GetDisplayName(key);

        /// <summary>
        /// The required net modulus of an S+D load set: the largest of its load cases' ("Required net modulus
        /// in Load case ..."), each load case listed under it (as DynamicMaxThickness does for the thickness).
        /// </summary>
        private void MaxSectionModulus(IDataAttribute loadSet, ref DataAttribute<double> loadSetModulus)
        {
            loadSetModulus.DisplayName = loadSetModulus.DisplayName + " (S+D load scenario)";
            var moduli = new List<double>();
            foreach (IDataAttribute loadCase in loadSet.Tags)
            {
                loadSetModulus.AddTag(loadCase, "", "");
                if (loadCase.DisplayName.StartsWith("Required net modulus in Load case"))
                    moduli.Add(System.Convert.ToDouble(loadCase.ID));
            }
            if (moduli.Count > 0)
                loadSetModulus.Value = moduli.Max();
        }
    }

    /// <summary>
    /// The effective bending and shear spans of the stiffeners (Pt 1 Ch 3 Sec 7, 1.1.2/1.1.3), with the
    /// curvature radius of the section's plating the calculator sets on it.
    /// </summary>
    public class EffectiveBendAndShearSpan
    {
        public double BeamCurvature { get; set; }
    }

    /// <summary>The geometry queries of the model items.</summary>
    public static class Geometry
    {
        /// <summary>The tightest curvature radius of the plating of a section (its strakes' radii; 0 where all are flat).</summary>
        public static double ItemCurvatureRadius(int sectionId)
        {
            var radii = LongModelinglModel.Instance.GetSection(sectionId)?.Strakes?.Where(s => s.Radius != null && s.Radius.Value > 0).Select(s => s.Radius.Value).ToList();
            return radii == null || radii.Count == 0 ? 0 : radii.Min();
        }
    }

    /// <summary>
    /// The structural response a stiffener calculator works on: the local scantling results of the
    /// stiffeners of its section, kept under the calculator's Id.
    /// </summary>
    public static class StructuralResponseModel
    {
        internal static readonly Dictionary<int, List<LSStiffener>> Responses = new Dictionary<int, List<LSStiffener>>();

        public static void CalculateStructuralResponse(int id, SectionModel section)
        {
            var ids = new HashSet<int>(section.StiffenersList.Select(s => s.StiffenerID.Value));
            lock (Responses)
                Responses[id] = LocalScantlingResultsModel.Instance.LSStiffeners.Where(s => ids.Contains(s.StiffenerID.Value)).ToList();
        }

        /// <summary>The largest of a result over the stiffeners under a calculator's Id, kept in results under that Id.</summary>
        internal static void Largest(int id, Dictionary<int, double> results, System.Func<LSStiffener, double> result)
        {
            List<LSStiffener> stiffeners;
            lock (Responses)
                Responses.TryGetValue(id, out stiffeners);
            lock (results)
                results[id] = stiffeners == null || stiffeners.Count == 0 ? 0 : stiffeners.Max(result);
        }
    }

    /// <summary>The largest required net web thickness (mm) of the stiffeners under a calculator's Id.</summary>
    public static class RequiredThicknessModel
    {
        public static readonly Dictionary<int, double> RequiredThickness = new Dictionary<int, double>();

        public static void CalculateRequiredThickness(int id)
        {
            StructuralResponseModel.Largest(id, RequiredThickness, s => s.TwnetReq.Value);
        }
    }

    /// <summary>The largest required net section modulus (cm3) of the stiffeners under a calculator's Id.</summary>
    public static class SectionModulusModel
    {
        public static readonly Dictionary<int, double> RequiredSectionModulus = new Dictionary<int, double>();

        public static void CalculateRequiredSectionModulus(int id)
        {
            StructuralResponseModel.Largest(id, RequiredSectionModulus, s => s.SMnetReq.Value);
        }
    }

    /// <summary>A value as a node of a result tree.</summary>
    internal static class AttributeCreation
    {
        public static DataAttribute<T> CreateAttribute<T>(this T value, string description, string unit) => new DataAttribute<T>(value, description, unit);
    }
}

namespace Csrs.Log
{
    /// <summary>The rule engine's log entries, in the program's log.</summary>
    internal static class CsrsLogger
    {
        public static void AddLogEntry(string message, System.Exception exception, Csrs.Common.CommonEntities.Enumeration.EnumCategory category, Csrs.Common.CommonEntities.Enumeration.EnumPriority priority) =>
            Csrs.Common.CsrsFrameworkHelper.Log(message, exception, category, priority);
    }
}
