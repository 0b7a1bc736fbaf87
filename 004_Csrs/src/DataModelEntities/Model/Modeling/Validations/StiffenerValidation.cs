/*
 * Checks one edited field of a stiffener group and returns a message, or an empty string when it
 * passes. Validate acts only on StiffenerModel items and returns at the first failing rule for the
 * named field. The rules tie fields together. The offset type decides whether a node ID is
 * required, and a set StiffenerUserID relaxes the zero-count and zero-offset checks. Checking the
 * count can also change the model, because a failing count clears the spacing.
 */
using System;
using System.Linq;
using System.Text;

using System.Text.RegularExpressions;

using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
    /// <summary>
    /// Validation for Stiffener Model
    /// </summary>
    public class StiffenerValidation : IValidator
    {
        private StiffenerModel m_model;

        /// <summary>
        /// These field names are matched exactly against the first array element. Any other field
        /// name passes unchecked.
        /// </summary>
        private const string m_sOffset = "StiffenerOffset";
        private const string m_sOffsetNodeID = "StiffenerOffsetNodeID";
        private const string m_sOffsetValue = "StiffenerOffsetValue";
        private const string m_sStiffCnt = "StiffenerCount";
        private const string m_sStiffSpace = "StiffenerSpacing";
        private const string m_sStiffUserID = "StiffenerUserID";

        public StiffenerValidation(StiffenerModel Model)
        {
            m_model = Model;
        }

        /// <summary>
        /// Expects value as an object array holding the field name and then the edited item; only
        /// StiffenerModel items are checked, and messages name the group by its StiffenerGroupID.
        /// </summary>
        public string Validate(object value)
        {
            var fieldAndItem = value as object[];
            var field = fieldAndItem[0] as string;
            var model = fieldAndItem[1] as BaseItem;

            // Starts at 1, but is replaced by the item's StiffenerGroupID before any message uses
            // it.
            int groupID = 1;
            string validationError = string.Empty;

            if (model != null && model is StiffenerModel)
            {
                StiffenerModel _stiffenerModel = model as StiffenerModel;

                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

                groupID = _stiffenerModel.StiffenerGroupID;

                if (field == m_sOffset)
                {
                    // Group 1 may not use a relative offset. The message starts with the offset
                    // enum value, followed by the G00085 text and the group number.
                    if (_stiffenerModel.StiffenerGroupID == 1)
                    {
                        if (_stiffenerModel.StiffenerOffset == EnumOffset.RelativeOffset)
                        {
                            validationError = CSRSTextFileReader.GetString("G00085") + groupID.ToString();
                            return _stiffenerModel.StiffenerOffset + " " + validationError;
                        }
                    }  

                    if (_stiffenerModel.StiffenerOffset == EnumOffset.EccentricOffset
                        && _stiffenerModel.StiffenerOffsetValue >= 0)
                    {
                        _stiffenerModel.StiffenerOffsetValue.ToString(); 
                    }
                    else
                    {
                        _stiffenerModel.StiffenerOffsetNodeID.ToString(); 
                    }

                    // Past the group-1 rule, the offset field always passes, whatever the offset
                    // value or node ID hold.
                    return string.Empty;
                }
                if (field == m_sOffsetNodeID)
                {
                    // An eccentric offset needs a node ID other than 0, while any other offset
                    // type passes here whatever the node ID. For group 4, the result reads Node
                    // ID, then the G00074 text, then for Stiffener Group ID 4.
                    if (_stiffenerModel.StiffenerOffset == EnumOffset.EccentricOffset 
                        && _stiffenerModel.StiffenerOffsetNodeID == 0)
                    {
                        validationError = CSRSTextFileReader.GetString("G00074") + " for Stiffener Group ID " + groupID + ".";
                        return "Node ID " + validationError;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

                if (field == m_sOffsetValue)
                {
                    // The owner must be a SectionModel or the cast throws; the blank-value check
                    // only runs when the owner's list holds a stiffener with this StiffenerGroupID.
                    bool StiffElementPresent
                        = (_stiffenerModel.Parent as SectionModel).StiffenerGroupList.Any(p => (int)p.StiffenerGroupID == (int)_stiffenerModel.StiffenerGroupID);

                    if (StiffElementPresent)
                    {
                        // Nvalue is a nullable double, and boxing one without a value gives null,
                        // so ReferenceEquals is true exactly when the value is blank.
                        double? offsetValue = _stiffenerModel.StiffenerOffsetValue.Nvalue;
                        if (ReferenceEquals(offsetValue, null))
                        {
                            validationError = CSRSTextFileReader.GetString("G00075") + groupID;
                            return _stiffenerModel.StiffenerOffsetValue + " " + validationError;
                        }
                    }

                    // This is reached when the value is present or no matching group exists in the
                    // owner. A relative offset of 0 fails unless StiffenerUserID is set, and the
                    // message uses the G00076 text.
                    if (_stiffenerModel.StiffenerOffset == EnumOffset.RelativeOffset
                        && _stiffenerModel.StiffenerOffsetValue == 0
                        && String.IsNullOrEmpty(_stiffenerModel.StiffenerUserID))
                    {
                        validationError = CSRSTextFileReader.GetString("G00076") + groupID;
                        return _stiffenerModel.StiffenerOffsetValue + " " + validationError;
                    }

                    return string.Empty;
                }

                if (field == m_sStiffCnt)
                {
                    // A count of 0 with no StiffenerUserID fails, and the spacing value is set to
                    // null before returning, so this check changes the model. A count of 0 with a
                    // user ID passes and leaves the spacing as it is.
                    if (_stiffenerModel.StiffenerCount == 0 && String.IsNullOrEmpty(_stiffenerModel.StiffenerUserID))
                    {
                        double? StiffenerSpacing = null;
                        _stiffenerModel.StiffenerSpacing.Nvalue = StiffenerSpacing;
                        validationError = CSRSTextFileReader.GetString("G00076") + groupID;
                        return _stiffenerModel.StiffenerCount + " " + validationError;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

                if (field == m_sStiffSpace)
                {
                    // Spacing is required only when there is more than one stiffener: count 3 with
                    // spacing 0 fails, while count 1 with spacing 0 passes. This message has no
                    // group number appended.
                    if (_stiffenerModel.StiffenerCount > 1 && _stiffenerModel.StiffenerSpacing == 0)
                    {
                        validationError = CSRSTextFileReader.GetString("M0027");
                        return validationError;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            // Items that are not StiffenerModel, and field names without a branch, pass.
            return string.Empty;
        }
    }
}
