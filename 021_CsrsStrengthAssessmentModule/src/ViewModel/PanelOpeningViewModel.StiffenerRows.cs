/*
 * Imports spreadsheet stiffener rows into the project library's stiffener list for the panel
 * opening view model. ProcessStiffenerRows first scans the library to find the next free profile
 * id. It then splits each pipe-delimited row and assigns it an id. For user-defined rows it builds
 * a StiffenersModel whose dimensions are read from fixed field positions chosen by the profile
 * code. Accepted models are appended to the library collection, and if any were added the list is
 * reassigned and a StiffenersList change is raised so bound views refresh.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.DataModelModule;
using Csrs.Common.StructuralObjects;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Private Methods
        /// <summary>
        /// Builds models only from newStiffRows. StiffMaxId is reset here, and on return it holds
        /// the next id after every id handed out, including ids used by rows that were then
        /// skipped. The method returns 0 in every case, so callers see added rows only through the
        /// library list.
        /// </summary>
        private int ProcessStiffenerRows(List<string> excelStiffRows, ref int StiffMaxId, ref List<string> newStiffRows, ref List<string> updStiffRows)
        {
            // New models are added to the collection this getter returns, and that same reference
            // is wrapped and assigned back at the end.
            ObservableCollection<StiffenersModel> updatedStiffCol = ModelManager.GetProjectLibrary().StiffenersList;
            // Scratch value that ProcessEntryRecord fills through ref. Each dimension is copied
            // out right after its own call, so each call must stay directly before its assignment.
            double tempDouble = 0.0;
            // Reset to true for each user-defined row and cleared only by an unknown profile code,
            // which drops that row.
            bool bFlag = true;
            bool IsValidRowsFound = false;
            // Every id already taken, both in the library and by rows handled earlier in this
            // call, used to reject duplicate ids coming from the sheet.
            List<int> stiffeners = new List<int>();
            StiffMaxId = 0;

            // Leaves StiffMaxId one above the highest existing id, or 0 for an empty library; for
            // ids 3 and 7 it becomes 8.
            for (int StiffCtr = 0; StiffCtr < updatedStiffCol.Count; StiffCtr++)
            {
                int stiffId = updatedStiffCol[StiffCtr].StiffProfID.Value;
                if (stiffId >= StiffMaxId)
                {
                    StiffMaxId = stiffId + 1;
                }
                stiffeners.Add(stiffId);
            }

            for (int row = 0; row < newStiffRows.Count; row++)
            {
                StiffenersModel si = new StiffenersModel();

                // Fields are pipe-separated: 0 id, 2 profile code, 3 resource type, 4 description,
                // 5 BF, 6 TF, 7 DW, 8 TW, 9 or 10 B1F, 11 Alpha, 12 to 14 R1 to R3. A row with too
                // few fields for its profile makes the indexing throw.
                var Colums = newStiffRows[row].Split('|');
                int stiffID = 0;
                //retaining stiffener id from excel
                if (int.TryParse(Colums[0], out stiffID) && !stiffeners.Exists(t1 => t1 == stiffID))
                {
                    si.StiffProfID.Value = stiffID;
                }
                else
                    si.StiffProfID.Value = StiffMaxId;

                // The counter advances for every row, even when the sheet id was kept or the row
                // is later skipped. With StiffMaxId 8 and 7 taken, a row with id 5 keeps 5 and
                // leaves 9, and a following row with id 7 gets 9 and leaves 10.
                StiffMaxId++;
                // Recording the id now makes a repeated sheet id later in the same batch fall back
                // to a generated one.
                stiffeners.Add(si.StiffProfID.Value);

                // Only rows whose resource field contains user-defined, in any letter case, are
                // built and added; others are passed over after using up an id.
                if (Colums[3].ToLower().Contains("user-defined"))
                {
                    bFlag = true;
                    si.ResourceType.Value = ResourceType.UserDefined;
                    // Placeholder type text, replaced in each recognised profile case below.
                    si.Type.Value = "User Defined";
                    si.Country.Value = EnumCountry.UserDefined;
                    si.Description.Value = Colums[4];

                    // Profile codes are matched exactly and case-sensitively. Every case reads TF
                    // from field 6 and BF from field 5, then adds web, flange and radius values as
                    // its shape needs.
                    switch (Colums[2])
                    {
                        // A flat bar carries only thickness and breadth.
                        case "FLAT":
                            si.ProfileType.Value = StiffenerProfileType.FLAT;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            si.Type.Value = "Flat Bar";
                            break;
                        case "BTEE":
                            si.ProfileType.Value = StiffenerProfileType.BTEE;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            // TW and DW come from fields 8 and 7, the pattern most profiles below
                            // repeat.
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            si.Type.Value = "Built Up Balanced Tee";
                            break;
                        case "UTEE":
                            si.ProfileType.Value = StiffenerProfileType.UTEE;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            // The unbalanced tee takes its second flange breadth from field 9.
                            ProcessEntryRecord(Colums[9], ref tempDouble);
                            si.B1F.Value = tempDouble;
                            si.Type.Value = "Built Up UnBalanced Tee";
                            break;
                        case "HOLB":
                            si.ProfileType.Value = StiffenerProfileType.HOLB;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            // The bulb profile reads depth but no web thickness, plus three radii
                            // from fields 12 to 14.
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.R1.Value = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.R2.Value = tempDouble;
                            ProcessEntryRecord(Colums[14], ref tempDouble);
                            si.R3.Value = tempDouble;
                            si.Type.Value = "Bulb Profile";
                            break;
                        case "JBLB":
                            si.ProfileType.Value = StiffenerProfileType.JBLB;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.R1.Value = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.R2.Value = tempDouble;
                            ProcessEntryRecord(Colums[14], ref tempDouble);
                            si.R3.Value = tempDouble;
                            si.Type.Value = "Jumbo Bulb";
                            break;
                        case "NTEE":
                            si.ProfileType.Value = StiffenerProfileType.NTEE;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            // Unlike UTEE, B1F here is read from field 10.
                            ProcessEntryRecord(Colums[10], ref tempDouble);
                            si.B1F.Value = tempDouble;
                            si.Type.Value = "Built Up Non Tee";
                            break;
                        case "LANG":
                            si.ProfileType.Value = StiffenerProfileType.LANG;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            // Angle profiles read only two radii, R1 and R2, from fields 12 and
                            // 13.
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.R1.Value = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.R2.Value = tempDouble;
                            si.Type.Value = "Large Unequal";
                            break;
                        case "EANG":
                            si.ProfileType.Value = StiffenerProfileType.EANG;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.R1.Value = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.R2.Value = tempDouble;
                            si.Type.Value = "Inverted Equal Angle";
                            break;
                        case "UANG":
                            si.ProfileType.Value = StiffenerProfileType.UANG;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            // Same fields as EANG, read with DW before TW.
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[12], ref tempDouble);
                            si.R1.Value = tempDouble;
                            ProcessEntryRecord(Colums[13], ref tempDouble);
                            si.R2.Value = tempDouble;
                            si.Type.Value = "Inverted Unequal Angle";
                            break;
                        case "AOTE":
                            si.ProfileType.Value = StiffenerProfileType.AOTE;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            ProcessEntryRecord(Colums[9], ref tempDouble);
                            si.B1F.Value = tempDouble;
                            // Alpha comes from field 11 and is read only by AOTE and AOFB.
                            ProcessEntryRecord(Colums[11], ref tempDouble);
                            si.Alpha.Value = tempDouble;

                            si.Type.Value = "Built Up Angled TEE";
                            break;
                        case "AOFB":
                            si.ProfileType.Value = StiffenerProfileType.AOFB;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            // B1F for AOFB is read from field 10, not field 9 as in AOTE.
                            ProcessEntryRecord(Colums[10], ref tempDouble);
                            si.B1F.Value = tempDouble;
                            ProcessEntryRecord(Colums[11], ref tempDouble);
                            si.Alpha.Value = tempDouble;
                            si.Type.Value = "Built Up Angled Offset Face";
                            break;
                        case "PMA":
                            // PMA rows get the AOFB profile type but keep PMA as their type text,
                            // read B1F from field 9, and set no Alpha.
                            si.ProfileType.Value = StiffenerProfileType.AOFB;
                            ProcessEntryRecord(Colums[6], ref tempDouble);
                            si.TF.Value = tempDouble;
                            ProcessEntryRecord(Colums[5], ref tempDouble);
                            si.BF.Value = tempDouble;
                            ProcessEntryRecord(Colums[8], ref tempDouble);
                            si.TW.Value = tempDouble;
                            ProcessEntryRecord(Colums[7], ref tempDouble);
                            si.DW.Value = tempDouble;
                            ProcessEntryRecord(Colums[9], ref tempDouble);
                            si.B1F.Value = tempDouble;
                            si.Type.Value = "PMA";
                            break;
                        default:
                            // An unrecognised code leaves the model unadded, though its id has
                            // already been counted.
                            bFlag = false;
                            break;
                    }
                    if (bFlag)
                    {
                        // Appended straight into the held collection; the flag records that the
                        // list must be republished.
                        updatedStiffCol.Add(si);
                        IsValidRowsFound = true;
                    }
                }
            }

            if (IsValidRowsFound)
            {
                // Wraps the collection that already holds the new models and assigns it back, then
                // raises the change by name so anything bound to StiffenersList refreshes. With no
                // accepted rows neither step happens.
                ModelManager.GetProjectLibrary().StiffenersList = new ObservableCollectionExtention<StiffenersModel>(updatedStiffCol);
                ModelManager.GetProjectLibrary().OnPropertyChanged("StiffenersList");
            }
            // The result is fixed at 0 whether or not rows were added.
            return 0;
        }
        #endregion Private Methods
    }
}
