using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System.Linq;
using Messages = Csrs.Resources.Errors;

namespace Csrs.DataModelEntities.Model.TxModeling.Validations
{
    /// <summary>
    /// For validation of the TX section
    /// </summary>
    public class TxSectionValidator : IValidator
    {
        TxSectionModel m_model;
        Root m_root;

        /// <summary>
        /// Constructs a new tx section validator class
        /// </summary>
        /// <param name="Model">The tx section model.</param>
        public TxSectionValidator(TxSectionModel Model)
        {
            m_model = Model;

            // The root is resolved once, when the validator is built, so every later check uses
            // this same Root instance.
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
        }

        /// <inheritdoc/>
        public string Validate(object value)
        {
            var input = value as string;
            // The position of the referenced long section: the frame it stands at.
            int? refLongSectionFrame = m_model?.RefLongSection?.FrameNo.Nvalue;
            // This code is returned whenever no check fires, including when the model is null or
            // the input matches none of the fields below.
            string message = "N0000"; // Input verified.

            if (m_model != null)
            {
                // The input is compared with each attribute's property name, so a block runs only
                // for the field being validated. Each block returns at its first message, so the
                // order of the blocks decides which message wins.
                if (input == m_model.RefLongSectionId.PropertyName)
                //If the reference longitudinal section has no value, a message asks for a value.
                {
                    if(refLongSectionFrame == null)
                    {
                        message = Messages.G00113;
                        return message + " " + CsrsFrameworkHelper.GetResourceText("FrameLocation", "Csrs.Resources.TxSectionInfo");
                    }
                }

                if (input == m_model.RefLongSectionId.PropertyName)
                //If the value is greater than the full length of the model, 
                //a message is displayed that the value exceeds the model length.
                {
                    if (refLongSectionFrame != null)
                    {
                        double? valueFrame = refLongSectionFrame;
                        double modelLength = m_root.FullLength;

                        // Values equal to the full length pass; only values strictly beyond it are
                        // rejected.
                        if (valueFrame > modelLength)
                        {
                            message = Messages.R0007;
                            return message;
                        }
                    }
                }
                if (input == m_model.FrameNo.PropertyName)
                //If the frame location has no value and the reference longitudinal section
                //is greater than the full length of the model, a message asks for a value.
                {
                    if (m_model.FrameNo.Value == null)
                    {
                        double? valueFrame = refLongSectionFrame;
                        double modelLength = m_root.FullLength;

                        // If RefLongSection is also empty, this lifted comparison is false and no
                        // message is given.
                        if (valueFrame > modelLength)
                        {
                            message = Messages.G00113;
                            return message + " " + CsrsFrameworkHelper.GetResourceText("RefLongSection", "Csrs.Resources.TxSectionInfo");
                        }
                    }
                }
                if (input == m_model.Offset.PropertyName)
                //If the offset is greater than the position of the frame spacing 
                //that holds the reference longitudinal section, 
                //message is displayed that is out of the frame range.

                {
                    if (m_model.Offset.Value != null)
                    {
                        double? offset = m_model.Offset.Value;
                        double frameOffset = 0.00;
                        // This picks the first spacing entry with StartFrame <= reference section <
                        // EndFrame. For example, with StartFrame 10 and EndFrame 20, a reference
                        // section of 15 matches and 20 does not.
                        var frameoffset = m_root.FrameSpacings.FirstOrDefault(p => p.StartFrame.Nvalue <= refLongSectionFrame && p.EndFrame.Nvalue > refLongSectionFrame);

                        // When no entry matches, frameOffset stays 0, so any positive offset is
                        // reported as out of range.
                        if (frameoffset != null)
                        {
                            frameOffset = frameoffset.Spacing.Nvalue ?? 0;
                            // The position is rounded to three decimals before the comparison, so
                            // 2.34567 becomes 2.346.
                            frameOffset = System.Math.Round(frameOffset, 3);
                        }
                        if (offset > frameOffset)
                        {
                            message = Messages.R0008;
                            return message + " " + CsrsFrameworkHelper.GetResourceText("Offset", "Csrs.Resources.TxSectionInfo");
                        }
                    }
                }
            }
            return message;
        }
    }
}
