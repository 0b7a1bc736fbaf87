/*
 * Fills the aft and forward boundary constraints of the view model from frame data, and tests
 * whether the current constraints still equal a default set. The aft end is always taken as the
 * first entry of ModelFrameNumbers that also appears in ModelWebFrames, and the forward end as the
 * last such entry. Frame geometry for either end comes from the FrameProperties record with that
 * frame number; when no record exists, that end is skipped or zeroed. The isViewOnly flag and the
 * nullable BcAFT and BcAFD values change how the forward values are filled and how the default
 * comparison behaves.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Linq;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class BoundaryConditionsViewModel:BaseViewModel
    {
        /// <summary>
        /// Writes the end frame numbers into the given defaults and attaches its constraint objects
        /// to BoundaryConditionsDataModel. An empty ModelFrameNumbers leaves everything unchanged,
        /// but a non-empty list with no web frame makes First or Last throw.
        /// </summary>
        private void BCDefaultValues(BoundaryConditionsDataModel GetBCdefaultValues)
        {
            int frmNo = 0;
            if (ModelFrameNumbers.Any())
            {
                var newWebFrames = ModelWebFrames;
                frmNo = ModelFrameNumbers.First(x => newWebFrames.Contains(x));
                if (FrameProperties.FirstOrDefault(m => m.FrameNumber == frmNo) != null)
                {
                    GetBCdefaultValues.AftConstraints.FrameNumber.Value = frmNo;
                    BoundaryConditionsDataModel.AftConstraints = GetBCdefaultValues.AftConstraints;
                }
                frmNo = 0;
                frmNo = ModelFrameNumbers.Last(x => newWebFrames.Contains(x));
                // The forward side looks the frame up in FrameProperties, while the aft side uses
                // FrameProperties, so each side can be skipped on its own when its frame is not found.
                if (FrameProperties.FirstOrDefault(m => m.FrameNumber == frmNo)!=null)
                {
                    GetBCdefaultValues.ForeConstraints.FrameNumber.Value = frmNo;
                    BoundaryConditionsDataModel.ForeConstraints = GetBCdefaultValues.ForeConstraints;
                }
            }
        }

       

        /// <summary>
        /// Requires at least one model frame number that is a web frame, since First throws
        /// otherwise. The derived values scale the frame record: for example, FWEBHT 500 gives a
        /// shear area of 20, and FFLANGEWIDTH 200 gives a moment of inertia of 2.5.
        /// </summary>
        private void InitialValuesOfBcAFTValue(BoundaryConstraints bcInitialAFDValues)
        {
            var newWebFrames = ModelWebFrames;
            int aftFrmNo = ModelFrameNumbers.First(x => newWebFrames.Contains(x));
            var frameProperty = FrameProperties.Where(m => m.FrameNumber == aftFrmNo).FirstOrDefault();
            if(frameProperty!=null)
            {
                bcInitialAFDValues.DistanceFromAP.Value = frameProperty.FrameDistance;
                bcInitialAFDValues.NeutralAxisHeight.Nvalue = frameProperty.FWEBTHICK;
                bcInitialAFDValues.ShearArea.Value = frameProperty.FWEBHT * 0.04;
                bcInitialAFDValues.MomentOfInertia.Value = frameProperty.FFLANGEWIDTH * 0.0125;
            }
            else
            {
                // With no frame record every value is reset, and the neutral axis height is
                // cleared to null rather than set to zero.
                bcInitialAFDValues.DistanceFromAP.Value = 0;
                bcInitialAFDValues.NeutralAxisHeight.Nvalue = null;
                bcInitialAFDValues.ShearArea.Value = 0;
                bcInitialAFDValues.MomentOfInertia.Value = 0;
            }
        }

        /// <summary>
        /// Mirrors the aft method for the last web frame, except that in view-only mode the shear
        /// area and moment of inertia keep whatever they already hold.
        /// </summary>
        private void InitialValuesOfBcFWDValue(BoundaryConstraints bcInitialFWDValues)
        {
            var newWebFrames = ModelWebFrames;
            int AFWDFrmNo = ModelFrameNumbers.Last(x => newWebFrames.Contains(x));
            var frameProperty = FrameProperties.Where(m => m.FrameNumber == AFWDFrmNo).FirstOrDefault();
            if (frameProperty != null)
            {
                bcInitialFWDValues.DistanceFromAP.Value = frameProperty.FrameDistance;
                bcInitialFWDValues.NeutralAxisHeight.Nvalue = frameProperty.FWEBTHICK;
                if (!isViewOnly)
                {
                    bcInitialFWDValues.ShearArea.Value = frameProperty.FWEBHT * 0.04;
                    bcInitialFWDValues.MomentOfInertia.Value = frameProperty.FFLANGEWIDTH * 0.0125;
                }
            }
            else
            {
                bcInitialFWDValues.DistanceFromAP.Value = 0;
                // Unlike the other assignments, this writes to the model's ForeConstraints rather
                // than the parameter, falling back to BcAFD or 0.
                BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value = ((BcAFD.HasValue) ? BcAFD.Value : 0);
                bcInitialFWDValues.NeutralAxisHeight.Nvalue = null;
                bcInitialFWDValues.ShearArea.Value = 0;
                bcInitialFWDValues.MomentOfInertia.Value = 0;
            }
        }

        /// <summary>
        /// Returns true only when all four compared fields of both ends match the defaults and each
        /// end's frame number equals webFrameNo. A failing aft test skips the forward test
        /// entirely.
        /// </summary>
        private bool BoundyConditioncheckWithDefault(BoundaryConditionsDataModel DefaultBC)
        {
            int webFrameNo = 0;
            // Outside view-only mode webFrameNo stays 0, so an aft frame number of 12 never
            // matches and the method returns false.
            if (isViewOnly)
                webFrameNo = (BcAFT.HasValue) ? BcAFT.Value : 0;
            if (DefaultBC.AftConstraints.FrameNumber.Value == BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value && webFrameNo == BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value && DefaultBC.AftConstraints.NeutralAxisHeight.Value == BoundaryConditionsDataModel.AftConstraints.NeutralAxisHeight.Value && DefaultBC.AftConstraints.ShearArea.Value == BoundaryConditionsDataModel.AftConstraints.ShearArea.Value && DefaultBC.AftConstraints.MomentOfInertia.Value == BoundaryConditionsDataModel.AftConstraints.MomentOfInertia.Value)
            {
                webFrameNo = 0;
                // The forward side is checked against BcAFD, with webFrameNo reset from the aft
                // value just above.
                if (isViewOnly)
                    webFrameNo = (BcAFD.HasValue) ? BcAFD.Value : 0;
                if (DefaultBC.ForeConstraints.FrameNumber.Value == BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value && webFrameNo == BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value && DefaultBC.ForeConstraints.NeutralAxisHeight.Value == BoundaryConditionsDataModel.ForeConstraints.NeutralAxisHeight.Value && DefaultBC.ForeConstraints.ShearArea.Value == BoundaryConditionsDataModel.ForeConstraints.ShearArea.Value && DefaultBC.ForeConstraints.MomentOfInertia.Value == BoundaryConditionsDataModel.ForeConstraints.MomentOfInertia.Value)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
