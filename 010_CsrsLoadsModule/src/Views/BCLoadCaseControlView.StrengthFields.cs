/*
 * Supports the bulk carrier load case view in two ways. It checks whether the block loading
 * entries of the current load case are free of validation errors. It also builds the generated
 * columns of the strength load pattern grid from the first load pattern in the view model: one
 * column per cargo hold, then one editable integer column per ballast tank.
 * RefreshStrengthLoadPattern rebuilds those columns only when the first hold's name is not already
 * a field, then rebinds the grid to the load pattern list. Both paths expect DataContext to be a
 * BCLoadCaseViewModel.
 */
namespace Csrs.LoadsModule.Views
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Infragistics.Windows.DataPresenter;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.DataModelEntities.Model;
    using Csrs.CustomControls;
    using Csrs.LoadsModule.ViewModels;
    using Csrs.LoadsModule.Converters;
    using System.Collections.Generic;

    /// <summary>
    /// Load Case Control General
    /// </summary>
    public partial class BCLoadCaseControlView : BaseView
    {
        /// <summary>
        /// is block loading value valid or not.
        /// </summary>
        /// <returns>a bool value indicate valid or not</returns>
        private bool IsBlockLoadingValuesValid()
        {
            // The validation results are keyed per load case: each of the four CargoHoldsLoad
            // names is combined with LoadCaseIndex through ToString, so several load cases can
            // share AggregateValidationModel.ValidatedResults without clashing.
            var loadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            var taskItems = loadCaseViewModel.LoadCaseControl.TaskList.BulkCarrierLoadCaseTasks;
            // Only the second entry of BulkCarrierLoadCaseTasks decides whether the four block
            // loading attributes take part in validation.
            if (taskItems[1].IsSelected)
            {
                List<string> strArray = new List<string>
                                        {
                                            CargoHoldsLoad.LSW.ToString(),
                                            CargoHoldsLoad.DWT.ToString(),
                                            CargoHoldsLoad.SF.ToString(),
                                            CargoHoldsLoad.BM.ToString()
                                        };
                // When the task is selected, the four attribute names are passed without the load
                // case index, unlike the keys used for removal and lookup below.
                loadCaseViewModel.LoadCaseControl.AttributesHyperlinkEidtable(strArray.ToArray());
            }
            else
            {
                // When the task is not selected, any errors recorded for its four attributes are
                // dropped, so stale entries cannot make the check below fail.
                AggregateValidationModel.ValidatedResults.Remove(CargoHoldsLoad.LSW.ToString(loadCaseViewModel.LoadCaseIndex));
                AggregateValidationModel.ValidatedResults.Remove(CargoHoldsLoad.DWT.ToString(loadCaseViewModel.LoadCaseIndex));
                AggregateValidationModel.ValidatedResults.Remove(CargoHoldsLoad.BM.ToString(loadCaseViewModel.LoadCaseIndex));
                AggregateValidationModel.ValidatedResults.Remove(CargoHoldsLoad.SF.ToString(loadCaseViewModel.LoadCaseIndex));
            }

            // Returns true only when none of the four indexed keys remains in the results. For
            // example, if only the SF key for this load case is present, the whole method returns
            // false.
            return !(AggregateValidationModel.ValidatedResults.ContainsKey((CargoHoldsLoad.DWT.ToString(loadCaseViewModel.LoadCaseIndex))) || AggregateValidationModel.ValidatedResults.ContainsKey((CargoHoldsLoad.LSW.ToString(loadCaseViewModel.LoadCaseIndex))) 
                    || AggregateValidationModel.ValidatedResults.ContainsKey(CargoHoldsLoad.SF.ToString(loadCaseViewModel.LoadCaseIndex)) || AggregateValidationModel.ValidatedResults.ContainsKey(CargoHoldsLoad.BM.ToString(loadCaseViewModel.LoadCaseIndex)));
        }


        /// <summary>
        /// Refresh Strength Load Pattern Grid after user changed Load Pattern
        /// </summary>
        private void RefreshStrengthLoadPattern()
        {
            // Requires at least one load pattern holding at least one cargo hold; otherwise First
            // or the [0] index throws.
            var loadPattern = (this.DataContext as BCLoadCaseViewModel).LoadCaseControl.LoadPatternList.First();
            // The first hold's display name serves as a probe: if the grid already has a field
            // with that name, the generated columns are assumed to match the current holds.
            string holdName = loadPattern.LstCargoHolds[0].CargoHoldName.DisplayValue();
            DataPresenterBase grid = xdg_BulkCStrengthLoadPatterns as DataPresenterBase;
            if (!grid.FieldLayouts[0].Fields.Any(m => m.Name == holdName))
            {
                this.InitializeField();
            }

            // Clearing the source first makes the next assignment a real change even when the same
            // list instance is assigned again, so the grid rebinds its rows.
            grid.DataSource = null;
            grid.DataSource = (this.DataContext as BCLoadCaseViewModel).LoadCaseControl.LoadPatternList;
        }

        /// <summary>
        /// Initialize Data presenter Field Collection Unbound Fields
        /// NOTE-21AUG:PERFORMANCE:=> Performance is highly affects here. Coz on every object hold we accessing Editor resources and there for data binding to grid editor defination.
        /// </summary>
        private void InitializeField()
        {
            // Fields 0 to 12 are the fixed columns that are kept. Everything after them was
            // generated by an earlier call.
            int MaxStaticColumnCount = 13; // Zero Based
            // Remove columns from 13 to maximum field limit
            if ((xdg_BulkCStrengthLoadPatterns as DataPresenterBase).FieldLayouts[0].Fields.Count > MaxStaticColumnCount)
            {
                // Removes from the end backwards so the remaining indices stay valid. With 20
                // fields, indices 19 down to 13 are removed, leaving 13.
                for (int i = (xdg_BulkCStrengthLoadPatterns as DataPresenterBase).FieldLayouts[0].Fields.Count - 1; i > MaxStaticColumnCount - 1; i--)
                {
                    (xdg_BulkCStrengthLoadPatterns as DataPresenterBase).FieldLayouts[0].Fields.RemoveAt(i);
                }
            }

            var loadPattern = (this.DataContext as BCLoadCaseViewModel).LoadCaseControl.LoadPatternList.First();

            // Hold columns run from column 9 upwards, one per hold. Tank columns start at column
            // 20, whatever the number of holds.
            int startColumn = 9; // We are adding it from 9 position onwards
            int columnLimit = startColumn + 11;
            int index = 1;
            var rowStart = 1;
            for (int i = 0; i < loadPattern.LstCargoHolds.Count; i++)
            {
                // Label and Name are both the hold's display name. The cell binds two-way to the
                // hold's mass content through the path format filled with the hold index i.
                UnboundField field = new UnboundField
                {
                    Label = loadPattern.LstCargoHolds[i].CargoHoldName.DisplayValue(),
                    Name = loadPattern.LstCargoHolds[i].CargoHoldName.DisplayValue(),
                    Row = rowStart,
                    Column = startColumn,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath(string.Format(MASSCONTENT_BINDING_PATH_FORMAT, i), new object[0]),
                    Width = FieldLength.Auto
                };

                // A hold whose name already exists as a field is skipped, but startColumn still
                // advances, so later holds keep their positions.
                if (!(xdg_BulkCStrengthLoadPatterns as DataPresenterBase).FieldLayouts[0].Fields.Any(m => m.Name == field.Name))
                {
                    // Settings forbid editing. Editing of defined patterns happens through the
                    // combo box template switched in by the trigger below.
                    field.Settings.AllowEdit = false;
                    field.Settings.AllowResize = false;
                    // The cell style inherits from the view's CellValueGray style, so its setters
                    // apply unless overridden here.
                    Style oldStyle = this.Resources["CellValueGray"] as Style;

                    // New style drives from old one to accomoda
                    var valuePresenterStyle = new Style(typeof(CellValuePresenter), oldStyle);

                    // This binding returns a local reference instead of retriving values from grid"CellValueGray"
                    var multiBinding = new MultiBinding();
                    // The converter receives both the whole row item and this hold's mass value to
                    // pick the text colour.
                    Binding leadCaseViewModelBinding = new Binding() { Path = new PropertyPath(string.Format("DataItem.LstCargoHolds[{0}].MassContent.Value", i), new object[0]) };
                    multiBinding.Bindings.Add(new Binding("DataItem"));
                    multiBinding.Bindings.Add(leadCaseViewModelBinding);
                    // The tooltip shows this hold's mass value passed through
                    // LoadPatternComboBoxToolTipValueConverter.
                    multiBinding.Converter = new CellForegroundColorConverter();

                    // This will track any property changes refelcted in designate backend model
                    Binding toolTipBinding = new Binding()
                    {
                        Mode = BindingMode.TwoWay,
                        Path = new PropertyPath(string.Format("DataItem.LstCargoHolds[{0}].MassContent.Value", i), new object[0]),
                        Converter = new LoadPatternComboBoxToolTipValueConverter()
                    };

                    Setter foreGroundColorSetterComboBox = new Setter(ContentControl.ForegroundProperty, multiBinding); //// Force background color to forecolor
                    Setter tooltipFromSource = new Setter(FrameworkElement.ToolTipProperty, toolTipBinding);
                    valuePresenterStyle.Setters.Add(foreGroundColorSetterComboBox);
                    valuePresenterStyle.Setters.Add(tooltipFromSource);

                    // The two triggers choose the cell template from the row's IsDefinedPattern
                    // value. WPF converts the string values "True" and "False" to the bound type
                    // when comparing.
                    DataTrigger dataTriggerForDefined = new DataTrigger();
                    dataTriggerForDefined.Binding = new Binding() { Path = new PropertyPath(string.Format("DataItem.IsDefinedPattern.Value"), new object[0]) };
                    dataTriggerForDefined.Value = "True";

                    DataTrigger dataTriggerForUnDefined = new DataTrigger();
                    dataTriggerForUnDefined.Binding = new Binding() { Path = new PropertyPath(string.Format("DataItem.IsDefinedPattern.Value"), new object[0]) };
                    dataTriggerForUnDefined.Value = "False";

                    // Both templates are looked up in the grid's own resources, not the view's.
                    var comboBoxTemplate = (this.xdg_BulkCStrengthLoadPatterns as FrameworkElement).Resources["CargoMassComboBoxTemplate"] as DataTemplate;
                    var readOnlyTextBoxTemplate = (this.xdg_BulkCStrengthLoadPatterns as FrameworkElement).Resources["CargoMassReadOnlyTemplate"] as DataTemplate;

                    Setter addEditableField = new Setter(ContentControl.ContentTemplateProperty, comboBoxTemplate);
                    Setter addReadOnlyTextBox = new Setter(ContentControl.ContentTemplateProperty, readOnlyTextBoxTemplate);

                    dataTriggerForDefined.Setters.Add(addEditableField);         // This templat contains a combo box
                    dataTriggerForUnDefined.Setters.Add(addReadOnlyTextBox);        // This contains a text box

                    valuePresenterStyle.Triggers.Add(dataTriggerForDefined);
                    valuePresenterStyle.Triggers.Add(dataTriggerForUnDefined);

                    field.Settings.CellValuePresenterStyle = valuePresenterStyle;
                    // Fields are added in hold order, so the hold index i used in the binding
                    // paths matches the column order.
                    this.xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Add(field);
                }

                startColumn++;
                index++;
            }

            // Each ballast tank gets its own column starting at column 20. For example, the third
            // tank goes in column 22.
            for (int i = 0; i < loadPattern.LstBallastTanks.Count; i++)
            {
                // The header shows a short label (the first tank is T1), while Name holds the
                // tank's display name, which the duplicate check below uses.
                UnboundField field = new UnboundField
                {
                    Label = "T" + (i + 1).ToString(),
                    Name = loadPattern.LstBallastTanks[i].BallastTankName.DisplayValue(),
                    Row = rowStart,
                    Column = columnLimit,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath(string.Format(BALLASTTANK_BINDING_PATH_FORMAT, i), new object[0]),
                    Converter = this.Resources["BoolToIntConverter"] as System.Windows.Data.IValueConverter,
                    Width = FieldLength.Auto,
                    ToolTip = loadPattern.LstBallastTanks[i].BallastTankName.DisplayValue()
                };

                // Unlike hold cells, tank cells are edited directly as integers. The value goes
                // through BoolToIntConverter from the view resources and uses the grid's CharField
                // editor style.
                field.Settings.AllowEdit = true;
                field.Settings.AllowResize = false;
                field.Settings.EditAsType = typeof(int);
                field.Settings.EditorStyle = (this.xdg_BulkCStrengthLoadPatterns as FrameworkElement).Resources["CharField"] as Style;

                Style oldStyle = this.Resources["CellValueGray"] as Style;

                // New style drives from old one to accomoda
                var valuePresenterStyle = new Style(typeof(CellValuePresenter), oldStyle);              // This binding returns a local reference instead of retriving values from grid
                var multiBinding = new MultiBinding();
                // The colour converter receives the row item and the tank's IsFilled.InputType.
                Binding leadCaseViewModelBinding = new Binding() { Path = new PropertyPath(string.Format("DataItem.LstBallastTanks[{0}].IsFilled.InputType", i), new object[0]) };
                multiBinding.Bindings.Add(new Binding("DataItem"));
                multiBinding.Bindings.Add(leadCaseViewModelBinding);
                multiBinding.Converter = new CellForegroundBallastTankColorConverter();
                // The cell tooltip follows the tank's TankContent.
                Binding toolTipBinding = new Binding()
                {
                    Mode = BindingMode.TwoWay,
                    Path = new PropertyPath(string.Format("DataItem.LstBallastTanks[{0}].TankContent", i), new object[0])
                };

                Setter foreGroundColorSetterComboBox = new Setter(ContentControl.ForegroundProperty, multiBinding); //// Force background color to forecolor
                Setter tooltipFromSource = new Setter(FrameworkElement.ToolTipProperty, toolTipBinding);
                // Tank values are centred in their cells.
                Setter textAlignment = new Setter(ContentControl.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                valuePresenterStyle.Setters.Add(foreGroundColorSetterComboBox);
                valuePresenterStyle.Setters.Add(tooltipFromSource);
                valuePresenterStyle.Setters.Add(textAlignment);
                // The style is built for every tank, but the field is added only when no field
                // with the tank's name exists yet.
                field.Settings.CellValuePresenterStyle = valuePresenterStyle;

                //// Add the field to the column
                if (!(xdg_BulkCStrengthLoadPatterns as DataPresenterBase).FieldLayouts[0].Fields.Any(m => m.Name == field.Name))
                {
                    this.xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Add(field);
                }

                // The column advances even for skipped tanks, so each tank keeps its column
                // position.
                columnLimit++;
                index++;
            }
        }
    }
}
