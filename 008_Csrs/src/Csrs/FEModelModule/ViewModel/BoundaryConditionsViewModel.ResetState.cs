/*
 * Builds the forward and aft boundary constraints from the model's bulkhead web frames, and saves
 * both bulkhead reset states. For each end, SetResetState puts the frame's web thickness into the
 * matching ResetConditions bulkhead, lets the Apply*Reset call derive reset values, then passes
 * them to CreateBoundaryCondition.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using MessageBoxResult = Xceed.Wpf.Toolkit.MessageBoxResult;
using Csrs.Stage2.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class BoundaryConditionsViewModel : BaseViewModel
    {
        /// <summary>
        /// Forward uses the first model frame listed in BulkheadWebFrames, aft the last. For
        /// example, model frames 10 to 13 with web frames 11 and 13 give 11 and 13; a single match
        /// gives both ends the same frame. First and Last throw if no model frame is a web frame.
        /// </summary>
        private void SetResetState()
        {
            int frmNo = 0;
            int att = 0;
            double cttt = 0;
            double ett = 0;
            double gtt = 0;
            if (ModelFrameNumbers.Any())
            {
                IEnumerable<int> newWebFrames = BulkheadWebFrames;
                frmNo = ModelFrameNumbers.First(i => newWebFrames.Contains(i));
                FramePropertyDataModel framePropertyDataModel = FrameProperties.Where(s => s.FrameNumber == frmNo).FirstOrDefault();
                if (framePropertyDataModel != null)
                {
                    // Only one end gets a default node id: forward when IsForeMost, aft otherwise,
                    // and the other keeps 0.
                    if (IsForeMost)
                        att = DefaultFwdNodeId.HasValue ? DefaultFwdNodeId.Value : 0;
                    cttt = Convert.ToDouble(framePropertyDataModel.FWEBTHICK);
                    ett = Convert.ToDouble(framePropertyDataModel.FWEBHT) * 0.04;
                    gtt = Convert.ToDouble(framePropertyDataModel.FFLANGEWIDTH) * 0.0125;
                    ResetConditions.ForwardBulkHead.PlateThickness = cttt;
                    ApplyForwardReset(ResetConditions.ForwardBulkHead);
                }
                // Built even when no property row matched, with node 0, thickness 0 and whatever
                // reset values ForwardBulkHead already holds.
                BoundaryConditionsDataModel.ForeConstraints = CreateBoundaryCondition(frmNo, att, cttt, Convert.ToDouble(ResetConditions.ForwardBulkHead.PlateThicknessForReset), Convert.ToDouble(ResetConditions.ForwardBulkHead.StiffenerOverlapForReset));
                // Cleared so the aft end passes zeros, not forward values, when its frame has no
                // property row.
                frmNo = 0;
                att = 0;
                cttt = 0;
                ett = 0;
                gtt = 0;
                frmNo = ModelFrameNumbers.Last(i => newWebFrames.Contains(i));
                FramePropertyDataModel framePropertyDataModel1 = FrameProperties.Where(s => s.FrameNumber == frmNo).FirstOrDefault();
                if (framePropertyDataModel1 != null)
                {
                    if (!IsForeMost)
                        att = DefaultAftNodeId.HasValue ? DefaultAftNodeId.Value : 0;
                    cttt = Convert.ToDouble(framePropertyDataModel1.FWEBTHICK);
                    ett = Convert.ToDouble(framePropertyDataModel1.FWEBHT) * 0.04;
                    gtt = Convert.ToDouble(framePropertyDataModel1.FFLANGEWIDTH) * 0.0125;
                    ResetConditions.AftBulkHead.PlateThickness = cttt;
                    ApplyAftReset(ResetConditions.AftBulkHead);
                    // The derived reset values replace the web-height and flange-width products
                    // before they are passed on.
                    ett = Convert.ToDouble(ResetConditions.AftBulkHead.PlateThicknessForReset);
                    gtt = Convert.ToDouble(ResetConditions.AftBulkHead.StiffenerOverlapForReset);
                }
                BoundaryConditionsDataModel.AftConstraints = CreateBoundaryCondition(frmNo, att, cttt, ett, gtt);
            }
        }

        private void SaveComputedState()
        {
            ResetConditions.ForwardBulkHead.Save();
            ResetConditions.AftBulkHead.Save();
        }
    }
}
