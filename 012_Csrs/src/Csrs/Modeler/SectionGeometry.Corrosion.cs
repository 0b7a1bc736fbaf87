using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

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
    }
}
