using System;

namespace Csrs.Common.Constants
{
    /// <summary>
    /// Each value is a message code, not display text. Other code uses the code to look up the
    /// message to show. These are const fields, so C# copies each value into every assembly that
    /// uses it. After changing a value, rebuild those assemblies too, or they keep the old code.
    /// </summary>
    public class UIErrors
    {
        /// <summary>
        /// The mandatory field
        /// </summary>
        public const string MandatoryField = "G0006";
        /// <summary>
        /// The invalid validation
        /// </summary>
        public const string InValidValueField = "CE0001";
        /// <summary>
        /// The not equal
        /// </summary>
        public const string NotEqual = "CE0002";
        /// <summary>
        /// The positive error
        /// </summary>
        public const string PositiveNoError = "G0001";
        /// <summary>
        /// The negative number validation
        /// </summary>
        public const string NegativeNoError = "G00199";
        /// <summary>
        /// The maximum number of character
        /// </summary>
        public const string MaxCharError = "G0002";
        /// <summary>
        /// The non zero validation
        /// </summary>
        public const string NonZeroValidation = "G00012";
        /// <summary>
        /// The moulded depth validation
        /// </summary>
        public const string MouldedDepthValidation = "G000121";
        /// <summary>
        /// The cargo tankrange validation
        /// </summary>
        public const string CargoTankrangeValidation = "G00011";
        /// <summary>
        /// The minimum value validation
        /// </summary>
        public const string MinValueValidation = "G0007";
        /// <summary>
        /// The folder name validation
        /// </summary>
        public const string FolderNameValidation = "G0008";
        /// <summary>
        /// The shear calulations deleted
        /// </summary>
        public const string ShearCalulationsDeleted = "GFP0001";
        /// <summary>
        /// The future datevalidation
        /// </summary>
        public const string FutureDatevalidation = "G00010";
        /// <summary>
        /// The st frame end frame validation
        /// </summary>
        public const string StFrameEndFrameValidation = "G00013";
        /// <summary>
        /// The st frame end frame validation aft fore
        /// </summary>
        public const string StFrameEndFrameValidationAftFore = "G00119";
        /// <summary>
        /// The end frame st frame validation
        /// </summary>
        public const string EndFrameStFrameValidation = "G00100";
        
        /// <summary>
        /// The lesser eq frame no validation
        /// </summary>
        public const string LesserEqFrameNoValidation = "G00101";
        /// <summary>
        /// The greater eq frame no validation
        /// </summary>
        public const string GreaterEqFrameNoValidation = "G00102";
        /// <summary>
        /// The st end duplicate frame spacing
        /// </summary>
        public const string StEndDuplicateFrameSpacing = "G00103";
        /// <summary>
        /// The st frame end frame equal
        /// </summary>
        public const string StFrameEndFrameEqual = "G00104";
        /// <summary>
        /// The aft fore range validation
        /// </summary>
        public const string AftForeRangeValidation = "G00105";

