/*
 * Holds the string keys, names and messages shared by the basic-data module, grouped into regions
 * by feature, plus one cached lookup of the graphics-region view model. The constants are
 * compile-time literals, so their values are copied into any code that uses them, and changing a
 * value means rebuilding that code. GetGraphicsRegionViewModel resolves the view model from the
 * Unity container on its first successful call and returns the same reference after that.
 */
using System;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;
using Csrs.BasicDataModule.ViewModels;

namespace Csrs.BasicDataModule
{
    public class BasicdataConstants
    {
        #region Ruler tool constants

        /// <summary>
        /// Several identifiers here differ in case from their values: Rulelengthrange yields
        /// "RuleLengthRange". Any match against stored text depends on the value, not on the
        /// identifier's spelling.
        /// </summary>
        public const string Rulelengthrange = "RuleLengthRange";
        public const string RuleLengthToMouldedBreadthRatio = "RuleLengthToMouldedBreadthRatio";
        public const string MouldedBreadthtoMouldedDepthRatio = "MouldedBreadthtoMouldedDepthRatio";
        /// <summary>
        /// The value carries an "On" prefix that the identifier lacks, so a string built from the
        /// identifier will not equal it.
        /// </summary>
        public const string BlockCoefficientRange = "OnBlockCoefficientRange";
        public const string LPP = "LPP";
        public const string ExtremeLWL = "ExtremeLWL";
        public const string RudderStock = "RudderStock";
        public const string FPToFEDist = "FPToFEDist";
        public const string FBLength = "FBLength";
        public const string HBDraught = "HBDraught";
        public const string MaxAheadSS = "MaxAheadSS";
        public const string RuleLength = "RuleLength";

        #endregion

        #region Basic data constants

        public const string AEToAPDist = "AEToAPDist";
        public const string GrabWeight = "GrabWeight";
        public const string AdditionalCN = "AdditionalCN";
        public const string BCNotation = "BCNotation";
        public const string MouldedDisp = "MouldedDisp";
        public const string ScantlingDraught = "ScantlingDraught";
        public const string BlockCoeff = "BlockCoeff";
        public const string MouldedBreadth = "MouldedBreadth";
        public const string MouldedDepth = "MouldedDepth";
        public const string ContractDate = "ContractDate";
        public const string ShipType = "ShipType";
        public const string ProjectName = "ProjectName";
        public const string StartFrame = "StartFrame";
        public const string EndFrame = "EndFrame";
        public const string Spacing = "Spacing";
        public const string DistanceBtwnAPnFR0 = "DistanceBtwnAPnFR0";
        public const string EngineRoom = "EngineRoom";
        public const string AftPeakBHD = "AftPeakBHD";
        public const string Frame_No = "Frame_No";

        #endregion

        #region Model View event 

        /// <summary>
        /// These values are all lower case. Default .NET string comparison is case-sensitive, so a
        /// comparison must use exactly these spellings.
        /// </summary>
        public const string warning = "warning";
        public const string dialogbox = "dialogbox";
        public const string radiodialog = "radiodialog";
        #endregion

        #region ModelCargohold constants

        public const string BulkCarrier = "BulkCarrier";
        public const string CargoHold = "CargoHold";
        public const string CH = "CH";
        public const string NoofCargoHolds = "NoofCargoHolds";
        
        #endregion

        #region Modelling CargoTank constants
        public const string CargoTank = "CargoTank";
        public const string Tank = "Tank";
        public const string PS = "PS";
        /// <summary>
        /// SectionCode is the single letter "c", unlike its neighbours, whose values repeat their
        /// identifiers.
        /// </summary>
        public const string SectionCode = "c";
        public const string Frame_No_AftPeakBHD = "Frame_No_AftPeakBHD";
        public const string BHD_Loc_Frame_No = "BHD_Loc_Frame_No";
        public const string NoofCargoTank = "NoofCargoTank";
        public const string BHD = "BHD";
        #endregion

        #region Modeling Child 3D Object View constants
        
        /// <summary>
        /// This single declaration defines eleven public const strings: Insert/Delete pairs for
        /// five structural parts, followed by NoOfFSBtwnWF.
        /// </summary>
        public const string InsertFloor = "InsertFloor",
        DeleteFloor = "DeleteFloor",
        InsertHopper = "InsertHopper",
        DeleteHopper = "DeleteHopper",
        InsertSideShell = "InsertSideShell",
        DeleteSideShell = "DeleteSideShell",
        InsertTopSide = "InsertTopSide",
        DeleteTopSide = "DeleteTopSide",
        InsertDuctKeel = "InsertDuctKeel",
        DeleteDuctKeel = "DeleteDuctKeel",
        NoOfFSBtwnWF = "NoOfFSBtwnWF";

