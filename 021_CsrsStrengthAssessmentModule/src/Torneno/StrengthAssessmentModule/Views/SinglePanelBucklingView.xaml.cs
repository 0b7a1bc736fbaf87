/*
 * Decides, after one field of a row in the quick buckling grid changes, whether that row should be
 * marked as differing from its stored original values. The method reads the row at the given index
 * from quickBucklingModel, compares the named current property with its Original counterpart, and
 * passes the result as a true or false flag to SetPropertyColor for that same row object. Lengths,
 * spans and plate thickness are compared after rounding to three decimals, other numeric fields
 * exactly, and text-like fields through their string forms. When the grid has an active cell, the
 * row is also flagged as changed through SetPropertyChanged and the reset button is enabled, so
 * the colour decision always comes before the change flag.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.ServiceLocation;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.Views
{
    public partial class SinglePanelBucklingView : Window, INotifyPropertyChanged, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Takes the name of the property that changed and the position of its row in
        /// quickBucklingModel; the index must be valid for that collection, since every branch and
        /// the final block index into it directly. The colour call receives only the row and a
        /// flag, not the property name, so each call records the outcome of the comparison for
        /// whichever property was named in this call.
        /// </summary>
        private void ChangeColorBaseonProperty(string _PropName, int _Index)
        {
            // Property names are matched case-sensitively and exactly as written in the case
            // labels, so 'length' or any unknown name matches no case; then no colour call is
            // made, but the active-cell block below still runs.
            switch (_PropName)
            {
                case "Length":
                    if (Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].Length), 3) != Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].OriginalLength), 3))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Breadth":
                    // Breadth follows the same three-decimal rule as Length, so both panel
                    // dimensions share the same tolerance.
                    if (Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].Breadth), 3) != Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].OriginalBreadth), 3))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf1MatType":
                    // Material and type fields are compared through Convert.ToString, so values
                    // count as equal when their string forms match, whatever the underlying type,
                    // and the string comparison is ordinal and case-sensitive.
                    if (Convert.ToString(this.quickBucklingModel[_Index].Stf1MatType) != Convert.ToString(this.quickBucklingModel[_Index].OriginalStf1MatType))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf2MatType":
                    if (Convert.ToString(this.quickBucklingModel[_Index].Stf2MatType) != Convert.ToString(this.quickBucklingModel[_Index].OriginalStf2MatType))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf1EndBnd":
                    // The end-condition settings of each stiffener use the same string comparison;
                    // stiffener 1 and stiffener 2 are checked independently, each against its own
                    // original value.
                    if (Convert.ToString(this.quickBucklingModel[_Index].Stf1EndBnd) != Convert.ToString(this.quickBucklingModel[_Index].OriginalStf1EndBnd))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf2EndBnd":
                    if (Convert.ToString(this.quickBucklingModel[_Index].Stf2EndBnd) != Convert.ToString(this.quickBucklingModel[_Index].OriginalStf2EndBnd))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf1EndSniped":
                    if (Convert.ToString(this.quickBucklingModel[_Index].Stf1EndSniped) != Convert.ToString(this.quickBucklingModel[_Index].OriginalStf1EndSniped))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf2EndSniped":
                    if (Convert.ToString(this.quickBucklingModel[_Index].Stf2EndSniped) != Convert.ToString(this.quickBucklingModel[_Index].OriginalStf2EndSniped))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "hw1":
                    // Profile dimensions such as hw1 are compared exactly after conversion, with
                    // no rounding, unlike Length or the spans. A value that differs only far down
                    // the decimals, for example 12.0 against 12.0000001, is therefore passed as
                    // true.
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].hw1) != Convert.ToDouble(this.quickBucklingModel[_Index].Originalhw1))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "hw2":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].hw2) != Convert.ToDouble(this.quickBucklingModel[_Index].Originalhw2))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "tw1":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].tw1) != Convert.ToDouble(this.quickBucklingModel[_Index].Originaltw1))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "tw2":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].tw2) != Convert.ToDouble(this.quickBucklingModel[_Index].Originaltw2))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "tf1":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].tf1) != Convert.ToDouble(this.quickBucklingModel[_Index].Originaltf1))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "tf2":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].tf2) != Convert.ToDouble(this.quickBucklingModel[_Index].Originaltf2))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "ProfType1":
                    // Profile types use the string comparison, so a change of type alone passes
                    // true even if the dimensions stay the same.
                    if (Convert.ToString(this.quickBucklingModel[_Index].ProfType1) != Convert.ToString(this.quickBucklingModel[_Index].OriginalProfType1))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "ProfType2":
                    if (Convert.ToString(this.quickBucklingModel[_Index].ProfType2) != Convert.ToString(this.quickBucklingModel[_Index].OriginalProfType2))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "bf1":
                    // Flange widths bf1 and bf2, like the web and flange thicknesses, take the
                    // exact unrounded comparison.
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].bf1) != Convert.ToDouble(this.quickBucklingModel[_Index].Originalbf1))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "bf2":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].bf2) != Convert.ToDouble(this.quickBucklingModel[_Index].Originalbf2))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf2b1":
                    // Stf2b1 is listed before Stf1b1; the order of case labels has no effect
                    // because a switch runs only the label that matches.
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].Stf2b1) != Convert.ToDouble(this.quickBucklingModel[_Index].OriginalStf2b1))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf1b1":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].Stf1b1) != Convert.ToDouble(this.quickBucklingModel[_Index].OriginalStf1b1))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf1Span":
                    // Stiffener spans go back to the three-decimal rounding used for Length and
                    // Breadth, so a span edited from 0.8 to 0.8004 is passed false.
                    if (Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].Stf1Span), 3) != Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].OriginalStf1Span), 3))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "Stf2Span":
                    if (Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].Stf2Span), 3) != Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].OriginalStf2Span), 3))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "PlateUF":
                    if (Convert.ToDouble(this.quickBucklingModel[_Index].PlateUF) != Convert.ToDouble(this.quickBucklingModel[_Index].PlateUF))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "PltThick":
                    // Plate thickness is rounded to three decimals as well; for example 10.0
                    // against 10.0004 is passed false, while 10.0 against 10.001 is passed true.
                    if (Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].PltThick), 3) != Math.Round(Convert.ToDouble(this.quickBucklingModel[_Index].OriginalPltThick), 3))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "PanelDirection":
                    // Panel direction, material type and assessment method all use the string
                    // comparison, so a change to any of these classification settings is judged by
                    // text alone.
                    if (Convert.ToString(this.quickBucklingModel[_Index].PanelDirection) != Convert.ToString(this.quickBucklingModel[_Index].OriginalPanelDirection))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "MaterialType":
                    if (Convert.ToString(this.quickBucklingModel[_Index].MaterialType) != Convert.ToString(this.quickBucklingModel[_Index].OriginalMaterialType))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;

                case "AssessmentMethod":
                    if (Convert.ToString(this.quickBucklingModel[_Index].AssessmentMethod) != Convert.ToString(this.quickBucklingModel[_Index].OriginalAssessmentMethod))
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], true);
                    }
                    else
                    {
                        this.SetPropertyColor(this.quickBucklingModel[_Index], false);
                    }
                    break;
            }
            // The changed flag and reset button depend on the grid having an active cell, which
            // ties them to edits made through the grid; when no cell is active, only the colour
            // decision above takes effect. This block runs even when the flag passed above was
            // false, so returning a value to its original does not clear the changed state or
            // disable reset here.
            if (dgQuickBuckling.ActiveCell != null)
            {
                // The row is flagged with true regardless of which case ran or what it decided.
                this.SetPropertyChanged(this.quickBucklingModel[_Index], true);
                // Nothing in this method disables the reset button, so once enabled it stays
                // enabled after any edit made with an active cell.
                BtnReset.IsEnabled = true;
            }
        }
    }
}
