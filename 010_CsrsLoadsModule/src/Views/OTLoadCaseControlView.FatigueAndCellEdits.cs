/*
 * Builds the fatigue grid's tank columns from the first fatigue load pattern, and handles cell
 * updates, edit starts and double-clicks on the tanker strength load-pattern grid. Edited draught,
 * Gm and Kr cells start view-model recalculations. Tank cells are found again by matching the
 * field name to a tank name, then go through UpdateCargoTank or UpdateBallastTank and finally
 * TankSelectionChange. UpdateCargoTank can refuse a change on ballast patterns, and the
 * cell-update handler then flips the bound value back. Draught cells holding -999999 on patterns
 * A7a and A7b are hidden after updates and cleared when editing starts.
 */
using System.Windows;

namespace Csrs.LoadsModule.Views
{
    using System;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Input;
    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.DataPresenter.Events;
    using Infragistics.Windows.Editors.Events;
    using Microsoft.Practices.Prism.Commands;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Infragistics.Windows.DataPresenter.Behaviors;
    using Csrs.DataModelEntities;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModelEntities.Model;
    using Csrs.LoadsModule.ViewModels;
    // This piece names the process master's holder Singleton.
    using Singleton = Csrs.LoadsModule.ViewModels.DACWrapperInstance;

    /// <summary>
    /// Interaction logic for OTLoadCaseControlView.xaml
    /// Understand the code and its associated class before making changes to this
    /// </summary>
    public partial class OTLoadCaseControlView : BaseView
    {
        #region VARIABLES

        #endregion VARIABLES

        #region PROPERTIES

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// Keeps the first seven fields and appends one unbound field per tank on row 1. Cargo
        /// tanks start at column 5 and ballast tanks at column 16 (5 + 11). Labels T1, T2 and so on
        /// run on across both lists. With 3 cargo tanks and 2 ballast tanks, the cargo columns are
        /// 5–7 (T1–T3) and the ballast columns are 16–17 (T4–T5).
        /// </summary>
        private void InitializeFatigueField()
        {
            // Each tank cell style below is based on this resource; with the `as` cast, a missing
            // or non-Style resource leaves the base null.
            var columnStyle = this.Resources["FatigueColumnStyle"] as Style;
            int maxFieldCount = 7;
            if (this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Count > maxFieldCount)
            {
                // Removes from the end down to index 7, so each RemoveAt leaves the indexes still
                // to visit unchanged; with 10 fields, indexes 9, 8 and 7 go and 0–6 stay. Tank
                // columns from an earlier call are dropped before they are rebuilt.
                for (int i = this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Count - 1; i > maxFieldCount - 1; i--)
                {
                    this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.RemoveAt(i);
                }
            }
            // Columns come from the first pattern only, and First() throws when the collection is
            // empty. Each record binds by list index, so a record shows its own tank at the same
            // position.
            var loadPattern = ((DataContext as LoadCaseViewModel).LoadCaseControlModel.FatigueLoadPatterns).First();
            int col = 5;
            int max = col + 11;
            int count = 1;
            for (int i = 0; i < loadPattern.LstCargoTanks.Count; i++)
            {
                // The field Name is the tank name; the cell-update and double-click handlers use
                // it to find the tank again.
                Field field = new UnboundField()
                {
                    Label = "T" + count,
                    Name = loadPattern.LstCargoTanks[i].TankName.Value,
                    Row = 1,
                    Column = col,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath((string.Format("LstCargoTanks[{0}].IsFilled.Value", i))),
                    Width = FieldLength.Auto,
                    ToolTip = loadPattern.LstCargoTanks[i].TankName.Value,
                };

                field.Settings.EditAsType = typeof(int);
                // In-place editing is off; the bound IsFilled value changes through other code
                // paths.
                field.Settings.AllowEdit = false;
                field.Settings.AllowResize = false;
                field.Settings.LabelTextAlignment = TextAlignment.Center;
                field.Settings.CellMaxWidth = 90;
                field.Settings.EditorStyle = (Style)this.xdg_OilTankerStrengthLoadPattern.Resources["CharField"];

                // A new style is built for every field so each one can add its blue foreground
                // without changing the shared column style.
                var s = new Style(typeof(CellValuePresenter), columnStyle);
                var foreground = new Setter(CellValuePresenter.ForegroundProperty, Brushes.Blue);
                s.Setters.Add(foreground);
                field.Settings.CellValuePresenterStyle = s;
                {
                    // A field whose name already exists is skipped, but col and count still
                    // advance, so later columns and labels keep their positions.
                    if (!this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Any(f => f.Name == field.Name))
                    {
                        this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Add(field);
                    }
                }
                col++;
                count++;
            }
            // Ballast labels continue the numbering from where the cargo loop left count.
            for (int i = 0; i < loadPattern.LstBallastTanks.Count; i++)
            {
                Field field = new UnboundField()
                {
                    Label = "T" + count,
                    Name = loadPattern.LstBallastTanks[i].TankName.Value,
                    Row = 1,
                    Column = max,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath((string.Format("LstBallastTanks[{0}].IsFilled.Value", i))),
                    Width = FieldLength.Auto,
                    ToolTip = loadPattern.LstBallastTanks[i].TankName.Value,
                };
                field.Settings.LabelTextAlignment = TextAlignment.Center;
                field.Settings.AllowEdit = false;
                field.Settings.AllowResize = false;
                field.Settings.EditAsType = typeof(int);
                field.Settings.EditorStyle = (Style)this.xdg_OilTankerStrengthLoadPattern.Resources["CharField"];
                field.Settings.CellMaxWidth = 90;
                Style s1 = new Style(typeof(CellValuePresenter), columnStyle);
                var Foreground = new Setter(CellValuePresenter.ForegroundProperty, Brushes.Blue);
                s1.Setters.Add(Foreground);
                field.Settings.CellValuePresenterStyle = s1;
                {
                    if (!this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Any(f => f.Name == field.Name))
                    {
                        this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Add(field);
                    }
                }
                max++;
                count++;
            }
        }

