/*
 * Each end-point position gets one name label, placed at the midpoint of its length and added to
 * the viewport hidden. ShowEPPLabel then sets that label's visibility and colour: red when
 * highlighted, medium sea green otherwise. Only longitudinal sections get a manager, so callers
 * must handle a null one.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Labels;

namespace Csrs.Modeler
{
    /// <summary>
    /// Keeps the name labels of a section's end-point positions (EPPs), one per EPP at its middle
    /// (written from the callers in SectionGeometry, like the strake and node label managers).
    /// </summary>
    internal abstract class IEPPLabelManager
    {
        /// <summary>
        /// Any section that is not longitudinal gets null.
        /// </summary>
        internal static IEPPLabelManager GetEPPLabelManager(SectionGeometry section, bool isLongitudinal, int eppLayer1, int eppLayer2) =>
            isLongitudinal ? new LongEPPLabelManager(section) : null;

        public abstract int Count { get; }
        public abstract void AddEPPLabel(EndPointPosition epp);
        public abstract void ShowEPPLabel(EndPointPosition epp, bool show, bool highlight);
        public abstract void ShowLabel(bool show);
        /// <summary>
        /// Labels are created hidden, so the show step must follow the add for the label to appear.
        /// </summary>
        public void AddLabelForEpp(EndPointPosition epp, bool show, bool highlight)
        {
            AddEPPLabel(epp);
            ShowEPPLabel(epp, show, highlight);
        }
        /// <summary>
        /// Every label is made visible, whatever modes holds.
        /// </summary>
        public void FillLabels(DisplayModes modes) => ShowLabel(true);
    }

    internal class LongEPPLabelManager : IEPPLabelManager
    {
        private readonly SectionGeometry m_section;
        private readonly Dictionary<EndPointPosition, TextOnly> m_labels = new Dictionary<EndPointPosition, TextOnly>();

        internal LongEPPLabelManager(SectionGeometry section)
        {
            m_section = section;
        }

        public override int Count => m_labels.Count;

        public override void AddEPPLabel(EndPointPosition epp)
        {
            // The parameter is taken at half the arc length, so an EPP 400 long gets its label 200
            // along from its start.
            epp.GetParamFromLength(epp.Length() / 2, out double middle);
            // Re-adding an EPP removes its previous label from the viewport first.
            if (m_labels.TryGetValue(epp, out TextOnly old))
                m_section.m_viewPort.Labels.Remove(old);
            var label = new TextOnly(epp.PointAt(middle), epp.EppLabel, new Font("Tahoma", 7), Color.MediumSeaGreen) { Visible = false };
            m_labels[epp] = label;
            m_section.m_viewPort.Labels.Add(label);
        }

        public override void ShowEPPLabel(EndPointPosition epp, bool show, bool highlight)
        {
            // A null EPP, or one that was never labelled, is ignored.
            if (epp != null && m_labels.TryGetValue(epp, out TextOnly label))
            {
                label.Visible = show;
                label.Color = highlight ? Color.Red : Color.MediumSeaGreen;
            }
        }

        public override void ShowLabel(bool show) => m_labels.Values.ToList().ForEach(l => l.Visible = show);
    }
}
