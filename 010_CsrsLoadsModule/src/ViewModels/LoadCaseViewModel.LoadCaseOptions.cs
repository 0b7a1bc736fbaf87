/*
 * Rebuilds a load pattern's load cases from the design-context service and fills the option lists
 * and tooltips that the load case grid uses. GenerateOT_ExtraLoadCases drops the pattern's current
 * cases from TankLevelViewModel.LoadCases, converts each matching GUILoadCase through
 * CopyDacLoadCase, and inserts it by LoadCaseID. CopyDacLoadCase turns the service's signed,
 * scaled SWBM and SWSF values into positive magnitudes, or -1.0 when the adjustment is "N".
 * GetTargetLocations reads the model type from ConductorService.Instance, so its list depends on
 * the loaded model. Save events reach OnSave through OnSaveHandler, which UnSubscribeEvents
 * detaches.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.HelperUtil;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities;
using Csrs.DataModelEntities.Model;
using System.Collections.Generic;
using Csrs.Common.EventAggregator;
using Csrs.Common;
using System.Text;
using Csrs.LDCSDataAccessWrapper;
using ConductorService = Csrs.LoadsModule.ViewModels.DACWrapperInstance;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Handles the requests coming from UI associated.
    /// </summary>
    public partial class LoadCaseViewModel : BaseViewModel
    {
        /// <summary>
        /// Removes the pattern's existing cases first, so running this again for the same pattern
        /// replaces its cases rather than adding copies.
        /// </summary>
        public void GenerateOT_ExtraLoadCases(LoadPattern loadPattern)
        {
            ((ILoadViewModel)this).TankLevelViewModel.LoadCases.Remove(lc => lc.LoadPatternID.Value == loadPattern.LoadPatternID.Value);

            // ToList takes a snapshot of the service's cases for this pattern, matched on
            // pattern_name against the pattern ID, before any insertion.
            foreach (var dacLoadCase in ConductorService.Instance.processMaster.LstGuiLoadCases
                                        .Where(x => x.pattern_name == loadPattern.LoadPatternID.Value).ToList())
            {

                var loadCase = CopyDacLoadCase(dacLoadCase);
                // Places each new case right after the existing case with the largest lower ID.
                // With IDs 1, 2 and 5 present, a new case 3 finds case 2 and goes in after it, so
                // the list stays in ID order.
                var lastLoadCase = ((ILoadViewModel)this).TankLevelViewModel.LoadCases.Where(l => l.LoadCaseID.Value < loadCase.LoadCaseID.Value).MaxBy(l => l.LoadCaseID.Value);
                ((ILoadViewModel)this).TankLevelViewModel.LoadCases.Insert(((ILoadViewModel)this).TankLevelViewModel.LoadCases.IndexOf(lastLoadCase) + 1, loadCase);
            }
        }
        /// <summary>
        /// Returns true only when the user answers Yes. Any other result counts as a refusal.
        /// </summary>
        public bool ConfirmPatternChange(LoadPattern lp)
        {
            string message = string.Format("{0} loading pattern is changed, all dynamic load cases will be added for this pattern in strength load case tab. Do you want to continue?", lp.LoadPatternID.Value);
            return m_dialogService.ShowMessage("Northwind CSR FEA", message, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }
        /// <summary>
        /// Maps one service GUILoadCase to a LoadCase, fixing up the SWBM and SWSF fields on the
        /// way, and flags it with IsLoadCaseFromDAC.
        /// </summary>
        private LoadCase CopyDacLoadCase(GUILoadCase dacLoadCase)
        {
            var loadCase = new LoadCase();
            loadCase.LoadCaseID.Value = dacLoadCase.load_case_id;
            loadCase.LoadPatternID.Value = dacLoadCase.pattern_name;
            loadCase.LoadCondition.Value = dacLoadCase.condition;
            // is_user_defined is an integer flag. Only the value 1 counts as user-defined.
            loadCase.IsUserDefined = dacLoadCase.is_user_defined == 1;
            loadCase.LPID.Value = dacLoadCase.pattern_id;
            // Harbour cases get an empty EDW, whatever edw_name the service returns.
            loadCase.EDW.Value = (dacLoadCase.condition == "Harbour") ? string.Empty : dacLoadCase.edw_name;
            loadCase.Draught.Value = dacLoadCase.draught;
            loadCase.GM.Value = dacLoadCase.gm;
            loadCase.KR.Value = dacLoadCase.kr;
            loadCase.SWBMAdjustment = new SWBMAdjustment();

            loadCase.SWBMAdjustment.TargetLocationForSWBM = dacLoadCase.swbm_adj;
            // The literal text "NULL" from the service becomes an empty sign.
            loadCase.SWBMAdjustment.ShearForceOrBendingMoment = (dacLoadCase.swbm_sign == "NULL" ? "" : dacLoadCase.swbm_sign);
            // The service value is multiplied by 100 and then made positive. For example, -0.75
            // becomes -75 and then 75.
            loadCase.SWBMAdjustment.TargetValueForSWBM = dacLoadCase.swbm_cbmlc * 100f;
            if (Convert.ToDouble(loadCase.SWBMAdjustment.TargetValueForSWBM) < 0d)
            {
                loadCase.SWBMAdjustment.TargetValueForSWBM = -Convert.ToDouble(loadCase.SWBMAdjustment.TargetValueForSWBM);
            }
            if (loadCase.SWBMAdjustment.TargetLocationForSWBM.Equals("N"))
            {
                // When the target location is "N", user-defined cases and zero values get -1.0
                // instead of the magnitude computed above.
                if (loadCase.IsUserDefined || Convert.ToDouble(loadCase.SWBMAdjustment.TargetValueForSWBM).Equals(0))
                {
                    loadCase.SWBMAdjustment.TargetValueForSWBM = -1.0;
                }
            }

            loadCase.SWSFAdjustment = new SWSFAdjustment();
            loadCase.SWSFAdjustment.ShearForceAdjustmentFinal = dacLoadCase.swsf_adj;
            // Same scale-by-100 and sign-stripping rule as the SWBM target value. A swsf_csflc of
            // -0.4 becomes 40.
            loadCase.SWSFAdjustment.ShearForce = dacLoadCase.swsf_csflc * 100f;
            if (Convert.ToDouble(loadCase.SWSFAdjustment.ShearForce) < 0d)
            {
                loadCase.SWSFAdjustment.ShearForce = -Convert.ToDouble(loadCase.SWSFAdjustment.ShearForce);
            }
            if (loadCase.SWSFAdjustment.ShearForceAdjustmentFinal.Equals("N"))
            {
                // Mirrors the SWBM rule: for an "N" final adjustment, user-defined or zero shear
                // force becomes -1.0.
                if (loadCase.IsUserDefined || Convert.ToDouble(loadCase.SWSFAdjustment.ShearForce).Equals(0))
                {
                    loadCase.SWSFAdjustment.ShearForce = -1.0;
                }
            }

            loadCase.SWSFAdjustment.MaxLocationForSWSF = dacLoadCase.max_cflc;
            // The service's "NA" location becomes an empty string.
            loadCase.SWSFAdjustment.SWSFAdjLocation = (dacLoadCase.swsf_location == "NA" ? "" : dacLoadCase.swsf_location);
            loadCase.IsLoadCaseFromDAC = true;

            return loadCase;
        }

        /// <summary>
        /// Decides how a tank's level was entered for a pattern. A design-context pattern wins over
        /// operation, and the user-defined-tank lookup only matters for operation patterns.
        /// </summary>
        private EnumInputType GetTankUserInputType(LoadPattern loadPattern, string tankName)
        {
            // True only if UserDefinedTanks has an entry for this pattern ID and that entry
            // contains the tank name. The ContainsKey check stops the indexer from being read for
            // patterns that have no entry.
            var userInputTanks = ((ILoadViewModel)this).TankLevelViewModel.UserDefinedTanks.ContainsKey(loadPattern.LoadPatternID.Value) &&
                ((ILoadViewModel)this).TankLevelViewModel.UserDefinedTanks[loadPattern.LoadPatternID.Value].Contains(tankName);

            if (loadPattern.IsDac())
            {
                return EnumInputType.DesignContext;
            }
            else if (loadPattern.IsOperation())
            {
                if (!userInputTanks)
                {
                    return EnumInputType.OperationGenerated;
                }

                return EnumInputType.OperationUserDefined;
            }

            // Patterns that are neither design-context nor operation are treated as fully user
            // defined.
            return EnumInputType.UserDefined;
        }

        /// <summary>
        /// Each list is cleared before it is filled, so calling this again rebuilds the options
        /// instead of adding duplicates. Keys and display values are the same strings.
        /// </summary>
        private void PopulateLoadCaseOptions()
        {
            EDWOptions.Clear();
            AddEDWOption("HSM-1");
            AddEDWOption("HSM-2");
            AddEDWOption("HSA-1");
            AddEDWOption("HSA-2");
            AddEDWOption("FSM-1");
            AddEDWOption("FSM-2");
            AddEDWOption("BSR-1P");
            AddEDWOption("BSR-2P");
            AddEDWOption("BSR-1S");
            AddEDWOption("BSR-2S");
            AddEDWOption("BSP-1P");
            AddEDWOption("BSP-2P");
            AddEDWOption("BSP-1S");
            AddEDWOption("BSP-2S");
            AddEDWOption("OST-1P");
            AddEDWOption("OST-2P");
            AddEDWOption("OST-1S");
            AddEDWOption("OST-2S");
            AddEDWOption("OSA-1P");
            AddEDWOption("OSA-2P");
            AddEDWOption("OSA-1S");
            AddEDWOption("OSA-2S");

            SWBMOptions.Clear();
            AddSWBMOption("SAG");
            AddSWBMOption("HOG");

            ShearForceAdjustmentFinalOptions.Clear();
            ShearForceAdjustmentFinalOptions.Add(new KeyValuePair<string, string>("A", "A"));
            ShearForceAdjustmentFinalOptions.Add(new KeyValuePair<string, string>("C", "C"));
            ShearForceAdjustmentFinalOptions.Add(new KeyValuePair<string, string>("N", "N"));

            SWBMLoadCaseOptions.Clear();
            // An empty argument takes the default branch of GetTargetLocations, so this list holds
            // every target location the current model allows.
            SWBMLoadCaseOptions.AddRange(GetTargetLocations(""));

            SWSFLoadCaseOptions.Clear();
            SWSFLoadCaseOptions.Add(new KeyValuePair<string, string>("A", "A"));
            SWSFLoadCaseOptions.Add(new KeyValuePair<string, string>("N", "N"));
        }

        /// <summary>
        /// Builds the target-location choices for an adjustment code, compared case-insensitively
        /// through ToUpper. Codes other than "A", "N" and "C" fall to the default full list.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetTargetLocations(string adjReqd)
        {
            List<KeyValuePair<string, string>> dropList = new List<KeyValuePair<string, string>>();
            // The MRFWD and SLP entries appear only for the AFTMOST model type.
            bool isMRModel = ConductorService.Instance.processMaster.PFilter.rFilter.modelType == ModelEnum.ModelType.AFTMOST;

            switch (adjReqd.ToUpper())
            {
                // For "A" on an AFTMOST model the list is AFT, FWD, MRFWD, SLP, BOTH. On other
                // models it is AFT, FWD, BOTH.
                case "A":
                    dropList.Add(ConvertToKeyValue("AFT"));
                    dropList.Add(ConvertToKeyValue("FWD"));
                    if (isMRModel)
                    {
                        dropList.Add(ConvertToKeyValue("MRFWD"));
                        dropList.Add(ConvertToKeyValue("SLP"));
                    }
                    dropList.Add(ConvertToKeyValue("BOTH"));
                    break;
                case "N":
                    // The only entry whose key differs from its value: the key "NA" is shown as an
                    // empty value.
                    dropList.Add(new KeyValuePair<string, string>("NA", ""));
                    break;
                case "C":
                    dropList.Add(ConvertToKeyValue("C1"));
                    break;
                // The full list is the "A" list followed by C1 to C4.
                default:
                    dropList.Add(ConvertToKeyValue("AFT"));
                    dropList.Add(ConvertToKeyValue("FWD"));
                    if (isMRModel)
                    {
                        dropList.Add(ConvertToKeyValue("MRFWD"));
                        dropList.Add(ConvertToKeyValue("SLP"));
                    }
                    dropList.Add(ConvertToKeyValue("BOTH"));
                    dropList.Add(ConvertToKeyValue("C1"));
                    dropList.Add(ConvertToKeyValue("C2"));
                    dropList.Add(ConvertToKeyValue("C3"));
                    dropList.Add(ConvertToKeyValue("C4"));
                    break;
            }
            return dropList;
        }

        /// <summary>
        /// Puts one line per location, in the same order as GetTargetLocations, into a single
        /// multi-line string.
        /// </summary>
        public static string GetTargetLocationToolTip(string adjReqd)
        {
            List<KeyValuePair<string, string>> dropList = GetTargetLocations(adjReqd);
            StringBuilder toolTip = new StringBuilder();
            foreach (var item in dropList)
            {
                // Looks up by the pair's Value. For "N" that value is empty, so the line is blank.
                var tip = BuildToolTipItem(item.Value);
                toolTip.AppendLine(tip);
            }
            return toolTip.ToString();
        }

        /// <summary>
        /// Builds a pair whose key and display value are both the location name.
        /// </summary>
        private static KeyValuePair<string, string> ConvertToKeyValue(string location)
        {
            return new KeyValuePair<string, string>(location, location);
        }

        private void AddEDWOption(string option)
        {
            EDWOptions.Add(new KeyValuePair<string, string>(option, option));
        }

        private void AddSWBMOption(string option)
        {
            SWBMOptions.Add(new KeyValuePair<string, string>(option, option));
        }

        /// <summary>
        /// The dictionary is created on every call. A key with no entry is returned as it is. A
        /// known key gives "key - description", for example "AFT - Shear force adjustment at aft
        /// bulkhead of the mid-hold".
        /// </summary>
        private static string BuildToolTipItem(string key)
        {
            var tips = new Dictionary<string, string>
            {
                {
                    "AFT", "Shear force adjustment at aft bulkhead of the mid-hold"
                },
                {
                    "FWD", "Shear force adjustment at fwd bulkhead of the mid-hold"
                },
                {
                    "MRFWD", "Shear force adjustment at forward bulkhead of the machinery space bulkhead"
                },
                {
                    "SLP", "Shear force adjustment at forward bulkhead of the slop tank"
                },
                {
                    "BOTH", "Shear force adjustment is to be done on Aft and Fwd Bulkheads of the mid hold"
                },
                {
                    "C1", "Check if adjustment to be done and system determines the target location"
                },
                {
                    "C2",
                    "When midship does not lie in midhold of the 3-hold model, target location to be determined based on sign of hull girder loads as per Ch-7, Sec-2, Table-4"
                },
                {
                    "C3",
                    "Slop tank forward BHD to be used if adjustment to be done at Aft BHD of the mid hold (Only used for Aftmost model)"
                },
                {
                    "C4",
                    "Machinery room forward BHD to be used if adjustment to be done at Aft BHD of the mid hold (Only used for Aftmost model)"
                }
            };
            string tipMessage;
            if (!tips.TryGetValue(key, out tipMessage))
            {
                return key;
            }
            return key + " - " + tipMessage;
        }

        /// <summary>
        /// Detaches the same handler that the OnSave subscription uses, so this view model stops
        /// receiving save events.
        /// </summary>
        protected override void UnSubscribeEvents()
        {
            EventAggregator.GetEvent<OnSave>().Unsubscribe(OnSaveHandler);
        }

        /// <summary>
        /// Adapts the event signature to OnSave. The event arguments are ignored.
        /// </summary>
        private void OnSaveHandler(SaveEventArgs args)
        {
            OnSave();
        }
    }
}