        /// <summary>
        /// The duplicate frame spacing
        /// </summary>
        public const string DuplicateFrameSpacing = "G00014";
        /// <summary>
        /// The frame no aft peak BHD validation
        /// </summary>
        public const string FrameNoAftPeakBHDvalidation = "G00015";
        /// <summary>
        /// The frame number validation
        /// </summary>
        public const string FrameNumberValidation = "G00016";
        /// <summary>
        /// The BHD frame no validation
        /// </summary>
        public const string BHDFrameNoValidation = "G00017";
        /// <summary>
        /// The endframe no validation
        /// </summary>
        public const string EndframeNoValidation = "G00018";
        /// <summary>
        /// The empty frame no validation
        /// </summary>
        public const string EmptyFrameNoValidation = "G00020";
        /// <summary>
        /// The start frame no validation
        /// </summary>
        public const string StartFrameNoValidation = "G00021";
        /// <summary>
        /// The non date validation
        /// </summary>
        public const string NonDateValidation = "G000101";
        /// <summary>
        /// The side tank duplicate
        /// </summary>
        public const string SideTankDuplicate = "G000102";
        /// <summary>
        /// The center tank duplicate
        /// </summary>
        public const string CenterTankDuplicate = "G000103";
        /// <summary>
        /// The ap to FR0 beyond rule length
        /// </summary>
        public const string APtoFR0BeyondRuleLength = "G000104";
        /// <summary>
        /// The duplicate comp error
        /// </summary>
        public const string DuplicateCompError = "G0022";
        /// <summary>
        /// The ballast identifier duplicate validation
        /// </summary>
        public const string BallastIdDuplicateValidation = "G00031";
        /// <summary>
        /// The hog value validation
        /// </summary>
        public const string HogValueValidation = "G00022";
        /// <summary>
        /// The sag value validation
        /// </summary>
        public const string SagValueValidation = "G00023";
        /// <summary>
        /// The frame number range validation
        /// </summary>
        public const string FrameNumberRangeValidation = "G00024";
        /// <summary>
        /// The bending moment frame repeat validation
        /// </summary>
        public const string BendingMomentFrameRepeatValidation = "G00025";
        /// <summary>
        /// The frame order validation
        /// </summary>
        public const string FrameOrderValidation = "G00026";
        /// <summary>
        /// The shear force frame repeat validation
        /// </summary>
        public const string ShearForceFrameRepeatValidation = "G00027";
        /// <summary>
        /// The additional loading condition validation
        /// </summary>
        public const string AdditionalLoadingConditionValidation = "G00029";
        /// <summary>
        /// The range error
        /// </summary>
        public const string RangeError = "G00030";
        /// <summary>
        /// The section identifier errorfor deck load
        /// </summary>
        public const string SectionIDErrorForDeckLoad = "G00032";
        /// <summary>
        /// The file name validation
        /// </summary>
        public const string FileNameValidation = "G00033";
        /// <summary>
        /// The cargo hold count validation
        /// </summary>
        public const string CargoHoldCountValidation = "G00034";


        /// <summary>
        /// The SQL create database error
        /// </summary>
        public const string SQLCreateDBError = "G00035";
        /// <summary>
        /// The SQL initialize database error
        /// </summary>
        public const string SQLInitializeDBError = "G00036";
        /// <summary>
        /// The SQL insert ship entity error
        /// </summary>
        public const string SQLInsertShipEntityError = "G00037";
        /// <summary>
        /// The SQL insert hull girder error
        /// </summary>
        public const string SQLInsertHullGirderError = "G00038";
        /// <summary>
        /// The SQL read hull girder error
        /// </summary>
        public const string SQLReadHullGirderError = "G00039";
        /// <summary>
        /// The SQL remove hull girder error
        /// </summary>
        public const string SQLRemoveHullGirderError = "G00040";
        /// <summary>
        /// The SQL insert ls stiffener error
        /// </summary>
        public const string SQLInsertLSStiffenerError = "G00041";
        /// <summary>
        /// The SQL read ls stiffener sm error
        /// </summary>
        public const string SQLReadLSStiffenerSMError = "G00042";
        /// <summary>
        /// The SQL insert ls stiffener im error
        /// </summary>
        public const string SQLInsertLSStiffenerIMError = "G00043";
        /// <summary>
        /// The SQL insert section error
        /// </summary>
        public const string SQLInsertSectionError = "G00044";
        /// <summary>
        /// The SQL read ship entity error
        /// </summary>
        public const string SQLReadShipEntityError = "G00045";
        /// <summary>
        /// The SQL read section error
        /// </summary>
        public const string SQLReadSectionError = "G00046";
        /// <summary>
        /// The SQL insert application information error
        /// </summary>
        public const string SQLInsertAppInfoError = "G00047";
        /// <summary>
        /// The SQL read application information error
        /// </summary>
        public const string SQLReadAppInfoError = "G00048";
        /// <summary>
        /// The frame range check error
        /// </summary>
        public const string FrameRangeCheckError = "G00049";

