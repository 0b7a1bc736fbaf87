/*
 * Validates the frame numbers entered in a bulkhead frame table and builds the text used to report
 * a failed check. Validate looks up a check by property name; the only check the constructor
 * registers runs for "FrameNumber". The other checks read the same Root, and the current bulkhead
 * is chosen at construction or through SetCurrentObject. Each failing check sets MsgFormat, a
 * "{0}" template prefixed with the tank label and frame number, and returns a message code.
 * Passing paths pass objects to ErrorDataWriter and clear broken rules.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelEntities.Model.BasicData.Validation
{
    /// <summary> 
    ///  BHFrameTablevalidator class which implements IValidator for BulkheadFrameTable.
    /// </summary>
    public partial class BHFrameTablevalidator : IValidator
    {
        #region Private Members

        /// <summary>
        /// Maps a property name to the check Validate runs for it; the constructor fills it with
        /// the FrameNumber entry only.
        /// </summary>
        private Dictionary<string, PropChngDelagte> m_PropertyChangedDecisions = new Dictionary<string, PropChngDelagte>();
        private PropChngDelagte m_FrameNumberChngDelegate;
        private Bulkhead m_CurrentObject;
        private BaseItem m_CurrentModel;
        /// <summary>
        /// Template holding a "{0}" placeholder, for example "Side Tank 12: {0}". Validate resets
        /// it to null and a failing check sets it.
        /// </summary>
        private string m_msgFormat;
        private Root m_rootObject = null;
        /// <summary>
        /// Starts as "N0000" and is overwritten by each check, so it keeps the last message between
        /// calls.
        /// </summary>
        private string _errMsg = "N0000";

        /// <summary> 
        ///  Delegate to access the Property changed validation
        /// </summary>
        private delegate string PropChngDelagte();

        #endregion Private Members


        /// <summary> 
        ///  Initializes a new instance of the <see cref="BHFrameTablevalidator"/> class.
        /// </summary>
        /// <param name="_model"><paramref name="_model"/> object.</param>
        /// <param name="_currentobject"><paramref name="_currentobject"/> current object.</param>
        public BHFrameTablevalidator(Bulkhead _currentobject, BaseItem _model)
        {
            m_CurrentModel = _model;
            m_CurrentObject = _currentobject;
            // Root is resolved once here; every check reads BHDFrameType and BasicData from this
            // instance.
            m_rootObject = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            m_FrameNumberChngDelegate = new PropChngDelagte(this.OnFrameNumberChanged);
            m_PropertyChangedDecisions.Add("FrameNumber", m_FrameNumberChngDelegate);
        }
       
        #region Properties

        /// <summary> 
        ///  Gets the message format.
        /// </summary>
        /// <value>
        /// The message format.
        /// </value>
        public string MsgFormat
        {
            get
            {
                return m_msgFormat;
            }
        }
        #endregion Properties

        #region Public Methods

        /// <summary> 
        ///  Sets the current object.
        /// </summary>
        /// <param name="Currentobject"><paramref name="Currentobject"/> current object.</param>
        public void SetCurrentObject(Bulkhead Currentobject)
        {
            // Checks read m_CurrentObject when they run, so one validator can be pointed at
            // another row before calling Validate.
            m_CurrentObject = Currentobject;
        }

        /// <summary> 
        ///  Validate the specified parameter.
        /// </summary>
        /// <param name="param"><paramref name="param"/> param.</param>
        /// <returns></returns>
        public string Validate(object param)
        {
            // Cleared first so a template from an earlier failing call is not read after a call
            // that passes.
            m_msgFormat = null;

            // A non-string param gives a null key, and Dictionary.ContainsKey throws
            // ArgumentNullException for null; a string with no registered check returns "N0000"
            // without running anything.
            string _key = param as string;
            if (m_PropertyChangedDecisions.ContainsKey(_key))
                return m_PropertyChangedDecisions[_key]();
            return "N0000";
        }

        #endregion Public Methods

        #region Private members

        /// <summary> 
        ///  Checks for valid frame in BHD.
        /// </summary>
        /// <returns></returns>
        private string CheckforValidFrameinBHD()
        {
            IEnumerable<Bulkhead> _bhdCollection = null;
           
                _bhdCollection = GetBulkHeadCollection();
            // && binds tighter than ||, so this fails when the frame numbers are not sorted, or
            // when the first is null while a second row exists with a number.
            if (!_bhdCollection.IsSorted(S => S.FrameNumber) || _bhdCollection.ElementAt(0).FrameNumber == null
                    && _bhdCollection.Count() > 1 && _bhdCollection.ElementAt(1).FrameNumber != null)
            {
                _errMsg = CsrsFrameworkHelper.GetErrorMessage("G00017");
                // In frame-reference mode the label depends on the list holding the bulkhead:
                // DescendantBulkeads gives "Centre Tank" and any other list gives "Side Tank".
                if (m_rootObject.BHDFrameType == BHDFrameType.Framereference)
                {
                    if (((ICollection<Bulkhead>)m_rootObject.BasicData.DescendantBulkeads).Contains(m_CurrentObject))
                    {
                        m_msgFormat = "Centre Tank " + m_CurrentObject.FrameNumber + ": {0}";
                    }
                    else
                    {
                        m_msgFormat = "Side Tank " + m_CurrentObject.FrameNumber + ": {0}";
                    }
                }
                else
                {
                    m_msgFormat = m_CurrentObject.FrameNumber + ": {0}";
                }
                return _errMsg;
            }

            if (((ICollection<FrameLocation>)m_rootObject.BasicData.FrameLocations).Count > 0)
            {
                // Keeps bulkheads whose frame number lies between the first and last
                // FrameLocations entries, inclusive. A null FrameNumber compares false under
                // lifted operators and is dropped.
                IEnumerable<Bulkhead> _bulkHeadFramesOutofRange = _bhdCollection.Where<Bulkhead>(S =>
                    m_rootObject.BasicData.FrameLocations[0].FrameNumber.Value <= S.FrameNumber &&
                    m_rootObject.BasicData.FrameLocations[m_rootObject.BasicData.FrameLocations.Count - 1].FrameNumber.Value >= S.FrameNumber);

                foreach (Bulkhead bulkhead in _bulkHeadFramesOutofRange)
                {
                    // Only bulkheads whose ForeAftMasterOrZ text is non-null and holds neither the
                    // G000103 nor the G000102 message are passed to ErrorDataWriter and have their
                    // broken rules cleared.
                    if (bulkhead.ForeAftMasterOrZ != null
                        && !bulkhead.ForeAftMasterOrZ.Contains(CsrsFrameworkHelper.GetErrorMessage("G000103"))
                        && !bulkhead.ForeAftMasterOrZ.Contains(CsrsFrameworkHelper.GetErrorMessage("G000102")))
                    {
                        ErrorDataWriter.WriteErrors(bulkhead);
                        bulkhead.ClearAllBrokenRules();
                    }
                }
            }
            return "N0000";           
        }

        /// <summary> 
        ///  collection - Gets the BulkHeadCollection.
        /// </summary>
        private IEnumerable<Bulkhead> GetBulkHeadCollection()
        {
            // Centre-tank rows in frame-reference mode are checked against DescendantBulkeads;
            // every other case uses Bulkeads.
            IEnumerable<Bulkhead> _bhdCollection =
                m_rootObject.BHDFrameType == BHDFrameType.Framereference
                && ((ICollection<Bulkhead>)m_rootObject.BasicData.DescendantBulkeads).Contains(m_CurrentObject)
                    ? m_rootObject.BasicData.DescendantBulkeads
                    : m_rootObject.BasicData.Bulkeads;
            // The count passed to Take comes from the position of the last filled frame number,
            // so every row up to and including it is kept.
            int lastFilled = _bhdCollection.ToList().FindLastIndex(T => T.FrameNumber != null);
            // Example: frame numbers [10, null, 14, null, null] give lastFilled 2 and keep the
            // first three rows. If no row has a number, FindLastIndex returns -1 and the whole
            // collection is returned.
            return lastFilled >= 0 ? _bhdCollection.Take(lastFilled + 1) : _bhdCollection;
        }

        /// <summary> 
        ///  FrameNumber Property Changed validation for BulkheadFrameTableValidator.
        /// </summary>      
        private string OnFrameNumberChanged()
        {
            #region Station number Should be  with region between first and last onlyy if FrameLocation is there
            // Only spacings with an EndFrame count. The allowed range runs from the first one's
            // StartFrame to the last one's EndFrame; with spacings 5–20 and 20–40, frame 30 passes
            // and frame 45 fails.
            var _framelocList = m_rootObject.BasicData.FrameSpacings.Where<FrameSpacing>(p => p.EndFrame != null).ToList();
                // With no usable spacing, or a null frame number, the range test is skipped and
                // the code falls through to the error branch below.
                if (_framelocList.Count > 0 && m_CurrentObject.FrameNumber != null)
                {
                    //Station Number Should be within frame number
                    if ((_framelocList[0].StartFrame <= m_CurrentObject.FrameNumber &&
                           _framelocList.Last().EndFrame >= m_CurrentObject.FrameNumber))
                    {
                        _errMsg = "N0000";
                        // On success the bulkhead's broken rules are cleared and the validator
                        // itself is passed to ErrorDataWriter before "N0000" is returned.
                        m_CurrentObject.ClearAllBrokenRules();
                        ErrorDataWriter.WriteErrors(this);
                        return _errMsg;
                    }
                }

            // A missing frame number gets its own message with a "The Bulkhead Frame number "
            // prefix. A number outside the range gets G00049.
            if (m_CurrentObject.FrameNumber == null)
            {
                _errMsg = "The Bulkhead Frame number " + CsrsFrameworkHelper.GetErrorMessage("G0006");
            }
            else
            {
                _errMsg = CsrsFrameworkHelper.GetErrorMessage("G00049");
            }
            
            // Builds the same label as CheckforValidFrameinBHD. Outside frame-reference mode a
            // null frame number concatenates as empty, leaving ": {0}".
            if (m_rootObject.BHDFrameType == BHDFrameType.Framereference)
            {
                if (((ICollection<Bulkhead>)m_rootObject.BasicData.DescendantBulkeads).Contains(m_CurrentObject))
                {
                    m_msgFormat = "Centre Tank " + m_CurrentObject.FrameNumber + ": {0}";
                }
                else
                {
                    m_msgFormat = "Side Tank " + m_CurrentObject.FrameNumber + ": {0}";
                }
            }
            else
            {
                m_msgFormat = m_CurrentObject.FrameNumber + ": {0}";
            }
            return _errMsg;
            #endregion
        }

        /// <summary>
        /// Only acts in frame-reference mode. A centre-tank bulkhead (in DescendantBulkeads) is
        /// compared with the frame numbers in Bulkeads, and any other bulkhead in Bulkeads with
        /// those in DescendantBulkeads. Example: centre frame 15 against side frames 10, 15 and 20
        /// matches and reports G000103 as "Center Tank 15: …". Every other path returns "N0000".
        /// </summary>
        private string CheckifDuplicate(Bulkhead CurrentObject)
        {
            IList<int> _oddFrameNumbers = new List<int>();
            IList<int> _evenFrameNumbers = new List<int>();
            string _errorDescription = string.Empty;
            string _errorString = string.Empty;
            #region Setting flags of Duplicate frames here and setting Duplicate frame issue
            if (m_rootObject.BHDFrameType == BHDFrameType.Framereference)
            {
                if (m_rootObject.BasicData.DescendantBulkeads != null && ((ICollection<Bulkhead>)m_rootObject.BasicData.DescendantBulkeads).Contains(CurrentObject))
                {
                    if (m_rootObject.BasicData.Bulkeads != null)
                    {
                        foreach (Bulkhead _bhd in m_rootObject.BasicData.Bulkeads)
                        {
                            _evenFrameNumbers.Add((int)_bhd.FrameNumber);
                            // While collecting numbers, a side bulkhead with the same frame whose
                            // text already holds the G000102 message is passed to ErrorDataWriter.
                            if (_bhd.FrameNumber == CurrentObject.FrameNumber && _bhd.ForeAftMasterOrZ != null && _bhd.ForeAftMasterOrZ.Contains(CsrsFrameworkHelper.GetErrorMessage("G000102")))
                                ErrorDataWriter.WriteErrors(_bhd);
                        }

                        //If Frame Number valis exist for setting the Fore/Master/Aft Issue
                        if (CurrentObject.FrameNumber != null && _evenFrameNumbers.Contains(CurrentObject.FrameNumber.Value))
                        {
                            _errorString = CsrsFrameworkHelper.GetErrorMessage("G000103");
                            _errorDescription = "Center Tank " + CurrentObject.FrameNumber + ": " + _errorString;
                            ErrorDataWriter.WriteErrors(new CsrsValidationError(CurrentObject.UniqueID, "", _errorDescription, "BulkheadFrameTableModel", false, EnumErrorType.None, EnumErrorCategory.None, null, null));
                            ErrorDataWriter.WriteErrors(CurrentObject);
                            // The message and template are returned only when the checked bulkhead
                            // is this validator's current object. A call made for another row
                            // records its error and returns "N0000".
                            if (CurrentObject == this.m_CurrentObject)
                            {
                                _errMsg = _errorString;
                                m_msgFormat = _errorDescription;
                                return _errMsg;

                            }
                            else
                                return "N0000";
                        }
                        else if (CurrentObject.ForeAftMasterOrZ != null && CurrentObject.ForeAftMasterOrZ.Contains(CsrsFrameworkHelper.GetErrorMessage("G000103")))
                        {
                            ErrorDataWriter.WriteErrors(CurrentObject);
                        }
                    }
                }
                else if (m_rootObject.BasicData.Bulkeads != null && ((ICollection<Bulkhead>)m_rootObject.BasicData.Bulkeads).Contains(CurrentObject)
                    && m_rootObject.BasicData.DescendantBulkeads != null)
                {
                    // Mirrors the centre-tank branch with the lists swapped. A side bulkhead
                    // matching a centre frame reports G000102 with a "Side Tank" label.
                    foreach (Bulkhead _bhd in m_rootObject.BasicData.DescendantBulkeads)
                    {
                        _oddFrameNumbers.Add((int)_bhd.FrameNumber);
                        if (_bhd.FrameNumber == CurrentObject.FrameNumber && _bhd.ForeAftMasterOrZ != null && _bhd.ForeAftMasterOrZ.Contains(CsrsFrameworkHelper.GetErrorMessage("G000103")))
                            ErrorDataWriter.WriteErrors(_bhd);
                    }

                    //If Frame Number valis exist for setting the Fore/Master/Aft Issue
                    if (CurrentObject.FrameNumber != null && _oddFrameNumbers.Contains(CurrentObject.FrameNumber.Value))
                    {
                        _errorString = CsrsFrameworkHelper.GetErrorMessage("G000102");
                        _errorDescription = "Side Tank " + CurrentObject.FrameNumber + ": " + _errorString;
                        ErrorDataWriter.WriteErrors(new CsrsValidationError(CurrentObject.UniqueID, "", _errorDescription, "BulkheadFrameTableModel", false, EnumErrorType.None, EnumErrorCategory.None, null, null));
                        ErrorDataWriter.WriteErrors(CurrentObject);
                        // As in the centre branch, only the validator's own current object gets
                        // the message and template back.
                        if (CurrentObject == this.m_CurrentObject)
                        {
                            _errMsg = _errorString;
                            m_msgFormat = _errorDescription;
                            return _errMsg;

                        }
                        else
                            return "N0000";
                    }
                    else if (CurrentObject.ForeAftMasterOrZ != null && CurrentObject.ForeAftMasterOrZ.Contains(CsrsFrameworkHelper.GetErrorMessage("G000102")))
                    {
                        ErrorDataWriter.WriteErrors(CurrentObject);
                    }
                }
            }
            #endregion

            return "N0000";
        }

        #endregion
    }
}
