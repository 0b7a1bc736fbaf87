/*
 * String constants shared by the load case control code: load case names, SWBM sign and adjustment
 * codes, shear force target locations, grid cell names, rule names, warning texts, tab captions,
 * combo box names, loading condition keys and tank positions. All are compile-time constants, so
 * they are compared by exact, case-sensitive text.
 */
namespace Csrs.DataModelEntities.Model
{
    public class LoadCaseControlConstants
    {
        /// <summary>
        /// Load case names, each in a 1 and a 2 variant. Most also come in P and S forms.
        /// </summary>
        public const string HSM_1 = "HSM-1";
        public const string HSM_2 = "HSM-2";
        public const string HSA_1 = "HSA-1";
        public const string HSA_2 = "HSA-2";
        public const string FSM_1 = "FSM-1";
        public const string FSM_2 = "FSM-2";
        public const string BSR_1P = "BSR-1P";
        public const string BSR_2P = "BSR-2P";
        public const string BSR_1S = "BSR-1S";
        public const string BSR_2S = "BSR-2S";
        public const string BSP_1S = "BSP-1S";
        public const string BSP_2S = "BSP-2S";
        public const string BSP_1P = "BSP-1P";
        public const string BSP_2P = "BSP-2P";
        public const string OST_1P = "OST-1P";
        public const string OST_2P = "OST-2P";
        public const string OST_1S = "OST-1S";
        public const string OST_2S = "OST-2S";
        public const string OSA_1P = "OSA-1P";
        public const string OSA_2P = "OSA-2P";
        public const string OSA_1S = "OSA-1S";
        public const string OSA_2S = "OSA-2S";

        public const string SWBM_SAG = "SAG";
        public const string SWBM_HOG = "HOG";

        /// <summary>
        /// The SWSF and SWBM adjustment codes share the values "A" and "N", so a bare string cannot
        /// show which list it came from. "C" exists only for SWSF.
        /// </summary>
        public const string SWSFADJ_A = "A";
        public const string SWSFADJ_C = "C";
        public const string SWSFADJ_N = "N";

        public const string SWBMADJ_A = "A";
        public const string SWBMADJ_N = "N";

        /// <summary>
        /// These are text values "Yes" and "No", not booleans.
        /// </summary>
        public const string SWSFMaxSFLC_Y = "Yes";
        public const string SWSFMaxSFLC_N = "No";
        /// <summary>
        /// "AFT" and "FWD" equal Tank_AFT and Tank_FWD below, while "NA" and "N" are distinct
        /// values.
        /// </summary>
        public const string SWSFTarget_AFT = "AFT";
        public const string SWSFTarget_FWD = "FWD";
        public const string SWSFTarget_NA = "NA";
        public const string SWSFTarget_MRFWD = "MRFWD";
        public const string SWSFTarget_N = "N";
        public const string SWSFTarget_SLP = "SLP";
        public const string SWSFTarget_C1 = "C1";
        public const string SWSFTarget_BOTH = "BOTH";

        public const string Cell_Draught = "Draught";
        public const string Cell_GM = "GM";
        public const string Cell_Kr = "Kr";
        /// <summary>
        /// Unlike the other cell names, this one contains a dot.
        /// </summary>
        public const string Cell_SWBMCalculated = "SWBM.Calculated";
        public const string OTLoadingManual = "Ballast Water filled in cargo tank case B7 included.";

        public const string MaxRule = "Max";
        public const string MinRule = "Min";
        public const string NoRule = "No Rule";

        /// <summary>
        /// This text has no subject, so it reads as a sentence only when prefixed, for example with
        /// an item name.
        /// </summary>
        public const string NoDelWarning = "cannot be deleted.";
        public const string SelUserPatternWarning = "Please select user defined pattern";
        public const string SelUserCasePatternWarning = "Please select user defined loadcase.";
        public const string AddUserPatternWarning = "Define a User Defined Load Pattern to add a new LoadCase";

        /// <summary>
        /// The four pattern and case captions end with a trailing space and LoadOptnsTab does not,
        /// so exact comparisons must keep it.
        /// </summary>
        public const string StrLoadPatternTab = "Strength Loading Pattern ";
        public const string StrLoadCaseTab = "Strength Load Cases ";
        public const string FatLoadPatternTab = "Fatigue Loading Pattern ";
        public const string FatLoadCaseTab = "Fatigue Load Cases ";
        public const string LoadOptnsTab = "Loading Options";

        public const string FatAnalysis = "Fatigue";
        public const string StrAnalysis = "Strength";

        /// <summary>
        /// The casing of these names is not uniform ("lstEDWS" against "LstSWBMSign"), so matching
        /// them must use the exact spelling.
        /// </summary>
        public const string CmbBx_HoldTypeProvider = "HoldTypeProvider";
        public const string CmbBx_EDWS = "lstEDWS";
        public const string CmbBx_SWBMSign = "LstSWBMSign";
        public const string CmbBx_SWSFAdj = "LstSWSFADJ";
        public const string CmbBx_SWBMAdj = "LstSWBMADJ";
        public const string CmbBx_SWSFMaxSFLC = "LstSWSFMaxSFLC";
        public const string CmbBx_SWSFTarget = "LstSWSFTargetLocation";
        public const string CmbBx_UserDefinedPatterns = "lstUserDefinedLoadPatterns";
        public const string CmbBx_LoadConditions = "lstLoadConditions";

        /// <summary>
        /// The two ALTLoad keys contain spaces and the others do not.
        /// </summary>
        public const string LC_FullLoad = "FullLoad";
        public const string LC_SlackLoad = "SlackLoad";
        public const string LC_MultiPort = "MultiPort";
        public const string LC_AlternateLoadFull = "ALTLoad Full";
        public const string LC_AlternateLoadPartial = "ALTLoad Partial";
        public const string LC_AltBlockLoad = "ALTBlock";
        public const string LC_DeepestBallast = "DpBallast";
        public const string LC_HeavyBallast = "HvBallast";
        public const string LC_NormalBallast = "NormalBallast";
        public const string LC_Harbour = "Harbour";

        /// <summary>
        /// The value includes the trailing "|" character.
        /// </summary>
        public const string NullTank = "NULL|";
        public const string Tank_FWD = "FWD";
        public const string Tank_MID = "MID";
        public const string Tank_AFT = "AFT";

        public const string Tank_TopSide = "TopSide";
        public const string Tank_HopperSide = "HopperSide";
        /// <summary>
        /// The constant name and its value differ: Tank_BottomSide holds "DoubleBottom".
        /// </summary>
        public const string Tank_BottomSide = "DoubleBottom";
        public const string A8 = "A8";


    }
}