        /// <summary>
        /// The tank check DHOTTI
        /// </summary>
        public const string TankCheckDHOTTI = "G00053";
        /// <summary>
        /// The tank check DHOTW with corrosion
        /// </summary>
        public const string TankCheckDHOTwithCorr = "G00050";
        /// <summary>
        /// The tank check side
        /// </summary>
        public const string TankCheckSide = "G00051";
        /// <summary>
        /// The tank check centre
        /// </summary>
        public const string TankCheckCentre = "G00052";
        /// <summary>
        /// The Mandatory Validation
        /// </summary>
        public const string MandatoryValidation = "G00060";
       /// <summary>
       /// The Sql Insert project resource error
       /// </summary>
        public const string SQLInsertProjectResourceError = "G00054";
        /// <summary>
        /// The Sql Read project resource error
        /// </summary>
        public const string SQLReadProjectResourceError = "G00055";
        /// <summary>
        /// Frame-limit codes. FrameExceeds, WebFrameExceeds and BulkheadFrameExceeds match the
        /// frame table, web frame table and bulkhead frame table. The web and bulkhead ones use the
        /// GW and GB prefixes, so their numbers do not follow on from G00056.
        /// </summary>
        public const string FrameExceeds = "G00056";
        /// <summary>
        /// "GW00059" and "G00059" are different codes. Only the prefix tells them apart.
        /// </summary>
        public const string WebFrameExceeds = "GW00059";
        /// <summary>
        /// "GB00060" is a different code from MandatoryValidation's "G00060".
        /// </summary>
        public const string BulkheadFrameExceeds = "GB00060";
        public const string OffExceeds = "G00057";
        public const string FNAExist = "G00058";
        public const string StartFrameError = "G00061";
        public const string FrameSpcebtWebFrame = "G00062";

        /// <summary>
        /// The numbering here skips codes. G00064 is EndFrameBeyondFP further down, and G00066 to
        /// G00073 are not all used in this class.
        /// </summary>
        public const string UnDefinedFrametable = "G00063";
        public const string BHDFTNotDefined = "G00065";
        public const string CanNB = "G00074";
        /// <summary>
        /// This code is CanNB's code with a trailing 1. Lookups match the whole string, so the two
        /// codes stay separate messages.
        /// </summary>
        public const string CanNotMouldedBreadth = "G000741";
        public const string CanNBR = "G00075";
        /// <summary>
        /// CanNBZR is "G00076". CanNBZ, further down, is "ST0001", so the two share no code.
        /// </summary>
        public const string CanNBZR = "G00076";
        public const string SplineNode = "G00077";

        /// <summary>
        /// StrakeDuplicateName uses this same code. Changing the message for either one changes
        /// both.
        /// </summary>
        public const string DupStrakeName = "G00078";
        public const string ThickExceeds = "G00079";
        public const string NodeSB = "G00085";
        public const string NodePick = "G00086";
        public const string FrmMidExceeds = "G00087";
        public const string ModBrthExceeds = "G00088";
        public const string SBNode = "G00089";

        /// <summary>
        /// The SE prefix is also used by the section and structure codes in the service exception
        /// group.
        /// </summary>
        public const string SecMaterial = "SE0001";
        public const string Zone = "SE0002";
        /// <summary>
        /// The W prefix is used by RuleLengthWarning and TxFrameValidation, separate from the G
        /// codes.
        /// </summary>
        public const string RuleLengthWarning = "W0001";

        public const string InvalidProjectname = "G00090";
        public const string InvalidProjectFolder = "G00091";
        public const string DepStrkStiff = "G00092";
        public const string CanNotBlank = "G00093";
        /// <summary>
        /// YCE, ZCE, YNV and ZNV take consecutive codes from G00095 to G00098. G00094 sits in
        /// between at DeleteGeometryName.
        /// </summary>
        public const string YCE = "G00095";
        public const string ZCE = "G00096";
        public const string YNV = "G00097";
        public const string ZNV = "G00098";

        public const string DraughtValidation = "G00106";
        /// <summary>
        /// The cell selection validation
        /// </summary>
        public const string CellSelectionValidation = "G00107";
        /// <summary>
        /// The paste fields validation
        /// </summary>
        public const string PasteFieldsValidation = "G00108";
        /// <summary>
        /// The node delete confirmation
        /// </summary>
        public const string NodeDeleteConfim = "G00109";
        /// <summary>
        /// The delete confirmation
        /// </summary>
        public const string DeleteConfim = "G00110";
        /// <summary>
        /// GeomDeleteConfim follows DeleteConfim in sequence. The two are separate messages.
        /// </summary>
        public const string GeomDeleteConfim = "G00111";
        public const string NIDNV = "G00112";

