/*
 * Builds the quick-buckling rows for the single-panel buckling window from panel id strings and
 * selected load cases. QuickBuckling_Bind creates one QuickBucklingModel per id and adds it to
 * both _DefaultQuickBuckling and QuickBucklingList. It then hands the list, load cases and project
 * stiffeners to a ManagedPanelBuckling instance. Finally it numbers each row, records its values
 * in the Original* properties, blanks dimensions that are zero or excluded by the stiffener type,
 * and binds the grid.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;

namespace Csrs.StrengthAssessmentModule.Views
{
    public partial class SinglePanelBucklingView : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// _PanelIds must be non-null because its Length is read directly; an empty array adds no
        /// rows, but the later steps still run over whatever QuickBucklingList already holds.
        /// </summary>
        private void QuickBuckling_Bind(ObservableCollection<LoadCase> LcSelected, string[] _PanelIds)
        {
            // This raises the change notification for QuickBucklingList by a name taken from the
            // lambda, so a rename of the property is picked up without editing a string; it fires
            // before any rows are added here.
            OnPropertyChanged(ApplicationSessionBase.GetNameOfProperty(() => QuickBucklingList));
            // Each model is added to both lists, so the two lists hold the same objects and a
            // later edit to a row shows through either list.
            _DefaultQuickBuckling = new List<QuickBucklingModel>();
            for (var i = 0; i < _PanelIds.Length; i++)
            {
                var panel = new QuickBucklingModel();
                // int.Parse throws on a null, non-numeric or out-of-range id, which stops the bind
                // before the grid is set.
                var panelId = int.Parse(_PanelIds[i]);
                panel.PanelId = panelId;
                _DefaultQuickBuckling.Add(panel);
                // QuickBucklingList is not cleared first, so new rows are appended after any rows
                // it already has.
                QuickBucklingList.Add(panel);
            }
            var managedPanelStifferner = new ManagedPanelBuckling();
            managedPanelStifferner.setFlag(1);
            managedPanelStifferner.setloadcase(LcSelected);
            managedPanelStifferner.setProjStiffeners(ProjStiffeners.GetProjectStiffenersOfSelectedStiffenerGroup());
            // ToList gives a new list that refers to the same panel objects, so the loop below
            // reads the rows as they stand after this call.
            managedPanelStifferner.getPanelListData(QuickBucklingList.ToList());
            // Numbering follows the order of QuickBucklingList from 1, so ids "12" and "7" in an
            // empty list become rows 1 and 2.
            var count = 1;
            foreach (var panel in QuickBucklingList)
            {
                panel.Number = count;

                panel.OriginalLongitudinalBucklingPattern = s_mapFn(panel.LongitudinalBucklingPattern);
                panel.OriginalTransverseBucklingPattern = s_mapFn(panel.TransverseBucklingPattern);
                // The ?? 0 snapshots store 0 for a missing value; for example a null HX2 first
                // records 0 as its original value.
                panel.OriginalMinimumPlateThicknessY1 = panel.MinimumPlateThicknessY1 ?? 0;
                panel.OriginalMinimumPlateThicknessY2 = panel.MinimumPlateThicknessY2 ?? 0;
                panel.OriginalMinimumPlateThicknessX1 = panel.MinimumPlateThicknessX1 ?? 0;
                panel.OriginalStiffenerPitch = s_mapFn(panel.StiffenerPitch);
                panel.OriginalFrameSpacing = s_mapFn(panel.FrameSpacing);
                panel.OriginalBPA = s_mapFn(panel.BPA);
                panel.OriginalBPI = s_mapFn(panel.BPI);
                panel.OriginalStiffenerType = s_mapFn(panel.StiffenerType);
                panel.OriginalStiffenerDimensionHX0 = panel.StiffenerDimensionHX0 ?? 0;
                panel.OriginalStiffenerDimensionHX1 = panel.StiffenerDimensionHX1 ?? 0;
                panel.OriginalStiffenerDimensionHX2 = panel.StiffenerDimensionHX2 ?? 0;
                panel.OriginalStiffenerDimensionHY0 = panel.StiffenerDimensionHY0 ?? 0;
                panel.OriginalStiffenerDimensionHY1 = panel.StiffenerDimensionHY1 ?? 0;
                // A zero or missing dimension is turned back to null in both the current and
                // original value, so HX2 of 0 or null ends as null in both while HX2 of 5 keeps 5;
                // HX0, HX1 and HY2 are not cleared this way and keep 0.
                if ((panel.StiffenerDimensionHX2 ?? 0) == 0)
                {
                    panel.StiffenerDimensionHX2 = null;
                    panel.OriginalStiffenerDimensionHX2 = null;
                }
                if ((panel.StiffenerDimensionHY1 ?? 0) == 0)
                {
                    panel.StiffenerDimensionHY1 = null;
                    panel.OriginalStiffenerDimensionHY1 = null;
                }
                if ((panel.StiffenerDimensionHY0 ?? 0) == 0)
                {
                    panel.StiffenerDimensionHY0 = null;
                    panel.OriginalStiffenerDimensionHY0 = null;
                }
                panel.OriginalStiffenerDimensionHY2 = panel.StiffenerDimensionHY2 ?? 0;

                panel.OriginalStiffenerPitchHSM = s_mapFn(panel.StiffenerPitchHSM);
                panel.OriginalFrameSpacingHSM = s_mapFn(panel.FrameSpacingHSM);
                panel.OriginalBPAHSM = s_mapFn(panel.BPAHSM);
                panel.OriginalStiffenerTypeHSM = s_mapFn(panel.StiffenerTypeHSM);
                panel.OriginalStiffenerDimensionHX0HSM = panel.StiffenerDimensionHX0HSM ?? 0;
                panel.OriginalStiffenerDimensionHX1HSM = panel.StiffenerDimensionHX1HSM ?? 0;
                panel.OriginalStiffenerDimensionHX2HSM = panel.StiffenerDimensionHX2HSM ?? 0;
                panel.OriginalStiffenerDimensionHY0HSM = panel.StiffenerDimensionHY0HSM ?? 0;
                panel.OriginalStiffenerDimensionHY1HSM = panel.StiffenerDimensionHY1HSM ?? 0;
                // The HSM dimensions follow the same rule as the plain set above: zero or null
                // HX2, HY1 and HY0 become null in both values.
                if ((panel.StiffenerDimensionHX2HSM ?? 0) == 0)
                {
                    panel.StiffenerDimensionHX2HSM = null;
                    panel.OriginalStiffenerDimensionHX2HSM = null;
                }
                if ((panel.StiffenerDimensionHY1HSM ?? 0) == 0)
                {
                    panel.StiffenerDimensionHY1HSM = null;
                    panel.OriginalStiffenerDimensionHY1HSM = null;
                }
                if ((panel.StiffenerDimensionHY0HSM ?? 0) == 0)
                {
                    panel.StiffenerDimensionHY0HSM = null;
                    panel.OriginalStiffenerDimensionHY0HSM = null;
                }
                panel.OriginalStiffenerDimensionHY2HSM = panel.StiffenerDimensionHY2HSM ?? 0;

                // The type is mapped again and matched exactly: "T" and "L" clear HY0, "Bulb" and
                // "FB" clear HY0, HX2 and HY1, whatever their values; any other result leaves the
                // dimensions as set above.
                switch (s_mapFn(panel.StiffenerType))
                {
                    case "T":
                        panel.StiffenerDimensionHY0 = null;
                        panel.OriginalStiffenerDimensionHY0 = null;
                        break;
                    case "L":
                        panel.StiffenerDimensionHY0 = null;
                        panel.OriginalStiffenerDimensionHY0 = null;
                        break;
                    case "Bulb":
                        panel.StiffenerDimensionHY0 = null;
                        panel.OriginalStiffenerDimensionHY0 = null;
                        panel.StiffenerDimensionHX2 = null;
                        panel.OriginalStiffenerDimensionHX2 = null;
                        panel.StiffenerDimensionHY1 = null;
                        panel.OriginalStiffenerDimensionHY1 = null;
                        break;
                    case "FB":
                        panel.StiffenerDimensionHY0 = null;
                        panel.OriginalStiffenerDimensionHY0 = null;
                        panel.StiffenerDimensionHX2 = null;
                        panel.OriginalStiffenerDimensionHX2 = null;
                        panel.StiffenerDimensionHY1 = null;
                        panel.OriginalStiffenerDimensionHY1 = null;
                        break;
                }

                // The switch has already used the real type, so replacing it with "Original" here
                // does not change which dimensions were cleared; the Original* snapshot keeps the
                // mapped type taken earlier.
                if (IsDifferentfromOriginal(s_mapFn(panel.StiffenerType)))
                {
                    panel.StiffenerType = "Original";
                }

                // The HSM stiffener type gets the same per-type clearing of its own HSM
                // dimensions, independent of the plain stiffener type.
                switch (s_mapFn(panel.StiffenerTypeHSM))
                {
                    case "T":
                        panel.StiffenerDimensionHY0HSM = null;
                        panel.OriginalStiffenerDimensionHY0HSM = null;
                        break;
                    case "L":
                        panel.StiffenerDimensionHY0HSM = null;
                        panel.OriginalStiffenerDimensionHY0HSM = null;
                        break;
                    case "Bulb":
                        panel.StiffenerDimensionHY0HSM = null;
                        panel.OriginalStiffenerDimensionHY0HSM = null;
                        panel.StiffenerDimensionHX2HSM = null;
                        panel.OriginalStiffenerDimensionHX2HSM = null;
                        panel.StiffenerDimensionHY1HSM = null;
                        panel.OriginalStiffenerDimensionHY1HSM = null;
                        break;
                    case "FB":
                        panel.StiffenerDimensionHY0HSM = null;
                        panel.OriginalStiffenerDimensionHY0HSM = null;
                        panel.StiffenerDimensionHX2HSM = null;
                        panel.OriginalStiffenerDimensionHX2HSM = null;
                        panel.StiffenerDimensionHY1HSM = null;
                        panel.OriginalStiffenerDimensionHY1HSM = null;
                        break;
                }

                if (IsDifferentfromOriginal(s_mapFn(panel.StiffenerTypeHSM)))
                {
                    panel.StiffenerTypeHSM = "Original";
                }
                count++;
            }

            // The grid is bound only after every row is numbered and adjusted, so it first shows
            // the prepared values.
            dgQuickBuckling.DataSource = QuickBucklingList;
        }
    }
}
