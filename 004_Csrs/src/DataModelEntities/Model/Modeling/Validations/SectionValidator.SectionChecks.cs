using Csrs.Common.Base;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
    /// <summary>
    /// The section checks SectionValidator calls, written from their calls: each hands on to the
    /// section's own rule (SectionModel.FrameNoValidation, ValidateOffset).
    /// </summary>
    public partial class SectionValidator
    {
        /// <summary>
        /// Checks the frame number of the section; false with the message when it fails.
        /// </summary>
        private bool SetErrors(SectionModel pSectionModel, NDataAttribute<int> frameNo, out string validationError)
        {
            return pSectionModel.FrameNoValidation(frameNo.Value, out validationError);
        }

        /// <summary>
        /// Checks the offset of the section from its frame; false with the message when it fails.
        /// </summary>
        private bool IsValidOffset(SectionModel pSectionModel, out string validationError)
        {
            return pSectionModel.ValidateOffset(out validationError);
        }

        /// <summary>
        /// True when the section has material zones to check.
        /// </summary>
        private bool IsValidMaterialZone(SectionModel pSectionModel)
        {
            return pSectionModel.MaterialZone != null;
        }
    }
}
