/*
 * Checks user input on a draught model and its slamming-load rows, one property at a time. It
 * returns either "N0000" or a message text prefixed by the offending value. Validate receives an
 * object array holding the property name and the edited item, and it looks up the Root container
 * object to use the length between perpendiculars as the upper trim bound. It then branches on
 * whether the item is a draught model or one of the slamming loads. The draught model held from
 * construction is the one checked for the all-empty case, and its SlammingLoad list supplies row
 * numbers and duplicate counts, so the edited row is expected to be in that list.
 */
namespace Csrs.DataModel.Entities
{   
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.Validation;


    /// <summary>   Validation Class for the draught model. </summary>
    public class Draughtvalidator : IValidator
    {
        /// <summary>   The draught model. </summary>
        private DraughtModel m_model;

        /// <summary>   Message format. </summary>
        private string m_msgformat;

        /// <summary>   Initializes a new instance of the <see cref="Draughtvalidator"/> class. </summary>
        ///
        /// <param name="_model">   The model. </param>
        public Draughtvalidator(DraughtModel _model)
        {
            m_model = _model;
        }

        /// <summary>   Gets message format. </summary>
        ///
        /// <value> The message format. </value>
        public string MsgFormat
        {
            get
            {
                // Null until Validate has handled a slamming-load row; afterwards it holds the row
                // text of the most recent one.
                return m_msgformat;
            }
        }