        public const string PPrvde = "G00113";
        /// <summary>
        /// This has the same value as DupStrakeName, so both constants show one message.
        /// </summary>
        public const string StrakeDuplicateName = "G00078";
        public const string DeleteGeometryName = "G00094";
        public const string DepthToDraughtValidation = "G00114";

        public const string StiffNameDup = "G00115";

        /// <summary>
        /// The file-length code is numbered after the folder-length code below it.
        /// </summary>
        public const string ProjFileLengthExceeds = "G00117";
        public const string ProjFolderLengthExceeds = "G00116";

        public const string StiffGrpDel = "G00118";

        /// <summary>
        /// The ship type missing
        /// </summary>
        public const string ShipTypeMissing = "G00129"; 
        public const string GrabWeight = "G00130";

        /// <summary>
        /// The transverse frame validation
        /// </summary>
        public const string TxFrameValidation = "W0002";

        /// <summary>
        /// SFDupFrame is "G00202". ShearForceFrameRepeatValidation, above, is "G00027", so there
        /// are two codes for repeated shear-force frames.
        /// </summary>
        public const string SFDupFrame = "G00202";

        public const string DLInvalid = "G00203";

        

        #region Service Exception Constants

        /// <summary>
        /// "G0021" has four digits and "G00021" (StartFrameNoValidation) has five. They are
        /// different codes.
        /// </summary>
        public const string CompInvalidNameValidation = "G0021";
        /// <summary>
        /// The M codes run from M0001 to M0035, but M0013 is not used.
        /// </summary>
        public const string SplineConnectNode = "M0001";
        public const string SplineMinNode = "M0002";
        public const string GeoNotConnect = "M0003";
        public const string InvalidIntersectionCoordinate = "M0004";
        public const string InputMethodValidate = "M0005";
        public const string StiffNotCreated = "M0006";
        public const string GeoNotCreated = "M0007";
        public const string NodeIDInvalid = "M0008";
        public const string StrakeNotGiven = "M0009";
        public const string PasteAborted = "M0010";
        public const string StrakeNotDefined = "M0011";
        public const string StrakeStiffNotDefined = "M0012";
        public const string InvalidPaste = "M0014";
        /// <summary>
        /// The GE0 codes here have four digits after GE. The GE00 codes later on have five. For
        /// example, "GE0224" and "GE00224" are different codes.
        /// </summary>
        public const string CreateinSeam = "GE0010";
        public const string CreateinBND = "GE0011";
        public const string StiffenerInterSection = "GE0019";
        /// <summary>
        /// DelStiff uses the GW prefix.
        /// </summary>
        public const string DelStiff = "GW0011";
        public const string OutOfBND = "GE0012";
        public const string OutOfLimit = "GE0015";
        public const string BoundingRegnNtSharingCmnEdg = "GE0008";
        public const string BoundingRegnNtClosed = "GE0009";
        public const string InvalidDistFromCL = "GE0013";
        public const string BrktExists = "GE0016";
        public const string OverlapBND = "GE0017";
        public const string SeamDependentChg = "SE0011";
        public const string SeamOutSideBoundry = "SE0012";
        public const string HavingDependentData = "GE0018";
        /// <summary>
        /// DelConfirmation ("SE0007") and ItemDelConfirmation ("G00120") are separate confirmation
        /// codes.
        /// </summary>
        public const string DelConfirmation = "SE0007";
        /// <summary>
        /// G00122 to G00127 are message headers. The matching delete and rename messages use the SE
        /// codes in this group.
        /// </summary>
        public const string StrakeDelMsgHeader = "G00122"; 
        public const string FacePlateDelMsgHeader = "G00123";
        public const string StiffenerDelMsgHeader = "G00124";
        public const string SectionDelMsgHeader = "G00125";
        public const string StructureDelMsgHeader = "G00126";
        public const string SectionRenameErrMsg = "SE0008";
        public const string RenameMsgHeader = "G00127";
        public const string StructureDuplicateMsg = "SE0010";
        public const string StructureDelMsg = "SE0009";
        public const string ItemDelConfirmation = "G00120";
        public const string NodeNotPresent = "M0015";
        public const string ConvFailed = "M0016";
        public const string IntrsecNotSet = "M0017";
        public const string NodeNotFilled = "M0018";
        public const string StiffSpace = "M0019";
        public const string StiffAngle = "M0020";
        public const string StrkDel = "M0021";
        public const string ExcptnNodeSel = "M0022";
        public const string IntFailed = "M0023";
        public const string SplineExcptn = "M0024";
        public const string StrkNtCreated = "M0025";
        public const string ExcptnRemSeg = "M0026";
        public const string StiffSpaceNZ = "M0027";
        public const string StartNodeSel = "M0028";
        public const string FilletExcptn = "M0029";
        public const string StrkNtAllowed = "M0030";
        public const string StrkConv = "M0031";
        public const string SmSecStrk = "M0032";
        public const string StrkNtAssgn = "M0033";
        public const string DepndStrkConv = "M0034";
        public const string SplitExcptn = "M0035";

