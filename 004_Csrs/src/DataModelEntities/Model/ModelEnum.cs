/*
 * Defines coded values for hull model data, and gives each enum a parallel string array and a
 * string-to-enum dictionary, so a value can be written as text and read back. The array is indexed
 * by the enum's numeric value, so strings[(int)value] gives the text, and the dictionary maps that
 * same text back to the member. For example, ModelType.HALF is 8, modelTypeStrings[8] is "Half",
 * and modelTypeMap["Half"] is HALF again. The three parts must stay in step: a new member needs a
 * string at the matching index and a map entry. ToolTipMap differs from the rest and maps formula
 * texts to display labels.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model
{
    public class ModelEnum
    {
        /// <summary>
        /// Values 0 to 11 are contiguous, and modelTypeStrings relies on that, because each
        /// member's number is its index in the array.
        /// </summary>
        public enum ModelType {MNULL =0, OUTSIDEAFT=1, AFTMOST=2, OUTSIDEFWD=3, FOREMOST=4, TYPE5=5, MIDSHIP=6, FULL = 7, HALF = 8, HALF_SYMMETRY = 9, ONE_FOURTH = 10, THREE_FOURTH = 11 };
        /// <summary>
        /// The texts differ from the member names: OUTSIDEAFT is written "Outside-Aft" and MNULL is
        /// "NULL". Enum.ToString and Enum.Parse therefore neither produce nor accept these texts.
        /// </summary>
        public static string[] modelTypeStrings = { "NULL", "Outside-Aft", "Aftmost", "Outside-Fwd", "Foremost", "Type5", "Midship", "Full", "Half", "Half-Symmetry", "One-Fourth", "Three-Fourth" };
        /// <summary>
        /// Lookups use the default case-sensitive comparer, so "half" misses. The indexer throws
        /// KeyNotFoundException on an unknown text, while TryGetValue returns false. A duplicate
        /// key here would throw during static initialization and make all of ModelEnum unusable.
        /// </summary>
        public static Dictionary<string, ModelType> modelTypeMap = new Dictionary<string, ModelType>
        {
            {"NULL",    ModelType.MNULL},
            {"Outside-Aft", ModelType.OUTSIDEAFT},
            {"Aftmost", ModelType.AFTMOST},
            {"Outside-Fwd", ModelType.OUTSIDEFWD},
            {"Foremost",  ModelType.FOREMOST},
            {"Type5", ModelType.TYPE5},
            {"Midship", ModelType.MIDSHIP},
            {"Full", ModelType.FULL},
            {"Half", ModelType.HALF},
            {"Half-Symmetry", ModelType.HALF_SYMMETRY},
            {"One-Fourth", ModelType.ONE_FOURTH},
            {"Three-Fourth", ModelType.THREE_FOURTH},
        };

        /// <summary>
        /// FOREPEAK is 5 and its text is the abbreviation "FP", unlike most other members, whose
        /// texts repeat their names.
        /// </summary>
        public enum Position { PNULL = 0, AFT = 1, MID = 2, FWD = 3, SLOP = 4, FOREPEAK =5, AFTMID =6, MIDFWD=7, AMF=8, INLINE_FWD = 9, INLINE_AFT = 10, INLINE_FWD_AFT = 11, AFT_PEAK = 12, MIDSHIP_PEAK = 13, FWD_PEAK = 14 };
        public static string[] PositionTypeStrings = { "NULL", "AFT", "MID", "FWD", "SLOP", "FP", "AFTMID", "MIDFWD", "AMF", "INLINE_FWD", "INLINE_AFT", "INLINE_FWD_AFT", "AFT_PEAK", "MIDSHIP_PEAK", "FWD_PEAK" };
        /// <summary>
        /// Resolves "FP" to FOREPEAK; neither "FOREPEAK" nor "PNULL" is a key.
        /// </summary>
        public static Dictionary<string, Position> PositionTypeMap = new Dictionary<string, Position>
        {
            {"NULL",    Position.PNULL},
            {"AFT", Position.AFT},
            {"MID", Position.MID},
            {"FWD", Position.FWD},
            {"SLOP",  Position.SLOP},
            {"FP", Position.FOREPEAK },
            {"AFTMID", Position.AFTMID },
            {"MIDFWD", Position.MIDFWD },
            {"AMF", Position.AMF },
            {"INLINE_FWD", Position.INLINE_FWD},
            {"INLINE_AFT", Position.INLINE_AFT},
            {"INLINE_FWD_AFT", Position.INLINE_FWD_AFT},
            {"AFT_PEAK", Position.AFT_PEAK},
            {"MIDSHIP_PEAK", Position.MIDSHIP_PEAK},
            {"FWD_PEAK", Position.FWD_PEAK},
        };

        /// <summary>
        /// Members without explicit numbers continue from NOT_SET = 6, so LM is 7, CSR is 8 and
        /// PermissibleShearStress is 9. None is an alias with the same value 0 as ANULL, so
        /// Enum.ToString on that value may return either name.
        /// </summary>
        public enum AnalysisType { ANULL = 0, FATIGUE = 1, STRENGTH = 2, BOTH = 3, EXTERNLSHELL = 4, ENGINEROOM = 5, NOT_SET = 6,
            // The loading manual (LM) and rule (CSR) pattern kinds of the OT screen's pattern generation; None as the OT screen names ANULL.
            LM, CSR,
            // The hull girder shear assessment (the shear flow calculator's option of a section).
            PermissibleShearStress, None = ANULL };
        /// <summary>
        /// Holds texts only for values 0 to 6. Indexing with 7, 8 or 9 (LM, CSR,
        /// PermissibleShearStress) lies past the end and throws IndexOutOfRangeException, and None
        /// reads as "NULL" because it equals ANULL.
        /// </summary>
        public static string[] analysisTypeStrings = { "NULL", "FAT", "STR", "BOTH", "EXTSHELL", "ENGROOM", "NOTSET" };
        /// <summary>
        /// Maps only the seven texts for values 0 to 6, so no text resolves to LM, CSR or
        /// PermissibleShearStress.
        /// </summary>
        public static Dictionary<string, AnalysisType> analysisTypeMap = new Dictionary<string, AnalysisType>
        {
            {"NULL",    AnalysisType.ANULL},
            {"FAT",       AnalysisType.FATIGUE},
            {"STR",     AnalysisType.STRENGTH},
            {"BOTH",  AnalysisType.BOTH},
            {"EXTSHELL", AnalysisType.EXTERNLSHELL},
            {"ENGROOM", AnalysisType.ENGINEROOM},
            {"NOTSET", AnalysisType.NOT_SET},
        };

        /// <summary>
        /// AOPTIONAL is written "Conditional", so appMap accepts that word and not the member name.
        /// </summary>
        public enum Applicability { MANDATORY = 0, AOPTIONAL = 1 };
        public static string[] appStrings = { "Mandatory", "Conditional" };
        public static Dictionary<string, Applicability> appMap = new Dictionary<string, Applicability>
        {
            {"Mandatory",       Applicability.MANDATORY},
            {"Conditional", Applicability.AOPTIONAL}
        };

        /// <summary>
        /// NOTALLOW is the zero member and is written "NULL", like the other enums' zero members.
        /// The texts for values 1 to 12 match the member names exactly and run in order.
        /// </summary>
        public enum BcLoadingManual { NOTALLOW = 0, BLA = 1, BLF = 2, BLAF = 3, BTE = 4, BTEA = 5, BTEF = 6, BTEFA = 7, BW_FS_WF_SW_TanSW_IBA = 8, BW_FS_IBA = 9, DOUBLE_BOTTOM = 10, NO_BASIC_WTS_FS_WF_SW_TanSW_IBA = 11, I_SERIES = 12 };
        public static string[] bcLMDStrings = { "NULL", "BLA", "BLF", "BLAF", "BTE", "BTEA", "BTEF", "BTEFA", "BW_FS_WF_SW_TanSW_IBA", "BW_FS_IBA", "DOUBLE_BOTTOM", "NO_BASIC_WTS_FS_WF_SW_TanSW_IBA", "I_SERIES" };
        public static Dictionary<string, BcLoadingManual> bcLMDMap = new Dictionary<string, BcLoadingManual>
        {
            {"NULL",    BcLoadingManual.NOTALLOW},
            {"BLA", BcLoadingManual.BLA},
            {"BLF", BcLoadingManual.BLF},
            {"BLAF", BcLoadingManual.BLAF},
            {"BTE", BcLoadingManual.BTE},
            {"BTEA", BcLoadingManual.BTEA},
            {"BTEF", BcLoadingManual.BTEF},
            {"BTEFA", BcLoadingManual.BTEFA},
            {"BW_FS_WF_SW_TanSW_IBA", BcLoadingManual.BW_FS_WF_SW_TanSW_IBA},
            {"BW_FS_IBA", BcLoadingManual.BW_FS_IBA},
            {"DOUBLE_BOTTOM", BcLoadingManual.DOUBLE_BOTTOM},
            {"NO_BASIC_WTS_FS_WF_SW_TanSW_IBA", BcLoadingManual.NO_BASIC_WTS_FS_WF_SW_TanSW_IBA},
            {"I_SERIES", BcLoadingManual.I_SERIES},
        };

        /// <summary>
        /// BHLAFT, BHLMID and BHLFWD are 1, 2 and 3, so the one-letter texts at indices 1 to 3 run
        /// A, M, F.
        /// </summary>
        public enum BholdLocation { NOTSPECIFY = 0, BHLAFT = 1, BHLMID = 2, BHLFWD = 3, NOBALLAST = 4, UNDERDECK_2 = 5, UNDERDECK_3 = 6, UNDERDECK_4 = 7 };
        public static string[] bhlStrings = { "NULL", "A", "M", "F", "N", "U2", "U3", "U4" };
        /// <summary>
        /// The order of entries in the initializer does not affect lookup: "F" resolves to BHLFWD
        /// (3) even though it is listed before "M".
        /// </summary>
        public static Dictionary<string, BholdLocation> bhlMap = new Dictionary<string, BholdLocation>
        {
            {"NULL",    BholdLocation.NOTSPECIFY},
            {"A", BholdLocation.BHLAFT},
            {"F", BholdLocation.BHLFWD},
            {"M", BholdLocation.BHLMID},
            {"N", BholdLocation.NOBALLAST},
            {"U2", BholdLocation.UNDERDECK_2},
            {"U3", BholdLocation.UNDERDECK_3},
            {"U4", BholdLocation.UNDERDECK_4},
        };

        /// <summary>
        /// Eighteen members, numbered 0 to 17. DBT is written "DoubleBottom" and JShaped is
        /// "J-Shaped", so these texts have to be looked up rather than derived from the names.
        /// </summary>
        public enum BCLocation { NULLBCLOCATION = 0, TopSide = 1, HopperSide = 2, DBT = 3, JShaped = 4, IndependentTanks = 5, Others = 6, DoubleSide = 7, DuctKeel = 8, ConnectedTanks = 9, DB_PORT = 10, DB_STBD = 11, DH_PORT = 12, DH_STBD = 13, SB_PORT = 14, WT_PORT = 15, HT_PORT = 16, CTR = 17 }
        public static string[] BCLocationStrings = { "NULL", "TopSide", "HopperSide", "DoubleBottom", "J-Shaped", "IndependentTanks", "Others", "DoubleSide", "DuctKeel", "ConnectedTanks", "DB_PORT", "DB_STBD", "DH_PORT", "DH_STBD", "SB_PORT", "WT_PORT", "HT_PORT", "CTR" };
        public static Dictionary<string, BCLocation> BCLocationMap = new Dictionary<string, BCLocation>
        {
            {"NULL",    BCLocation.NULLBCLOCATION},
            {"TopSide", BCLocation.TopSide},
            {"HopperSide", BCLocation.HopperSide},
            {"DoubleBottom", BCLocation.DBT},
            {"J-Shaped", BCLocation.JShaped},
            {"IndependentTanks", BCLocation.IndependentTanks},
            {"Others", BCLocation.Others },
            {"DoubleSide", BCLocation.DoubleSide },
            {"DuctKeel", BCLocation.DuctKeel },
            {"ConnectedTanks", BCLocation.ConnectedTanks },
            {"DB_PORT", BCLocation.DB_PORT},
            {"DB_STBD", BCLocation.DB_STBD},
            {"DH_PORT", BCLocation.DH_PORT},
            {"DH_STBD", BCLocation.DH_STBD},
            {"SB_PORT", BCLocation.SB_PORT},
            {"WT_PORT", BCLocation.WT_PORT},
            {"HT_PORT", BCLocation.HT_PORT},
            {"CTR", BCLocation.CTR},
        };
        /// <summary>
        /// HoldType and BallastContentType are declared together here, and each is followed further
        /// down by its own strings and map. Both start with a zero NULL member.
        /// </summary>
        public enum HoldType { HNULL = 0, LIGHTCARGO = 1, LIGHTBALLAST = 2, HEAVYCARGO =3, HEAVYBALLAST = 4, MONO = 5, SLOP = 6, KTANK = 7, CENTER_TANK = 8 }
        public enum BallastContentType { BNULL = 0, BALLAST = 1, FRESHWATER = 2, FUELOIL = 3, HEATEDFUEL = 4, LUBEOIL = 5, DIESEL = 6, SEWAGE_WATER = 7, EMPTY = 8 }
        /// <summary>
        /// Nine texts for HoldType values 0 to 8, with "CenterTank" at index 8 standing for
        /// CENTER_TANK.
        /// </summary>
        public static string[] HoldTypeStrings = { "NULL", "LightCargo", "LightBallast", "HeavyCargo", "HeavyBallast", "Mono", "Slop", "KTank", "CenterTank" };
        public static Dictionary<string, HoldType> HoldTypeMap = new Dictionary<string, HoldType>
        {
            {"NULL",    HoldType.HNULL},
            {"LightCargo", HoldType.LIGHTCARGO},
            {"LightBallast", HoldType.LIGHTBALLAST},
            {"HeavyCargo", HoldType.HEAVYCARGO},
            {"HeavyBallast", HoldType.HEAVYBALLAST},
            {"Mono", HoldType.MONO},
            {"Slop", HoldType.SLOP},
            {"KTank", HoldType.KTANK},
            {"CenterTank", HoldType.CENTER_TANK},
        };
        /// <summary>
        /// These are BallastContentType's texts, which come after HoldType's tables: nine entries
        /// for values 0 to 8, with "Empty" at index 8.
        /// </summary>
        public static string[] BallastContentTypeStrings = { "NULL", "Ballast", "FreshWater", "FuelOil", "HeatedFuel", "LubeOil", "Diesel", "SewageWater", "Empty" };
        public static Dictionary<string, BallastContentType> BallastContentTypeMap = new Dictionary<string, BallastContentType>
        {
            {"NULL",    BallastContentType.BNULL},
            {"Ballast", BallastContentType.BALLAST},
            {"FreshWater", BallastContentType.FRESHWATER},
            {"FuelOil", BallastContentType.FUELOIL},
            {"HeatedFuel", BallastContentType.HEATEDFUEL},
            {"LubeOil", BallastContentType.LUBEOIL},
            {"Diesel", BallastContentType.DIESEL},
            {"SewageWater", BallastContentType.SEWAGE_WATER},
            {"Empty", BallastContentType.EMPTY},
        };


        /// <summary>
        /// FULL (2) is written "Loaded", the same text ldstatusStrings uses for CARGOFULL. The maps
        /// are separate, so "Loaded" gives FULL here and CARGOFULL there.
        /// </summary>
        public enum MidHoldStatus { NAMHS = 0, EMPTY = 1, FULL = 2, KB = 3, KC = 4 };
        public static string[] mhsStrings = { "NULL", "Empty", "Loaded", "KB", "KC" };
        public static Dictionary<string, MidHoldStatus> mhsMap = new Dictionary<string, MidHoldStatus>
        {
            {"NULL",    MidHoldStatus.NAMHS},
            {"Empty", MidHoldStatus.EMPTY},
            {"Loaded", MidHoldStatus.FULL},
            {"KB", MidHoldStatus.KB},
            {"KC", MidHoldStatus.KC},
        };

        /// <summary>
        /// NOMP (2) is written with a hyphen, as "No-MP".
        /// </summary>
        public enum MPFLAG { NULLMP = 0, MP = 1, NOMP = 2 };
        public static string[] MPstrings = { "NULL", "MP", "No-MP" };
        public static Dictionary<string, MPFLAG> MPmap = new Dictionary<string, MPFLAG>
        {
            {"NULL", MPFLAG.NULLMP},
            {"MP", MPFLAG.MP},
            {"No-MP", MPFLAG.NOMP}
        };

        /// <summary>
        /// Multi-word members drop their underscores in text; for example, SEMI_REFRIGERATED (5) is
        /// "SemiRefrigerated".
        /// </summary>
        public enum Notation { NNULL = 0, A = 1, B = 2, C = 3, CHEMICAL = 4, SEMI_REFRIGERATED = 5, FULLY_REFRIGERATED = 6 };
        public static string[] notationStrings = { "NULL", "A", "B", "C", "Chemical", "SemiRefrigerated", "FullyRefrigerated" };
        public static Dictionary<string, Notation> notationMap = new Dictionary<string, Notation>
        {
            {"NULL",    Notation.NNULL},
            {"A", Notation.A},
            {"B", Notation.B},
            {"C", Notation.C},
            {"Chemical", Notation.CHEMICAL},
            {"SemiRefrigerated", Notation.SEMI_REFRIGERATED},
            {"FullyRefrigerated", Notation.FULLY_REFRIGERATED},
        };

        /// <summary>
        /// The texts are short codes: AEOTLMD (3) is "AE" and CARGO_INERTER_BALLAST (6) is "CIB".
        /// </summary>
        public enum OtLoadingManual { NAOTLMD = 0, AOTLMD = 1, EOTLMD = 2, AEOTLMD = 3, BALLAST = 4, CARGO_INERTED = 5, CARGO_INERTER_BALLAST = 6 };
        public static string[] otLMDStrings = { "NULL", "A", "E", "AE", "B", "CI", "CIB" };
        public static Dictionary<string, OtLoadingManual> otLMDMap = new Dictionary<string, OtLoadingManual>
        {
            {"NULL", OtLoadingManual.NAOTLMD},
            {"A", OtLoadingManual.AOTLMD},
            {"E", OtLoadingManual.EOTLMD},
            {"AE", OtLoadingManual.AEOTLMD},
            {"B", OtLoadingManual.BALLAST},
            {"CI", OtLoadingManual.CARGO_INERTED},
            {"CIB", OtLoadingManual.CARGO_INERTER_BALLAST},
        };

        /// <summary>
        /// BALLAST here is 2 and is written "B". OtLoadingManual also has a BALLAST member,
        /// numbered 4, so the two same-named members do not share a number.
        /// </summary>
        public enum OtCrosstie { NAOTCROSS = 0, AOTCROSS=1, BALLAST = 2 };
        public static string[] otCrossStrings = { "NULL", "A", "B" };
        public static Dictionary<string, OtCrosstie> otCrossMap = new Dictionary<string, OtCrosstie>
        {
            {"NULL", OtCrosstie.NAOTCROSS},
            {"A", OtCrosstie.AOTCROSS},
            {"B", OtCrosstie.BALLAST},
        };

        /// <summary>
        /// Four members, 0 to 3, whose texts equal their names except for "NULL".
        /// </summary>
        public enum OTLocation { NULLOTLOCATION = 0, PS = 1, CTR = 2, SB  = 3 }
        public static string[] OTLocationStrings = { "NULL", "PS", "CTR", "SB" };
        public static Dictionary<string, OTLocation> OTLocationMap = new Dictionary<string, OTLocation>
        {
            {"NULL",    OTLocation.NULLOTLOCATION},
            {"PS", OTLocation.PS},
            {"CTR", OTLocation.CTR},
            {"SB", OTLocation.SB}
        };
        /// <summary>
        /// Barge is written in capitals as "BARGE", so a lookup with "Barge" misses.
        /// </summary>
        public enum ShipType { ST_NA = 0, BC = 1, OT = 2, Barge = 3, LNG = 4, PRESSURISED = 5 }
        public static string[] shipTypeStrings = { "NULL", "BC", "OT", "BARGE", "LNG", "PRESSURISED" };
        public static Dictionary<string, ShipType> shipTypeMap = new Dictionary<string, ShipType>
        {
            {"NULL",    ShipType.ST_NA},
            {"BC", ShipType.BC},
            {"OT", ShipType.OT},
            {"BARGE", ShipType.Barge},
            {"LNG", ShipType.LNG},
            {"PRESSURISED", ShipType.PRESSURISED},
        };

        /// <summary>
        /// HALF (3) is written "H" and FULL_REGULAR (4) is "FR".
        /// </summary>
        public enum SWOption {NULLOPTION = 0, MOPTION = 1, AFOPTION = 2, HALF = 3, FULL_REGULAR = 4 } 
        public static string[] SWOptionStrings = { "NULL", "M", "AF", "H", "FR" };
        public static Dictionary<string, SWOption> SWOptionMap = new Dictionary<string, SWOption>
        {
            {"NULL", SWOption.NULLOPTION},
            {"M", SWOption.MOPTION},
            {"AF", SWOption.AFOPTION},
            {"H", SWOption.HALF},
            {"FR", SWOption.FULL_REGULAR},
        };



        /// <summary>
        /// This enum has no NULL member: FullLoad is 0, and BCNone (12), written "None", fills that
        /// role. AltBlockHarbour (10) and ALTBlockHarbour (11) differ only in letter case, which C#
        /// keeps as two distinct members.
        /// </summary>
        public enum LoadingCondition { FullLoad = 0, SlackLoad = 1, DpBallast = 2, NormalBallast =3, MultiPort = 4, ALTLoadPartial = 5, ALTLoadFull = 6, ALTBlock = 7, HvBallast = 8, Harbour = 9, AltBlockHarbour =10, ALTBlockHarbour =11, BCNone=12, BCSeagoing=13}
        /// <summary>
        /// Fourteen texts for values 0 to 13 in order. Index 10 holds "Alt Block Harbour" with
        /// spaces and index 11 holds "ALTBlockHarbour".
        /// </summary>
        public static string[] LoadingConditionStr = {  "FullLoad", "SlackLoad", "DpBallast", "NormalBallast", "MultiPort", "ALTLoad Partial", "ALTLoad Full",
                                                        "ALTBlock", "HvBallast", "Harbour", "Alt Block Harbour", "ALTBlockHarbour", "None", "Seagoing"};
        /// <summary>
        /// Two spellings are accepted: "Alt Block Harbour" resolves to AltBlockHarbour (10) and
        /// "ALTBlockHarbour" resolves to ALTBlockHarbour (11).
        /// </summary>
        public static Dictionary<string, LoadingCondition> conditionMap = new Dictionary<string, LoadingCondition>
        {
            {"FullLoad",           LoadingCondition.FullLoad},
            {"SlackLoad",          LoadingCondition.SlackLoad},
            {"DpBallast",          LoadingCondition.DpBallast},
            {"NormalBallast",      LoadingCondition.NormalBallast},
            {"MultiPort",          LoadingCondition.MultiPort},
            {"ALTLoad Partial",    LoadingCondition.ALTLoadPartial},
            {"ALTLoad Full",       LoadingCondition.ALTLoadFull},
            {"ALTBlock",           LoadingCondition.ALTBlock},
            {"HvBallast",          LoadingCondition.HvBallast},
            {"Harbour",            LoadingCondition.Harbour},
            {"Alt Block Harbour",  LoadingCondition.AltBlockHarbour},
            {"ALTBlockHarbour",    LoadingCondition.ALTBlockHarbour},
            {"None",               LoadingCondition.BCNone},
            {"Seagoing",           LoadingCondition.BCSeagoing}
        };

        /// <summary>
        /// Numbered apart from LoadingCondition, so a shared name does not mean a shared number.
        /// FullLoad is 0 in both, but NormalBallast is 1 here and 3 there, and Harbour is 2 here
        /// and 9 there.
        /// </summary>
        public enum OTLoadingCondition {FullLoad=0, NormalBallast =1, Harbour = 2, Seagoing=3, EmBallast=4, OTNone=5 }
        public static string[] OTLoadingConditionStr = { "FullLoad", "NormalBallast", "Harbour", "Seagoing", "EmBallast", "None" };

        /// <summary>
        /// Shares the texts "None" and "Seagoing" with conditionMap but gives different numbers:
        /// "Seagoing" is 3 here and 13 there. Callers must pick the map of the enum they need.
        /// </summary>
        public static Dictionary<string, OTLoadingCondition> OTconditionMap = new Dictionary<string, OTLoadingCondition>
        {
            {"FullLoad",           OTLoadingCondition.FullLoad},
            {"NormalBallast",      OTLoadingCondition.NormalBallast},
            {"Harbour",            OTLoadingCondition.Harbour},
            {"Seagoing",           OTLoadingCondition.Seagoing},
            {"EmBallast",          OTLoadingCondition.EmBallast},
            {"None",               OTLoadingCondition.OTNone},
        };


        /// <summary>
        /// CARGOEMPTY (1) is written "Empty" and CARGOFULL (2) is written "Loaded".
        /// </summary>
        public enum LOADSTATUS {NALOADSTATUS=0, CARGOEMPTY=1, CARGOFULL =2, CARGOPARTIAL=3, CARGOBALLAST=4};
        public static string[] ldstatusStrings = { "NULL", "Empty", "Loaded", "Partial", "Ballast" };
        public static Dictionary<string, LOADSTATUS> ldstatusMap = new Dictionary<string, LOADSTATUS>
        {
            {"NULL",    LOADSTATUS.NALOADSTATUS},
            {"Empty", LOADSTATUS.CARGOEMPTY},
            {"Loaded",LOADSTATUS.CARGOFULL},
            {"Partial",LOADSTATUS.CARGOPARTIAL},
            {"Ballast",LOADSTATUS.CARGOBALLAST}
        };
        

        /// <summary>
        /// Maps expression text to the label shown for it, the reverse direction of the other maps.
        /// A lookup must match the expression character for character, spaces included. "TH1" and
        /// "TH3" each label two expressions, which is allowed because only keys must be unique. For
        /// example, the Kr2/Kr1 expression gives Kr2 when TLC equals TBALHM and Kr1 when TLC equals
        /// TSC, matching the interpolation its label describes.
        /// </summary>
        public static Dictionary<string, string> ToolTipMap = new Dictionary<string, string>
        {


            {  "if (NOMP==1.0) then return (min(0.67*TSC,TSC- 0.15*(MFull2+ MFull3)/(1.025*((VF/HF)+(VA/HA))))) else return (0.67*TSC-(0.15*( MFull2+ MFull3)/(1.025*((VF/HF)+(VA/HA))))) end" ,
                "TH1" },
            {  "if (NOMP==1.0) then return (min(0.67*TSC,TSC- 0.15*(MFull1+ MFull2)/(1.025*((VF/HF)+(VA/HA))))) else return (0.67*TSC-(0.15*( MFull1+ MFull2)/(1.025*((VF/HF)+(VA/HA))))) end" ,
                "TH1" } ,
             {  "if (NOMP==1.0) then return (min(0.67*TSC,TSC- 0.15*MFull2/(1.025*(VH/H)))) else return (0.67*TSC-(  0.15*MFull2/( 1.025*(VH/H) ))) end" ,
                "TH2" },
            {  "TSC-(((0.15*MBLK1+0.1*MH1) + (0.15*MBLK2+0.1*MH2))/(1.025*((VF/HF)+(VA/HA))))" ,
                "TH3" },
            {  "TSC-(((0.15*MBLK2+0.1*MH2) + (0.15*MBLK3+0.1*MH3))/(1.025*((VF/HF)+(VA/HA))))" ,
                "TH3" },
            {  "min(0.67*TSC,TSC-(0.15*MHD2+0.1*MH2)/(1.025*(VH/H)))" ,
                "TH4" },
            {  "Kr2 +(((TLC-TBALHM)*Kr1-(TLC-TBALHM)*Kr2))/(TSC-TBALHM)" ,
                "Kr=LMD otherwise determine at considered draught by linear interpolation between values at Heavy ballast and Homogeneous Full load condition" },
            {  "GM2 +(((TLC-TBALHM)*GM1-(TLC-TBALHM)*GM2))/(TSC-TBALHM)" ,
                "Gm=LMD otherwise determine at considered draught by linear interpolation between values at Heavy ballast and Homogeneous Full load condition" },
            {  "Kr2 +(((TLC-0.6*TSC)*Kr1-(TLC-0.6*TSC)*Kr2))/(0.9*TSC-0.6*TSC)" ,
                "Kr=LMD otherwise Get value at actual draught by interpolation for values between partial load and Optional loading conditions"},
            {  "GM2 +(((TLC-0.6*TSC)*GM1-(TLC-0.6*TSC)*GM2))/(0.9*TSC-0.6*TSC)" ,
                "Gm=LMD otherwise Get value at actual draught by interpolation for values between partial load and Optional loading conditions"},
            {  "if (TBALE>= 0.60*TSC and TBALE<=0.9*TSC) then return (Kr2 +(((TLC-0.6*TSC)*Kr1-(TLC-0.6*TSC)*Kr2))/(0.9*TSC-0.6*TSC) ) else return 0.4*B end" ,
                "Kr=LMD otherwise if TBAL-E>= 0.60TSC and TBAL-E<=0.9TSC then value to be linearly interpolated"},
            {  "if (TBALE>= 0.60*TSC and TBALE<=0.9*TSC) then return (GM2 +(((TLC-0.6*TSC)*GM1-(TLC-0.6*TSC)*GM2))/(0.9*TSC-0.6*TSC) ) else return 0.24*B end" ,
                "Gm=LMD otherwise if TBAL-E>= 0.60TSC and TBAL-E<=0.9TSC then value to be linearly interpolated"},
            {  "if (TLC>= 0.9*TSC) then return 0.35*B else return 0.40*B end" ,
                "if(LMD<= 0.6TSC, 0.40B)"},
            {  "if (TLC>= 0.9*TSC) then return 0.12*B else return 0.24*B end" ,
                "if(LMD<= 0.6TSC, 0.24B)"},
            {  "if (TLC<= 0.6*TSC) then return 0.40*B else return 0.35*B end" ,
                "if(LMD>= 0.9TSC, 0.35B)"},
            {  "if (TLC<= 0.6*TSC) then return 0.24*B else return 0.12*B end" ,
                "if(LMD>= 0.9TSC, 0.12B)"},
        };
    }
}
