/*
 * Adds a parameterless void delegate type to the viewport, and a plain class pairing a Start–End
 * span of doubles with an Eyeshot layer.
 */
using devDept.Eyeshot;
using System.Windows.Controls;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport : UserControl , IFrameSketcher
    {
        private delegate void PropChngDelagte();
    }

    public partial class WebFrameRange
    {
        public WebFrameRange()
        {
            
        }

        /// <summary>
        /// The setters accept any values, and Start and End are never compared with each other.
        /// </summary>
        public double Start { get; set; }
        public double End { get; set; }

        public Layer layer { get; set; }
    }
}