        /// <summary>
        /// This lies outside the frame-validation sequence. G00099 falls between ZNV and the G001xx
        /// codes.
        /// </summary>
        public const string DraughtInvalidSlammingRegion = "G00099";

        public const string NodesNotDefined = "G00218";

        public const string EndFrameBeyondFP = "G00064";

        public const string DuplicateGeometry = "SE0005";
        public const string DuplicateSection = "SE0006";
        public const string DuplicateLoadPatternId = "GLC0001";
        public const string StrakeWidthCannotExceed = "G00080";

        /// <summary>
        /// AftFrameValidation is "G0023" and FwdFrameValidation is "G0024". ShdBGraterThanEqual,
        /// further down, also uses "G0024".
        /// </summary>
        public const string AftFrameValidation = "G0023";
        public const string FwdFrameValidation = "G0024";
        /// <summary>
        /// The overlapping
        /// </summary>
        public const string GeomOverlapping = "GE0100";

        public const string RunAllsections = "G00221";
        public const string ConfirmRunAll = "G00222";
        public const string SFPosValidation = "G00223";
        public const string SFNegValidation = "G00224";
        public const string DLNegValidation = "G00225";

        /// <summary>
        /// StrakeKeywordUsage ("G00226") comes right before the section-dimension codes that start
        /// at G00227.
        /// </summary>
        public const string StrakeKeywordUsage = "G00226";
        /// <summary>
        /// CanNBZ uses the ST prefix, unlike CanNBZR.
        /// </summary>
        public const string CanNBZ = "ST0001";


        /// <summary>
        /// Section-dimension codes, one per dimension or rule, in order from G00227 to G00244.
        /// After that the sequence jumps to G00255.
        /// </summary>
        public const string DwValue = "G00227";
        public const string TwValue = "G00228";
        public const string TfValue = "G00229";
        public const string BfValue = "G00230";
        public const string DWR1Value = "G00231";
        public const string TWgreaterthanBF = "G00232";
        public const string TWLessThanZero = "G00233";
        public const string TFLessThanZero = "G00234";
        public const string BFLessThanZero = "G00235";
        public const string DWLeastValueValidation = "G00236";
        public const string TWLessThanBFValidation = "G00237";
        public const string TWLessThanDWValidation = "G00238";
        public const string R1Validation = "G00239";
        public const string R1TFValidation = "G00240";
        public const string R1BFValidation = "G00241";
        public const string R2Validation = "G00242";

        public const string R2ValidationForDWandTW = "G00243";
        public const string R2BFValidation = "G00244";
        /// <summary>
        /// The sequence continues from G00255. G00245 to G00254 are not used in this run.
        /// </summary>
        public const string R3Validation = "G00255";
        public const string TFLessThanDWValidation = "G00256";
        public const string BFValidation = "G00257";
        public const string D1Validation = "G00258";
        public const string B1Validation = "G00259";
        public const string B1ValidationForBFandTW = "G00260";
        public const string ThetaValidation = "G00261";
        /// <summary>
        /// EC codes for G00262 to G00281. ECRA and ECRF each have a second code later,
        /// ECRAValidation1 and ECRFValidation1.
        /// </summary>
        public const string ECDWValidation = "G00262";
        public const string ECHSValidation = "G00263";
        public const string ECRHValidation = "G00264";
        public const string ECLHValidation = "G00265";
        public const string ECLAValidation = "G00266";
        public const string ECHAValidation = "G00267";
        public const string ECH1Validation = "G00268";
        public const string ECH2Validation = "G00269";
        public const string ECRAValidation = "G00270";
        public const string ECLFValidation = "G00271";
        public const string ECHFValidation = "G00272";
        public const string ECRFValidation = "G00273";
        public const string ECH3Validation = "G00274";
        public const string ECH4Validation = "G00275";
        public const string ECHBValidation = "G00276";
        public const string ECR1Validation = "G00277";
        public const string ECL1Validation = "G00278";
        public const string ECL2Validation = "G00279";
        public const string ECL3Validation = "G00280";
        public const string ECD1Validation = "G00281";
        /// <summary>
        /// "G00282" is not used between ECD1Validation and this code.
        /// </summary>
        public const string GeometryValidationError = "G00283";

