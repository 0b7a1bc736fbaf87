using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    /// <summary>
    /// The corrosion sub-strake steps of the section (written from their callers in the
    /// corrosion pieces of SectionGeometry).
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>The sub-strakes the strakes were split into, by sub-strake id.</summary>
        internal Dictionary<int, LongStrake> SplitStrakesIntoSubStrakeForRenewals()
        {
            var result = new Dictionary<int, LongStrake>();
            foreach (LongStrake sub in LongStrakeList.Values.SelectMany(p => p).Where(p => p.SubStrakes != null).SelectMany(p => p.SubStrakes))
                result[sub.StrakeId] = sub;
            return result;
        }

        /// <summary>The corrosion addition of the outer shell strakes (the largest one), taken for the aft, midship and forward parts alike.</summary>
        private static double GetShellCorrosionThickness(SectionModel section) =>
            section?.StrakeList.Where(p => p.MemberType.Value == StrakeTypes.SideShell || p.MemberType.Value == StrakeTypes.Bottom || p.MemberType.Value == StrakeTypes.Bilge || p.MemberType.Value == StrakeTypes.Keel)
                .Select(p => p.CorrosionAddition.Value).DefaultIfEmpty(0).Max() ?? 0;

        internal double GetShellCorrosionThicknessAft(SectionModel section) => GetShellCorrosionThickness(section);
        internal double GetShellCorrosionThicknessMidship(SectionModel section) => GetShellCorrosionThickness(section);
        internal double GetShellCorrosionThicknessFwd(SectionModel section) => GetShellCorrosionThickness(section);

        /// <summary>The ship's rule length (mm); false when the principal particulars give none.</summary>
        internal bool GetLengthofship(SectionModel section, out double lengthOfShip)
        {
            lengthOfShip = m_ppModel == null ? 0 : m_ppModel.RuleLength.Value * 1000;
            return lengthOfShip > 0;
        }

        /// <summary>
        /// Splits the section's strakes into corrosion sub-strakes at the deck, the scantling
        /// draught and the ballast draught (SetStrakeListToSplit does the split).
        /// </summary>
        internal void SplitStrakesIntoSubStrakeForCorrosion(SectionModel section, double shellThicknessAft, double shellThicknessMidship, double shellThicknessFwd,
            double draft, double depth, bool lengthKnown, double lengthOfShip)
        {
            bool doubleBottom = GetMinZIfdblbtmBottm(section, out double innerBottomHeight);
            double ballast = m_ppModel == null ? 0 : m_ppModel.BallastDraught.Value * 1000;
            SetStrakeListToSplit(section, GetMaxYOfDeck(section), GetMinZOfDeck(section), GetMaxZofDeck(section), draft, ballast, doubleBottom, innerBottomHeight);
        }

        /// <summary>Numbers the section's sub-strakes anew in order of their Y, after the last strake id.</summary>
        internal void ReorderCorrosionSubStrakeIdBasedOnYaxisAndAssetNumber(SectionModel section)
        {
            if (section == null)
                return;
            int next = section.StrakeList.Select(p => p.StrakeID.Value).DefaultIfEmpty(0).Max() + 1;
            foreach (StrakeModel sub in section.StrakeList.Where(p => p.SubStrake != null).SelectMany(p => p.SubStrake).OrderBy(p => Math.Min(p.StartY.Value, p.EndY.Value)))
                sub.StrakeID.Value = next++;
        }

        /// <summary>The next free strake id of the section: one past the largest id of its strakes and their sub-strakes.</summary>
        internal int GetNextStrakeId(SectionModel section)
        {
            if (section == null || section.StrakeList == null)
                return 1;
            return section.StrakeList.Select(p => p.StrakeID.Value)
                .Concat(section.StrakeList.Where(p => p.SubStrake != null).SelectMany(p => p.SubStrake).Select(p => p.StrakeID.Value))
                .DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>A new corrosion sub-strake of the strake with the given id, in the given compartment (its curves are given by AddSubStrakeWithCurve).</summary>
        private LongStrake GetCorrosionSubStrake(int compartmentId, int strakeId, List<int> combinedCompartmentIds, StrakeTypes strakeType)
        {
            var parent = LongStrakeList.Values.SelectMany(p => p).FirstOrDefault(p => p.StrakeId == strakeId);
            var sub = new LongStrake(parent?.GeometryId ?? 0, strakeId, parent?.InputMethod ?? EnumInputMethod.UserInput, strakeType);
            sub.CompartmentID = compartmentId;
            if (combinedCompartmentIds != null)
                sub.CombinedCompartmentsIDs.AddRange(combinedCompartmentIds);
            sub.SetStrakeRegion(StrakeRegions.NotAssigned);
            return sub;
        }

        /// <summary>A new piece of the parent strake under the given id (its curves are given by AddSubStrakeWithCurve).</summary>
        private LongStrake CreateLongStrake(LongStrake reference, int strakeId, LongStrake parent, StrakeTypes strakeType)
        {
            var source = reference ?? parent;
            return new LongStrake(source.GeometryId, strakeId, source.InputMethod, strakeType);
        }

        /// <summary>Gives the piece the curve it covers (the curves of a composite curve one by one).</summary>
        private void AddSubStrakeWithCurve(LongStrake strake, ICurve curve)
        {
            if (strake == null || curve == null)
                return;
            strake.CurveList.Clear();
            if (curve is CompositeCurve composite)
                strake.CurveList.AddRange(composite.CurveList);
            else
                strake.CurveList.Add(curve);
        }

        /// <summary>Gives a piece the region its height puts it in (the 3 m and 1/3 depth polygons); NotIdentified when it lies in neither.</summary>
        private void UpdateListByZ(LongStrake strake)
        {
            strake.SetStrakeRegion(StrakeRegions.NotIdentified);
            SubStrakeCurveRegion(strake);
        }

        /// <summary>The section's longitudinal bulkhead strakes (split at the scantling and ballast draughts).</summary>
        private List<StrakeModel> GetLongitudinalBhdBetweenTscAndTbal(SectionModel section)
        {
            var types = new[] { StrakeTypes.LongitudinalBulkhead, StrakeTypes.SideLongitudinalBulkhead, StrakeTypes.LongitudinalBhdPort, StrakeTypes.LongitudinalBhdStbd, StrakeTypes.LongitudinalBulkheadPlating };
            return section.StrakeList.Where(p => p.MemberType.Value.HasValue && types.Contains(p.MemberType.Value.Value)).ToList();
        }

        /// <summary>The outline of the outer shell (bottom and side shell strakes, centreline strakes left out).</summary>
        private CompositeCurve m_outerLongitudinalPolygon;

        /// <summary>Builds the outline of the outer shell the region tests read (bottom and side shell strakes, in order).</summary>
        private void CreateOuterLongitudinalPolygonToIdentifyNfrlBtmVoids(SectionModel section)
        {
            var outline = new CompositeCurve();
            CreateCompositeCurve(section, StrakeTypes.Bottom, outline, true);
            CreateCompositeCurve(section, StrakeTypes.SideShell, outline, true);
            if (outline.CurveList.Count > 0)
                outline.SortAndOrient();
            m_outerLongitudinalPolygon = outline;
        }

        /// <summary>
        /// Puts the split strakes' sub-strakes in the section: each sub-strake other than the strake
        /// itself joins the section's sub-strake list, and its id is listed under its parent's id.
        /// </summary>
        private void AddSplittedStrakesToSection(List<StrakeModel> splitStrakes, SectionModel section, double breadth)
        {
            foreach (var parent in splitStrakes)
            {
                var children = parent.SubStrake.Where(p => p != parent).ToList();
                section.ChildListUnderStrake[parent.StrakeID.Value] = children.Select(p => p.StrakeID.Value).ToList();
                foreach (var child in children)
                {
                    child.Section = section;
                    if (!section.SubStrakeList.Contains(child))
                        section.SubStrakeList.Add(child);
                }
            }
        }

        /// <summary>Each sub-strake of a split strake takes its parent's metal loss (thickness, material and corrosion addition).</summary>
        private void AssignMetalLossCrossToSection(List<StrakeModel> splitStrakes, SectionModel section)
        {
            foreach (var parent in splitStrakes)
                foreach (var child in parent.SubStrake.Where(p => p != parent))
                {
                    child.Thickness.Value = parent.Thickness.Value;
                    child.Material.Value = parent.Material.Value;
                    child.CorrosionAddition.Value = parent.CorrosionAddition.Value;
                }
        }

        /// <summary>The sub-strakes (the strake itself left out) of the section's strakes.</summary>
        private List<StrakeModel> GetChildStrakes(SectionModel section) =>
            section.StrakeList.Where(p => p.SubStrake != null).SelectMany(p => p.SubStrake.Where(c => c != p)).ToList();
    }

    /// <summary>The point a strake is split at, and the test for the piece that spans its height.</summary>
    internal class SplitInfo
    {
        internal Point3D[] _splitPt;

        /// <summary>The piece reaches from below the split point to above it.</summary>
        internal bool SpansSplitZ(LongStrake piece)
        {
            if (piece?.Vertices == null || !piece.Vertices.Any() || _splitPt == null || _splitPt.Length == 0)
                return false;
            double z = _splitPt[0].Z;
            return piece.Vertices.Min(p => p.Z) <= z && piece.Vertices.Max(p => p.Z) >= z;
        }
    }
}
