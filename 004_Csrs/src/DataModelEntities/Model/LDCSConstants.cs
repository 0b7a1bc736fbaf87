/*
 * Collects the string keys, symbol names, formula texts and numeric defaults that the load-case
 * code compares against. Every member is a public static field, not const or readonly, so an
 * assignment anywhere changes the value for every later reader. The values fall into groups:
 * general words and -1 markers, densities, symbol names with numbered variants, names ending in
 * _PARM, two descriptive ballast texts and numeric limits.
 */
using Csrs.Common;

namespace Csrs.DataModelEntities.Model
{
	public class LDCSConstants
	{
        /// <summary>
        /// NONE and NULLSTR differ in both text and case, so an ordinal comparison with one never
        /// matches the other.
        /// </summary>
        public static string NONE = "None";
        public static string EMPTYSTR = "";
        public static string YES = "yes";
        public static string NO = "no";
        public static string HOG = "HOG";
        public static string SAG = "SAG";
        public static string NULLSTR = "NULL";
        public static string HARBOUR = "Harbour";
        public static string NA = "NA";
        /// <summary>
        /// INVALID_FLOAT and INVALID_INDEX both use -1 as a not-set marker, so a real -1 cannot be
        /// told apart from it.
        /// </summary>
        public static float INVALID_FLOAT = -1f;
        public static string CARGO_STR = "Cargo";
        public static int INVALID_INDEX = -1;
        public static string ZERO = "0";
        public static string DOUBLEBOTTOM = "DoubleBottom";
        public static string BALLAST_STR = "Ballast";
        /// <summary>
        /// LIQ_DENSITY_STRENGTH and BALLAST_DENSITY share 1.025, while LIQ_DENSITY_FATIGUE is 0.9;
        /// as floats, 1.025f is not exactly 1.025.
        /// </summary>
        public static float LIQ_DENSITY_STRENGTH = 1.025f;
        public static float LIQ_DENSITY_FATIGUE = 0.9f;
        public static float BALLAST_DENSITY = 1.025f;
        /// <summary>
        /// These name symbols; HALF_MH is the expression text 0.5*MH built on MH, not a symbol of
        /// its own.
        /// </summary>
        public static string MFULL = "MFull";
        public static string MH = "MH";
        public static string HALF_MH = "0.5*MH";
        public static string MHD = "MHD";
        public static string VFULL = "VFull";
        public static string MBLK = "MBLK";
        /// <summary>
        /// The three formulas are expression text over the symbols above and CONST_MCD. As written,
        /// MFull 12000 over VFull 8000 gives 1.5, 6000 over 8000 is raised to 1.0, and MCD 2.4 in
        /// the second formula is raised to 3.0.
        /// </summary>
        public static string BC_DENSITY_FORMULA1 = "max(MFull/VFull,1.0)";
        public static string BC_DENSITY_FORMULA2 = "max(3.0,MCD)";
        public static string BC_DENSITY_FORMULA3 = "max((MHD+0.1*MH)/VFull,1.0)";
        /// <summary>
        /// LDCSSymbolInputs has getters with matching names, such as Get_CONST_TBALHD.
        /// </summary>
        public static string CONST_TSC = "TSC";
        public static string CONST_TLC = "TLC";
        public static string CONST_TBALHD = "TBALHD";
        public static string CONST_TBALHM = "TBALHM";
        public static string CONST_TBALE = "TBALE";
        public static string CONST_TBAL = "TBAL";
        public static string CONST_MCD = "MCD";
        public static string LMD = "LMD";
        public static string FLP = "FLP";
        public static string FLPOST = "FLPOST";
        public static string FLPOSA = "FLPOSA";
        public static string LENGTH_SYM = "L";
        public static string NOMP_SYM = "NOMP";
        public static string BREADTH_SYM = "B";
        public static string KR1_SYM = "Kr1";
        public static string KR2_SYM = "Kr2";
        public static string GM1_SYM = "GM1";
        public static string GM2_SYM = "GM2";
        /// <summary>
        /// MH1 to MBLK3 repeat the base symbol names with the suffixes 1 to 3.
        /// </summary>
        public static string MH1_SYM = "MH1";
        public static string MH2_SYM = "MH2";
        public static string MH3_SYM = "MH3";
        public static string MHD1_SYM = "MHD1";
        public static string MHD2_SYM = "MHD2";
        public static string MHD3_SYM = "MHD3";
        public static string MFULL1_SYM = "MFull1";
        public static string MFULL2_SYM = "MFull2";
        public static string MFULL3_SYM = "MFull3";
        public static string VFULL1_SYM = "VFull1";
        public static string VFULL2_SYM = "VFull2";
        public static string VFULL3_SYM = "VFull3";
        public static string VH1_SYM = "VH1";
        public static string VH2_SYM = "VH2";
        public static string VH3_SYM = "VH3";
        public static string H1_SYM = "H1";
        public static string H2_SYM = "H2";
        public static string H3_SYM = "H3";
        public static string MBLK1_SYM = "MBLK1";
        public static string MBLK2_SYM = "MBLK2";
        public static string MBLK3_SYM = "MBLK3";
        public static string VA_SYM = "VA";
        public static string VF_SYM = "VF";
        public static string HA_SYM = "HA";
        public static string HF_SYM = "HF";
        public static string VH_SYM = "VH";
        public static string H_SYM = "H";

        /// <summary>
        /// CARGO_PARM is lower-case cargo while CARGO_STR is Cargo, so under ordinal comparison
        /// they are different keys.
        /// </summary>
        public static string CARGO_PARM = "cargo";
        public static string CONDITION_PARM = "Condition";
        public static string EXTSHELL_PARM = "extShell";
        public static string FPS_PARM = "fps";
        /// <summary>
        /// HARBOUR_PARM has the same text as HARBOUR.
        /// </summary>
        public static string HARBOUR_PARM = "Harbour";
        public static string MP_PARM = "MultiplePort";
        public static string LMP_PARM = "LMP";
        public static string BHLOC_PARM = "BHoldLocation";
        public static string LMD_PARM = "LoadingManual";
        public static string DEFAULT_PARM = "Default";
        public static string ACTUAL_PARM = "Actual";
        public static string KR_PARM = "Kr";
        public static string GM_PARM = "GM";
        /// <summary>
        /// EDIT_PARM and EDIT_PARM2 are two spellings, editable and edit; a match on one never
        /// matches the other.
        /// </summary>
        public static string EDIT_PARM = "editable";
        public static string EDIT_PARM2 = "edit";
        public static string ANALYSIS_TYPE_PARM = "AnalysisType";
        public static string APPLICABILITY_PARM = "Applicability";
        public static string CROSSTIE_PARM = "crosstie";
        public static string CBMLC_PARM = "CBMLC";
        public static string ADJREQ_PARM = "AdjReq";
        public static string CSFLC_PARM = "CSFLC";
        public static string OPTION_PARM = "Option";
        public static string LOC_PARM = "Location";
        /// <summary>
        /// Both BALLAST_INFO values are explanatory sentences, not keys.
        /// </summary>
        public static string BALLAST_INFO_VAL1 = "1(If tank boundary at forward engine room BHD)";
        public static string BALLAST_INFO_VAL2 = "If content is Fuel oil or heated fuel oil tank 'filling status is 1' but if content is Ballast or fresh water, filling status is as per the Hopper side";
        public static float MAX_LIMIT = 9999999f;
        public static float MIN_LIMIT = -99f;
        /// <summary>
        /// MAXLENGTH is an int written in hex; 0xA is ten.
        /// </summary>
        public static int MAXLENGTH = 0xA;		
	}
}
