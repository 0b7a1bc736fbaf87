/*
 * Builds a LoadCase from a GUILoadCase by copying its fields across and normalising the SWBM and
 * SF adjustment factors. Both factors go through the same steps: Lc0 is scaled by 100, made
 * non-negative, and then set to -1 when SetSignValuesBasedOnLevel returns "N" for the factor value
 * and the case is either date-specific or has a zero Lc0.
 */
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.DataModelEntities.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using System.Windows;
using Csrs.Interfaces;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public class BatchReRunViewModel : BaseViewModel
    {
        #region #Private Helper Methods

        #region CopyDacLoadCase

        /// <summary>
        /// Copies The Data Values Of  DAC LoadCase Created From Excel To A New LoadCase
        /// </summary>
        /// <param name="dacLoadCase"></param>
        /// <returns></returns>
        private LoadCase CopyDacLoadCase(GUILoadCase dacLoadCase)
        {
            LoadCase loadCase = new LoadCase();

            loadCase.LoadCaseId = dacLoadCase.load_case_id;
            loadCase.Name = dacLoadCase.pattern_name;
            loadCase.Condition = dacLoadCase.condition;
            // Only an is_user_defined value of exactly 1 marks the case as date-specific; any
            // other value gives false.
            loadCase.IsDateSpecificLoadCase = dacLoadCase.is_user_defined == 1 ? true : false;
            loadCase.PatternId = dacLoadCase.pattern_id;

            // Harbour cases get an empty EDW name whatever the source holds.
            loadCase.EdwName = dacLoadCase.condition == "Harbour" ? string.Empty : dacLoadCase.edw_name;
            loadCase.DesignDraught = dacLoadCase.draught;
            loadCase.Gm = dacLoadCase.gm;
            loadCase.RadiusOfGyration = dacLoadCase.kr;
            loadCase.SwbmAdjustmentFactor = new SwbmAdjustmentFactor();
            loadCase.SwbmAdjustmentFactor.Value = dacLoadCase.swbm_adj;
            // The literal text "NULL" in the source becomes an empty sign.
            loadCase.SwbmAdjustmentFactor.Sign = dacLoadCase.swbm_sign == "NULL" ? "" : dacLoadCase.swbm_sign;
            // For example, a swbm_cbmlc of -0.25 gives -25 here, and the check below turns it into
            // 25.
            loadCase.SwbmAdjustmentFactor.Lc0 = dacLoadCase.swbm_cbmlc * 100f;
            if (UtilityFunctions.ConvertStringToDouble(loadCase.SwbmAdjustmentFactor.Lc0) < 0)
            {
                loadCase.SwbmAdjustmentFactor.Lc0 = (-1) * UtilityFunctions.ConvertStringToDouble(loadCase.SwbmAdjustmentFactor.Lc0);
            }

            // This override runs after the sign flip, so it replaces the positive value. For
            // example, a date-specific case whose value returns "N" ends with Lc0 = -1 even if it
            // started at 25.
            if (PublicMethods.SetSignValuesBasedOnLevel(loadCase.SwbmAdjustmentFactor.Value).Equals("N"))
            {
                if (loadCase.IsDateSpecificLoadCase || UtilityFunctions.ConvertStringToDouble(loadCase.SwbmAdjustmentFactor.Lc0).Equals(0))
                {
                    loadCase.SwbmAdjustmentFactor.Lc0 = -1;
                }
            }
            loadCase.SfAdjustmentFactor = new SfAdjustmentFactor();
            loadCase.SfAdjustmentFactor.Value = dacLoadCase.swsf_adj;
            
            // This follows the same scale, flip and -1 override steps as the SWBM factor above.
            loadCase.SfAdjustmentFactor.Lc0 = dacLoadCase.swsf_csflc * 100f;
            if (UtilityFunctions.ConvertStringToDouble(loadCase.SfAdjustmentFactor.Lc0) < 0)
            {
                loadCase.SfAdjustmentFactor.Lc0 = (-1) * UtilityFunctions.ConvertStringToDouble(loadCase.SfAdjustmentFactor.Lc0);
            }

            if (PublicMethods.SetSignValuesBasedOnLevel(loadCase.SfAdjustmentFactor.Value).Equals("N"))
            {
                if (loadCase.IsDateSpecificLoadCase || UtilityFunctions.ConvertStringToDouble(loadCase.SfAdjustmentFactor.Lc0).Equals(0))
                {
                    loadCase.SfAdjustmentFactor.Lc0 = -1;
                }
            }
            
            loadCase.SfAdjustmentFactor.MaxCfLc = dacLoadCase.max_cflc;
            // "NA" in the source becomes an empty location.
            loadCase.SfAdjustmentFactor.Location = dacLoadCase.swsf_location == "NA" ? "" : dacLoadCase.swsf_location;
            // Every copied case is flagged as a damage case, whatever the source values are.
            loadCase.IsDamageCase = true;
            return loadCase;
        }
        #endregion

        #endregion
    }
}