        /// <summary>
        /// The TSC less
        /// </summary>
        public const string TSCLess = "G00300";
        /// <summary>
        /// The MB less
        /// </summary>
        public const string MBLess = "G00301";
        /// <summary>
        /// The fatigue less
        /// </summary>
        public const string FatigueLess = "G00302";

        /// <summary>
        /// "GE0224" and InvalidNodeForSplit's "GE00224" differ only by one zero. Lookups treat them
        /// as separate codes.
        /// </summary>
        public const string StiffOverlapping = "GE0224";
        /// <summary>
        /// The STF prefix appears only here.
        /// </summary>
        public const string StiffOffsetZeroValidation = "STF0001";

        #endregion
        /// <summary>
        /// This is the five-digit GE00 series. Do not mix it up with the four-digit GE0 codes
        /// above.
        /// </summary>
        public const string InvalidNodeForSplit = "GE00224";
        /// <summary>
        /// "G00071" is numbered apart from the nearby G002xx codes.
        /// </summary>
        public const string InvalidRadius = "G00071";
        /// <summary>
        /// "GE00225" and PrintFailed's "GE0225" are different codes.
        /// </summary>
        public const string InvalidUpdate = "GE00225";
        public const string RemoveAllStiffener = "G00284";
        public const string InvalidArcForFilletError = "G00285";
        public const string InvalidCoordinateInput = "GE00222";
        public const string IncompleteModification = "G00220";
        public const string InvalidFilletSegments = "G00068";
        public const string InvalidFilletRadius = "GE00226";
        public const string DuplicateNode = "G00081";
        public const string StartPointConnectionError = "G00082";
        public const string MaterialNameStart = "GE00227";
        public const string MaterialUsedInModeling = "GE00228";
        public const string MaterialMsgStatusBar = "GE00229";
        public const string DialogRemoveMaterial = "GE00230";
        public const string DialogRemoveAllMaterial = "GE00231";
        public const string AngleRange = "GE00232";
        public const string PlateCorrosion = "GE00233";
        public const string WebCorrosion = "GE00234";
        public const string FlangeCorrosion = "GE00235";
        public const string FlangeFlatCorrosion = "GE00236";
        public const string DistanceGreaterThanZero = "GE00237";
        public const string AttachmentDistLessThanDw = "GE00238";

        public const string SameOrientation = "GE00239";
        /// <summary>
        /// These four require a value greater than zero. DWLeastValueValidation, TWLessThanZero and
        /// the related codes above are separate messages.
        /// </summary>
        public const string DWGreaterThanZero = "GE00240";
        public const string TWGreaterThanZero = "GE00241";
        public const string BFGreaterThanZero = "GE00242";
        public const string TFGreaterThanZero = "GE00243";
        public const string EmptyDecription = "GE00244";
        public const string StiffAssingnedInModeling = "GE00245";
        public const string InvalidShipFile = "GE00246";
        /// <summary>
        /// Bracket dimension codes, running from GE00247 to GE00257.
        /// </summary>
        public const string BrF2Validation = "GE00247";
        public const string BrF1Validation = "GE00248";
        public const string BrD1Validation = "GE00249";
        public const string BrD2Validation = "GE00250";
        public const string BrD3Validation = "GE00251";
        public const string BrD4Validation = "GE00252";
        public const string BrD5Validation = "GE00253";
        public const string BrD6Validation = "GE00254";
        public const string BrR1Validation = "GE00255";
        public const string BrR2Validation = "GE00256";
        public const string BrRValidation = "GE00257";
        /// <summary>
        /// ECRAValidation1 and ECRFValidation1 are second codes for ECRA and ECRF, separate from
        /// G00270 and G00273.
        /// </summary>
        public const string ECRAValidation1 = "GE00258";
        public const string ECRFValidation1 = "GE00259";
        /// <summary>
        /// BrRValidation1 is a second code for BrR, separate from GE00257.
        /// </summary>
        public const string BrRValidation1 = "GE00260";