        /// <summary>   Validates the given value. </summary>
        ///
        /// <param name=    "_value">   The value to validate the user input. </param>
        /// <returns>   The error message id. </returns>
        public string Validate(object _value)
        {
            // The caller packs the property name at index 0 and the edited item at index 1; the
            // as-casts yield null for other types.
            object[] values = _value as object[];
            string propertyname = values[0] as string;
            BaseItem mybaseitem = values[1] as BaseItem;
            
            Root rootmodel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Every trim check below rejects a value equal to or above this length.
            double trimmax = rootmodel.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value;
            if ( mybaseitem is DraughtModel)
            {
                string msg = null;
                var model = mybaseitem as DraughtModel;
                // This reads the held model rather than the edited item. When none of the four
                // draught values is set, the group counts as not entered, so DWL, TBMT and TBST
                // are cleared and no error is raised; CHLC is left as it is.
                if ((!this.m_model.DWL.HasValue) && (!this.m_model.TBMT.HasValue)
                    && (!this.m_model.TBST.HasValue) && (!this.m_model.CHLC.HasValue))
                {
                    this.m_model.DWL = null;
                    this.m_model.TBMT = null;
                    this.m_model.TBST = null;
                    return "N0000";
                }

                // Each property name selects its own checks, and a name that matches none falls
                // through to N0000. A missing value gives G00074, and zero or a negative value
                // gives G00012.
                if (string.CompareOrdinal(propertyname, "DeepestEqWL") == 0)
                {
                    if (!model.DWL.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        // A missing value formats as empty text, so the returned string begins
                        // with a space before the message.
                        return $"{model.DWL} {msg}";
                    }
                    else if ((model.DWL < 0) || (model.DWL == 0))
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00012");
                        return $"{model.DWL} {msg}";
                    }
                }

                if (string.CompareOrdinal(propertyname, "TBFPe") == 0)
                {
                    if (!model.TBMT.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return $"{model.TBMT} {msg}";
                    }
                    else if ((model.TBMT < 0) || (model.TBMT == 0))
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00012");
                        return $"{model.TBMT} {msg}";
                    }
                    else if (model.TBMT >= trimmax)
                    {
                        // Example: with a length between perpendiculars of 240, a trim of 240 or
                        // 250 reaches this branch, while 239.9 passes.
                        msg = CsrsFrameworkHelper.GetErrorMessage("G000121");
                        return $"{model.TBMT} {msg}";
                    }
                }
                // The same three checks as for TBFPe, applied to TBST.
                if (string.CompareOrdinal(propertyname, "TBFPf") == 0)
                {
                    if (!model.TBST.HasValue)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return $"{model.TBST} {msg}";
                    }
                    else if ((model.TBST < 0) || (model.TBST == 0))
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G00012");
                        return $"{model.TBST} {msg}";
                    }
                    else if (model.TBST >= trimmax)
                    {
                        msg = CsrsFrameworkHelper.GetErrorMessage("G000121");
                        return $"{model.TBST} {msg}";
                    }
                }

                return "N0000";
            }
            else if (mybaseitem is SlammingLoad)
            {
                var model = mybaseitem as SlammingLoad;
                string Msg = null;
                int idx = this.m_model.SlammingLoad.IndexOf(model);
                // The row number is the item's position in the held model's list plus one, so the
                // first row reads "at row 1".
                m_msgformat = "{0} at row " + (idx + 1).ToString();
                if (string.CompareOrdinal(propertyname, "BallastTankID") == 0)
                {
                    if (this.m_model != null)
                    {
                        // An empty or null tank ID is reported as missing, and only a filled ID
                        // goes on to the duplicate check.
                        if (string.IsNullOrEmpty(this.m_model.SlammingLoad[idx].BallastTankID))
                        {
                            Msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        }
                        else
                        {
                            Msg = CheckForDuplicateValue(model.BallastTankID, model); 
                        }
                    }
                    // CheckForDuplicateValue returns empty text when the ID is unique, and that
                    // maps to N0000 here.
                    if (string.IsNullOrEmpty(Msg))
                    {
                        return "N0000";
                    }

                    return $"{model.BallastTankID} {Msg}";
                }
                else if (string.CompareOrdinal(propertyname, "TBFPet") == 0)
                {
                    // When the BAP method is off, any positive trim is rejected with G00099 before
                    // the range checks, so a trim of 3 fails even though it is well below the
                    // bound.
                    if (!this.m_model.IsBAPMethodUsed)
                    {
                        if (model.SlammingTrim > 0)
                        {
                            Msg = CsrsFrameworkHelper.GetErrorMessage("G00099");
                            return $"{model.SlammingTrim} {Msg}";
                        }
                    }

                    // Lifted comparisons with a null trim are false, so an empty trim skips this
                    // check and the G00099 check. It is reported below only when IsPropertyDefined
                    // is true; otherwise it ends at N0000.
                    if (model.SlammingTrim >= trimmax)
                    {
                        Msg = CsrsFrameworkHelper.GetErrorMessage("G000121");
                        return $"{model.SlammingTrim} {Msg}";
                    }

                    if ((!model.SlammingTrim.HasValue) && (this.m_model.IsPropertyDefined == true))
                    {
                        Msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return $"{model.SlammingTrim} {Msg}";
                    }
                    else if ((model.SlammingTrim < 0) || (model.SlammingTrim == 0))
                    {
                        Msg = CsrsFrameworkHelper.GetErrorMessage("G00012");
                        return $"{model.SlammingTrim} {Msg}";
                    }
                }
                else if (string.CompareOrdinal(propertyname, "TBFPft") == 0)
                {
                    // The same sequence as for TBFPet, applied to SlammingTrimT.
                    if (!this.m_model.IsBAPMethodUsed)
                    {
                        if (model.SlammingTrimT > 0)
                        {
                            Msg = CsrsFrameworkHelper.GetErrorMessage("G00099");
                            return $"{model.SlammingTrimT} {Msg}";
                        }
                    }

                    if (model.SlammingTrimT >= trimmax)
                    {
                        Msg = CsrsFrameworkHelper.GetErrorMessage("G000121");
                        return $"{model.SlammingTrimT} {Msg}";
                    }

                    if ((!model.SlammingTrimT.HasValue) && (this.m_model.IsPropertyDefined == true))
                    {
                        Msg = CsrsFrameworkHelper.GetErrorMessage("G00074");
                        return $"{model.SlammingTrimT} {Msg}";
                    }
                    else if ((model.SlammingTrimT < 0) || (model.SlammingTrimT == 0))
                    {
                        Msg = CsrsFrameworkHelper.GetErrorMessage("G00012");
                        return $"{model.SlammingTrimT} {Msg}";
                    }
                }
                // An unmatched property name on a slamming-load row is not checked.
                return "N0000";
            }
            // Items that are neither a draught model nor a slamming load are not checked.
            return "N0000";
        }

        /// <summary>   Validate the Tank Specification Id for Model. </summary>
        ///
        /// <param name="_value">   The value of tank specification Id. </param>
        /// <param name="_sl">      The SlammingLoad obj associated. </param>
        /// <returns>   A string that contains the error ID/Message. </returns>
        private string CheckForDuplicateValue(string _value, SlammingLoad _sl)
        {
            // Groups every row by tank ID and collects the group sizes, largest first; the order
            // does not change the result, because every size is scanned.
            IEnumerable<int> sum = from a in (from x in this.m_model.SlammingLoad
                                              group x by x.BallastTankID into g
                                              select new { g, count = g.Count() }).OrderByDescending(a => a.count)
                                   select (int)a.count;
            bool duplicate = false;
            foreach (var s in sum)
            {
                if (s > 1)
                {
                    duplicate = true;
                }
            }

            // Counts the rows that carry the same ID as the one being validated, so only rows
            // sharing an ID are flagged, not every row once any duplicate exists. Example: IDs A,
            // B, A give G00031 for both A rows and empty text for B.
            bool dp_UnKnown = this.m_model.SlammingLoad.Where(s => s.BallastTankID == _value).Count() > 1;
            string msg = string.Empty;
            if (dp_UnKnown && duplicate)
            {
                msg = CsrsFrameworkHelper.GetErrorMessage("G00031");
            }

            // Empty text means the ID is not duplicated.
            return msg;
        }
    }
}
