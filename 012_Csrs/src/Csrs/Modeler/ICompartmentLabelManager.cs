/*
 * Each compartment space maps to one text label, which is held both in the section's viewport
 * labels and in its compartment label list. Only longitudinal sections get a manager, so callers
 * must handle a null one. Adding a label for a space that already has one replaces it.
 * ReloadLoadLabel clears every label and then labels each space currently in the section's space
 * list.
 */
using System.Collections.Generic;
using System.Drawing;
using devDept.Geometry;
using System.Linq;
using devDept.Eyeshot.Labels;

namespace Csrs.Modeler
{
    /// <summary>
    /// Keeps the labels of a section's compartments (closed spaces), placed inside each space by
    /// SectionGeometry.AddLabelsforCompartment (written from the callers in SectionGeometry).
    /// </summary>
    internal abstract class ICompartmentLabelManager
    {
        /// <summary>
        /// Any section that is not longitudinal gets null rather than a manager.
        /// </summary>
        internal static ICompartmentLabelManager GetCompartmentLabelManager(SectionGeometry section, bool isLongitudinal) =>
            isLongitudinal ? new LongCompartmentLabelManager(section) : null;

        public abstract int Count { get; }
        public abstract void AddCompartmentLabel(LongSpace space);
        public abstract void ShowLabel(bool show);
        /// <summary>Labels again the spaces the section holds now.</summary>
        public abstract void ReloadLoadLabel();
    }

    internal class LongCompartmentLabelManager : ICompartmentLabelManager
    {
        private readonly SectionGeometry m_section;
        private readonly Dictionary<LongSpace, Label> m_labels = new Dictionary<LongSpace, Label>();

        internal LongCompartmentLabelManager(SectionGeometry section)
        {
            m_section = section;
        }

        public override int Count => m_labels.Count;

        /// <summary>The space's id at its centroid (or at the middle of its box).</summary>
        public override void AddCompartmentLabel(LongSpace space)
        {
            // Re-adding a space first takes its old label out of the viewport, so the space is not
            // drawn with two ids.
            if (m_labels.TryGetValue(space, out Label old))
                m_section.m_viewPort.Labels.Remove(old);
            // A null BoxMin means the space's box has not been computed yet; Regen fills BoxMin
            // and BoxMax, which the fallback position below needs.
            if (space.BoxMin == null)
                space.Regen(0.01);
            // Without a centroid the label sits at the middle of the box: for Y from 0 to 10 and Z
            // from 2 to 6 it goes at (0, 5, 4).
            var at = space.Centroid ?? new Point3D(0, (space.BoxMin.Y + space.BoxMax.Y) / 2, (space.BoxMin.Z + space.BoxMax.Z) / 2);
            var label = new TextOnly(at, space.SpaceID.ToString(), new Font("Tahoma", 8), Color.Black, ContentAlignment.MiddleCenter);
            m_labels[space] = label;
            m_section.m_CompartmentLabels.Add(label);
            m_section.m_viewPort.Labels.Add(label);
        }

        public override void ShowLabel(bool show) => m_labels.Values.ToList().ForEach(l => l.Visible = show);

        public override void ReloadLoadLabel()
        {
            // Each label leaves both the viewport and the section's list before the dictionary is
            // cleared, so no stale label remains on screen.
            foreach (var label in m_labels.Values)
            {
                m_section.m_viewPort.Labels.Remove(label);
                m_section.m_CompartmentLabels.Remove(label);
            }
            m_labels.Clear();
            // If the section holds no spaces, no labels are left.
            m_section.m_spaceLst.ForEach(AddCompartmentLabel);
        }
    }
}