        /// <summary>
        /// This is a four-digit GE0 code, next in line after StiffOverlapping.
        /// </summary>
        public const string PrintFailed = "GE0225";

        public const string PMAException = "GE0261";

        public const string MSTFException = "GE0262";

        /// <summary>
        /// The bulkhead range
        /// </summary>
        public const string BulkheadRange = "GBI0001";

        /// <summary>
        /// The invalid Nastran solver path
        /// </summary>
        public const string InValidNastranSolverPath = "GNS0001";

        /// <summary>
        /// InValidXDBFile     
        /// </summary>
        public const string InValidXDBFile = "GNS0002";

        /// <summary>
        /// The GNS codes are the Nastran solver and XDB file checks.
        /// </summary>
        public const string InvalidNastranSolverExe = "GNS0003";

        /// <summary>
        /// The null height
        /// </summary>
        public const string NullHeight = "GNB0001";

        /// <summary>
        /// The invalid vector
        /// </summary>
        public const string InvalidVector = "GFS0001";
	        /// <summary>
        /// The field status delete confirmation
        /// </summary>

        public const string FSDeleteConfirmation = "GFS0002";
        /// <summary>
        /// The invalid node
        /// </summary>
        public const string InvalidNode = "GFS0003";
        /// <summary>
        /// The field status NAME validation
        /// </summary>
        public const string FSNameValidation = "GFS0004";

        /// <summary>
        /// The field status elem save
        /// </summary>
        public const string FSElemSave = "GFS0005";
        /// <summary>
        /// The field status elem limit
        /// </summary>
        public const string FSElemLimit = "GFS0006";
        /// <summary>
        /// The field status hot spot name validation
        /// </summary>
        public const string FSHotSpotNameValidation = "GFS0007";
        /// <summary>
        /// The field status hot spot character validation
        /// </summary>
        public const string FSHotSpotCharValidation = "GFS0008";
        /// <summary>
        /// The field status group duplicate name
        /// </summary>
        public const string FSGrpDuplicateName = "GFS0009";
        /// <summary>
        /// The field status XDB check
        /// </summary>
        public const string FSXDBCheck = "GFS0010";
        /// <summary>
        /// The field status LC check
        /// </summary>
        public const string FSLCCheck = "GFS0011";
        /// <summary>
        /// The field status elem check
        /// </summary>
        public const string FSElemCheck = "GFS0012";
        /// <summary>
        /// The field status hot spot check
        /// </summary>
        public const string FSHotSpotCheck = "GFS0013";

        /// <summary>
        /// "GFM0008" is not in the GFS sequence above. FSElemLimit is "GFS0006".
        /// </summary>
        public const string FMSElemLimit = "GFM0008";

        /// <summary>
        /// ST2FM codes are used by the fine-mesh screens.
        /// </summary>
        public const string ShdBeLess = "ST2FM0001";
        public const string ShdBeGreater = "ST2FM0002";
        public const string ValidValue = "ST2FM0003";
        public const string NotDefindOpeningPanel = "ST2FM0004";
        public const string RRange = "ST2FM0005";
        /// <summary>
        /// MandatoryProperty drops the FM from the prefix ("ST20001"). It is a separate code from
        /// MandatoryField and MandatoryValidation.
        /// </summary>
        public const string MandatoryProperty = "ST20001";
        public const string FMScreenCriteria = "ST2FM0006";
        public const string NoGroupError = "ST2FM0007";
        /// <summary>
        /// NoGroupAvailError is "ST2FM0009", numbered after FMTitle's "ST2FM0008".
        /// </summary>
        public const string NoGroupAvailError = "ST2FM0009";        
        public const string FMTitle = "ST2FM0008";

