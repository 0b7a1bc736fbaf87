using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.DAC;

namespace Csrs.StrengthAssessmentModule.Views
{
    /// <summary>
    /// The model's extent on the yielding screen (its ucModelView): the x range the model's nodes
    /// span, and the frames that lie in it. An x location or frame number entered on the screen is
    /// valid only inside them.
    /// </summary>
    public class YieldingModelView : UserControl
    {
        public Rect m_ModelSRect
        {
            get
            {
                double xMin = 0, xMax = 0;
                new DataAccess().GetModelXRange(ref xMin, ref xMax);
                return new Rect(xMin, 0, xMax - xMin, 0);
            }
        }

        public List<FrameNode> sysFrNodes
        {
            get
            {
                Rect range = m_ModelSRect;
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                return root.FrameLocations.Where(f => f.XLocation >= range.Left && f.XLocation <= range.Right)
                    .Select(f => new FrameNode { frameNumber = f.FrameNumber.Value }).ToList();
            }
        }

        /// <summary>A frame of the model.</summary>
        public class FrameNode
        {
            public int frameNumber;
        }
    }
}
