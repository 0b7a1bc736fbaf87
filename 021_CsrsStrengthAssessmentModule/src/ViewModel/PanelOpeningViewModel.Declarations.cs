/*
 * Declares the enumerations this part of the panel opening view model uses: panel types, panel
 * attribute identifiers, and three field layouts for side-frame and VSS records. Each enum takes
 * its integer values from declaration order unless a value is given, so a member's position is
 * part of its meaning. The layouts differ only in which members they hold. The 2021 layouts add
 * ltor after Spacing, which moves every later member up by one.
 */
using Csrs.Common.Base;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// This class contains the object representation of the Panel Opening View
    /// </summary>
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region DECLARATIONS
        /// <summary>
        /// Public, unlike the other enums here, so code outside the class can name a panel type.
        /// </summary>
        public enum PanelType
        {
            /// <summary>
            /// Starts at 1, so the implicit values run GENERAL 1, CORRUGATED 2, VSS 3, SIDEFRAMES 4
            /// and OPENING 5, and a cast from 0 gives no named member.
            /// </summary>
            GENERAL = 1, CORRUGATED, VSS, SIDEFRAMES, OPENING
        }

        enum PAttributeIds
        {
            /// <summary>
            /// NONE takes 0, which leaves PNLTYP at 1 and FLONG at 18; adding a member anywhere
            /// before FLONG renumbers everything after it.
            /// </summary>
            NONE,
            PNLTYP,                         // Panel type.	
            LENGTH,							// Length, a	
            BREADTH,                        // Breadth, b	
            DIR,							// Direction vector	
            NORMAL,							// Normal	
            BUCKMET,                        // Buckling Method (GENERAL, VSS, CORRUGATED, OPENING)	
            PS,								// Stiffener Spacing, s	
            PSD,							// Stiffener Spacing in X direction (for corrugated panels)	
            PLTTHK,							// Net Thickness, Tnet	
            PLTCOR,							// Corrosion Addition, Tcorr	
            PLTMAT,							// Material	
            PARSAFFAC,						// Degree of compression, Npl	
            RADIUS,							// Opening Radius, D	
            WEBFLANGE,						// Web/Flange
            FEND_TOP, 						// Stiffener End - Top
            FEND_BTM, 						// Stiffener End - Bottom
            FTRAN,                          // Transverse	
            FLONG                           // Longitudinal (for VSS)	
        }

        /// <summary>
        /// Has the same members and values from 0 to 36 as ExcelVSS_2021, then ends with three SF
        /// members (SFStiffenerProfile 37 to SFEndSniped 39) in place of VSSftran.
        /// </summary>
        enum ExcelSF_2021
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            PanelLength,
            PanelBreadth,
            DirX,
            DirY,
            DirZ,
            NormalX,
            NormalY,
            NormalZ,
            AssessmentMethod,
            EtaAllS,
            EallSD,
            Tnet,
            CorrosionAddition,
            MaterialType,
            Flong,
            Spacing,
            /// <summary>
            /// ltor takes 20, which pushes Stiff1ElemList to 21 here, against 20 in ExcelVSS.
            /// </summary>
            ltor,
            Stiff1ElemList,
            Stiff1StiffenerProfile,
            Stiff1StiffenerSide,
            Stiff1CorrosionAddition,
            Stiff1MaterialType,
            Stiff1EndSniped,
            Stiff1Endboundary,
            Stiff1S,
            Stiff2ElemList,
            Stiff2StiffenerProfile,
            Stiff2StiffenerSide,
            Stiff2CorrosionAddition,
            Stiff2MaterialType,
            Stiff2EndSniped,
            Stiff2Endboundary,
            Stiff2S,
            SFStiffenerProfile,
            SFEndBoundary,
            SFEndSniped
        }

        enum ExcelVSS // Fields until 2021 version
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            PanelLength,
            PanelBreadth,
            DirX,
            DirY,
            DirZ,
            NormalX,
            NormalY,
            NormalZ,
            AssessmentMethod,
            EtaAllS,
            EallSD,
            Tnet,
            CorrosionAddition,
            MaterialType,
            Flong,
            Spacing,
            /// <summary>
            /// Follows Spacing directly at 20, because this layout has no ltor.
            /// </summary>
            Stiff1ElemList,
            Stiff1StiffenerProfile,
            Stiff1StiffenerSide,
            Stiff1CorrosionAddition,
            Stiff1MaterialType,
            Stiff1EndSniped,
            Stiff1Endboundary,
            Stiff1S,
            Stiff2ElemList,
            Stiff2StiffenerProfile,
            Stiff2StiffenerSide,
            Stiff2CorrosionAddition,
            Stiff2MaterialType,
            Stiff2EndSniped,
            Stiff2Endboundary,
            Stiff2S,
            /// <summary>
            /// VSSftran is 36 here and 37 in ExcelVSS_2021, so every member after Spacing has a
            /// different value in the two layouts.
            /// </summary>
            VSSftran
        }

        enum ExcelVSS_2021 // Fields from 2021 version
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            PanelLength,
            PanelBreadth,
            DirX,
            DirY,
            DirZ,
            NormalX,
            NormalY,
            NormalZ,
            AssessmentMethod,
            EtaAllS,
            EallSD,
            Tnet,
            CorrosionAddition,
            MaterialType,
            Flong,
            Spacing,
            /// <summary>
            /// Adds ltor at 20 to the members of ExcelVSS, so every member from Stiff1ElemList
            /// onward is one higher and VSSftran ends at 37.
            /// </summary>
            ltor,
            Stiff1ElemList,
            Stiff1StiffenerProfile,
            Stiff1StiffenerSide,
            Stiff1CorrosionAddition,
            Stiff1MaterialType,
            Stiff1EndSniped,
            Stiff1Endboundary,
            Stiff1S,
            Stiff2ElemList,
            Stiff2StiffenerProfile,
            Stiff2StiffenerSide,
            Stiff2CorrosionAddition,
            Stiff2MaterialType,
            Stiff2EndSniped,
            Stiff2Endboundary,
            Stiff2S,
            VSSftran
        }

        #endregion
    }
}
