using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// FrameSpacing as the built parts use it (a frame spacing range of the frame table). (FrameSpacing.cs belongs to another version of the program: it rests on
    /// FrameRangeValidator, Root.BasicData, FrameTableModel.FrameTable known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FrameSpacing : Frame
    {
        private NDataAttribute<double> m_spacing;

        public FrameSpacing()
        {
            m_spacing = RegisterNewNullProperty<double>("Spacing", ValidateData, "Frame spacing", "mm");
        }

        /// <summary>
        /// The frame spacing of the range.
        /// </summary>
        public NDataAttribute<double> Spacing
        {
            get { return m_spacing; }
            set { m_spacing = value; }
        }
    }
}
