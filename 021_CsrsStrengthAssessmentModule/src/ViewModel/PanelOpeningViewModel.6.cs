using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Private Methods
        /// <summary>
        /// Builds stiffener entries from pipe-separated rows in newStiffRows; excelStiffRows and
        /// updStiffRows are not read here. Only rows whose source column contains "user-defined"
        /// and whose profile code is known are added. The return value is always 0, so callers
        /// learn the outcome only through StiffMaxId and the panel's collection.
        /// </summary>
        private int ProcessStiffenerRows(List<string> excelStiffRows, ref int StiffMaxId, ref List<string> newStiffRows, ref List<string> updStiffRows)
        {
            // This is the panel's own collection, not a copy, so every Add below changes the live
            // list before it is rewrapped at the end.
            ObservableCollection<StiffenersModel> updatedStiffCol = _paneldata.StiffenersCol;
            double tempDouble = 0.0;
            // bFlag is reset to true for each user-defined row, so an unknown code on one row does
            // not block later rows.
            bool bFlag = true;
            bool IsValidRowsFound = false;
            List<int> stiffeners = new List<int>();
            // StiffMaxId ends one above the highest existing ID, or 0 for an empty panel. With IDs
            // 3, 7 and 5 it becomes 8.
            StiffMaxId = 0;

            for (int StiffCtr = 0; StiffCtr < updatedStiffCol.Count; StiffCtr++)
            {
                // Reading .Value throws if an existing stiffener has no ID, so every stiffener
                // already on the panel must carry one.
                int stiffId = updatedStiffCol[StiffCtr].StiffenerID.Value;
                if (stiffId >= StiffMaxId)
                {
                    StiffMaxId = stiffId + 1;
                }
                stiffeners.Add(stiffId);
            }

            for (int row = 0; row < newStiffRows.Count; row++)
            {
                StiffenersModel si = new StiffenersModel();

                // Rows are split on '|', and user-defined rows need enough fields for the highest
                // index their profile code reads (up to 14 for bulb and angle codes). Shorter rows
                // throw IndexOutOfRangeException.
                var Colums = newStiffRows[row].Split('|');
                int stiffID = 0;
                //retaining stiffener id from excel
                if (int.TryParse(Colums[0], out stiffID) && !stiffeners.Exists(t1 => t1 == stiffID))
                {
                    si.StiffenerID = stiffID;
                }
                else
                    si.StiffenerID = StiffMaxId;

                // The counter advances even when the spreadsheet ID is kept, and even for rows
                // later skipped, so it never hands out the same value twice. A kept spreadsheet ID
                // can still be equal to a later counter value. That clash is caught by the Exists
                // check only for spreadsheet IDs, not for counter values.
                StiffMaxId++;
                // Recording the ID before the row is known to be valid means a skipped row still
                // reserves its ID.
                stiffeners.Add(si.StiffenerID ?? default(int));

                // The match is case-insensitive and a substring match, so any source text
                // containing "user-defined" qualifies. Rows from other sources are dropped.
                if (Colums[3].ToLower().Contains("user-defined"))
                {
                    bFlag = true;
                    si.StiffenerFrom = ResourceType.UserDefined;
                    si.fc_nam = "User Defined";
                    si.fc_materialtype = EnumCountry.UserDefined;
                    si.fc_name = Colums[4];

                    // The profile code must match exactly, including case. Each code reads its own
                    // set of dimension columns. Column 5 is always Bf and column 6 is always Tf.
                    // Columns 7 and 8 are Hw and Tw where the code uses them. Columns 9 and 10
                    // feed Bf2, 11 the frame angle, and 12 to 14 Rf, R and R2.
                    switch (Colums[2])
                    {
                        case "FLAT":
                            si.fc_PROFILETYPE = StiffenerProfileType.FlatBar;
                            // tempDouble is shared across all calls. If ProcessEntryRecord leaves
                            // it unchanged for a bad cell, the previous value carries over into
                            // this field.
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            si.fc_nam = "Flat Bar";
                            break;
                        case "BTEE":
                            si.fc_PROFILETYPE = StiffenerProfileType.Bulb;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            si.fc_nam = "Built Up Balanced Tee";
                            break;
                        case "UTEE":
                            si.fc_PROFILETYPE = StiffenerProfileType.ReverseBulb;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[9], ref tempDouble);
                            si.fc_Bf2 = tempDouble;
                            si.fc_nam = "Built Up UnBalanced Tee";
                            break;
                        case "HOLB":
                            si.fc_PROFILETYPE = StiffenerProfileType.Fb120;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.fc_Rf = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.fc_R = tempDouble;
                            ProcessEntryRecord(Colums[14], ref tempDouble);
                            si.fc_R2 = tempDouble;
                            si.fc_nam = "Bulb Profile";
                            break;
                        case "JBLB":
                            si.fc_PROFILETYPE = StiffenerProfileType.Fb140;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.fc_Rf = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.fc_R = tempDouble;
                            ProcessEntryRecord(Colums[14], ref tempDouble);
                            si.fc_R2 = tempDouble;
                            si.fc_nam = "Jumbo Bulb";
                            break;
                        case "NTEE":
                            si.fc_PROFILETYPE = StiffenerProfileType.RotBuiltUpTee;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            // NTEE takes Bf2 from column 10, while UTEE, AOTE and PMA take it from
                            // column 9.
                            ProcessEntryRecord(Colums[10], ref tempDouble);
                            si.fc_Bf2 = tempDouble;
                            si.fc_nam = "Built Up Non Tee";
                            break;
                        case "LANG":
                            si.fc_PROFILETYPE = StiffenerProfileType.AngleBar;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.fc_Rf = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.fc_R = tempDouble;
                            si.fc_nam = "Large Unequal";
                            break;
                        case "EANG":
                            si.fc_PROFILETYPE = StiffenerProfileType.EqAngleBar;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.fc_Rf = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.fc_R = tempDouble;
                            si.fc_nam = "Inverted Equal Angle";
                            break;
                        case "UANG":
                            si.fc_PROFILETYPE = StiffenerProfileType.UneqAngleBar;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            // UANG reads Hw before Tw. The order does not matter because each
                            // value is assigned right after it is read.
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.fc_Rf = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.fc_R = tempDouble;
                            si.fc_nam = "Inverted Unequal Angle";
                            break;
                        case "AOTE":
                            si.fc_PROFILETYPE = StiffenerProfileType.AngToBulb;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[9], ref tempDouble);
                            si.fc_Bf2 = tempDouble;
                            ProcessEntryRecord(Colums[11], ref tempDouble);
                            si.fc_frameAngle = tempDouble;

                            si.fc_nam = "Built Up Angled TEE";
                            break;
                        case "AOFB":
                            si.fc_PROFILETYPE = StiffenerProfileType.AngToFlat;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            // AOFB takes Bf2 from column 10 like NTEE, while AOTE takes it from
                            // column 9.
                            ProcessEntryRecord(Colums[10], ref tempDouble);
                            si.fc_Bf2 = tempDouble;
                            ProcessEntryRecord(Colums[11], ref tempDouble);
                            si.fc_frameAngle = tempDouble;
                            si.fc_nam = "Built Up Angled Offset Face";
                            break;
                        case "PMA":
                            // PMA maps to the same profile type as AOFB and differs only in the
                            // Bf2 column and the display name.
                            si.fc_PROFILETYPE = StiffenerProfileType.AngToFlat;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.fc_Tf = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.fc_Bf = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.fc_Tw = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.fc_Hw = tempDouble;
                            ProcessEntryRecord(Colums[9], ref tempDouble);
                            si.fc_Bf2 = tempDouble;
                            si.fc_nam = "PMA";
                            break;
                        default:
                            // An unknown code skips the row, but its ID has already been consumed
                            // above.
                            bFlag = false;
                            break;
                    }
                    if (bFlag)
                    {
                        updatedStiffCol.Add(si);
                        IsValidRowsFound = true;
                    }
                }
            }

            if (IsValidRowsFound)
            {
                // Assigning a new collection replaces the property reference, so bindings watching
                // StiffenersCol see the change. Adding to the existing collection alone would only
                // raise collection events. When no row is valid, the collection is left as it was.
                _paneldata.StiffenersCol = new ObservableCollection<StiffenersModel>(updatedStiffCol);
                _paneldata.OnPropertyChanged();
            }
            return 0;
        }
        #endregion Private Methods
    }
}
