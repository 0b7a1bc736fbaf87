using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Frame properties of one FE model.
    /// </summary>
    [Serializable]
    public class FramePropertyDataModel : BaseItem
    {
        /// <summary>
        /// The FE model the frame property belongs to.
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// The frame the properties are for, its distance from AP (m), and whether the FE model
        /// has the frame.
        /// </summary>
        public int FrameNumber { get; set; }

        public double FrameDistance { get; set; }

        public bool IsFrameOnFEModel { get; set; }

        /// <summary>
        /// Whether the frame is a web frame, and whether it is a fractional frame (the boundary
        /// constraint check takes only whole web frames).
        /// </summary>
        public bool IsWebFrame { get; set; }

        public bool IsFractional { get; set; }

    }
}