        /// <summary>
        /// Loaded can fire more than once, and adding an existing key to a ResourceDictionary
        /// throws, so the enum values are stored only the first time.
        /// </summary>
        private void OTFatigueLoadCasesGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.xdg_OTFatigueLoadCases.Resources.Contains("FilterEvaluationMode"))
            {
                this.xdg_OTFatigueLoadCases.Resources.Add("FilterEvaluationMode", Enum.GetValues(typeof(FilterEvaluationMode)));
            }
        }

        private void xdg_OilTankerStrengthLoadPattern_CellUpdated(object sender, Infragistics.Windows.DataPresenter.Events.CellUpdatedEventArgs e)
        {
            var cellArgs = new
            {
                lpDataCntxt = e.Record.DataItem as LoadPattern,
            };

            var curViewModel = this.DataContext as LoadCaseViewModel;
            // Recalculation runs for system patterns and for user-defined patterns with the
            // draught effect on. Draught edits call KappaRModification for single-draught patterns
            // and AftDraughtValueModification otherwise; Gm and Kr edits call
            // RunningAftDraughtCalculation with false and true.
            if (!cellArgs.lpDataCntxt.IsUserDefined || cellArgs.lpDataCntxt.EnableDraughtEffect)
            {
                if (e.Field.Name == "draught_LM" && cellArgs.lpDataCntxt.IsSingleDraught.Value)
                {
                    curViewModel.KappaRModification(cellArgs.lpDataCntxt);
                }
                if (e.Field.Name == "draught_LM" && !cellArgs.lpDataCntxt.IsSingleDraught.Value && cellArgs.lpDataCntxt.EnableDraughtEffect)
                {
                    curViewModel.AftDraughtValueModification(cellArgs.lpDataCntxt);
                }
                if (e.Field.Name == "Gm_LM" && cellArgs.lpDataCntxt.EnableDraughtEffect)
                {
                    curViewModel.RunningAftDraughtCalculation(cellArgs.lpDataCntxt, false);
                }
                if (e.Field.Name == "Kr_LM" && cellArgs.lpDataCntxt.EnableDraughtEffect)
                {
                    curViewModel.RunningAftDraughtCalculation(cellArgs.lpDataCntxt, true);
                }
            }

            var field = (UnboundField)e.Field;
            if (field.BindingPath != null)
            {
                // The binding path set in InitializeFatigueField says which list the column
                // belongs to.
                if (field.BindingPath.Path.Contains("LstCargoTanks"))
                {
                    LDCSCargoTanks selectedCargoTank = (cellArgs.lpDataCntxt.LstCargoTanks.Where(tank => tank.TankName.Value == field.Name)).FirstOrDefault();
                    if (selectedCargoTank != null)
                    {
                        // The binding has already written the new IsFilled value. If
                        // UpdateCargoTank refuses it, the value is inverted to undo the cell
                        // change, and TankSelectionChange still runs.
                        bool result = this.UpdateCargoTank(cellArgs.lpDataCntxt, selectedCargoTank, selectedCargoTank.IsFilled.Value);
                        if (!result)
                        {
                            selectedCargoTank.IsFilled.Value = !selectedCargoTank.IsFilled.Value;
                        }
                        this.TankSelectionChange(cellArgs.lpDataCntxt);
                    }
                }
                if (field.BindingPath.Path.Contains("LstBallastTanks"))
                {
                    LDCSBallastTanks selectedBallastTank = (cellArgs.lpDataCntxt.LstBallastTanks.Where(tank => tank.TankName.Value == field.Name)).FirstOrDefault();
                    if (selectedBallastTank != null)
                    {
                        // The ballast result is not checked, so an update is never undone here.
                        this.UpdateBallastTank(cellArgs.lpDataCntxt, selectedBallastTank, selectedBallastTank.IsFilled.Value);
                        this.TankSelectionChange(cellArgs.lpDataCntxt);
                    }
                }
            }


            // After an update, a draught cell reading -999999 on pattern A7a or A7b gets a
            // transparent foreground, so the number is not shown.
            if (e.Cell.Field.Name == "draught_LM")
            {
                var val = CellValuePresenter.FromCell(e.Cell);
                if (val != null)
                {
                    LoadPattern lpDataCntxt = (val.DataContext as DataRecord).DataItem as LoadPattern;
                    if (val.Value.ToString() == "-999999")
                    {
                        if ((lpDataCntxt.Label.Value == "A7a" || lpDataCntxt.Label.Value == "A7b"))
                        {
                            val.Foreground = Brushes.Transparent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses the hiding done in the cell-update handler: the text turns black, the value is
        /// cleared and "LM" change is raised, so editing starts from an empty cell rather than
        /// -999999.
        /// </summary>
        private void xdg_OilTankerStrengthLoadPattern_EditModeStarting(object sender, Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs e)
        {
            if (e.Cell.Field.Name == "draught_LM")
            {
                var val = CellValuePresenter.FromCell(e.Cell);
                if (val != null)
                {
                    LoadPattern lpDataCntxt = (val.DataContext as Infragistics.Windows.DataPresenter.DataRecord).DataItem as LoadPattern;
                    if (val.Value.ToString() == "-999999")
                    {
                        if ((lpDataCntxt.Label.Value == "A7a" || lpDataCntxt.Label.Value == "A7b"))
                        {
                            val.Foreground = Brushes.Black;
                            val.Value = string.Empty;
                            lpDataCntxt.NotifyPropertyChanged("LM");
                        }
                    }
                }
            }
        }

        private void xdg_OTCellDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to its cell presenter; a click outside any cell
            // does nothing.
            var cvp = Infragistics.Windows.Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;
            if (cvp != null)
            {
                LoadPattern lpDataCntxt = (cvp.DataContext as DataRecord).DataItem as LoadPattern;
                // Tanks toggle only on symmetrical patterns. Both lists are searched by the
                // column's name, so a name found in both lists toggles both tanks.
                // TankSelectionChange runs for every pattern, symmetrical or not.
                if (lpDataCntxt.IsSymmetrical.Value)
                {
                    //  Ballast Tank Update
                    LDCSBallastTanks selectedBallastTank = (((cvp.DataContext as DataRecord).DataItem as LoadPattern).LstBallastTanks.Where(tank => tank.TankName.Value == cvp.Field.Name)).FirstOrDefault();
                    if (selectedBallastTank != null)
                    {
                        this.UpdateBallastTank(lpDataCntxt, selectedBallastTank, !(selectedBallastTank.IsFilled.Value));
                    }

                    //  Cargo Tank Update
                    LDCSCargoTanks selectedCargoTank = (((cvp.DataContext as DataRecord).DataItem as LoadPattern).LstCargoTanks.Where(tank => tank.TankName.Value == cvp.Field.Name)).FirstOrDefault();
                    if (selectedCargoTank != null)
                    {
                        // The return value is ignored; a refused change returns before IsFilled is
                        // set, so the cell keeps its old value.
                        this.UpdateCargoTank(lpDataCntxt, selectedCargoTank, !selectedCargoTank.IsFilled.Value);
                    }
                }
                this.TankSelectionChange(lpDataCntxt);
            }
        }

        /// <summary>
        /// Returns false and changes nothing when a ballast pattern has fewer than 22 load cases
        /// with its ID and CaluculateDeepBallastTankPresent fails. For example, 21 cases trigger
        /// the check but 22 skip it. When the check passes, the strength ballast/cargo condition
        /// and the pattern's load-pattern data are recalculated after the tank is updated.
        /// </summary>
        private bool UpdateCargoTank(LoadPattern loadPattern, LDCSCargoTanks cargoTank, bool isFilled)
        {
            var curViewModel = this.DataContext as LoadCaseViewModel;
            bool isDbfChanged = false;
            bool isBallastLoadPattern = loadPattern.LoadCondition.Value.Contains("Ballast");
            var countFilterdBefore = curViewModel.LoadCaseControlModel.LoadCases.Where(lCase => lCase.LoadPatternID.Value == loadPattern.LoadPatternID.Value)
                .Count();

            if (isBallastLoadPattern && (countFilterdBefore < 22))
            {
                if (!curViewModel.CaluculateDeepBallastTankPresent(loadPattern))
                {
                    return false;
                }
                isDbfChanged = true;
            }

            cargoTank.IsFilled.Value = isFilled;
            // Besides IsFilled, the same choice is stored as "1" or "0", and EditAbility is taken
            // from the tank's Sequence.
            cargoTank.IsFilledAtHOL = isFilled ? "1" : "0";
            cargoTank.EditAbility = Convert.ToInt32(cargoTank.Sequence);

            if (!loadPattern.IsUserDefined)
            {
                // Only system patterns mark the value as system input; user-defined patterns keep
                // their current input type.
                cargoTank.IsFilled.InputType = EnumInputType.FromSystem;
            }
            // The TankInfo is used only when the pattern has the draught effect enabled;
            // loadStatus is cast straight from ReferenceId.
            TankInfo tankInfo = new TankInfo();
            tankInfo.tankId = cargoTank.TankId;
            tankInfo.tankName = cargoTank.TankName.Value;
            tankInfo.tankDesign = "Cargo";
            tankInfo.tankContent = cargoTank.Sequence;
            tankInfo.loadStatus = (ModelEnum.LOADSTATUS)cargoTank.ReferenceId;
            if (loadPattern.EnableDraughtEffect)
            {
                this.FillBallastTankUnitWeightToMaximum(loadPattern, tankInfo);
            }
            if (isDbfChanged)
            {
                // Runs only after a passed deep-ballast check. The process master recalculation
                // comes first, and createLoadPattnernJac then runs for this pattern.
                Singleton.Instance.processMaster.CalculateBallastAndCargoCondition(ModelEnum.AnalysisType.STRENGTH, curViewModel.LoadCases, loadPattern.Label.Value);
                curViewModel.createLoadPattnernJac(loadPattern);
            }
            return true;
        }

        #endregion METHODS
    }
}
