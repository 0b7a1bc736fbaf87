/*
 * Checks the inputs of a yielding evaluation held in m_YieldingEvalutation, each method handling
 * one field and acting only when the current mode makes that field apply: the end node when
 * GridSectionX is OnGridLocation, the start and end frame numbers when GridBehaviorX is Range, and
 * the start X when it is Location. Each method runs its checks in a fixed order: required value,
 * then ordering or equality against a partner field, then whether the number is valid. The first
 * failing check writes a message through SetError and returns. When the pair conflicts, the
 * partner's error is cleared so that only this field carries the message. When this field is valid
 * but the partner still has an error, a cache helper is called in place of clearing this field's
 * error.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using System;
using DisplayRange = Csrs.Common.CommonEntities.Enumeration.DisplayRange;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        /// <summary>
        /// Acts only for OnGridLocation; any other GridSectionX value skips the switch and returns
        /// true. It returns true after a missing-value or same-as-start error, and false after an
        /// invalid-number error or once the end node passes every check.
        /// </summary>
        private bool ValidateEndNode()
        {
            switch (m_YieldingEvalutation.GridSectionX.Value)
            {
                case (int)GridSectionX.OnGridLocation:
                    // An empty end node gets the message for code G0006 and stops here, so the
                    // later checks never see a null end value.
                    if (m_YieldingEvalutation.EndNodeNumber.Value == null)
                    {
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndNodeNumber.PropertyName, MessageHelper.GetMessage("G0006"));
                        return true;
                    }
                    // A null end has already returned above, so equal values here mean both nodes
                    // hold the same number; for example, start 4 and end 4 fails this check.
                    if (m_YieldingEvalutation.StartNodeNumber.Value == m_YieldingEvalutation.EndNodeNumber.Value)
                    {
                        if (m_YieldingEvalutation.StartNodeNumber.Value != null)
                        {
                            // The start field's error is cleared so the duplicate is reported
                            // once, on the end field, with the start's display value formatted
                            // into the CE0005 message.
                            m_YieldingEvalutation.StartNodeNumber.ClearError();
                        }
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndNodeNumber.PropertyName, string.Format(MessageHelper.GetMessage("CE0005"), m_YieldingEvalutation.StartNodeNumber.DisplayValue));
                        return true;
                    }
                    // Validity is checked only after the equality test, so a duplicate that is
                    // also out of range gets the CE0005 message rather than CE0001.
                    if (m_YieldingEvalutation.EndNodeNumber.Value != null && !_IsValidNodeNumber(m_YieldingEvalutation.EndNodeNumber.Value))
                    {
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndNodeNumber.PropertyName, MessageHelper.GetMessage("CE0001"));
                        return false;
                    }
                    if (m_YieldingEvalutation.EndNodeNumber.Value != null)
                    {
                        var vm = this;
                        if (vm._IsValidNodeNumber(m_YieldingEvalutation.EndNodeNumber.Value.Value))
                        {
                            // If the start node still has an error, _StartNumberCache is called
                            // and the end field's current error is left as it is. Otherwise
                            // SetError with an empty string clears the end field's error.
                            if (m_YieldingEvalutation.StartNodeNumber.HasError)
                            {
                                _StartNumberCache();
                            }
                            else
                            {
                                m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndNodeNumber.PropertyName, string.Empty);
                            }
                            return false;
                        }
                    }
                    if (m_YieldingEvalutation.StartNodeNumber.Value != null)
                    {
                        m_YieldingEvalutation.StartNodeNumber.ClearError();
                    }
                    break;
            }
            return true;
        }

        private bool ValidateStartFrameNumber()
        {
            // Applies only in Range mode; in any other mode the frame numbers are not checked and
            // the method returns true.
            if (m_YieldingEvalutation.GridBehaviorX.Value == DisplayRange.Range)
            {
                if (m_YieldingEvalutation.StartFrameNumber.Value == null)
                {
                    m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartFrameNumber.PropertyName, MessageHelper.GetMessage("G0006"));
                    return true;
                }
                if (m_YieldingEvalutation.EndFrameNumber.Value != null)
                {
                    // The start frame must be strictly less than the end frame, so equal frames
                    // fail; for example, start 5 and end 5 clears any error on the end field. The
                    // start field then gets the CE0003 text with the end's display value appended.
                    if (m_YieldingEvalutation.StartFrameNumber.Value.Value >= m_YieldingEvalutation.EndFrameNumber.Value.Value)
                    {
                        m_YieldingEvalutation.EndFrameNumber.ClearError();
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartFrameNumber.PropertyName, MessageHelper.GetMessage("CE0003") + m_YieldingEvalutation.EndFrameNumber.DisplayValue);
                        return true;
                    }
                }
                // An invalid start frame gets CE0001 and returns false, while ordering failures
                // above return true.
                if (m_YieldingEvalutation.StartFrameNumber.Value != null && !_IsValidFrameNumber(m_YieldingEvalutation.StartFrameNumber.Value.Value))
                {
                    m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartFrameNumber.PropertyName, MessageHelper.GetMessage("CE0001"));
                    return false;
                }
                if (m_YieldingEvalutation.StartFrameNumber.Value != null && _IsValidFrameNumber(m_YieldingEvalutation.StartFrameNumber.Value.Value))
                {
                    // A valid start frame returns false on both branches. If the end frame still
                    // has an error, _EndFrameNumberCache is called; otherwise the start field's
                    // own error is cleared with an empty message.
                    if (m_YieldingEvalutation.EndFrameNumber.HasError)
                    {
                        _EndFrameNumberCache();
                    }
                    else
                    {
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartFrameNumber.PropertyName, string.Empty);
                    }
                    return false;
                }
                if (m_YieldingEvalutation.EndFrameNumber.Value != null)
                {
                    if (m_YieldingEvalutation.StartFrameNumber.Value.Value < m_YieldingEvalutation.EndFrameNumber.Value.Value)
                    {
                        m_YieldingEvalutation.EndFrameNumber.ClearError();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This mirrors ValidateStartFrameNumber with the roles swapped. It applies only in Range
        /// mode, and the ordering message uses code ST2EA0001. Unlike the start check, the valid
        /// path here returns true.
        /// </summary>
        private bool ValidateEndFrameNumber()
        {
            if (m_YieldingEvalutation.GridBehaviorX.Value == DisplayRange.Range)
            {
                if (m_YieldingEvalutation.EndFrameNumber.Value == null)
                {
                    m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndFrameNumber.PropertyName, MessageHelper.GetMessage("G0006"));
                    return true;
                }
                if (m_YieldingEvalutation.StartFrameNumber.Value != null)
                {
                    // The same strict ordering is enforced from the end side. For example, start 3
                    // and end 2 clears the start field's error, and the end field gets the
                    // ST2EA0001 text followed by the start's display value.
                    if (m_YieldingEvalutation.StartFrameNumber.Value.Value >= m_YieldingEvalutation.EndFrameNumber.Value.Value)
                    {
                        m_YieldingEvalutation.StartFrameNumber.ClearError();
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndFrameNumber.PropertyName, MessageHelper.GetMessage("ST2EA0001") + m_YieldingEvalutation.StartFrameNumber.DisplayValue);
                        return true;
                    }
                }
                if (m_YieldingEvalutation.EndFrameNumber.Value != null && !_IsValidFrameNumber(m_YieldingEvalutation.EndFrameNumber.Value.Value))
                {
                    m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndFrameNumber.PropertyName, MessageHelper.GetMessage("CE0001"));
                    return false;
                }
                if (m_YieldingEvalutation.EndFrameNumber.Value != null && _IsValidFrameNumber(m_YieldingEvalutation.EndFrameNumber.Value.Value))
                {
                    // If the start frame still has an error, _StartFrameNumberCache is called and
                    // the end field keeps whatever error it has. Otherwise the end field's error
                    // is cleared.
                    if (m_YieldingEvalutation.StartFrameNumber.HasError)
                    {
                        _StartFrameNumberCache();
                    }
                    else
                    {
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.EndFrameNumber.PropertyName, string.Empty);
                    }
                    return true;
                }
                if (m_YieldingEvalutation.StartFrameNumber.Value != null)
                {
                    if (m_YieldingEvalutation.StartFrameNumber.Value.Value < m_YieldingEvalutation.EndFrameNumber.Value.Value)
                    {
                        m_YieldingEvalutation.StartFrameNumber.ClearError();
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Applies only in Location mode, checking StartX as a nullable double against EndX. It
        /// follows the same required, then ordering, then validity sequence as the frame checks,
        /// and returns true on the valid path.
        /// </summary>
        private bool ValidateStartX()
        {
            if (m_YieldingEvalutation.GridBehaviorX.Value == DisplayRange.Location)
            {
                if (m_YieldingEvalutation.StartX.Value == null)
                {
                    m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartX.PropertyName, MessageHelper.GetMessage("G0006"));
                    return true;
                }
                if (m_YieldingEvalutation.EndX.Value != null)
                {
                    // Both values are non-null at this point, so the lifted comparison works on
                    // the actual numbers. For example, StartX 2.5 and EndX 2.5 fails, because
                    // equal positions are not allowed.
                    if (m_YieldingEvalutation.StartX.Value >= m_YieldingEvalutation.EndX.Value)
                    {
                        m_YieldingEvalutation.EndX.ClearError();
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartX.PropertyName, MessageHelper.GetMessage("CE0003") + m_YieldingEvalutation.EndX.DisplayValue);
                        return true;
                    }
                }
                if (m_YieldingEvalutation.StartX.Value != null && !_IsValidDouble(m_YieldingEvalutation.StartX.Value.Value))
                {
                    m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartX.PropertyName, MessageHelper.GetMessage("CE0001"));
                    return false;
                }
                if (m_YieldingEvalutation.StartX.Value != null && _IsValidDouble((int)m_YieldingEvalutation.StartX.Value.Value))
                {
                    // If EndX still has an error, _EndXCache is called and StartX keeps its error.
                    // Otherwise StartX's error is cleared with an empty message.
                    if (m_YieldingEvalutation.EndX.HasError)
                    {
                        _EndXCache();
                    }
                    else
                    {
                        m_YieldingEvalutation.SetError(m_YieldingEvalutation.StartX.PropertyName, string.Empty);
                    }
                    return true;
                }
                if (m_YieldingEvalutation.EndX.Value != null)
                {
                    if (m_YieldingEvalutation.StartX.Value.Value < m_YieldingEvalutation.EndX.Value.Value)
                    {
                        m_YieldingEvalutation.EndX.ClearError();
                    }
                }
            }
            return true;
        }
    }
}
