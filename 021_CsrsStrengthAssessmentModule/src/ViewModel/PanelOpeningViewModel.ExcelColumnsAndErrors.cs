/*
 * Defines the column layouts of several panel spreadsheet formats and checks one opening
 * definition. The enums list each layout's columns in order. The _2021 variants insert ltor right
 * after S, and ExcelPA joins the panel, CBHD, SF, stiffener and opening columns in one row.
 * ExcelSA has its own column set, starting with ID and Action.
 * getOpeningDefinationValidationErrorMessage walks one OpeningDefinitionDataItem and yields one
 * message for each rule it breaks, so an empty sequence means every check passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Enum
        /// <summary>
        /// The explicit values keep TextBox at 0 and DropDown at 1 even if the members are
        /// reordered.
        /// </summary>
        public enum ControlType
        {
            /// <summary>
            /// TextBox
            /// </summary>
            TextBox = 0,

            /// <summary>
            /// Dropdown
            /// </summary>
            DropDown = 1,
        }
        #endregion
        /// <summary>
        /// Columns in order with implicit numbering: PanelType is 0, S is 19, the first stiffener
        /// group runs from 20 to 27, the second from 28 to 35, and EppRadius is 36. Adding or
        /// moving a member renumbers every member after it.
        /// </summary>
        private enum ExcelEPP
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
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
            EppRadius,
        }
        /// <summary>
        /// Same as ExcelEPP except that ltor sits at 20, which moves every stiffener column and
        /// EppRadius up by one, so EppRadius becomes 37. Unlike the other layouts, this enum is
        /// internal.
        /// </summary>
        internal enum ExcelEPP_2021
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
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
            EppRadius,
        }
        /// <summary>
        /// The widest layout. After ltor at 20 come EppRadius at 21, the CBHD columns at 22 to 24
        /// and VSSftran at 25. The SF columns follow at 26 to 28, then both stiffener groups at 29
        /// to 44, and finally the opening block from OpeningID at 45 to NodeID4 at 60.
        /// </summary>
        private enum ExcelPA
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
            ltor,
            EppRadius,
            CBHDWeborFlange,
            CBHDfend_top,
            CBHDfend_btm,
            VSSftran,
            SFStiffenerProfile,
            SFEndBoundary,
            SFEndSniped,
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
            OpeningID,
            OpeningConfiguration,
            WebHeight,
            OpeningHeight,
            OpeningLength,
            D1,
            D2,
            P1Reinforced,
            P2Reinforced,
            OpeningModeled,
            SequentialOpening,
            DistanceBetweenOpenings,
            NodeID1,
            NodeID2,
            NodeID3,
            NodeID4,
        };
        /// <summary>
        /// Fifteen members numbered 0 to 14, ending with three radius columns, and sharing no
        /// column names with the panel layouts apart from WebHeight3's base word.
        /// </summary>
        private enum ExcelSA
        {
            ID,
            Action,
            TYPE,
            ResourceType,
            Description,
            WebHeight3,
            WebThickness,
            FlangeWidth,
            FlangeThickness,
            Breadth1,
            Depth1,
            theta,
            Radius1,
            Radius2,
            Radius3,

        }
        /// <summary>
        /// Shares the EPP columns up to Stiff2S at 35 but has no EppRadius; the three SF columns
        /// follow at 36 to 38.
        /// </summary>
        private enum ExcelSF
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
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
            SFEndSniped,
        };
        /// <summary>
        /// Stops after S with no stiffener columns, so the three CBHD columns sit at 20 to 22.
        /// </summary>
        private enum ExcelCBHD
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
            CBHDWeborFlange,
            CBHDfend_top,
            CBHDfend_btm,
        };
        /// <summary>
        /// Inserting ltor at 20 moves the three CBHD columns to 21 to 23.
        /// </summary>
        private enum ExcelCBHD_2021
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
            ltor,
            CBHDWeborFlange,
            CBHDfend_top,
            CBHDfend_btm,
        };
        /// <summary>
        /// The two stiffener groups at 20 to 35 are followed by the sixteen opening columns, from
        /// OpeningID at 36 through NodeID4 at 51.
        /// </summary>
        private enum ExcelOpening
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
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
            OpeningID,
            OpeningConfiguration,
            WebHeight,
            OpeningHeight,
            OpeningLength,
            D1,
            D2,
            P1Reinforced,
            P2Reinforced,
            OpeningModeled,
            SequentialOpening,
            DistanceBetweenOpenings,
            NodeID1,
            NodeID2,
            NodeID3,
            NodeID4,
        };
        /// <summary>
        /// With ltor at 20, every later column moves up by one, giving OpeningID 37 and NodeID4 52.
        /// </summary>
        private enum ExcelOpening_2021
        {
            PanelType,
            PanelID,
            PanelGeometry,
            ElemList,
            Dimension1,
            Dimension2,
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
            S,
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
            OpeningID,
            OpeningConfiguration,
            WebHeight,
            OpeningHeight,
            OpeningLength,
            D1,
            D2,
            P1Reinforced,
            P2Reinforced,
            OpeningModeled,
            SequentialOpening,
            DistanceBetweenOpenings,
            NodeID1,
            NodeID2,
            NodeID3,
            NodeID4,
        };

        /// <summary>
        /// An iterator: none of its body, including the assignment below, runs until the caller
        /// starts enumerating. Each broken rule adds its own message instead of stopping at the
        /// first one. The item and its NodeCollection must be non-null, and the collection must
        /// hold at least four entries or the indexing at the end throws.
        /// </summary>
        private IEnumerable<string> getOpeningDefinationValidationErrorMessage(OpeningDefinitionDataItem CurrentOpeningDefinitionDataItem)
        {
            // This writes 1 into the item itself, so the two EffectiveWebHeight checks below
            // always see 1. The null-or-zero message is then not produced, and the greater-than
            // message appears only when WebHeight holds a value under 1, such as 0 or 0.5.
            CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value = 1;
            // Default means no configuration was chosen; the Type1 and Type2 rules further down
            // both skip it.
            if (CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value == OpeningConfiguration.Default)
            {
                yield return "Please select an Opening Configuration.";
            }
            // Value is nullable, so an empty field (null) and 0 both produce this message.
            if (CurrentOpeningDefinitionDataItem.WebHeight.Value == null || CurrentOpeningDefinitionDataItem.WebHeight.Value == 0)
            {
                yield return "Please enter valid value for Web Height, h (mm). The value must be greater than 0.";
            }

            if (CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value == null || CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value == 0)
            {
                yield return "Please enter valid value for EffectiveWebHeight. The value must be greater than 0.";
            }

            // When WebHeight is null the lifted comparison is false, so only the earlier WebHeight
            // message is reported.
            if (CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value > CurrentOpeningDefinitionDataItem.WebHeight.Value)
            {
                yield return "The value of EffectiveWebHeight should be less than or equal to Web Height, h (mm)";
            }
            if (CurrentOpeningDefinitionDataItem.OpeningHeight.Value == null || CurrentOpeningDefinitionDataItem.OpeningHeight.Value == 0)
            {
                yield return "Please enter valid value for Opening Height, h0 (mm). The value must be greater than 0.";
            }

            if (CurrentOpeningDefinitionDataItem.OpeningLength.Value == null || CurrentOpeningDefinitionDataItem.OpeningLength.Value == 0)
            {
                yield return "Please enter valid value for Opening Length, l0 (mm). The value must be greater than 0.";
            }

            // d1 and d2 are checked on their own here, before the configuration rules below
            // combine them with h0 and compare against the web height.
            if (CurrentOpeningDefinitionDataItem.D1.Value == null || CurrentOpeningDefinitionDataItem.D1.Value == 0)
            {
                yield return "Please enter valid value for d1 (mm). The value must be greater than 0.";
            }

            if (CurrentOpeningDefinitionDataItem.D2.Value == null || CurrentOpeningDefinitionDataItem.D2.Value == 0)
            {
                yield return "Please enter valid value for d2 (mm). The value must be greater than 0.";
            }

            // The gap d0 is required only when SequentialOpening is exactly 1; any other value,
            // including null, skips this check entirely.
            if (CurrentOpeningDefinitionDataItem.SequentialOpening.Value == 1)
            {
                if (CurrentOpeningDefinitionDataItem.DistanceBWO.Value == null || CurrentOpeningDefinitionDataItem.DistanceBWO.Value == 0)
                {
                    yield return "Please enter valid value for Distance between Opening, d0 (mm). The value must be greater than 0.";
                }
            }

            // A null D1, D2 or OpeningHeight makes the sum null and the comparison false; those
            // nulls were already reported above. The 0.001 tolerance absorbs
            // rounding, so with WebHeight 500, d1 150, d2 150 and h0 200.0005 the sum is 500.0005
            // and passes.
            if (CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value == OpeningConfiguration.Type1)
            {
                if ((CurrentOpeningDefinitionDataItem.D1.Value + CurrentOpeningDefinitionDataItem.D2.Value + CurrentOpeningDefinitionDataItem.OpeningHeight.Value) >
                     (CurrentOpeningDefinitionDataItem.WebHeight.Value + 0.001))
                {
                    yield return "Addition of d1 and d2 should be less than or equal to difference between web height and opening height (h0)";
                }
            }

            // The nonsymmetric rule checks only d1 plus h0 against the web height, with no
            // tolerance. For example, WebHeight 400, d1 250 and h0 150 passes, while h0 150.01
            // fails. A null on either side makes the comparison false rather than failing.
            if (CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value == OpeningConfiguration.Type2)
            {
                if ((CurrentOpeningDefinitionDataItem.D1.Value + CurrentOpeningDefinitionDataItem.OpeningHeight.Value) >
                    CurrentOpeningDefinitionDataItem.WebHeight.Value)
                {
                    yield return "D1 should be less than or equal to difference between web height and opening height(h0) ";
                }
            }
            // A node counts as missing when its ID is null. Only the first four entries are
            // examined, and one combined message is yielded however many of them are missing.
            bool isAllValueEntered = true;
            for (int i = 0; i < 4; i++)
            {
                if (CurrentOpeningDefinitionDataItem.NodeCollection.ToArray()[i].ID == null)
                {
                    isAllValueEntered = false;
                }
            }
            if(isAllValueEntered == false)
            { 
                yield return "Please enter valid value for all 4 NodeIds.";
            }
        }
    }
}
