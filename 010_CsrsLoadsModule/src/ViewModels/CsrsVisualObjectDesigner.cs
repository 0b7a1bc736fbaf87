using System;
using System.Collections.Generic;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The objects of the loads drawing the user selected (written from its callers): the
    /// selected holds, where they lie (between two frames) and which compartment they are; the
    /// drawing redraws them on Update.
    /// </summary>
    public class CsrsVisualObjectDesigner
    {
        private static readonly CsrsVisualObjectDesigner s_instance = new CsrsVisualObjectDesigner();

        public static CsrsVisualObjectDesigner Instance
        {
            get { return s_instance; }
        }

        public int ForeFrame { get; private set; }
        public int AftFrame { get; private set; }
        public int CompartmentIndex { get; private set; }
        public IList<object> SelectedObjects { get; private set; } = new List<object>();

        /// <summary>Raised when the selection is to be drawn again.</summary>
        public event EventHandler Updated;

        public void RedrawSelectedObjects(int foreFrame, int aftFrame, int compartmentIndex, IList<object> selectedObjects)
        {
            ForeFrame = foreFrame;
            AftFrame = aftFrame;
            CompartmentIndex = compartmentIndex;
            SelectedObjects = selectedObjects;
        }

        public void Update()
        {
            Updated?.Invoke(this, EventArgs.Empty);
        }
    }
}