        /// <summary>
        /// These add a digit to FMScreenCriteria's code, one for each criterion. Each is its own
        /// lookup key.
        /// </summary>
        public const string FMScreenCriteriaC1 = "ST2FM00061";
        public const string FMScreenCriteriaC2 = "ST2FM00062";
        public const string FMScreenCriteriaC3 = "ST2FM00063";

        public const string ShldBGraterThanOf = "ST2EA0001";
        /// <summary>
        /// This has the same value as FwdFrameValidation, so both show one message.
        /// </summary>
        public const string ShdBGraterThanEqual = "G0024";
        /// <summary>
        /// CE codes: InValidValueField and NotEqual are CE0001 and CE0002, and this group continues
        /// from CE0003.
        /// </summary>
        public const string ShdBLessThanOf = "CE0003";
        public const string ShdNBEqualTo = "CE0004";
        public const string ShdNBSameAs = "CE0005";

        /// <summary>
        /// Report-selection checks, one per report section, from GRP0001 to GRP0023. GRP0023,
        /// ReportsPnlAtrValidation, is listed out of numeric order.
        /// </summary>
        public const string ReportsSelectionWarning = "GRP0001";
        public const string ReportsWarning = "GRP0002";
        public const string ReportsWarningConfirmation ="GRP0003";
        public const string ReportsLoadsCaseValidation = "GRP0004";
        public const string ReportsGrpDefValidation = "GRP0005";
        public const string ReportsFrmPropValidation = "GRP0006";
        public const string ReportsTnkInfoValidation = "GRP0007";
        public const string ReportsBdConsValidation = "GRP0008";
        public const string ReportsLCValidation = "GRP0009";
        public const string ReportsStrLpValidation = "GRP0010";
        public const string ReportsFtLpValidation = "GRP0011";
        public const string ReportsShpMAValidation = "GRP0012";
        public const string ReportsLclLdsValidation = "GRP0013";
        public const string ReportsTpCompValidation = "GRP0014";
        public const string ReportsPrCalcValidation = "GRP0015";
        public const string ReportsSpPrValidation = "GRP0016";
        public const string ReportsHGTValidation = "GRP0017";
        public const string ReportsPnlAtrValidation = "GRP0023";
        public const string ReportsYieldCompValidation = "GRP0018";
        public const string ReportsPBEvalCompValidation = "GRP0019";
        public const string ReportsClmBkValidation = "GRP0020";
        public const string ReportsPBValidation = "GRP0021";
        public const string ReportsYieldEvalValidation = "GRP0022";
        /// <summary>
        /// GBC codes begin at GBC0008. Earlier GBC codes do not appear in this class.
        /// </summary>
        public const string NeutralAxisHeight = "GBC0008";
        public const string FrameNodeID = "GBC0009";
        public const string FrameNumber = "GBC0010";
        public const string LCDSelection = "ST2LCD0001";
        public const string LCDTitle = "ST2LCD0002";

        /// <summary>
        /// The load-condition checks that end in WithStag have their own GLC codes. They do not
        /// reuse PositiveNoError or MandatoryField. GLC0001 is DuplicateLoadPatternId.
        /// </summary>
        public const string GreaterCheckWithStag = "GLC0002";
        public const string PercentCheckWithStag = "GLC0003";
        public const string BCEmptyTankCheckWithStag = "GLC0004";
        public const string OTEmptyTankCheckWithStag = "GLC0005";
        public const string PositiveNoErrorWithStag = "GLC0006";
        public const string MandatoryFieldWithStag = "GLC0007";
        /// <summary>
        /// The blank check
        /// </summary>
        public const string BlankCheckWithStag = "GLC0008";
        /// <summary>
        /// "NGF" breaks the code pattern. UIDisplayNames.GroupNotFound is a separate constant with
        /// the value "GNA".
        /// </summary>
        public const string GroupNotFound = "NGF";

        /// <summary>
        /// TD codes. TD0001 is UIDisplayNames.TDNSpaceChanges.
        /// </summary>
        public const string SameRefPoint = "TD0002";
        public const string TankSearchTitle = "TDT0001";
        public const string TankSearchFailed = "TD0006";

        /// <summary>
        /// The local import failure uses its own LIM prefix with the same number.
        /// </summary>
        public const string ImportModelFailed = "GIM0015";
        public const string ImportLocalModelFailed = "LIM0015";
    }
}
