/*
 * Runs the panel-definition side of a socket exchange with Patran. It builds pipe-delimited
 * command strings, sends them through m_socketServices, and sets busy-indicator text while it
 * waits. Replies come back as '|'-separated messages that HandlePanelSaved,
 * UpdateFieldSelectionsForEdit and NewPanelIdReceived read by position; each handler closes the
 * Patran progress dialog first, then updates selections and change flags. ApplyRoutine sends a
 * panel save when a plate, stiffener or panel cache flag is set, and a common-attribute save when
 * the web stiffener flag is set. A panel-save reply then leads to a property recalculation or a
 * geometry update through ManagedPanelAutomation.
 */
using System;
using Csrs.DataModelModule;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.Common.Constants;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Private Methods
        /// <summary>
        /// Asks whether to save unsaved panel-definition changes, offering Yes, No and Cancel, and
        /// returns the choice unchanged for the caller to act on.
        /// </summary>
        private MessageBoxResult ProcessYesNoCancel()
        {
            MessageBoxResult Result = m_dialogService.ShowDialog("Save Changes?",
                         "Unsaved changes in Panel Definition. Do you want to save the changes?",
                         MessageBoxButton.YesNoCancel,
                         MessageBoxImage.Question);
            return Result;
        }

        /// <summary>
        /// Handles a panel-save reply. Field 2 holds the panel id used by the automation calls, and
        /// field 3 is compared with "TRUE" ignoring case. When it matches, properties are
        /// recalculated without asking; otherwise the user is asked first. The message needs at
        /// least four fields or indexing throws. For example, "x|y|12|TRUE" recalculates panel 12.
        /// </summary>
        private void HandlePanelSaved(string p)
        {
            // The progress dialog is closed before the confirmation prompt below can open.
            ClosePatranBusy();
            HandleChangedToFalseForPlt();
            HandleChangedToFalseForStf();

            string[] message = p.Split('|');
            if (string.Compare(message[3], "TRUE", true) == 0)
            {
                RecalculatePanelProperties(message);
                return;
            }

            System.Nullable<bool> dr = m_dialogService.IsConfirmed("Panels",
                         "Panel geometry has changed. Recalculate panel properties?",
                         MessageBoxButton.YesNo);
            // A null answer means the dialog returned no choice, so it falls through to the
            // geometry-only update, the same as No.
            if (dr != null && (bool)dr == true)
            {
                RecalculatePanelProperties(message);
                return;
            }

            UpdateGeometry(message);


        }

        /// <summary>
        /// Resets the three cache flags that ApplyRoutine checks before sending a panel save. The
        /// web stiffener flag is left as it is.
        /// </summary>
        private void ClearAllEdits()
        {
            this.cacheChangePLT = false;
            this.cacheChangeSTF = false;
            this.cacheChangePNT = false;
        }

        /// <summary>
        /// Resets the plate, stiffener and panel changed flags. The GEO, HER and WSP flags are left
        /// as they are.
        /// </summary>
        private void ClearAllIsChanged()
        {
            this.changedToFalseForPLT = false;
            this.changedToFalseForSTF = false;
            this.changedToFalseForPNT = false;
        }

        /// <summary>
        /// Inserts the panel whose id is values[2] through a new ManagedPanelAutomation and shows
        /// its message when the return code is non-zero. In both cases the flags are reset
        /// afterwards and GEO is set to true. The panel flag handler is skipped when
        /// applyFromYesNoCancel is set.
        /// </summary>
        private void RecalculatePanelProperties(string[] values)
        {
            ManagedPanelAutomation panelAutomation = new ManagedPanelAutomation();

            int id = Convert.ToInt32(values[2]);
            int returnCode = panelAutomation.InsertPanel(id);
            if (returnCode != 0)
            {
                panelAutomation.DisplayMessage();
            }

            HandleChangedToFalseForStf();
            this.changedToFalseForGEO = true;
            HandleChangedToFalseForPlt();
            this.changedToFalseForHER = false;
            if (!applyFromYesNoCancel)
            {
                HandleChangedToFalseForPnt();
            }
            panelAutomation.Dispose();
        }

        /// <summary>
        /// Does the same flag handling as RecalculatePanelProperties, but calls UpdateGeometry on
        /// the panel instead of InsertPanel.
        /// </summary>
        private void UpdateGeometry(string[] values)
        {
            ManagedPanelAutomation panelAutomation = new ManagedPanelAutomation();

            int id = Convert.ToInt32(values[2]);
            int returnCode = panelAutomation.UpdateGeometry(id);
            if (returnCode != 0)
            {
                panelAutomation.DisplayMessage();
            }

            HandleChangedToFalseForStf();
            this.changedToFalseForGEO = true;
            HandleChangedToFalseForPlt();
            this.changedToFalseForHER = false;
            if (!applyFromYesNoCancel)
            {
                HandleChangedToFalseForPnt();
            }
            panelAutomation.Dispose();
        }

        private void ApplyRoutine()
        {
            string[] wsidsArray = this.MessageSentFromPatran.Split(',');
            
            // Any one of the three cache flags sends a single save for the selected plate.
            // SelectedPlateID must convert to an integer; for example, "7" produces
            // "csrs_panels.save|7|".
            if (this.cacheChangePLT || this.cacheChangeSTF || this.cacheChangePNT)
            {
                m_socketServices.SendMessageToPatran("csrs_panels.save|" + (Convert.ToInt32(this.SelectedPlateID)).ToString() + "|" );
                bsyIndicator.SetProgressMessage("Saving Panels...");
            }

            // Web stiffener attribute edits are saved separately. When changedToFalseForWSP is
            // set, keys "1006" and "2006" are set to the selected stiffener id: a missing key is
            // added, and an existing one is replaced through UpdateKeyValuePairInList. The flag is
            // then cleared, so this runs once per change.
            if (this.cacheChangeWSP)
            {
                if (this.changedToFalseForWSP)
                {                    
                    // FirstOrDefault on a list of KeyValuePair returns a default pair with a null
                    // Key when nothing matches, so a null Key means "1006" is not in the list yet.
                    if (m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1006").Key == null)
                    {                     
                        m_IdsToValuesPair.Add(new KeyValuePair<string, string>("1006", (Convert.ToInt32(this.SelectedStiffenerID)).ToString()));
                    }
                    else
                    {
                        UpdateKeyValuePairInList(new KeyValuePair<string, string>("1006", m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1006").Value), (Convert.ToInt32(this.SelectedStiffenerID)).ToString());
                    }

                    if (m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2006").Key == null)
                    {                       
                        m_IdsToValuesPair.Add(new KeyValuePair<string, string>("2006", (Convert.ToInt32(this.SelectedStiffenerID)).ToString()));
                    }
                    else
                    {
                        UpdateKeyValuePairInList(new KeyValuePair<string, string>("2006", m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2006").Value), (Convert.ToInt32(this.SelectedStiffenerID)).ToString());
                    }

                    this.changedToFalseForWSP = false;
                }
                // Only pairs whose keys appear in m_UpdatedAttributesList are sent. After sending,
                // Patran's panel selection is refreshed through HandlePanelIdUpdates.
                m_socketServices.SendMessageToPatran("csrs_panels.save_common_attribs|" + FormatKeyValueForPatran(m_IdsToValuesPair));
                bsyIndicator.SetProgressMessage("Saving Panel Attributes...");
                m_sendingMessageToPatran = false;
                HandlePanelIdUpdates();
            }

        }

        /// <summary>
        /// Shows "∞" when the selected plate attribute has key "13" and SetWebRadiusValue parses to
        /// 99999 or more, or to zero or below. For example, "0" and "100000" show ∞, while "250" or
        /// unparsable text leave the value unchanged. It sets the backing field and raises the
        /// change notification itself.
        /// </summary>
        private void DisplayInfinityForRadius()
        {
            decimal radius;
            if (SelectedPlateAttribute != null)
            {
                if (SelectedPlateAttribute.GetKey() == "13")
                {
                    if (decimal.TryParse(SetWebRadiusValue, out radius))
                    {
                        if (radius >= 99999 || radius <= 0)
                        {
                            m_NewAttributeValue = "∞";
                            OnPropertyChanged("NewAttributeValue");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds "keys|values|", keeping list order and including only pairs whose key is in
        /// m_UpdatedAttributesList, with commas between entries in both halves. For example, pairs
        /// (13,"0") and (1006,"5") produce "13,1006|99999.00,5|". When no pair qualifies, the
        /// result is "||". The parameter hides the field of the same name.
        /// </summary>
        private string FormatKeyValueForPatran(List<KeyValuePair<string, string>> m_IdsToValuesPair)
        {
            var KeyString = "";
            var ValueString = "";
            for (int i = 0; i < m_IdsToValuesPair.Count; i++)
            {
                if (m_UpdatedAttributesList.Contains(m_IdsToValuesPair[i].Key))
                {
                    if (KeyString.Length > 0) { KeyString += ","; ValueString += ","; }
                    KeyString += m_IdsToValuesPair[i].Key;
                    ValueString += GetRadiusVal(m_IdsToValuesPair[i].Key, m_IdsToValuesPair[i].Value);
                }
            }
            return KeyString + "|" + ValueString + "|";
        }

        /// <summary>
        /// Only for key "13", a value that parses to zero or below is sent as "99999.00". Positive
        /// or unparsable values pass through unchanged, and so does every value for any other key.
        /// </summary>
        private string GetRadiusVal(string id, string val)
        {
            if (id == "13")
            {
                decimal webRadius;
                if (decimal.TryParse(val, out webRadius))
                {
                    if (webRadius <= 0) { return "99999.00"; }
                    else { return val; }
                }

            }
            return val;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Asks Patran to update its panel selection for the selected plate, but only when panels
        /// are constructed and GetCurrentAssessmentSetting(false) returns true.
        /// </summary>
        public void HandlePanelIdUpdates()
        {
            if (m_PanelsConstructed == true)
            {
                if (GetCurrentAssessmentSetting(false))
                {
                    m_socketServices.SendMessageToPatran("csrs_panels.GUISelectUpdate|" + this.SelectedPlateID + "|");
                    bsyIndicator.SetProgressMessage("Selecting Panels ...");
                }
            }
        }
        /// <summary>
        /// Has the same body as HandlePanelIdUpdates; both conditions are still checked.
        /// </summary>
        public void HandlePanelIdUpdatesNoCheck()
        {
            if (m_PanelsConstructed == true)
            {
                if (GetCurrentAssessmentSetting(false))
                {
                    m_socketServices.SendMessageToPatran("csrs_panels.GUISelectUpdate|" + this.SelectedPlateID + "|");
                    bsyIndicator.SetProgressMessage("Selecting Panels ...");
                }
            }
        }
        #endregion

        /// <summary>
        /// Applies an edit-selection reply. Field 2 picks the target: "plt" is the plate, "stf1"
        /// the stiffener, and anything else the design panel. Field 3 is the id, and field 4 sets
        /// the matching flag only when it is exactly "TRUE", which is case-sensitive unlike
        /// HandlePanelSaved. For example, "a|b|stf1|42|TRUE" selects stiffener 42 and sets its
        /// flag.
        /// </summary>
        private void UpdateFieldSelectionsForEdit(string message)
        {
            ClosePatranBusy();
            string[] values = message.Split('|');
            switch (values[2])
            {
                case "plt":
                    this.SelectedPlateID = values[3];
                    this.changedToFalseForPLT = values[4].Equals("TRUE") ? true : false;
                    break;
                case "stf1":
                    {
                        this.SelectedStiffenerID = values[3];
                        this.changedToFalseForSTF = values[4].Equals("TRUE") ? true : false;
                        break;
                    }
                default:
                    {
                        this.SelectedDesignPanelID = values[3];
                        this.changedToFalseForPNT = values[4].Equals("TRUE") ? true : false;
                        
                        break;
                    }
            }

        }

        /// <summary>
        /// A field-2 value of "-1" means no free elements were available, so an error is shown and
        /// the add-panel tab is selected. Any other value becomes NewlyAddedID, with the identifier
        /// "Element".
        /// </summary>
        private void NewPanelIdReceived(string message)
        {
            ClosePatranBusy();
            string[] values = message.Split('|');
            if (values[2].Equals("-1"))
            {
                m_dialogService.ShowDialog(
                    "Cannot Create Panel",
                    "Cannot Create Panel since No Free Elements are Available in the Model",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                IsAddPanelTabItemSelected = true;
            }
            else
            {
                NewlyAddedID = values[2];
                NewPanelIdentifier = "Element";
            }
        }
           

        /// <summary>
        /// Sends the recreate command, then clears every selection and the selected attributes.
        /// m_IsValueChangedByUser is false while these resets run and is set back to true
        /// afterwards, which marks them as not made by the user.
        /// </summary>
        private void CallPatranRecreateAllPanels()
        {
            StringBuilder patranMessage = new StringBuilder("csrs_panels.recreate_all_panels|");

            m_socketServices.SendMessageToPatran(patranMessage.ToString());
            bsyIndicator.SetProgressMessage("Recreating All Panels ...");
            m_IsValueChangedByUser = false;
            this.SelectedPlateID = this.SelectedDesignPanelID = this.SelectedStiffenerID = this.NewlyAddedID = System.String.Empty;
            HandleChangedToFalseForStf();
            ResetSelectedAttributes();
            HandleChangedToFalseForPlt();
            m_IsValueChangedByUser = true;
        }

        /// <summary>
        /// Sends a plot using fixed settings: the bounding box twice, and location mask 31, which
        /// is 1+2+4+8+16, covering all five locations GetBitMask knows. Then come two TRUE and four
        /// FALSE quadrant flags, attribute 0 and title "Default", with duplicate checking through
        /// CheckDuplicateSend.
        /// </summary>
        private void CallPatranStandardPlotWithAllDefaults()
        {
            StringBuilder patranMessageMeshing = new StringBuilder("csrs_panels.plot_panels|"
                    + (QueryBoundingBox()).ToString() + "|");

            patranMessageMeshing.Append((QueryBoundingBox()).ToString() + "|31|"
                + "TRUE" + "|" + "TRUE" + "|" + "FALSE" + "|" + "FALSE" + "|" + "FALSE" + "|" + "FALSE" + "|" + "0" + "|");
            patranMessageMeshing.Append("Default" + "|");

            CheckDuplicateSend(patranMessageMeshing.ToString());
        }

        /// <summary>
        /// Looks up the X location of the given frame in the current section through ModelManager
        /// and returns it as text.
        /// </summary>
        private string ConvertFrameNoToXLocation(int FrameNo)
        {
            //Convert FrameNo to X-Location
            return ModelManager.GetCurrentSectionXLocation(FrameNo).ToString();
        }


        /// <summary>
        /// Sends the destruct command and clears m_PanelsConstructed. This stops both
        /// HandlePanelIdUpdates methods from sending selection updates until the flag is set again.
        /// </summary>
        private void CallPatranDestruct()
        {
            StringBuilder patranMessage = new StringBuilder("csrs_panels.destruct|");

            m_socketServices.SendMessageToPatran(patranMessage.ToString());
            m_PanelsConstructed = false;

        }
       
        /// <summary>
        /// Fields are sent in this order: bounding box, bounding box, location mask, six quadrant
        /// flags, attribute id and title. When checkNotDuplicate is true, the message goes through
        /// CheckDuplicateSend and progress text is shown only if that returns true. When it is
        /// false, the message is sent directly with no progress text. For example, Panel mode with
        /// no plate attribute, EPP only and all quadrants off gives
        /// "...|1|False|False|False|False|False|False|0|" followed by DEFAULTSTRING and "|".
        /// </summary>
        private void UpdatePatranView(bool checkNotDuplicate = true)
        {
            string plotTitle = GetPlotTitle();
            StringBuilder patranMessage = new StringBuilder("csrs_panels.plot_panels|" +
                    (QueryBoundingBox()).ToString() + "|");

            patranMessage.Append((QueryBoundingBox()).ToString() + "|"
                + GetBitMask() + "|" + GetCheckBoxesSelections());
            patranMessage.Append(GetAttributeId() + "|" + plotTitle + "|");
            if (checkNotDuplicate)
            {
                if (CheckDuplicateSend(patranMessage.ToString()))
                {
                    bsyIndicator.SetProgressMessage("Updating " + plotTitle + " ...");
                }
            }
            else
            {
                m_socketServices.SendMessageToPatran(patranMessage.ToString());
            }
        }

        /// <summary>
        /// Resolves the shared "Progressbar" from the container on every call;
        /// SetPatranBusyAtIdlePriority and ClosePatranBusy do the same.
        /// </summary>
        private static void SetPatranBusy(string message)
        {
            IProgressbar busyDialog = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            busyDialog.SetProgressForPatran(message);
        }
        private static void SetPatranBusyAtIdlePriority(string message)
        {
            IProgressbar busyDialog = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            busyDialog.SetProgressForPatranAtIdle(message);
        }
        private void ClosePatranBusy()
        {
            IProgressbar busyDialog = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            busyDialog.CloseProgressForPatran();
        }

        /// <summary>
        /// Panel mode titles the plot by the plate attribute, and any other mode by the web
        /// stiffener attribute. A null attribute or one still named SELECTSTRING gives
        /// DEFAULTSTRING.
        /// </summary>
        private string GetPlotTitle()
        {
            if (ActiveMode == ActiveMode.Panel)
            {
                if (this.SelectedPlateAttribute != null)
                {
                    if (SelectedPlateAttribute.GetName().Equals(SELECTSTRING))
                    {
                        return DEFAULTSTRING;
                    }
                    else
                    {
                        return "Plate: " + this.SelectedPlateAttribute.ToString();
                    }
                }
                else
                {
                    return DEFAULTSTRING;
                }
            }
            else
            {
                //stiffeners
                if (this.SelectedWebStiffenerAttribute != null)
                {
                    if (this.SelectedWebStiffenerAttribute.GetName().Equals(SELECTSTRING))
                    {
                        return DEFAULTSTRING;
                    }
                    else
                    {
                        return "Stiffener: " + this.SelectedWebStiffenerAttribute.ToString();
                    }
                }
                else
                {
                    return DEFAULTSTRING;
                }
            }
        }

        /// <summary>
        /// Chooses the attribute the same way GetPlotTitle does and returns its key, or "0" when
        /// none is chosen.
        /// </summary>
        private string GetAttributeId()
        {
            if (ActiveMode == ActiveMode.Panel)
            {
                if (this.SelectedPlateAttribute == null || this.SelectedPlateAttribute.GetName().Equals(SELECTSTRING))
                {

                    return "0";
                }
                else
                {
                    return this.SelectedPlateAttribute.GetKey();
                }
            }
            else
            {
                //stiffeners
                if (this.SelectedWebStiffenerAttribute == null || this.SelectedWebStiffenerAttribute.GetName().Equals(SELECTSTRING))
                {
                    return "0";
                }
                else
                {
                    return this.SelectedWebStiffenerAttribute.GetKey();
                }
            }
        }

        /// <summary>
        /// Writes the six recoverMode flags in order, each as bool.ToString ("True" or "False")
        /// followed by "|". For example, only Q1 set gives "True|False|False|False|False|False|".
        /// These are title-case, unlike the upper-case flags in the default plot.
        /// </summary>
        private string GetCheckBoxesSelections()
        {
            string result = string.Empty;
            if (this.recoverModeQ1)
                result = result + true.ToString();
            else
                result = result + false.ToString();

            result = result + "|";
            if (this.recoverModeQ2)
                result = result + true.ToString();
            else
                result = result + false.ToString();

            result = result + "|";
            if (this.recoverModeQ3)
                result = result + true.ToString();
            else
                result = result + false.ToString();

            result = result + "|";
            if (this.recoverModeQ4)
                result = result + true.ToString();
            else
                result = result + false.ToString();

            result = result + "|";
            if (this.recoverModeQ5)
                result = result + true.ToString();
            else
                result = result + false.ToString();

            result = result + "|";
            if (this.recoverModeQ6)
                result = result + true.ToString();
            else
                result = result + false.ToString();

            result = result + "|";
            return result;
        }

        /// <summary>
        /// Each known location name adds its own power of two, and unknown names add nothing. For
        /// example, EPP plus Side Frame gives 1+8=9. A name listed twice is counted twice.
        /// </summary>
        private string GetBitMask()
        {
            short bitVal = 0;
            if (SelectedElementLocations != null)
            {
                foreach (string location in SelectedElementLocations)
                {
                    if (location == "EPP")
                        bitVal += 1;

                    if (location == "Corrugated BHD")
                        bitVal += 2;

                    if (location == "Vert. Stiff. Sideshell")
                        bitVal += 4;

                    if (location == "Side Frame")
                        bitVal += 8;

                    if (location == "Panel with Opening")
                        bitVal += 16;
                }
            }
            return bitVal.ToString();
        }
    }
}
