/*
 * Checks one edited field of one row in the root model's permissible shear force table. It returns
 * either "N0000", which every passing path returns, or a message looked up by code through
 * CsrsFrameworkHelper. Validate receives the field name, the row and its index, and skips blank
 * rows. It then applies presence and sign rules to the six Qsw values and range rules against the
 * frame spacing table to the offset, and hands frame numbers to ValidateFrameNumber. That method
 * checks for duplicates, the frame range of the spacing table and the ordering of all rows, using
 * SFDuplicateCheck and CompareFrameAndOffset. ErrorCategory and MsgFormat hold extra results in
 * fields, so they describe only the most recent Validate call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;


namespace Csrs.DataModelEntities
{
    /// <summary>
    /// Implements IValidator for shear force rows; every check reads the table from the Root
    /// resolved from the container on each call.
    /// </summary>
    public class ShearForceValidator : IValidator
    {
        ShearForceModel m_model;
        /// <summary>
        /// Row being validated, set by Validate before any field check; ValidateFrameNumber reads
        /// its FrameNo, so it depends on Validate having assigned this first.
        /// </summary>
        PermissibleSF _perm;
        /// <summary>
        /// Row suffix such as "{0} 3" for row 3, assigned only when ValidateFrameNumber rejects a
        /// frame number as outside the spacing table's range.
        /// </summary>
        string m_msgformat;
        ObservableCollection<PermissibleSF> _sfColl;
        /// <summary>
        /// SFDuplicateCheck points both of these at the same PSWSF table, so its nested loop
        /// compares every row with every row, itself included.
        /// </summary>
        ObservableCollection<PermissibleSF> _sfTest1;
        ObservableCollection<PermissibleSF> _sfTest2;
        /// <summary>
        /// Category of the last result returned by Validate, either ERROR or WARNING.
        /// </summary>
        EnumErrorCategory m_erroCat;
        /// <summary>
        /// Upper frame bound taken from the last spacing entry, reassigned on each range check in
        /// ValidateFrameNumber.
        /// </summary>
        NDataAttribute<Int32> checkFrameNumber;

        public ShearForceValidator(ShearForceModel _model)
        {
            this.m_model = _model;

        }

        public string MsgFormat
        {
            get
            {
                return this.m_msgformat;
            }
        }

        public EnumErrorCategory ErrorCategory
        {
            get
            {
                return this.m_erroCat;
            }
        }

        /// <summary>
        /// Expects an object array of field name, row and zero-based row index; only PermissibleSF
        /// rows are checked, and any other item passes.
        /// </summary>
        public string Validate(Object _value)
        {
            // The value is cast without checks: a non-array value makes the indexing below throw,
            // and a third element that is not a boxed int fails the unboxing cast.
            Object[] shearforce = _value as Object[];
            // Reset on every call; only the sign checks and the negative offset check lower it to
            // WARNING, so G00093, G00057 and the frame messages stay errors.
            this.m_erroCat = EnumErrorCategory.ERROR;
            String _shearProperty = shearforce[0] as String;

            int sfggCount = 0;
            int pzfLevelCount = 0;

            BaseItem _current = shearforce[1] as BaseItem;
            int ind = (int) shearforce[2];

            // One-based row number substituted into formatted messages, so index 0 appears as row
            // 1.
            int displayIndex = ind+1;

            // The table is read fresh from the container on each call, so checks always see the
            // current rows rather than a copy taken at construction.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            _sfColl = root.ShearForceModel.PSWSF;


            if (_current is PermissibleSF)
            {
                _perm = _current as PermissibleSF;
               
               
                String errMsg = null;

                // Added for Story row depenedencies changes enable 1 to 1 Mapping in case of 1 StoryRow
                if (root.ShearForceModel.PSWSF.Count == 1)
                {
                    // A lone row with all eight values empty counts as not yet filled: its
                    // strength demand values are cleared and it passes whatever field is being
                    // checked.
                    if (!(this._sfColl[0].FrameNo.Nvalue.HasValue || this._sfColl[0].Offset.Nvalue.HasValue || this._sfColl[0].QswFNeg.Nvalue.HasValue || this._sfColl[0].QswFPos.Nvalue.HasValue || this._sfColl[0].QswNeg.Nvalue.HasValue || this._sfColl[0].QswPNeg.Nvalue.HasValue || this._sfColl[0].QswPos.Nvalue.HasValue || this._sfColl[0].QswPPos.Nvalue.HasValue))
                    {
                        this._sfColl[0].ClearStrengthDemandValues();
                        return "N0000";
                    }
                }

                // sfggCount ends as the number of empty rows at the end of the table, because any
                // filled row resets it, while pzfLevelCount counts every empty row. For rows
                // filled, empty, filled, empty they end at 1 and 2.
                for (int i = 0; i <= this._sfColl.Count - 1; i++)
                {
                    if (!(this._sfColl[i].FrameNo.Nvalue.HasValue || this._sfColl[i].Offset.Nvalue.HasValue || this._sfColl[i].QswFNeg.Nvalue.HasValue || this._sfColl[i].QswFPos.Nvalue.HasValue || this._sfColl[i].QswNeg.Nvalue.HasValue || this._sfColl[i].QswPNeg.Nvalue.HasValue || this._sfColl[i].QswPos.Nvalue.HasValue || this._sfColl[i].QswPPos.Nvalue.HasValue))
                    {
                        sfggCount = sfggCount + 1;
                        pzfLevelCount = pzfLevelCount + 1;
                        continue;
                    }
                    sfggCount = 0;
                    continue;
                }

                // When the last row is the only empty row in the table and is the row being
                // validated, it passes, so one trailing blank row raises no messages.
                if (sfggCount == 1 && pzfLevelCount == 1 && ind == this._sfColl.Count - 1)
                {
                    if (!(this._sfColl[ind].FrameNo.Nvalue.HasValue || this._sfColl[ind].Offset.Nvalue.HasValue || this._sfColl[ind].QswFNeg.Nvalue.HasValue || this._sfColl[ind].QswFPos.Nvalue.HasValue || this._sfColl[ind].QswNeg.Nvalue.HasValue || this._sfColl[ind].QswPNeg.Nvalue.HasValue || this._sfColl[ind].QswPos.Nvalue.HasValue || this._sfColl[ind].QswPPos.Nvalue.HasValue))
                    {
                        return "N0000";
                    }
                }
                
                // Positive-side values must be present (G00093) and must not be negative; a
                // negative value gives G00223 as a warning rather than an error.
                if (String.CompareOrdinal(_shearProperty, "QswPos") == 0)
                {
                    if (!_perm.QswPos.Nvalue.HasValue)
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (Convert.ToDouble(_perm.QswPos) < 0.00)
                    {
                        this.m_erroCat = EnumErrorCategory.WARNING;
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00223");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }
                    return "N0000";
                }

                if (String.CompareOrdinal(_shearProperty, "QswFPos") == 0)
                {
                    if (!_perm.QswFPos.Nvalue.HasValue)
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (Convert.ToDouble(_perm.QswFPos) < 0.00)
                    {
                        this.m_erroCat = EnumErrorCategory.WARNING;
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00223");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }
                    return "N0000";
                }

                if (String.CompareOrdinal(_shearProperty, "QswPPos") == 0)
                {
                    if (!_perm.QswPPos.Nvalue.HasValue)
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (Convert.ToDouble(_perm.QswPPos) < 0.00)
                    {
                        this.m_erroCat = EnumErrorCategory.WARNING;
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00223");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }
                    return "N0000";
                }

                // Negative-side values mirror the positive ones: a missing value gives G00093, a
                // value above zero gives G00224 as a warning, and zero passes on both sides.
                if (String.CompareOrdinal(_shearProperty, "QswNeg") == 0)
                {
                    if (!_perm.QswNeg.Nvalue.HasValue)
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (Convert.ToDouble(_perm.QswNeg) > 0.00)
                    {
                        this.m_erroCat = EnumErrorCategory.WARNING;
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00224");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }
                    return "N0000";
                }

                if (String.CompareOrdinal(_shearProperty, "QswFNeg") == 0)
                {
                    if (!_perm.QswFNeg.Nvalue.HasValue)
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (Convert.ToDouble(_perm.QswFNeg) > 0.00)
                    {
                        this.m_erroCat = EnumErrorCategory.WARNING;
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00224");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }
                    return "N0000";
                }

                if (String.CompareOrdinal(_shearProperty, "QswPNeg") == 0)
                {
                    if (!_perm.QswPNeg.Nvalue.HasValue)
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (Convert.ToDouble(_perm.QswPNeg) > 0.00)
                    {
                        this.m_erroCat = EnumErrorCategory.WARNING;
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00224");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }
                    return "N0000";
                }

                if (String.CompareOrdinal(_shearProperty, "Offset") == 0)
                {
                    PermissibleSF _permisssibleModel = _current as PermissibleSF;
                    String errorMessage = string.Empty;
                    // Finds the frame location entry whose frame number equals this row's; when
                    // there is none, the spacing checks below are skipped.
                    FrameLocation _frameloc = root.FrameTableModel.FLCollection != null ? root.FrameTableModel.FLCollection.FirstOrDefault(p => Convert.ToInt32(p.FrameNumber) == Convert.ToInt32(_permisssibleModel.FrameNo)) : null;
                    

                    //Shear Offset should be mandatory
                    if (!_perm.Offset.Nvalue.HasValue)
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (Convert.ToInt32(_perm.Offset) < 0)
                    {
                        this.m_erroCat = EnumErrorCategory.WARNING;
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return String.Format(errMsg, displayIndex) ?? "";
                    }

                    if (_frameloc != null)
                    {
                        // Picks the first spacing entry whose SpacingNum is at or below the frame
                        // number and whose EndFrame is above it.
                        FrameSpacing _spacing = root.FrameTableModel.FSCollection != null ? root.FrameTableModel.FSCollection.FirstOrDefault(p => Convert.ToInt32(p.StartFrame) <= Convert.ToInt32(_frameloc.FrameNumber) && Convert.ToInt32(p.EndFrame) > Convert.ToInt32(_frameloc.FrameNumber)) : null;
                        // The offset must not exceed the spacing of the entry covering the frame;
                        // with a spacing of 800, an offset of 900 fails. G00057 is returned
                        // without row formatting and keeps the ERROR category.
                        if (_spacing != null && Convert.ToDouble(_spacing.Spacing) < Convert.ToInt32(_permisssibleModel.Offset))
                        {
                            errorMessage = CsrsFrameworkHelper.GetErrorMessage("G00057");
                            return errorMessage;
                        }
                        
                        // No entry covers the frame, so the last spacing entry is used instead. If
                        // the frame equals that entry's EndFrame, any offset above
                        // zero is rejected, and only an offset of 0 is allowed there.
                        if (_spacing == null)
                        {
                            _spacing = root.FrameTableModel.FSCollection != null ? root.FrameTableModel.FSCollection.LastOrDefault() : null;
                            if (_spacing != null && Convert.ToInt32(_spacing.EndFrame) == Convert.ToInt32(_frameloc.FrameNumber) && Convert.ToInt32(_permisssibleModel.Offset)> 0)
                            {
                                errorMessage = CsrsFrameworkHelper.GetErrorMessage("G00057");
                                return errorMessage;
                            }
                        }
                    }
                    // Reached only when the offset passes: the row's strength demand values are
                    // cleared, and control falls through to the final "N0000", since the FrameNo
                    // test below cannot match this field name.
                    _permisssibleModel.ClearStrengthDemandValues();
                }


                
                if (String.CompareOrdinal(_shearProperty, "FrameNo") == 0)
                {
                    // sfggCount is passed so that the trailing empty rows are left out of the
                    // table-wide frame checks.
                    errMsg = ValidateFrameNumber(_perm.FrameNo.Nvalue, _current, ind, sfggCount);
                    if (String.CompareOrdinal(errMsg, "N0000") == 0)
                    {
                        return "N0000";
                    }
                    // Substitutes the row number into any placeholder of the message; for G00024
                    // this happens even though m_msgformat was also set.
                    return String.Format(errMsg, displayIndex) ?? "";
                }
            }
            return "N0000";
        }
        /// <summary>
        /// To Validation of Shear Frame 
        /// </summary>
        /// <param name="_value"></param>
        /// <param name="_current"></param>
        /// <returns></returns>
        private string ValidateFrameNumber(Nullable<int> _value, BaseItem _current,  int ind,  int ncount)
        {
            // Works in a fixed order: presence, duplicate frame and offset for this row, this
            // row's range against the spacing table, and then table-wide duplicate, range and
            // ordering checks. The first failing step returns its message code, and passing every
            // step returns "N0000".
            String errMsg = String.Empty;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // A null input returns error message G00093 at once, before any frame is compared.
            if (!_value.HasValue)
            {
                errMsg = CsrsFrameworkHelper.GetErrorMessage("G00093");
                return errMsg ?? "";
            }
            if (_value.HasValue)
            {
                bool isshareframing = (root.ShearForceModel.PSWSF.Where(p => Convert.ToInt32(p.FrameNo) == _value)).Count() > 1;
                int count = 0;
                // Counts rows whose frame number and offset both equal the validated row's, the
                // row itself included, so a count above one means another row repeats the pair;
                // the loop stops at the third match.
                foreach (PermissibleSF _currentFrame in root.ShearForceModel.PSWSF)
                {
                    // If the validated row's Offset attribute is null, nothing is counted and no
                    // duplicate is reported.
                    if (root.ShearForceModel.PSWSF[ind].Offset != null)
                    {
                        if (_value == Convert.ToInt32(_currentFrame.FrameNo) && root.ShearForceModel.PSWSF[ind].Offset.Value == _currentFrame.Offset.Value)
                        {
                            if (count > 1)
                                break;
                            count++;
                        }
                    }
                }
                if (count > 1)
                {
                    errMsg = CsrsFrameworkHelper.GetErrorMessage("G00025");
                    return errMsg ?? "";
                }
                // The frame and offset pair is unique, so any earlier error on this row's FrameNo
                // is cleared before the range checks.
                root.ShearForceModel.PSWSF[ind].FrameNo.ClearError();
            }

            if (root.FrameTableModel.FSCollection != null && root.FrameTableModel.FSCollection.Count > 0)
            {
                // Frames below the first spacing entry's StartFrame fail with G00024, and the row
                // suffix is stored in m_msgformat; for index 2 it becomes "{0} 3".
                if (Convert.ToInt32(_perm.FrameNo) < Convert.ToInt32(root.FrameTableModel.FSCollection[0].StartFrame))
                {
                    errMsg = CsrsFrameworkHelper.GetErrorMessage("G00024");

                    int currentIndex = ind + 1;
                    m_msgformat = "{0} " + currentIndex.ToString();
                    return errMsg;
                }
                if (root.FrameTableModel.FSCollection != null && root.FrameTableModel.FSCollection.Count > 0)
                {
                    int countDistFrameLocation = (int)root.FrameTableModel.FSCollection.Count - 1;
                    // The upper bound is the last spacing entry's EndFrame, or its
                    // SpacingNum when that distance has no value. For example, a last entry with
                    // SpacingNum 40 and no distance allows frames up to 40.
                    int? value = root.FrameTableModel.FSCollection[countDistFrameLocation].EndFrame.Nvalue;
                    if (!value.HasValue)
                    {
                        checkFrameNumber = root.FrameTableModel.FSCollection[countDistFrameLocation].StartFrame;
                    }
                    else
                    {
                        checkFrameNumber = root.FrameTableModel.FSCollection[countDistFrameLocation].EndFrame;
                    }
                    // Frames above the upper bound get the same G00024 message and row suffix.
                    if (Convert.ToInt32(_perm.FrameNo) > Convert.ToInt32(checkFrameNumber))
                    {
                        errMsg = CsrsFrameworkHelper.GetErrorMessage("G00024");
                        int currentIndex = ind + 1;
                        m_msgformat = "{0} " + currentIndex.ToString();
                        return errMsg;
                    }
                }
                _sfColl = root.ShearForceModel.PSWSF;
                bool isSuccess = true;
                bool dupmatch = true;
                bool frmmatch = true;
                bool fndframe = true;
                List<Nullable<int>> ls_Frame = new List<Nullable<int>>();
                // Collects the frame numbers of all rows except the last ncount, which are the
                // trailing empty rows counted in Validate; empty frame numbers are skipped. With 5
                // rows and ncount 1, rows 0 to 3 are read.
                for (int i = 0; i < _sfColl.Count - ncount; i++)
                {
                    Nullable<int> _frameno = _sfColl[i].FrameNo.Nvalue;
                    if (_frameno != null)
                    {
                        ls_Frame.Add(_sfColl[i].FrameNo.Nvalue);
                    }
                }
                // dupmatch becomes false when some frame and offset pair occurs in three or more
                // rows.
                if (!this.SFDuplicateCheck()) //For Five frame test cases
                    dupmatch = false;
                //For Frame between duplication check
                foreach (Nullable<int> _lsFrame in ls_Frame)
                {
                    // fndframe becomes false when any collected frame lies below the first spacing
                    // entry's StartFrame.
                    if (root.FrameTableModel.FSCollection != null && root.FrameTableModel.FSCollection.Count > 0 && _lsFrame != null && _lsFrame < Convert.ToInt32(root.FrameTableModel.FSCollection[0].StartFrame))
                    {
                        fndframe = false;
                        break;
                    }
                }
                if (root.FrameTableModel.FSCollection != null && root.FrameTableModel.FSCollection.Count > 0)
                {
                    _value = root.FrameTableModel.FSCollection[(int)root.FrameTableModel.FSCollection.Count - 1].EndFrame.Nvalue;
                    if (!_value.HasValue)
                    {
                        checkFrameNumber = root.FrameTableModel.FSCollection[(int)root.FrameTableModel.FSCollection.Count - 1].StartFrame;
                    }
                    else
                    {
                        checkFrameNumber = root.FrameTableModel.FSCollection[(int)root.FrameTableModel.FSCollection.Count - 1].EndFrame;
                    }
                    // frmmatch becomes false when any collected frame lies above the same upper
                    // bound used for this row.
                    foreach (Nullable<int> _lsFrame in ls_Frame)
                    {
                        if (_lsFrame != null && _lsFrame > Convert.ToInt32(checkFrameNumber))
                        {
                            frmmatch = false;
                            break;
                        }
                    }
                }
                // Ordering is tested only with more than two rows and only when the table passes
                // the duplicate and range checks, so a table failing those never yields G00026
                // here.
                if (_sfColl.Count > 2 && dupmatch && fndframe && frmmatch)
                {
                    isSuccess = this.CompareFrameAndOffset(_sfColl);
                }
                if (!isSuccess)
                {
                    errMsg = CsrsFrameworkHelper.GetErrorMessage("G00026");
                    return errMsg;
                }
            }
            return "N0000";
        }

 

        /// <summary>
        /// Returns true when the list is in ascending or descending order: [3,5,9] and [9,5,3]
        /// pass, [3,9,5] fails. A list of equal values, or one of zero or one items, passes.
        /// </summary>
        private bool CompareFrame(List<Nullable<int>> x)
        {
            List<Nullable<int>> sortedList = new List<Nullable<int>>();
            for (int i = 0; i <= x.Count - 1; i++)            
            {
                sortedList.Add(x[i]);
            }
            // Sorting a copy leaves the given list in its original order for the comparison.
            sortedList.Sort();
            bool isSuccess = x.SequenceEqual(sortedList);
            if (!isSuccess)
            {
                List<Nullable<int>> reversedList = new List<Nullable<int>>();
                for (int i = sortedList.Count - 1; i >= 0; i--)
                {
                    reversedList.Add(sortedList[i]);
                }
                isSuccess = x.SequenceEqual(reversedList);
            }
            return isSuccess;
        }

        /// <summary>
        /// Keeps only rows that have both a frame number and an offset. It passes when they run
        /// ascending by frame and then offset, or descending by both: (10,0),(12,0),(12,5) passes,
        /// its reverse passes, and (10,0),(12,5),(12,0) fails.
        /// </summary>
        private bool CompareFrameAndOffset(ObservableCollection<PermissibleSF> sfColl)
        {
            bool isSuccess = true;
            List<PermissibleSF> ls_sf = new List<PermissibleSF>();
            List<PermissibleSF> temp = sfColl.Where(p => p.FrameNo.Nvalue.HasValue && p.Offset.Nvalue.HasValue).ToList();
            ls_sf = temp.ToList();
            // OrderBy is a stable sort, and SequenceEqual compares the same row objects, so rows
            // with equal keys keep their places and cause no failure.
            isSuccess = ls_sf.OrderBy(p => p.FrameNo.Value).ThenBy(p => p.Offset.Value).SequenceEqual(temp);
            if (!isSuccess)
            isSuccess = ls_sf.OrderByDescending(p => p.FrameNo.Value).ThenByDescending(p => p.Offset.Value).SequenceEqual(temp);
            return isSuccess;
        }
        /// <summary>
        /// Returns false when some frame number and offset pair appears in three or more rows. Each
        /// outer row counts its matching rows, itself included, and a count above two ends both
        /// loops.
        /// </summary>
        private bool SFDuplicateCheck()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            _sfTest1 = root.ShearForceModel.PSWSF;
            _sfTest2 = root.ShearForceModel.PSWSF;
            int dupcnt = 0;
            foreach (PermissibleSF t in _sfTest1)
            {
                foreach (PermissibleSF t2 in _sfTest2)
                {
                    if (Convert.ToInt32(t.FrameNo) == Convert.ToInt32(t2.FrameNo))
                    {
                        if (t.Offset.Value == t2.Offset.Value)
                        {
                            if (dupcnt > 2)
                                break;
                            dupcnt++;
                        }
                    }
                }
                if (dupcnt > 2)
                    break;
                // The count is reset for each outer row so that matches for one row do not add to
                // the next.
                dupcnt = 0;
            }
            if (dupcnt > 2)
                return false;
            return true;
        }        
    }
}
