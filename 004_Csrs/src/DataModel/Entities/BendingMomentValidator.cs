/*
 * Validates single cells of bending-moment rows. Validate gets an object array holding the field
 * key, the row item, the row index and, for permissible rows, the input type, and it branches on
 * the row's runtime type. PermissibleBM rows go to ValidatePermissibleFields, which checks the
 * moment values and, for Excel input, passes frame numbers to ValidateFrameNumber and checks
 * offsets against the frame spacing table. MaxSWBMForUS rows are checked inline, and their frame
 * numbers go to ValidateFrameSWBM. Both frame checks read the shared Root model's spacing rows to
 * bound the frame, reject repeated frame/offset pairs and require consistent row order. Each
 * Validate call resets and then sets MsgFormat and ErrorCategory, so callers read them after the
 * call; "N0000" marks a cell that passed.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Keeps per-call state in fields: Validate resets the message format and category, and the
    /// helpers store the current row, working collection and upper frame bound, so concurrent
    /// Validate calls on one instance would overwrite each other's fields.
    /// </summary>
    public class BendingMomentValidator : IValidator
    {
        /// <summary>
        /// Model given at construction; the checks themselves read their rows through _root.
        /// </summary>
        BendingMomentModel m_model;
        /// <summary>
        /// Row under check, set by ValidatePermissibleFields before it calls ValidateFrameNumber,
        /// whose bound checks read the frame number from here.
        /// </summary>
        PermissibleBM _perm;
        /// <summary>
        /// Working permissible-row collection, reassigned from _root each time it is needed.
        /// </summary>
        ObservableCollection<PermissibleBM> _envColl;
        /// <summary>
        /// Root model resolved once in the constructor; supplies the bending-moment rows and the
        /// frame table used for range and spacing checks.
        /// </summary>
        Root _root;
        /// <summary>
        /// Position of the current row in the Excel collection, recorded by ValidateFrameNumber.
        /// </summary>
        int index;
        string m_msgformat;
        EnumErrorCategory m_erroCat;

        /// <summary>
        /// Upper frame bound: the last spacing row's EndFrame, or its StartFrame when EndFrame has
        /// no value; recomputed before each use.
        /// </summary>
        NDataAttribute<int> checkFrameNumber;

        /// <summary>
        /// _root is resolved here, so the container must already hold a "Root" entry when the
        /// validator is built.
        /// </summary>
        public BendingMomentValidator(BendingMomentModel _model)
        {
            m_model = _model;
            _root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
        }

        #region IValidator Members

        /// <summary>
        /// Null after each Validate call unless a frame-range check failed; then it is "{0} n" with
        /// n the 1-based row number, e.g. "{0} 3" for index 2.
        /// </summary>
        public string MsgFormat
        {
            get
            {
                return m_msgformat;
            }
        }

        /// <summary>
        /// Error by default on every call; set to Warning only by the sign checks on moment and sag
        /// values.
        /// </summary>
        public EnumErrorCategory ErrorCategory
        {
            get
            {
                return m_erroCat;
            }
        }


        /// <summary>
        /// Expects an object[] with [0] the field key, [1] the row item, [2] the row index as a
        /// boxed int and, for PermissibleBM rows, [3] the BMInputType. Returns "N0000" when the
        /// cell passes, otherwise a message with the 1-based row number filled in.
        /// </summary>
        public string Validate(object _value)
        {
            // Shared outputs are reset first so a previous call's format and category do not carry
            // into this result.
            m_msgformat = null;
            object[] vals = _value as object[];
            m_erroCat = EnumErrorCategory.Error;

            // Retrieve all value
            var _current = vals[1] as BaseItem;
            if (_current is PermissibleBM)
            {
                var key = vals[0] as string;
                var input = (BMInputType)vals[3];
                var ind = (int)vals[2];
                string returnString = null;
                // PSWBM indexed by the input type gives that input's row collection; ind is a
                // position in it.
                _envColl = _root.BendingMomentModel.PSWBM[input];
                // A lone row with every field empty counts as a blank grid and passes without
                // further checks.
                if (_envColl.Count == 1)
                {
                    if (_envColl[ind].FrameNo.Nvalue == null && _envColl[ind].Offset.Nvalue == null && _envColl[ind].MswHog.Nvalue == null && _envColl[ind].MswPHog.Nvalue == null && _envColl[ind].MswFHog.Nvalue == null && _envColl[ind].MswSag.Nvalue == null && _envColl[ind].MswPSag.Nvalue == null && _envColl[ind].MswFSag.Nvalue == null)
                    {
                        return "N0000";
                    }
                }

                returnString = ValidatePermissibleFields(_value, _current, input, key, ind);
                return returnString;
            }
            else if (_current is MaxSWBMForUS)
            {
                var _maxSWBM = _current as MaxSWBMForUS;
                string message = null;
                var key = vals[0] as string;
                var ind = (int)vals[2];
                // i is the 1-based row number placed into messages.
                var i = ind + 1;
                ObservableCollection<MaxSWBMForUS> _envCollGen = null;
                _envCollGen = _root.BendingMomentModel.SWBMForUS;

                // Same blank-grid rule, here looking only at frame, offset and seagoing sag of the
                // first row.
                if (_envCollGen.Count == 1)
                {
                    if (_envCollGen[0].FrameNo.Nvalue == null && _envCollGen[0].Offset.Nvalue == null && _envCollGen[0].SeagoingSag.Nvalue == null)
                    {
                        return "N0000";
                    }
                }

                // FrameNo, SeagoingSag and Offset are the keys checked for these rows; any other
                // key reaches the final return and passes.
                if (string.CompareOrdinal(key, "FrameNo") == 0)
                {
                    // ValidateFrameSWBM returns "N0000" or a message whose {0} takes the row
                    // number i.
                    message = ValidateFrameSWBM(_maxSWBM.FrameNo.Nvalue, _current, ind);
                    if (string.CompareOrdinal(message, "N0000") == 0)
                        return "N0000";

                    return string.Format(message, i) ?? "";
                }

                if (string.CompareOrdinal(key, "SeagoingSag") == 0)
                {
                    // An empty value is reported before the sign, so an empty cell never gets the
                    // warning.
                    if (_maxSWBM.SeagoingSag.Nvalue == null)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }

                    // Seagoing sag must not be positive, but a positive value is only a Warning,
                    // e.g. 150 yields the G00023 message; zero passes.
                    if (_maxSWBM.SeagoingSag.Nvalue > 0)
                    {
                        m_erroCat = EnumErrorCategory.Warning;
                        message = CsrsFrameworkHelper.GetErrorMessage("G00023");
                        return string.Format(message, i) ?? "";
                    }

                    return "N0000";
                }

                if (string.CompareOrdinal(key, "Offset") == 0)
                {
                    // Frame table row whose FrameNumber equals this row's frame; needed only for
                    // the spacing check below, and null skips that check.
                    FrameLocation _frameloc = _root.FrameTableModel.FLCollection != null ? _root.FrameTableModel.FLCollection.FirstOrDefault(p => p.FrameNumber == _maxSWBM.FrameNo.Nvalue) : null;
                                        
                    if (_maxSWBM.Offset.Nvalue == null)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }

                    // A negative offset keeps the Error category, unlike the sign checks on sag
                    // and moment values.
                    if (_maxSWBM.Offset.Nvalue < 0)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.Format(message, i) ?? "";
                    }

                    if (_frameloc != null)
                    {
                        // Finds the spacing row whose range holds the frame, StartFrame inclusive
                        // and EndFrame exclusive. Example: range 0–10 with spacing 700, frame 5
                        // and offset 800 gives 700 < 800, so the G00057 message is returned
                        // without row formatting.
                        var _spacing = _root.FrameTableModel.FSCollection != null ? _root.FrameTableModel.FSCollection.FirstOrDefault(p => (p.StartFrame <= _frameloc.FrameNumber && p.EndFrame.Nvalue > _frameloc.FrameNumber)) : null;

                        if (_spacing != null && _spacing.Spacing.Nvalue < (int)_maxSWBM.Offset.Nvalue)
                        {
                            message = CsrsFrameworkHelper.GetErrorMessage("G00057");
                            return message;
                        }

                        // A frame equal to the last range's EndFrame lies in no range, so it is
                        // checked against the last spacing row instead, where any positive offset
                        // is rejected, e.g. frame 10 at EndFrame 10 with offset 1.
                        if (_spacing == null)
                        {
                            _spacing = _root.FrameTableModel.FSCollection != null ? _root.FrameTableModel.FSCollection.Last() : null;
                            if (_spacing != null && _spacing.EndFrame.Nvalue == _frameloc.FrameNumber && (int)_maxSWBM.Offset.Nvalue > 0)
                            {
                                message = CsrsFrameworkHelper.GetErrorMessage("G00057");
                                return message;
                            }
                        }
                    }
                }
            }

            // Reached when the row type matches neither branch, or when an Offset cell passes
            // every check.
            return "N0000";
        }

        /// <summary>
        /// Checks an Excel permissible row's frame number in this order: presence, repeated
        /// frame/offset pair, lower and upper bound from the frame spacing table, then the order of
        /// the whole collection. Returns null when all pass, which ValidatePermissibleFields turns
        /// into "N0000". The bound checks read _perm, so _perm must already hold the row being
        /// checked.
        /// </summary>
        private string ValidateFrameNumber(int? _value, int ind, BaseItem _current)
        {
            string msg = string.Empty;
            _envColl = _root.BendingMomentModel.PSWBM[BMInputType.Excel];

            string message = null;

            // Empty frame cell: returns the G00093 message, or an empty string if the lookup gives
            // none.
            if (!_value.HasValue)
            {
                message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                return message ?? "";
            }

            if (_value != null)
            {
                // Among rows with this frame and an offset, grouping by offset and skipping the
                // first of each group leaves only the repeats. Example: rows
                // (12,0),(12,0),(12,300) for frame 12 leave one repeat, the second (12,0).
                var _checkRow = _envColl
                    .Where(s => s.FrameNo.Nvalue == _value && s.Offset.Nvalue != null)
                    .GroupBy(s => (int?)s.Offset.Nvalue)
                    .SelectMany(grp => grp.Skip(1));

                if (_checkRow != null && _checkRow.Count() > 0)
                {
                    // Only the first repeat's offset is compared with this row's offset, so the
                    // message is raised when this row shares that pair.
                    if (_checkRow.First().Offset.Nvalue == _envColl[ind].Offset.Nvalue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00025");
                        return msg;
                    }
                }
            }

            if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
            {
                // A frame before the first spacing row's StartFrame is out of range; the message
                // gets a leading space and MsgFormat carries the row number.
                if (_perm.FrameNo.Nvalue < _root.FrameTableModel.FSCollection[0].StartFrame)
                {
                    msg = CsrsFrameworkHelper.GetErrorMessage("G00024");
                    int i = ind + 1;
                    m_msgformat = "{0} " + i.ToString();
                    return " " + msg;
                }
            }

            // The upper bound falls back to StartFrame when the last spacing row has no EndFrame.
            if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
            {
                if (_root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame.Nvalue != null)
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame;
                }
                else
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].StartFrame;
                }

                // Unlike the lower-bound case, this message is returned without a leading space.
                if (_perm.FrameNo.Nvalue > checkFrameNumber)
                {
                    msg = CsrsFrameworkHelper.GetErrorMessage("G00024");
                    int i = ind + 1;
                    m_msgformat = "{0} " + i.ToString();
                    return msg;
                }
            }

            _envColl = _root.BendingMomentModel.PSWBM[BMInputType.Excel];
            index = _envColl.IndexOf((_current as PermissibleBM));

            // The three flags record whether any row in the collection has a repeated frame/offset
            // pair, a frame below the first StartFrame, or a frame above the upper bound; the
            // ordering check runs only when none is set, so the ordering message is withheld while
            // such a row exists.
            bool _framefromRow1 = false;
            bool _selfskip2 = false;
            bool _bulkSkip2 = false;
            List<int?> list = new List<int?>();
            // Collects every non-null frame number in row order, repeats included.
            for (int i = 0; i < _envColl.Count; i++)
            {
                if (_envColl[i].FrameNo.Nvalue != null)
                {
                    list.Add(_envColl[i].FrameNo.Nvalue);
                }
            }

            foreach (var item in list)
            {
                if (item.HasValue)
                {
                    var _check = _envColl
                                .Where(s => s.FrameNo.Nvalue == item && s.Offset.Nvalue != null)
                                .GroupBy(s => (int?)s.Offset.Nvalue)
                                .SelectMany(grp => grp.Skip(1));


                    if (_check != null && _check.Count() > 0)
                    {
                        _framefromRow1 = true;
                        break;
                    }
                }
            }

            foreach (var _each in list)
            {
                if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
                {
                    if (_each.HasValue && _each.Value < _root.FrameTableModel.FSCollection[0].StartFrame)
                    {
                        {
                            _selfskip2 = true;
                            break;
                        }

                    }
                }
            }

            if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
            {
                if (_root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame.Nvalue != null)
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame;
                }
                else
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].StartFrame;
                }

                foreach (var _each in list)
                {
                    if (_each.HasValue && _each.Value > checkFrameNumber)
                    {
                        _bulkSkip2 = true;
                        break;
                    }
                }
            }

            // Order is checked only with more than two rows, counting rows whose frame is empty;
            // with two or fewer rows any order passes.
            if (_envColl.Count > 2)
            {
                if (!_framefromRow1 && !_selfskip2 && !_bulkSkip2)
                {
                    if (!CompareFrameAndOffset(_envColl))
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00026");
                        return msg;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when x is already sorted ascending or descending. The sorted copy uses the
        /// default int? comparison, which puts nulls first. Example: [3,5,5,9] and [9,5,3] pass,
        /// [3,9,5] fails both comparisons.
        /// </summary>
        private bool CompareFrame(List<int?> x)
        {
            List<int?> s = new List<int?>();
            for (int i = 0; i <= x.Count - 1; i++)
            {
                s.Add(x[i]);
            }

            s.Sort();

            bool comp = x.SequenceEqual(s);

            if (!comp)
            {
                List<int?> t = new List<int?>();
                for (int i = s.Count - 1; i >= 0; i--)
                {
                    t.Add(s[i]);
                }

                comp = x.SequenceEqual(t);
            }

            return comp;
        }

        /// <summary>
        /// Returns true when the rows that have both a frame and an offset appear in ascending
        /// frame-then-offset order or in descending frame-then-offset order; rows missing either
        /// value are ignored, and an empty set passes. Example: (10,0),(10,300),(12,0) passes
        /// ascending, (12,0),(10,300),(10,0) passes descending, (10,0),(12,0),(11,0) fails both.
        /// </summary>
        private bool CompareFrameAndOffset(ObservableCollection<PermissibleBM> envColl)
        {
            bool _returnCheck = true;
            List<PermissibleBM> c = new List<PermissibleBM>();

            var ret =
                envColl.Where(p => p.FrameNo.Nvalue != null && p.Offset.Nvalue != null).ToList();

            c = ret.ToList();
            // OrderBy is stable and yields the same row objects, so SequenceEqual matches only
            // when the filtered rows are already in that order.
            _returnCheck = c.OrderBy(p => (int?)p.FrameNo.Nvalue).ThenBy(p => (int?)p.Offset.Nvalue).SequenceEqual(ret);

            if (!_returnCheck)
            {
                // Descending applies to both keys, so within one frame offsets must also fall:
                // (12,0),(12,300) passes only the ascending test.
                _returnCheck = c.OrderByDescending(p => (int?)p.FrameNo.Nvalue).ThenByDescending(p => (int?)p.Offset.Nvalue).SequenceEqual(ret);
            }

            return _returnCheck;
        }

        /// <summary>
        /// Same ordering test as CompareFrameAndOffset, applied to the max SWBM rows.
        /// </summary>
        private bool CompareFrameAndOffsetForMaxSWBM(ObservableCollection<MaxSWBMForUS> envColl)
        {
            bool _returnCheck = true;
            List<MaxSWBMForUS> c = new List<MaxSWBMForUS>();

            var ret =
                envColl.Where(p => p.FrameNo.Nvalue != null && p.Offset.Nvalue != null).ToList();

            c = ret.ToList();
            _returnCheck = c.OrderBy(p => (int?)p.FrameNo.Nvalue).ThenBy(p => (int?)p.Offset.Nvalue).SequenceEqual(ret);

            if (!_returnCheck)
            {
                _returnCheck = c.OrderByDescending(p => (int?)p.FrameNo.Nvalue).ThenByDescending(p => (int?)p.Offset.Nvalue).SequenceEqual(ret);
            }

            return _returnCheck;
        }

        /// <summary>
        /// Checks a max SWBM row's frame number: presence, repeated frame/offset pair, lower and
        /// upper bound, then row order. Unlike ValidateFrameNumber it tests the passed value rather
        /// than a field, returns "N0000" on success, and its flags start true and are cleared when
        /// a problem row is found.
        /// </summary>
        private string ValidateFrameSWBM(int? _value, BaseItem _current, int ind)
        {
            string msg = string.Empty;            
            ObservableCollection<MaxSWBMForUS> _envColl = _root.BendingMomentModel.SWBMForUS;

            string message = null;

            if (!_value.HasValue)
            {
                message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                return message;
            }

            if (_value != null)
            {
                var _checkRow = _envColl
                    .Where(s => s.FrameNo.Nvalue == _value && s.Offset.Nvalue != null)
                    .GroupBy(s => (int?)s.Offset.Nvalue)
                    .SelectMany(grp => grp.Skip(1));

                if (_checkRow != null && _checkRow.Count() > 0)
                {
                    // Compared with the row at index ind of the SWBM collection, so ind must be a
                    // valid position in it.
                    if (_checkRow.First().Offset.Nvalue == _envColl[ind].Offset.Nvalue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00025");
                        return msg ?? "";
                    }
                }
            }

            if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
            {
                // A frame below the first spacing row's StartFrame gets the message with a leading
                // space and the row number in MsgFormat.
                int firstFrameSpacingRow = _root.FrameTableModel.FSCollection[0].StartFrame;

                if (firstFrameSpacingRow > _value)
                {
                    msg = CsrsFrameworkHelper.GetErrorMessage("G00024");
                    int i = ind + 1;
                        m_msgformat = "{0} " + i.ToString();
                        return " " + msg;
                }  
            }

            // Upper bound is the last spacing row's EndFrame, or its StartFrame when EndFrame has
            // no value; here both bound failures return the message with a leading space.
            if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
            {
                if (_root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame.Nvalue == null)
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].StartFrame;
                }
                else
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame;
                }

                if (checkFrameNumber < _value)
                {
                    msg = CsrsFrameworkHelper.GetErrorMessage("G00024");
                    int i = ind + 1;
                    m_msgformat = "{0} " + i.ToString();
                    return " " + msg;
                }
            }

            // Each flag stays true while no row breaks its rule; a repeated pair, a frame below
            // the first StartFrame or a frame above the upper bound anywhere in the collection
            // clears one and turns off the ordering check.
            bool _framefromRow1 = true;
            bool _selfskip2 = true;
            bool _bulkSkip2 = true;
            bool _checkFeetRange = true;
            List<int?> list = new List<int?>();

            for (int i = 0; i < _envColl.Count; i++)
            {
                if (_envColl[i].FrameNo.Nvalue != null)
                {
                    list.Add(_envColl[i].FrameNo.Nvalue);
                }
            }

            foreach (var item in list)
            {
                if (item.HasValue)
                {
                    var _check = _envColl
                                .Where(s => s.FrameNo.Nvalue == item && s.Offset.Nvalue != null)
                                .GroupBy(s => (int?)s.Offset.Nvalue)
                                .SelectMany(grp => grp.Skip(1));

                    if (_check != null && _check.Count() > 0)
                    {
                        _selfskip2 = false;
                        break;
                    }
                }
            }

            foreach (var _each in list)
            {
                if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
                {
                    if (_each.HasValue && _each.Value < _root.FrameTableModel.FSCollection[0].StartFrame)
                    {
                        {
                            _framefromRow1 = false;
                            break;
                        }

                    }
                }
            }

            if (_root.FrameTableModel.FSCollection != null && _root.FrameTableModel.FSCollection.Count > 0)
            {
                if (_root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame.Nvalue == null)
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].StartFrame;
                }
                else
                {
                    checkFrameNumber = _root.FrameTableModel.FSCollection[_root.FrameTableModel.FSCollection.Count - 1].EndFrame;
                }

                foreach (var _each in list)
                {
                    if (_each.HasValue && _each.Value > checkFrameNumber)
                    {
                        _bulkSkip2 = false;
                        break;
                    }
                }
            }

            // With two or fewer rows, or any flag cleared, _checkFeetRange stays true and row
            // order is not checked.
            if (_envColl.Count > 2 && _selfskip2 && _framefromRow1 && _bulkSkip2)
            {
                _checkFeetRange = CompareFrameAndOffsetForMaxSWBM(_envColl);
            }

            if (!_checkFeetRange)
            {
                msg = CsrsFrameworkHelper.GetErrorMessage("G00026");
                return msg;
            }

            return "N0000";
        }


        /// <summary>
        /// Branches on the field key for a permissible row. FrameNo is checked only for Excel
        /// input; the three hog values must be present and not negative, the three sag values
        /// present and not positive, and for Excel input the offset must be present, non-negative
        /// and within the frame spacing. Sign failures set the category to Warning; any key not
        /// listed passes with "N0000".
        /// </summary>
        private string ValidatePermissibleFields(object _value, BaseItem _current, BMInputType input, string key, int ind)
        {
            string message = null;
            string returnString = null;
            string msg = null;
            // Kept in the field because ValidateFrameNumber reads the frame from _perm.
            _perm = _current as PermissibleBM;
            // Row numbers in messages are 1-based: index 0 is reported as row 1.
            var i = ind + 1;


            message = "{0}";

            if (input == BMInputType.Excel && string.CompareOrdinal(key, "FrameNo") == 0)
            {
                // ValidateFrameNumber returns null or empty on success; otherwise its message is
                // formatted with the row number.
                message = ValidateFrameNumber(_perm.FrameNo.Nvalue, ind, _current);
                if (string.IsNullOrEmpty(message))
                {
                    return "N0000";
                }

                return string.Format(message, i) ?? "";
            }

            if (string.CompareOrdinal(key, "MswHog") == 0)
            {
                // Excel and Single input give the same message; for any other input type an empty
                // value drops to the sign check and passes.
                if (_perm.MswHog.Nvalue == null)
                {
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                }

                // A hog value below zero is a Warning, e.g. -20 gives the G00022 message; zero
                // passes.
                if (_perm.MswHog.Nvalue < 0)
                {
                    m_erroCat = EnumErrorCategory.Warning;
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.Format(message, i) ?? "";
                    }
                }

                return "N0000";
            }

            // MswPHog follows the same presence and sign rule as MswHog.
            if (string.CompareOrdinal(key, "MswPHog") == 0)
            {
                if (_perm.MswPHog.Nvalue == null)
                {
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        returnString = " at row";
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                }

                if (_perm.MswPHog.Nvalue < 0)
                {
                    m_erroCat = EnumErrorCategory.Warning;
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.Format(message, i) ?? "";
                    }
                }

                return "N0000";
            }

            // MswFHog follows the same presence and sign rule as MswHog.
            if (string.CompareOrdinal(key, "MswFHog") == 0)
            {
                if (_perm.MswFHog.Nvalue == null)
                {
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                }

                if (_perm.MswFHog.Nvalue < 0)
                {
                    m_erroCat = EnumErrorCategory.Warning;
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.Format(message, i) ?? "";
                    }
                }

                return "N0000";
            }

            if (string.CompareOrdinal(key, "MswSag") == 0)
            {
                if (_perm.MswSag.Nvalue == null)
                {
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                }

                // A sag value above zero is a Warning, e.g. 35 gives the G00023 message; zero
                // passes.
                if (_perm.MswSag.Nvalue > 0)
                {
                    m_erroCat = EnumErrorCategory.Warning;
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00023");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00023");
                        return string.Format(message, i) ?? "";
                    }
                }

                return "N0000";
            }

            // MswFSag follows the same presence and sign rule as MswSag.
            if (string.CompareOrdinal(key, "MswFSag") == 0)
            {
                if (_perm.MswFSag.Nvalue == null)
                {
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                }

                if (_perm.MswFSag.Nvalue > 0)
                {
                    m_erroCat = EnumErrorCategory.Warning;
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00023");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00023");
                        return string.Format(message, i) ?? "";
                    }
                }

                return "N0000";
            }

            // MswPSag follows the same presence and sign rule as MswSag.
            if (string.CompareOrdinal(key, "MswPSag") == 0)
            {
                if (_perm.MswPSag.Nvalue == null)
                {
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }
                }

                if (_perm.MswPSag.Nvalue > 0)
                {
                    m_erroCat = EnumErrorCategory.Warning;
                    if (input == BMInputType.Excel)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00023");
                        return string.Format(message, i) ?? "";
                    }
                    else if (input == BMInputType.Single)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00023");
                        return string.Format(message, i) ?? "";
                    }
                }

                return "N0000";
            }

            // Offsets are checked only for Excel input; with Single input an Offset key passes.
            if (input == BMInputType.Excel)
            {
                var _permisssibleModel = _current as PermissibleBM;
                string msgFrameOffset = string.Empty;


                // Frame table row for this row's frame; null when the frame is empty or not in the
                // table, which skips the spacing check.
                FrameLocation _frameloc = _root.FrameTableModel.FLCollection != null ? _root.FrameTableModel.FLCollection.FirstOrDefault(p => p.FrameNumber == _permisssibleModel.FrameNo.Nvalue) : null;
                if (string.CompareOrdinal(key, "Offset") == 0)
                {
                    if (_permisssibleModel.Offset.Nvalue == null)
                    {
                        message = CsrsFrameworkHelper.GetErrorMessage("G00093");
                        return string.Format(message, i) ?? "";
                    }

                    // This format call also passes " at row" as a second argument, which appears
                    // only if the message has a {1} placeholder; an empty message passes with
                    // "N0000".
                    if (_permisssibleModel.Offset.Nvalue < 0)
                    {
                        msg = " at row";
                        message = CsrsFrameworkHelper.GetErrorMessage("G00022");
                        return string.IsNullOrEmpty(message) ? "N0000" : string.Format(message, i, msg) ?? "";
                    }

                    // Same spacing rule as for max SWBM rows: the offset may not exceed the
                    // spacing of the range holding the frame, and at the last range's EndFrame
                    // only a zero offset is accepted.
                    if (_frameloc != null)
                    {
                        var _spacing = _root.FrameTableModel.FSCollection != null ? _root.FrameTableModel.FSCollection.FirstOrDefault(p => (p.StartFrame <= _frameloc.FrameNumber && p.EndFrame.Nvalue > _frameloc.FrameNumber)) : null;

                        if (_spacing != null && _spacing.Spacing.Nvalue < (int)_permisssibleModel.Offset.Nvalue)
                        {
                            msgFrameOffset = CsrsFrameworkHelper.GetErrorMessage("G00057");
                            return msgFrameOffset;
                        }

                        if (_spacing == null)
                        {
                            _spacing = _root.FrameTableModel.FSCollection != null ? _root.FrameTableModel.FSCollection.Last() : null;
                            if (_spacing != null && _spacing.EndFrame.Nvalue == _frameloc.FrameNumber && (int)_permisssibleModel.Offset.Nvalue > 0)
                            {
                                msgFrameOffset = CsrsFrameworkHelper.GetErrorMessage("G00057");
                                return msgFrameOffset;
                            }

                        }
                    }
                }
            }

            // Reached for FrameNo with Single input, for Offset cells that pass every check, and
            // for keys not handled above.
            return "N0000";
        }

    }
    #endregion
}
