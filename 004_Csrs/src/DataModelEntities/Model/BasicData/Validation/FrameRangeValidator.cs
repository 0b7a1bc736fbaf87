/*
 * Validates frame-range cells of the frame table and the web-frame table as they are edited.
 * Validate takes an object array holding a key and the edited row, and resolves the shared Root
 * model from the container. It then branches on the row's parent: frame-table rows go to
 * StartFrameNumber, FrameNumber or ValidateSpacing, and web-frame rows go to WebFrameNumberRange,
 * which hands over to WebFrameDuplicate when it finds nothing to report. Each check compares the
 * row with its neighbours and returns a message or "N0000". Each also clears a message it finds in
 * an attribute's Value text once the condition behind that message no longer holds, recognising
 * earlier messages by fragments of their text. The m_key field is read from the input, rewritten
 * during dispatch, and read again by WebFrameDuplicate.
 */
using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model.BasicData.Validation
{
    /// <summary>
    /// Class that is used to validate the framerange values for Spacing and NumberRange attributes. 
    /// </summary>
    public class FrameRangeValidator : Common.Validation.IValidator
    {
        #region Field

        /// <summary>
        /// Array last passed to Validate: element 0 is the key string and element 1 is the edited
        /// row.
        /// </summary>
        private object[] m_objFrameNos;
        /// <summary>
        /// Edited row cast as FrameSpacing; null when the row is another BaseItem such as a
        /// web-frame row.
        /// </summary>
        private FrameSpacing m_FrameSpacing;
        /// <summary>
        /// Key of the cell being checked; set from the input and then overwritten with "EndFrame"
        /// or "Spacing" by the dispatch.
        /// </summary>
        private string m_key;

        #endregion

        #region"Constructor"

        /// <summary>
        /// Constructor
        /// </summary>
        public FrameRangeValidator()
        {
            
        }
        #endregion

        #region Property

        /// <summary>
        /// Property for Key.
        /// </summary>
        public string Key
        {
            // Returns m_key as left by the last Validate call, which can differ from the key
            // passed in: an input of "StartFrame" whose frame checks pass leaves "Spacing".
            get { return m_key; }
        }

        #endregion

        /// <summary>
        /// Method to validate the framerange values.
        /// </summary>
        /// <param name="frameValues">Object containing framerange values</param>
        /// <returns>Error message if validation fails. N0000 if Validation succeeds</returns>
        public string  Validate(object frameValues)
        {
            // Only an argument whose runtime type is exactly object[] is checked; any other
            // argument returns "N0000".
            if (frameValues.GetType() == typeof(object[]))
            {
                int index = 0;
                // Keeps the array in a field; the key and row are read from positions 0 and 1
                // without a length check.
                m_objFrameNos = frameValues as object[];
                m_key = m_objFrameNos[0] as string;
                // Used only for its Parent, which decides between the frame-table branch and the
                // web-frame branch.
                BaseItem currentModel = m_objFrameNos[1] as BaseItem;
                m_FrameSpacing = m_objFrameNos[1] as FrameSpacing;
                // Each method resolves Root again from the container, so it works on the model as
                // it stands at the time of the call.
                Root Rt = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                FrameTableModel frmmodel = ((Root)Rt).FrameTableModel;
                // Position of the row in the frame table's FrameSpacing list; the web-frame branch
                // recomputes its own index.
                index = frmmodel.FrameSpacing.IndexOf(m_FrameSpacing);

               // Frame-table rows are dispatched by key; a key other than the three handled here
               // falls through and returns "N0000".
               if (currentModel.Parent as FrameTableModel != null)
                {
                    // A StartFrame edit runs the frame-number checks first and runs the spacing
                    // check only if those pass.
                    if (m_key == "StartFrame")
                        return StartFrameNumber(index);
                    else if (m_key == "EndFrame" || m_key == "StartFrame")
                    {
                        // Records which check produced the result before running the start/end
                        // checks.
                        m_key = "EndFrame";
                        return FrameNumber(index);
                    }
                    else if (m_key == "Spacing")
                    {
                        // Records the spacing check as the source of the result.
                        m_key = "Spacing";
                        return ValidateSpacing(index);
                    }
                }

                if (currentModel.Parent as WebFrameTableModel != null)
                {
                    // Web-frame rows are checked against their own table; the index passed here is
                    // replaced inside the call.
                    return WebFrameNumberRange(ref m_key, currentModel, index);
                }
            }
            // Reached for non-array input, for unhandled keys, and for rows whose parent is
            // neither table.
            return "N0000";
        }

        #region Validating Method

        /// <summary>
        /// Method to validate the framerange spacing 
        /// </summary>
        /// <param name="ind">Spacing scollection index</param>
        /// <returns>Error message if validation fails. N0000 if Validation succeeds</returns>
        public string ValidateSpacing(int ind)
        {
            // Returns the G00014 message when this row's spacing equals the spacing of the row
            // directly above or below. Otherwise it clears that same message from this row and
            // from rows up to two positions away whose pair no longer matches. Example: spacings
            // [2.5, 2.5, 3.0] with ind 1 gives the message, because row 0 equals row 1.
            string retval = "N0000";
            Root Rt = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            FrameTableModel frmmodel = ((Root)Rt).FrameTableModel;
            // The row is read before the try block, so an index outside the list is not caught by
            // the handler below.
            NDataAttribute<double> spacingmodel = frmmodel.FrameSpacing[ind].Spacing;
            int cnt = ((FrameTableModel)frmmodel).FrameSpacing.Count;
            // The same text serves as the returned message and as the marker that is matched and
            // cleared on neighbouring rows.
            string spacingValidMsg = ValidationMessage.Instance.GetMessage("G00014");
            try
            {
                // The comparison with the following row applies only when one exists.
                if (ind < cnt - 1)
                {
                    NDataAttribute<double> tempArgument = ((FrameTableModel)frmmodel).FrameSpacing[ind + 1].Spacing;
                    // The null test is needed because lifted == on two null doubles is true, and
                    // empty cells must not count as duplicates.
                    if (tempArgument.DoubleValue == spacingmodel.DoubleValue && tempArgument.DoubleValue != null)
                    {
                        retval = spacingValidMsg;
                    }
                    else if (spacingmodel.HasValue)
                    {
                        // Only an exact copy of the spacing message is cleared from this row;
                        // other text in Value is kept.
                        if (spacingmodel.Value.Equals(spacingValidMsg))
                            spacingmodel.ClearValue();
                    }

                    // When two rows follow, the next row's message is cleared only if that row now
                    // differs from the row after it, so a still-valid pair keeps its marker.
                    if (ind < cnt - 2)
                    {
                        NDataAttribute<double> tempArgumentNext = ((FrameTableModel)frmmodel).FrameSpacing[ind + 2].Spacing;
                        if (tempArgument.DoubleValue != tempArgumentNext.DoubleValue && tempArgument.HasValue && tempArgument.Value.Equals(spacingValidMsg))
                            tempArgument.ClearValue();
                        else if (tempArgumentNext.HasValue && tempArgumentNext.Value.Equals(spacingValidMsg))
                            tempArgumentNext.ClearValue();
                    }
                    else
                    {
                        // The next row is the last one, so nothing follows that could keep its
                        // message valid; it is cleared.
                        if (tempArgument.HasValue && tempArgument.Value.Equals(spacingValidMsg))
                            tempArgument.ClearValue();
                    }
                }

                // Mirrors the forward checks against the rows above, so an edit clears stale
                // messages on either side.
                if (ind > 0)
                {
                    NDataAttribute<double> tempArgumentOld = ((FrameTableModel)frmmodel).FrameSpacing[ind - 1].Spacing;
                    if (tempArgumentOld.DoubleValue == spacingmodel.DoubleValue && tempArgumentOld.DoubleValue != null)
                    {
                        retval = spacingValidMsg;
                    }
                    else if (spacingmodel.HasValue)
                    {
                        if (spacingmodel.Value.Equals(spacingValidMsg))
                            spacingmodel.ClearValue();
                    }

                    // With two rows above, the previous row keeps its message only while it still
                    // equals the row before it.
                    if (ind > 1)
                    {
                        NDataAttribute<double> tempArgument1Old = ((FrameTableModel)frmmodel).FrameSpacing[ind - 2].Spacing;
                        if (tempArgument1Old.DoubleValue != tempArgumentOld.DoubleValue && tempArgumentOld.HasValue && tempArgumentOld.Value.Equals(spacingValidMsg))
                            tempArgumentOld.ClearValue();
                        else if (tempArgument1Old.HasValue && tempArgument1Old.Value.Equals(spacingValidMsg))
                            tempArgument1Old.ClearValue();
                    }
                    else if (tempArgumentOld.HasValue && tempArgumentOld.Value.Equals(spacingValidMsg))
                        tempArgumentOld.ClearValue();
                }
            }
            catch (Exception e)
            {
                // Any exception is logged at high priority, and whatever retval held at that point
                // is returned.
                CsrsFrameworkHelper.Log(e.Message, EnumCategory.General, EnumPriority.High);
            }
            return retval;
        }

        /// <summary>
        /// Method to validate the framerange start Framenumber,End Frame number. 
        /// </summary>
        /// <param name="ind">Framenumber scollection index</param>
        /// <returns>Error message if validation fails. Empty or N0000 if Validation succeeds</returns>
        public string FrameNumber(int ind)
        {
            // Empty means no failure. Later checks overwrite retVal, so the last failing check
            // decides the message. The exception is the previous-row continuity check, which
            // registers its error and returns "N0000" at once.
            string retVal = string.Empty;
            Root Rt = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            FrameTableModel frmmodel = ((Root)Rt).FrameTableModel;
            NDataAttribute<int> startframe = ((FrameTableModel)frmmodel).FrameSpacing[ind].StartFrame;
            NDataAttribute<int> endframe = ((FrameTableModel)frmmodel).FrameSpacing[ind].EndFrame;

            // One-based row numbers of this row and the next, used to recognise messages that name
            // them; ind 2 gives "3" and "4".
            int iindex = ind + 1;
            int jindex = ind + 2;
            // Fragments of earlier message texts, searched for in Value so that a resolved
            // condition's message can be cleared.
            string fovEqualStrtString = "should be equal to the Start Frame number";
            string fovGreaterStrtString = "should be greater than the Start Frame number";

            // A row whose start and end both equal the previous row's is a duplicate; ind 3
            // reports rows 3 and 4 in one-based numbering.
            if (ind != 0)
            {

                NDataAttribute<int> tempArgument = ((FrameTableModel)frmmodel).FrameSpacing[ind - 1].EndFrame;
                NDataAttribute<int> tempArgument1 = ((FrameTableModel)frmmodel).FrameSpacing[ind - 1].StartFrame;

                if (endframe.IntegerValue != null && startframe.IntegerValue != null
                    && (endframe.IntegerValue == tempArgument.IntegerValue
                    && startframe.IntegerValue == tempArgument1.IntegerValue))
                {
                    retVal = string.Format(ValidationMessage.Instance.GetMessage("G00103"), "Frame", ind, iindex);
                }
                else
                {
                    // When the pair is no longer duplicate, "found at row" messages naming both
                    // row numbers are cleared from this row's and the previous row's EndFrame.
                    if (endframe.HasValue && endframe.Value.Contains("found at row")
                        && endframe.Value.Contains(ind.ToString()) && endframe.Value.Contains(iindex.ToString()))
                    {
                        endframe.ClearValue();
                    }
                    if (tempArgument.HasValue && tempArgument.Value.Contains("found at row")
                        && tempArgument.Value.Contains(ind.ToString()) && tempArgument.Value.Contains(iindex.ToString()))
                    {
                        tempArgument.ClearValue();
                    }
                }
            }
            // The same duplicate test against the following row; it reports one-based rows ind+1
            // and ind+2.
            if (ind != ((FrameTableModel)frmmodel).FrameSpacing.Count - 1)
            {
                NDataAttribute<int> tempArgument = ((FrameTableModel)frmmodel).FrameSpacing[ind + 1].StartFrame;
                NDataAttribute<int> tempArgument1 = ((FrameTableModel)frmmodel).FrameSpacing[ind + 1].EndFrame;

                if (endframe.IntegerValue != null && startframe.IntegerValue != null && (endframe.IntegerValue == tempArgument1.IntegerValue && startframe.IntegerValue == tempArgument.IntegerValue))
                {
                    retVal = string.Format(ValidationMessage.Instance.GetMessage("G00103"), "Frame", (ind + 1), (ind + 2));
                }
                else
                {
                    if (endframe.HasValue && endframe.Value.Contains("found at row") && endframe.Value.Contains(jindex.ToString()) && endframe.Value.Contains(iindex.ToString()))
                    {
                        endframe.ClearValue();
                    }
                    if (tempArgument1.HasValue && tempArgument1.Value.Contains("found at row") && tempArgument1.Value.Contains(jindex.ToString()) && tempArgument1.Value.Contains(iindex.ToString()))
                    {
                        tempArgument1.ClearValue();
                    }
                }
            }

            // Rows must join: the previous EndFrame has to equal this StartFrame. With a previous
            // end of 40, a start of 42 and ind 3, G00104 is formatted with 40, 42 and 4.
            if (ind != 0)
            {
                NDataAttribute<int> tempArgument = ((FrameTableModel)frmmodel).FrameSpacing[ind - 1].EndFrame;
                if (tempArgument.IntegerValue != null && startframe.IntegerValue != null)
                {
                    if (tempArgument.IntegerValue != startframe.IntegerValue)
                    {
                        retVal = string.Format(ValidationMessage.Instance.GetMessage("G00104"), tempArgument.IntegerValue,
                                    startframe.IntegerValue, (ind + 1));
                        // The mismatch is recorded against the previous row's EndFrame key, not
                        // returned; the caller receives "N0000" and the remaining checks are
                        // skipped.
                        CsrsFrameworkHelper.AddValidationError(CsrsValidationError.CreateErrorInfo(tempArgument.GetKey(), "", retVal, "FrameTableModel", false));
                        return "N0000";

                    }
                }
                // Once the frames join, the "should be equal" message that names this row is
                // cleared from the previous EndFrame.
                if (tempArgument.HasValue && tempArgument.Value.Contains(iindex.ToString()) && tempArgument.Value.Contains(fovEqualStrtString))
                {
                    tempArgument.ClearValue();
                }
            }
            // This end must equal the next row's start. Unlike the check above, this mismatch is
            // returned rather than registered.
            if (ind != ((FrameTableModel)frmmodel).FrameSpacing.Count - 1)
            {
                NDataAttribute<int> tempArgument = ((FrameTableModel)frmmodel).FrameSpacing[ind + 1].StartFrame;
                if (endframe.IntegerValue != null && tempArgument.IntegerValue != null
                    && tempArgument.IntegerValue != endframe.IntegerValue)
                {
                    retVal = string.Format(ValidationMessage.Instance.GetMessage("G00104"), endframe.IntegerValue, tempArgument.IntegerValue, (ind + 2));
                }
                else if (endframe.HasValue && endframe.Value.Contains(jindex.ToString()) && endframe.Value.Contains(fovEqualStrtString))
                {
                    endframe.ClearValue();
                }
            }
            // Start must be strictly below end; both the greater-than case and the equal case give
            // G00013. A null start makes the lifted comparisons false, so no message is produced.
            if (endframe.IntegerValue != null)
            {
                if (startframe.IntegerValue > endframe.IntegerValue)
                {
                    retVal = string.Format(ValidationMessage.Instance.GetMessage("G00013"),
                        startframe.IntegerValue, endframe.IntegerValue, (ind + 1));
                }
                else if (endframe.HasValue && endframe.Value.Contains(iindex.ToString()) && endframe.Value.Contains(fovGreaterStrtString))
                {
                    endframe.ClearValue();
                }
                if (startframe.IntegerValue == endframe.IntegerValue)
                {
                    retVal = string.Format(ValidationMessage.Instance.GetMessage("G00013"),
                        startframe.IntegerValue, endframe.IntegerValue, (ind + 1));
                }
                else if (endframe.HasValue && endframe.Value.Contains(fovGreaterStrtString) && endframe.Value.Contains(iindex.ToString()))
                {
                    endframe.ClearValue();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Method to validate Spacing along with currentframe and nextframe start frame number
        /// </summary>
        /// <param name="ind">startframe scollection index</param>
        /// <returns>Error message if validation fails. N0000 if Validation succeeds</returns>
        public string StartFrameNumber(int ind)
        {
            string retVal = string.Empty;
            if (retVal == string.Empty)
            {
                // The key is switched before each stage so that Key reports which check produced
                // the returned value.
                m_key = "EndFrame";
                string nRetVal;
                nRetVal = FrameNumber(ind);
                // "N0000" also comes back after FrameNumber has registered a continuity error, so
                // the spacing check still runs in that case.
                if (nRetVal == "N0000" || nRetVal == string.Empty)
                {
                    m_key = "Spacing";
                    return ValidateSpacing(ind);
                }
                return nRetVal;
            }
            return retVal;
        }



        /// <summary>
        /// Method to validate WebFrame faming framerange scollection.
        /// </summary>
        /// <param name="key">Key value for which framerange should be validated</param>
        /// <param name="index">Webframe framerange scollection index</param>
        /// <returns>Error message if validation fails. N0000 if Validation succeeds</returns>
        public string WebFrameNumberRange(ref string key, BaseItem m_currentModel, int index)
        {
            // Checks one cell of a web-frame row against the frame-location range, the bulkhead
            // span and neighbouring rows of the same FrameType group. Checks run in order and
            // later failures overwrite retVal.
            Root Rt = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            FrameTableModel frmmodel = ((Root)Rt).FrameTableModel;
            WebFrameTableModel webFrmmodel = ((Root)Rt).WebFrameTableModel;

            FrameType type;
            // Finds the FrameType group whose list contains the row; SingleOrDefault throws if
            // more than one group contains it.
            type = (FrameType)webFrmmodel.WebFrameSpacing
                .SingleOrDefault(p => p.Value.Contains(m_currentModel)).Key;

            // The index argument is replaced with the row's position inside its own group.
            index = webFrmmodel.WebFrameSpacing[type].IndexOf(m_currentModel as WebFrameSpacing);

            var retVal = "N0000";

            string outRangeFramespacing = "Number of framespacings between webframes ";
            string fovNotFoundString = "should be less than the End Frame number";
            string lessThanFrmString = "less than the End Frame number";
            // Message text built around the key, also used as the return value when the row
            // overlaps the bulkhead span.
            string duplicateStrFrame = "The "+ key+" number " +ValidationMessage.Instance.GetMessage("G00105")+" "+ key+ " number";

            // Check if FrameNumber of a particular key exist in FrameTableModel.FrameLocation
            if (frmmodel.FrameLocation != null && frmmodel.FrameLocation.Count > 0)
            {
                // The first FrameLocation entry gives the lower bound and the last entry the upper
                // bound. With entries running from 10 to 200, a start of 5 gives G00021 and a
                // start of 210 gives G00018.
                int maxFrameNo = frmmodel.FrameLocation[0].FrameNumber.Value;
                int minFrameNo = frmmodel.FrameLocation[frmmodel.FrameLocation.Count - 1].FrameNumber.Value;
                NDataAttribute<int> modelWebStFrame = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][index].StartFrame;
                NDataAttribute<int> modelWebEndFrame = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][index].EndFrame;
                NDataAttribute<double> modelWebWeb = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][index].NoOfFSBtwnWF;
                int? StFrame;
                int? EndFrame;

                // One-based row number, used to find earlier messages that name this row.
                string webFrameNo = (index + 1).ToString();

                // Bulkhead start and end frames; both stay null when there are no bulkheads, which
                // makes the overlap comparisons below false.
                GetBHDValues(out StFrame, out EndFrame);

                // For these two group types, the last row's empty start, end or spacing count is
                // reported as missing (G0006).
                if (type == FrameType.FrameTable_BrokenWebFrame || type == FrameType.FrameTable_EvenlySpaced)
                {
                    if (key == "StartFrame")
                    {
                        if (!modelWebStFrame.IntegerValue.HasValue && index == ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1)
                        {
                            retVal = "Start frame " + ValidationMessage.Instance.GetMessage("G0006");
                        }
                    }

                    if (key == "EndFrame")
                    {
                        if (modelWebEndFrame.IntegerValue == null && index == ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1)
                        {
                            retVal = "End frame " + ValidationMessage.Instance.GetMessage("G0006");
                        }
                    }

                    if (key == "NoOfFSBtwnWF")
                    {
                        if (modelWebWeb.DoubleValue == null && index == ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1)
                        {
                            retVal = outRangeFramespacing + ValidationMessage.Instance.GetMessage("G0006");
                        }
                    }
                }

                if (key == "StartFrame")
                {

                    if (type == FrameType.FrameTable_BrokenWebFrame || type == FrameType.FrameTable_EvenlySpaced)
                    {
                        // With a bulkhead span of 20..80, a start of 30 lies inside the span, and
                        // a start of 20 with an end of 90 spans it; both give the overlap message.
                        if (modelWebStFrame.IntegerValue > StFrame && modelWebStFrame.IntegerValue < EndFrame)
                        {
                            retVal = duplicateStrFrame;
                        }
                        if (modelWebStFrame.IntegerValue <= StFrame && modelWebEndFrame.IntegerValue > EndFrame)
                        {
                            retVal = duplicateStrFrame;
                        }

                    }

                    // A start below the first frame location fails; otherwise an earlier G00021
                    // message on this cell is cleared.
                    if (modelWebStFrame.IntegerValue != null && modelWebStFrame.IntegerValue < maxFrameNo)
                    {
                        retVal = key + " " + ValidationMessage.Instance.GetMessage("G00021");
                    }
                    else if (modelWebStFrame.HasValue && modelWebStFrame.Value.Contains(ValidationMessage.Instance.GetMessage("G00021")))
                    {
                        modelWebStFrame.ClearValue();
                    }


                    // A start above the last frame location fails; otherwise an earlier G00018
                    // message is cleared.
                    if (modelWebStFrame.IntegerValue != null && modelWebStFrame.IntegerValue > minFrameNo)
                    {
                        retVal = key + " " + ValidationMessage.Instance.GetMessage("G00018");
                    }
                    else if (modelWebStFrame.HasValue && modelWebStFrame.Value.Contains(ValidationMessage.Instance.GetMessage("G00018")))
                    {
                        modelWebStFrame.ClearValue();
                    }

                    // An empty start is reported here for every row except the last, which is
                    // handled above only for two group types.
                    if (modelWebStFrame.IntegerValue == null && index != ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1)
                    {
                        retVal = "Start frame " + ValidationMessage.Instance.GetMessage("G0006");
                    }
                    else if (modelWebStFrame.IntegerValue != null && modelWebStFrame.HasValue && modelWebStFrame.Value.Contains(ValidationMessage.Instance.GetMessage("G0006")))
                    {
                        modelWebStFrame.ClearValue();
                    }

                    // A G0006 message left on the last row's start is cleared once that start has
                    // a value.
                    NDataAttribute<int> lastStartFrame = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1].StartFrame;
                    if (lastStartFrame.IntegerValue != null && lastStartFrame.HasValue && lastStartFrame.Value.Contains(ValidationMessage.Instance.GetMessage("G0006")))
                    {
                        lastStartFrame.ClearValue();
                    }

                    // Start must not be below the previous row's end. Here index is the previous
                    // row's one-based number.
                    if (index != 0)
                    {
                        NDataAttribute<int> tempArgument = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][index - 1].EndFrame;
                        if (modelWebStFrame.IntegerValue != null && tempArgument.IntegerValue != null)
                        {
                            if (modelWebStFrame.IntegerValue < tempArgument.IntegerValue)
                            {
                                retVal = string.Format(ValidationMessage.Instance.GetMessage("G00102"), "Start frame number",
                                                             modelWebStFrame.IntegerValue, "end frame number", tempArgument.IntegerValue, index);
                            }
                        }
                    }

                    // Start must be strictly below this row's end; otherwise an earlier "less than
                    // the End Frame" message naming this row is cleared from the end cell.
                    if (modelWebStFrame.IntegerValue != null && modelWebEndFrame.IntegerValue != null
                        && modelWebStFrame.IntegerValue >= modelWebEndFrame.IntegerValue)
                    {
                        retVal = string.Format(ValidationMessage.Instance.GetMessage("G00119"), modelWebEndFrame.IntegerValue,
                                                modelWebStFrame.IntegerValue, (index + 1));
                    }
                    else if (modelWebEndFrame.HasValue && modelWebEndFrame.Value.Contains(lessThanFrmString) && modelWebEndFrame.Value.Contains(webFrameNo))
                    {
                        modelWebEndFrame.ClearValue();
                    }
                }

                // An end may not exceed the next row's start; index+2 is that next row's one-based
                // number.
                if (key == "EndFrame" && index != ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1)
                {
                    NDataAttribute<int> tempArgument = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][index + 1].StartFrame;

                    if (modelWebEndFrame.IntegerValue != null && modelWebEndFrame.IntegerValue > tempArgument.IntegerValue)
                    {
                        retVal = string.Format(ValidationMessage.Instance.GetMessage("G00101"), "End frame number",
                                               modelWebEndFrame.IntegerValue, "start frame number", tempArgument.IntegerValue, (index + 2));
                    }
                    else if (tempArgument.HasValue && tempArgument.Value.Contains("should be greater than or equal to the")
                        && tempArgument.Value.Contains(webFrameNo))
                    {
                        tempArgument.ClearValue();
                    }
                }
                // Repeats the previous-row comparison, run only when this row's end is set. Once
                // resolved, it clears the previous row's "lesser than or equal" message.
                if (key == "StartFrame" && index != 0)
                {
                    NDataAttribute<int> tempArgument = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][index - 1].EndFrame;

                    if (modelWebEndFrame.IntegerValue != null && tempArgument.IntegerValue > modelWebStFrame.IntegerValue)
                    {
                        retVal = string.Format(ValidationMessage.Instance.GetMessage("G00102"), "Start frame number",
                                                 modelWebStFrame.IntegerValue, "end frame number", tempArgument.IntegerValue, index);
                    }
                    else if (tempArgument.HasValue && tempArgument.Value.Contains("should be lesser than or equal to the")
                        && tempArgument.Value.Contains(webFrameNo))
                    {
                        tempArgument.ClearValue();
                    }
                }

                if (key == "EndFrame")
                {

                    if (type == FrameType.FrameTable_BrokenWebFrame || type == FrameType.FrameTable_EvenlySpaced)
                    {
                        // The same bulkhead-overlap test as for start, applied to an edited end
                        // frame.
                        if (modelWebEndFrame.IntegerValue > StFrame && modelWebEndFrame.IntegerValue < EndFrame)
                        {
                            retVal = duplicateStrFrame;
                        }
                        if (modelWebStFrame.IntegerValue < StFrame && modelWebEndFrame.IntegerValue > EndFrame)
                        {
                            retVal = duplicateStrFrame;
                        }

                        // An overlap message on the start is cleared once the whole row lies at or
                        // before the bulkhead start frame.
                        if (modelWebStFrame.HasValue && modelWebStFrame.Value.Contains(ValidationMessage.Instance.GetMessage("G00105"))
                            && modelWebStFrame.IntegerValue < StFrame && modelWebEndFrame.IntegerValue <= StFrame)
                        {
                            modelWebStFrame.ClearValue();
                        }
                    }

                    // An empty end is reported for every row except the last.
                    if (modelWebEndFrame.IntegerValue == null && index != ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1)
                    {
                        retVal = "End frame " + ValidationMessage.Instance.GetMessage("G0006");
                    }

                    // The end cell's Value is cleared when the end has a value and its text
                    // contains "G0006".
                    if (modelWebEndFrame.IntegerValue != null && modelWebEndFrame.HasValue && modelWebEndFrame.Value.Contains("G0006"))
                    {
                        modelWebEndFrame.ClearValue();
                    }


                    // The same clearing is applied to the last row's end.
                    NDataAttribute<int> tempArgument = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1].EndFrame;
                    if (tempArgument.IntegerValue != null && tempArgument.HasValue && tempArgument.Value.Contains("G0006"))
                    {
                        tempArgument.ClearValue();
                    }


                    // Only the upper bound applies to an end frame; no lower-bound check is made
                    // here.
                    if (modelWebEndFrame.IntegerValue > minFrameNo)
                    {
                        retVal = key + " " + ValidationMessage.Instance.GetMessage("G00018");
                    }
                    else if (modelWebEndFrame.HasValue && modelWebEndFrame.Value.Contains(ValidationMessage.Instance.GetMessage("G00018")))
                    {
                        modelWebEndFrame.ClearValue();
                    }




                    // Start at or above end gives G00013; otherwise an earlier "less than the End
                    // Frame" message naming this row is cleared from the start.
                    if (modelWebStFrame.IntegerValue != null && modelWebEndFrame.IntegerValue != null
                        && modelWebStFrame.IntegerValue >= modelWebEndFrame.IntegerValue)
                    {
                        retVal = string.Format(ValidationMessage.Instance.GetMessage("G00013"), modelWebStFrame.IntegerValue,
                                                modelWebEndFrame.IntegerValue, (index + 1));
                    }
                    else if (modelWebStFrame.HasValue && modelWebStFrame.Value.Contains(fovNotFoundString) && modelWebStFrame.Value.Contains(webFrameNo))
                    {
                        modelWebStFrame.ClearValue();
                    }
                }

                // The spacing count between web frames is required on every row except the last;
                // an earlier G0006 message is cleared from this row and from the last row once a
                // value is present.
                if (key == "NoOfFSBtwnWF")
                {

                    if (modelWebWeb.DoubleValue == null && index != ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1)
                    {
                        retVal = outRangeFramespacing + ValidationMessage.Instance.GetMessage("G0006");
                    }

                    if (modelWebWeb.DoubleValue != null && modelWebWeb.HasValue && modelWebWeb.Value.Contains(ValidationMessage.Instance.GetMessage("G0006")))
                    {
                        modelWebWeb.ClearValue();
                    }

                    NDataAttribute<double> tempArgument = ((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type][((WebFrameTableModel)webFrmmodel).WebFrameSpacing[type].Count - 1].NoOfFSBtwnWF;

                    if (tempArgument.DoubleValue != null && tempArgument.HasValue && tempArgument.Value.Contains(ValidationMessage.Instance.GetMessage("G0006")))
                    {
                        tempArgument.ClearValue();
                    }

                }
            }
            // The duplicate check runs only when none of the checks above reported a message.
            if (retVal == "N0000" || retVal == string.Empty)
                { return WebFrameDuplicate(key, m_currentModel, index); }
            // A message from the checks above is returned as is, without the duplicate check.
            return retVal;
        }


        /// <summary>
        /// Method to validate duplicate values for WebFrame Framerange.
        /// </summary>
        /// <param name="key">Key value for which framerange should be validated</param>
        /// <param name="index">Webframe framerange scollection index</param>
        /// <returns>Error message if validation fails. N0000 if Validation succeeds</returns>
        public string WebFrameDuplicate(string key, BaseItem m_currentModel, int index)
        {
            // Reports a web-frame row whose start and end both equal the row above or below in the
            // same group; with index 2 duplicating index 1, G00103 is formatted with 2 and 3. It
            // returns "N0000" otherwise.
            string retVal = string.Empty;

            Root Rt = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
           
            WebFrameTableModel webframetablemodel = ((Root)Rt).WebFrameTableModel;
            FrameType type;
            type = (FrameType)webframetablemodel.WebFrameSpacing
                .SingleOrDefault(p => p.Value.Contains(m_currentModel)).Key;

            NDataAttribute<int> modelfirststframe = ((WebFrameTableModel)webframetablemodel).WebFrameSpacing[type][index].StartFrame;
            NDataAttribute<int> modellastendframe = ((WebFrameTableModel)webframetablemodel).WebFrameSpacing[type][index].EndFrame;

            // Reads the m_key field rather than the key parameter, so the test applies only when
            // the field holds "EndFrame".
            if (m_key == "EndFrame")
            {
                if (index != 0)
                {
                    NDataAttribute<int> prevItemEndFrame = ((WebFrameTableModel)webframetablemodel).WebFrameSpacing[type][index - 1].EndFrame;
                    NDataAttribute<int> prevItemStFrame = ((WebFrameTableModel)webframetablemodel).WebFrameSpacing[type][index - 1].StartFrame;

                    // Both frames must be set, because lifted == treats two nulls as equal.
                    if ((modellastendframe.IntegerValue != null && modelfirststframe.IntegerValue != null)
                        && (modellastendframe.IntegerValue == prevItemEndFrame.IntegerValue
                        && modelfirststframe.IntegerValue == prevItemStFrame.IntegerValue))
                        {
                        retVal = string.Format(ValidationMessage.Instance.GetMessage("G00103"), (index),
                                                    (index + 1));
                        return retVal;
                    }
                }
                if (index != ((WebFrameTableModel)webframetablemodel).WebFrameSpacing[type].Count - 1)
                {
                    NDataAttribute<int> nextItempStFrame = ((WebFrameTableModel)webframetablemodel).WebFrameSpacing[type][index + 1].StartFrame;
                    NDataAttribute<int> nextItempEndFrame = ((WebFrameTableModel)webframetablemodel).WebFrameSpacing[type][index + 1].EndFrame;

                    if (modellastendframe.IntegerValue != null && modelfirststframe.IntegerValue != null
                        && (modellastendframe.IntegerValue == nextItempEndFrame.IntegerValue
                        && modelfirststframe.IntegerValue == nextItempStFrame.IntegerValue))
                    {
                        retVal = string.Format(ValidationMessage.Instance.GetMessage("G00103"), (index + 1),
                            (index + 2));
                        return retVal;
                    }
                }
            }
            // Also returned for any key other than EndFrame, and when neither neighbour matches.
            return "N0000";
        }

        #endregion

        /// <summary>
        /// Method to get Top of Hopper or Bottom Of hopper framenumbers.
        /// </summary>
        /// <param name="_bhdframetablestart">BHD Frame Table Start</param>
        /// <param name="_bhdframetableend">BHD Frame Table End</param>
        public void GetBHDValues(out int? _bhdframetablestart,
            out int? _bhdframetableend)
        {
            // Both outputs stay null unless at least one bulkhead exists.
            _bhdframetablestart = null;
            _bhdframetableend = null;
            Root Rt = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            BulkheadFrameTableModel bulkheadFrameTableModel = ((Root)Rt).BulkheadFrameTableModel;
            bool bulkheadsExist = (Rt.Bulkeads != null &&
                                    Rt.Bulkeads.Count > 0);
            // Both branches read the first and last bulkhead entries, not the smallest and largest
            // frame numbers; BHDFrameType decides only which guard is tested before the read.
            if (bulkheadFrameTableModel.BHDFrameType.Value == BHDFrameType.NoTopHopper_Hopper_NoBottomHopper)
            {
                if (bulkheadsExist)
                {
                    int? _bhdfirstframe = Rt.Bulkeads[0].FrameNumber.IntegerValue;
                    int? _bhdlastframe = Rt.Bulkeads[Rt.Bulkeads.Count - 1].FrameNumber.IntegerValue;
                    _bhdframetablestart = _bhdfirstframe;
                    _bhdframetableend = _bhdlastframe;
                }
            }
            else if (Rt.Bulkeads != null && Rt.Bulkeads.Count > 0)
            {
                _bhdframetablestart = Rt.Bulkeads[0].FrameNumber.IntegerValue;
                _bhdframetableend = Rt.Bulkeads[Rt.Bulkeads.Count - 1].FrameNumber.IntegerValue;
            }
        }
    }
}