        #endregion   
        #region Modeling Child 3D Object View constants

        /// <summary>
        /// This declaration defines six Insert/Delete pairs and a final MaximumRangeReached. Unlike
        /// the keys before it, that last value is readable text with spaces.
        /// </summary>
        public const string InsertSideTransverse = "InsertSideTransverse",
        DeleteSideTransverse = "DeleteSideTransverse",
        InsertDeckTransverse = "InsertDeckTransverse",
        DeleteDeckTransverse = "DeleteDeckTransverse",
        InsertLowerStool = "InsertLowerStool",
        DeleteLowerStool = "DeleteLowerStool",
        InsertUpperStool = "InsertUpperStool",
        DeleteUpperStool = "DeleteUpperStool",
        InsertAftForeDeck = "InsertAftForeDeck",
        DeleteAftForeDeck = "DeleteAftForeDeck",
        InsertAftForeSide = "InsertAftForeSide",
        DeleteAftForeSide = "DeleteAftForeSide",
        MaximumRangeReached = "Maximum Range Reached";

        #endregion

        #region Property Values

        /// <summary>
        /// Z_Prop holds only "Z", so search for the value, not the identifier, when tracing where
        /// it is matched.
        /// </summary>
        public const string Z_Prop = "Z", CompartmentID = "CompartmentID", Density = "Density", ContentType = "ContentType";
        
        #endregion

        #region Section Property Values

        /// <summary>
        /// ProjectSetup contains a space ("Project Setup"), so it cannot be rebuilt by joining
        /// words without separators, as the other values here can.
        /// </summary>
        public const string CompartmentType = "CompartmentType", PSC = "PSC",ProjectSetup="Project Setup";
        
        #endregion

        #region Section Canvas Tooltip Parameter Names

        /// <summary>
        /// The last constant in this list, X_AE, holds only "X". All the others repeat their
        /// identifiers.
        /// </summary>
        public const string Camber = "Camber",
        GunwaleRadius = "GunwaleRadius",
        BilgeRadius = "BilgeRadius",
        DoubleBottomHeight = "DoubleBottomHeight",
        HalfFlatInnerBottom = "HalfFlatInnerBottom",
        HopperTopheight = "HopperTopheight",
        HalfBreadthofCargoHold = "HalfBreadthofCargoHold",
        TopsideBottomHeight = "TopsideBottomHeight",
        VolHatchCoaming = "VolHatchCoaming",
       LengthofHold = "LengthofHold",
       ShadedArea = "ShadedArea",
       HopperTopWidth = "HopperTopWidth",
       ShearCentre = "ShearCentre",
       CorrugationDepth = "CorrugationDepth",
       X_AE = "X";
        #endregion

        #region Navigation branch
        /// <summary>
        /// GridRegion's value is "BasicDataGridRegion", not its identifier, so a region registered
        /// under "GridRegion" would not match it.
        /// </summary>
        public const string GridRegion = "BasicDataGridRegion";
        public const string GraphicsRegion = "GraphicsRegion";
        public const string BHDLocChangeMsg = "BHDLocChangeMsg";
        public const string FatigueAssessNav = "FatigueAssessNav";
        public const string MiscNavigationMsg = "MiscNavigationMsg";
        #endregion

        #region GraphicsRegionView load fix



        /// <summary>
        /// The cache stays null until a resolution returns a GraphicsRegionViewModel, so a failed
        /// lookup is tried again on the next call. The volatile modifier makes each thread read the
        /// most recently stored reference.
        /// </summary>
        private static volatile GraphicsRegionViewModel _iViewmodel;
        /// <summary>
        /// Resolves under IViewModel using the type's name as the registration name. The result is
        /// null when there is no container or when the resolved object is not a
        /// GraphicsRegionViewModel. A non-null result is returned unchanged on every later call.
        /// </summary>
        public static GraphicsRegionViewModel GetGraphicsRegionViewModel()
        {
            if (_iViewmodel == null)
            {
                // Resolved from the application's container; with no container the null-conditional
                // call gives null instead of throwing.
                _iViewmodel = CsrsFrameworkHelper.UnityContainer?.Resolve<IViewModel>(typeof(GraphicsRegionViewModel).Name) as GraphicsRegionViewModel;
            }
            return _iViewmodel;
        }
        #endregion

    }
}
