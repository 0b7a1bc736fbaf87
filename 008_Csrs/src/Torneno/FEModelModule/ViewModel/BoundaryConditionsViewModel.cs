using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Linq;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class BoundaryConditionsViewModel:BaseViewModel
    {
        
        public BoundaryConditionsDataModel BoundaryConditionsDataModel { get; set; }
        /// <summary>
        /// Sets the intercostal frame numbers on the given defaults model and assigns its aft and
        /// forward constraints to the screen; when FrameNumbers is empty, nothing is changed.
        /// </summary>
        private void BCDefaultValues(BoundaryConditionsDataModel GetBCdefaultValues)
        {
            int frmNo = 0;
            if (FEModelDataManager.Instance.FrameNumbers.Any())
            {
                var newWebFrames = WebFrameDataManager.Instance.WebFrameLocations.GetWebFrame(FrameType.Web).Select(f => f.FrameID.Value);
                // First throws when no frame number is a web frame; the Any check above only
                // covers an empty FrameNumbers list, not one without web frames.
                frmNo = FEModelDataManager.Instance.FrameNumbers.First(x => newWebFrames.Contains(x));
                if (AllFrames.FirstOrDefault(m => m.frmNo == frmNo) != null)
                {
                    GetBCdefaultValues.AFTConstraints.IntercostalFrameNo.Value = frmNo;
                    AFTBoundaryConstraints = GetBCdefaultValues.AFTConstraints;
                }
                frmNo = 0;
                // Forward takes the last frame number that is a web frame and aft takes the first,
                // so with a single matching web frame both sides use the same frame.
                frmNo = FEModelDataManager.Instance.FrameNumbers.Last(x => newWebFrames.Contains(x));
                // The forward side looks the frame up in FrameProperties, while the aft side uses
                // AllFrames, so each side can be skipped on its own when its frame is not found.
                if (FramePropertyDataManager.Instance.FrameProperties.FirstOrDefault(m => m.frmNo == frmNo)!=null)
                {
                    GetBCdefaultValues.AFWDConstraints.IntercostalFrameNo.Value = frmNo;
                    AFWDBoundaryConstraints = GetBCdefaultValues.AFWDConstraints;
                }
            }
        }

       

        private void InitialValuesOfBcAFTValue(BoundaryConstraints bcInitialAFDValues)
        {
            var newWebFrames = WebFrameDataManager.Instance.WebFrameLocations.GetWebFrame(FrameType.Web).Select(f => f.FrameID.Value);
            int aftFrmNo = FEModelDataManager.Instance.FrameNumbers.First(x => newWebFrames.Contains(x));
            var frameProperty = AllFrames.Where(m => m.frmNo == aftFrmNo).FirstOrDefault();
            if(frameProperty!=null)
            {
                bcInitialAFDValues.Theta_AxialPosition.Value = frameProperty.Location.Value;
                bcInitialAFDValues.V_ShearDisplacement.NullableValue = frameProperty.V_ShearDisplacement.Value;
                // Frame values are scaled when copied, for example a fixed angle of 25 becomes 1.0
                // and a dummy value of 80 becomes 1.0.
                bcInitialAFDValues.Gamma_FixedAngle.Value = frameProperty.Gamma_FixedAngle.Value * 0.04;
                bcInitialAFDValues.Phi_Dummy.Value = frameProperty.Phi_Dummy.Value * 0.0125;
            }
            else
            {
                bcInitialAFDValues.Theta_AxialPosition.Value = 0;
                bcInitialAFDValues.V_ShearDisplacement.NullableValue = null;
                bcInitialAFDValues.Gamma_FixedAngle.Value = 0;
                bcInitialAFDValues.Phi_Dummy.Value = 0;
            }
        }

        private void InitialValuesOfBcFWDValue(BoundaryConstraints bcInitialFWDValues)
        {
            var newWebFrames = WebFrameDataManager.Instance.WebFrameLocations.GetWebFrame(FrameType.Web).Select(f => f.FrameID.Value);
            int AFWDFrmNo = FEModelDataManager.Instance.FrameNumbers.Last(x => newWebFrames.Contains(x));
            var frameProperty = AllFrames.Where(m => m.frmNo == AFWDFrmNo).FirstOrDefault();
            if (frameProperty != null)
            {
                bcInitialFWDValues.Theta_AxialPosition.Value = frameProperty.Location.Value;
                bcInitialFWDValues.V_ShearDisplacement.NullableValue = frameProperty.V_ShearDisplacement.Value;
                // In view-only mode the forward angle and dummy values are left as they are; only
                // location and shear displacement are refreshed.
                if (!isViewOnly)
                {
                    bcInitialFWDValues.Gamma_FixedAngle.Value = frameProperty.Gamma_FixedAngle.Value * 0.04;
                    bcInitialFWDValues.Phi_Dummy.Value = frameProperty.Phi_Dummy.Value * 0.0125;
                }
            }
            else
            {
                bcInitialFWDValues.Theta_AxialPosition.Value = 0;
                // With no matching frame, the forward web frame is written to the screen's own
                // model from BcAFD, or 0, rather than to the object passed in.
                BoundaryConditionsDataModel.AFWDConstraints.WebFrame.FrameNo = ((BcAFD.HasValue) ? BcAFD.Value : 0);
                bcInitialFWDValues.V_ShearDisplacement.NullableValue = null;
                bcInitialFWDValues.Gamma_FixedAngle.Value = 0;
                bcInitialFWDValues.Phi_Dummy.Value = 0;
            }
        }

        /// <summary>
        /// Returns true only when the intercostal frame, web frame, shear displacement, angle and
        /// dummy values match the defaults on both the aft and forward sides.
        /// </summary>
        private bool BoundyConditioncheckWithDefault(BoundaryConditionsDataModel DefaultBC)
        {
            int webFrameNo = 0;
            // Outside view-only mode the web frame is compared against 0, so any stored web frame
            // counts as a change.
            if (isViewOnly)
                webFrameNo = (BcAFT.HasValue) ? BcAFT.Value : 0;
            if (DefaultBC.AFTConstraints.IntercostalFrameNo.Value == BoundaryConditionsDataModel.AFTConstraints.IntercostalFrameNo.Value && webFrameNo == BoundaryConditionsDataModel.AFTConstraints.WebFrame.FrameNo && DefaultBC.AFTConstraints.V_ShearDisplacement.Value == BoundaryConditionsDataModel.AFTConstraints.V_ShearDisplacement.Value && DefaultBC.AFTConstraints.Gamma_FixedAngle.Value == BoundaryConditionsDataModel.AFTConstraints.Gamma_FixedAngle.Value && DefaultBC.AFTConstraints.Phi_Dummy.Value == BoundaryConditionsDataModel.AFTConstraints.Phi_Dummy.Value)
            {
                webFrameNo = 0;
                if (isViewOnly)
                    webFrameNo = (BcAFT.HasValue) ? BcAFT.Value : 0;
                if (DefaultBC.AFWDConstraints.IntercostalFrameNo.Value == BoundaryConditionsDataModel.AFWDConstraints.IntercostalFrameNo.Value && webFrameNo == BoundaryConditionsDataModel.AFWDConstraints.WebFrame.FrameNo && DefaultBC.AFWDConstraints.V_ShearDisplacement.Value == BoundaryConditionsDataModel.AFWDConstraints.V_ShearDisplacement.Value && DefaultBC.AFWDConstraints.Gamma_FixedAngle.Value == BoundaryConditionsDataModel.AFWDConstraints.Gamma_FixedAngle.Value && DefaultBC.AFWDConstraints.Phi_Dummy.Value == BoundaryConditionsDataModel.AFWDConstraints.Phi_Dummy.Value)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
