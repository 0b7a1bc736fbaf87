/*
 * Maps a selected panel type to the matching entry in PropertiesForPanels, and defines the enums
 * and small item classes that the rest of the view model uses for panel buckling data and Excel
 * rows. SelectPanelType first drops any "Panel with Opening" entry. It then picks the entry by
 * name, adding that entry again only when the opening type is chosen. The Excel enums carry no
 * explicit values except the aliases, so each member's number is its position counted from zero.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.StrengthAssessmentModule.ViewModel;
using Infragistics.Windows.DataPresenter;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Csrs.Stage2.Common.CsrsReport;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelBucklingViewModel : BaseViewModel
    {
        /// <summary>
        /// The pair's Value string is converted to a number and compared with the
        /// PanelOpeningViewModel.PanelType values. Convert.ToInt16 returns 0 for a null string,
        /// throws FormatException for non-numeric text and throws OverflowException outside -32768
        /// to 32767.
        /// </summary>
        private void SelectPanelType(KeyValuePair<string, string> pair)
        {
            // Removing the opening entry before every selection means that switching to any other
            // type leaves it out of the list, and that choosing the opening type again does not
            // pile up copies.
            if (PropertiesForPanels.Any(x => x.Name == "Panel with Opening"))
            {
                PropertiesForPanels.Remove(p => p.Name.Equals("Panel with Opening"));
            }
            int panel = Convert.ToInt16(pair.Value);
            switch (panel)
            {
                case (int)PanelOpeningViewModel.PanelType.GENERAL:
                    // FirstOrDefault yields null when no entry has this exact name, so a missing
                    // "EPP" entry leaves no panel properties selected; the same holds for each
                    // named case below.
                    PropertiesForPanel = PropertiesForPanels.FirstOrDefault(x => x.Name == "EPP");
                    break;
                case (int)PanelOpeningViewModel.PanelType.CORRUGATED:
                    PropertiesForPanel = PropertiesForPanels.FirstOrDefault(x => x.Name == "Corrugated BHD");
                    break;
                case (int)PanelOpeningViewModel.PanelType.VSS:
                    PropertiesForPanel = PropertiesForPanels.FirstOrDefault(x => x.Name == "Vert. Stiff. Sideshell");
                    break;
                case (int)PanelOpeningViewModel.PanelType.SIDEFRAMES:
                    PropertiesForPanel = PropertiesForPanels.FirstOrDefault(x => x.Name == "Side Frame");
                    break;
                case (int)PanelOpeningViewModel.PanelType.OPENING:
                    // The opening entry exists only while this type is selected, so it is created
                    // here and then looked up by name like the other cases.
                    PropertiesForPanels.Add(new Attribute("Panel with Opening"));
                    PropertiesForPanel = PropertiesForPanels.FirstOrDefault(x => x.Name == "Panel with Opening");
                    break;

                default:
                    // Any number that matches no case clears the selection, whether it lies above
                    // the opening type or not.
                    if (panel > (int)PanelOpeningViewModel.PanelType.OPENING)
                    {
                        PropertiesForPanel = null;
                    }
                    else
                    {
                        PropertiesForPanel = null;
                    }
                    break;
            }
        }

        public enum ControlType
        {
            TextBox,
            DropDown
        }

        /// <summary>
        /// Members number 0 to 7 in declaration order, from BucklingType = 0 through ProfileName =
        /// 7.
        /// </summary>
        private enum ExcelBCC
        {
            BucklingType,
            FileName,
            TabPage,
            LCID,
            PanelIDs,
            OutputRowIds,
            OutputColumnIds,
            ProfileName
        }

        /// <summary>
        /// Values run from LCID = 0 to factor = 13, so inserting or reordering a member shifts the
        /// number of every member after it.
        /// </summary>
        public enum ExcelBRow
        {
            LCID,
            PanelID,
            BucklingType,
            SX,
            PsiX,
            SY,
            PsiY,
            SXY,
            Pressure,
            EPP,
            SP_PI,
            SP_SI,
            Overall,
            factor
        }

        private enum ExcelCBHDRow
        {
            LCID,
            PanelID,
            BucklingType,
            SX,
            SY,
            SXY,
            Usage,
            SSX,
            SSY,
            SSXY,
            SUsage,
            Overall
        }

        /// <summary>
        /// The aliases at the end add no new numbers: f0 shares the value of StressRatioZero, W
        /// that of SectionWidth, and so on. Converting one of these shared values back to a name
        /// may give either spelling.
        /// </summary>
        public enum ExcelSBRow
        {
            LCID,
            PanelID,
            BucklingType,
            Profile,
            ProfileType,
            hw_gross,
            bf_gross,
            tw_gross,
            tf_gross,
            tp_gross,
            CorrOnStiffener,
            CorrOnAttachedPlate,
            WebHeight,
            FlangeWidth,
            WebThickness,
            FlangeThickness,
            PlateThicknessTp,
            PlateLengthA,
            PlateWidthB,
            SecondMomentArea,
            StiffenerSpacing,
            ElasticModulus,
            ReH_S,
            ReH_P,
            SectionStress,
            StiffenerArea,
            Sigma_XCorr,
            Psi_x,
            Sigma_YCorr,
            Psi_y,
            CoefficientC,
            EffectiveWidthOne,
            FlangeOutstandingOne,
            FlangeOutstandingTwo,
            Cx1_EPP1,
            Cx2_EPP2,
            StressRatioZero,
            Set,
            EffectiveFactor,
            FlangeArea,
            WebArea,
            WarpingConstant,
            PolarInertia,
            TorsionConstant,
            DOfFixaion,
            MomentOne,
            FlangeSectionModulus,
            PlasticSectionModulus,
            beff,
            ShapeFactorCs,
            Leff,
            AxialLoad,
            EulerStress,
            MomentOfInertia,
            SectionWidth,
            InitialDeflection,
            DeflectionOne,
            FlangeCoefficient,
            PlateCoefficient,
            AxialCoefficient,
            PlateThickness,
            FactorMOne,
            FactorMTwo,
            StressAllowable,
            StressLongitudinal,
            PressureZ,
            ThicknessOne,
            MomentZero,
            StressBending,
            WarpingStress,
            ShearModulus,
            hStiff,
            hall,
            ufactor,
            /// <summary>
            /// Space1, Space2 and Space3 each take a number like any other member, so every member
            /// after them is shifted by one for each spacer.
            /// </summary>
            Space1,
            sw_hw,
            sw_bf_gross,
            sw_tf,
            sw_tw,
            Space2,
            Iw_hw,
            Iw_bf_gross,
            Iw_tf,
            Iw_tw,
            Iw_tp,
            Space3,
            zp_hw,
            zp_bf,
            zp_tw,
            zp_tf,
            zp_tp,
            zp_beff,
            // The batch re-run's names of the fields it splits in two cells, in the same order.
            f0 = StressRatioZero, W = SectionWidth, W1 = DeflectionOne, Sxl = StressLongitudinal, Pz = PressureZ,
            t1 = ThicknessOne, M0 = MomentZero, Sb = StressBending, Gc = ShearModulus
        }

        /// <summary>
        /// Values run from LCID = 0 to Overall = 15 in declaration order.
        /// </summary>
        private enum ExcelVSSRow
        {
            LCID,
            PanelID,
            BucklingType,
            SX,
            Usage,
            VerticalStressX,
            VerticalStressY,
            SY,
            SXY,
            VUsage,
            SSX,
            SSY,
            SPDIY,
            SSXY,
            SUsage,
            Overall
        }
    }
    /// <summary>
    /// Pairs a Components value with the text shown for it. The constructor takes the display text
    /// first and the value second.
    /// </summary>
    public class ComponentItem
    {
        public ComponentItem(string ds, Components value)
        {
            this.Value = value;
            this.DisplayString = ds;
        }
        public string DisplayString { get; set; }
        public Components Value { get; set; }
    }
    /// <summary>
    /// Holds a load case id both as a number and as text. The two properties are set separately,
    /// and nothing here keeps them in step.
    /// </summary>
    public class LoadCaseItem
    {
        public LoadCaseItem() { }
        public int LoadCaseId { get; set; }
        public string LoadCaseIdString { get; set; }
    }
}
