/*
 * Builds the oil tanker strength grids for the load-case view at run time. InitializeField reads
 * the cargo and ballast tank lists of the first load pattern and adds one unbound editable column
 * per tank to the load-pattern grid. Each column is bound two-way to that tank's IsFilled.Value
 * through BoolToIntConverter, and its cells get a computed foreground, a tank-content tooltip and
 * centred text. Columns from an earlier call are trimmed first, so the method can run again
 * without piling up tank columns. RefreshStrengthLoadCaseGrid detaches the load-case grid's data,
 * adds a "Sales" filter on LoadCondition and reattaches LstLoadCases.
 */
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Csrs.LoadsModule.Views;
using Csrs.LoadsModule.Converters;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using System;
using System.Linq;

using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Excel = Infragistics.Documents.Excel;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for OTLoadCaseControlView.xaml
    /// </summary>
    public partial class OTLoadCaseControlView : BaseView
    {
        #region Private Methods

        /// <summary>
        /// To initialize the view model fields
        /// </summary>
        private void InitializeField()
        {
            // Fields at index 0 to 15 are kept as the grid's fixed columns, and anything from
            // index 16 on counts as a tank column added by an earlier call.
            int maxTankColumns = 16;
            // Only the first load pattern decides which tank columns exist, and First throws if
            // LstLoadPattern is empty.
            LoadPattern loadPattern = LoadCaseVM.LstLoadPattern.First();
            //To remove the existing columns to ensure no duplicate columns are added
            if (xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Count > maxTankColumns)
            {
                // Removal runs from the last field down to index 16, so the indices of fields
                // still to be removed do not shift; for example, 20 fields lose indices 19, 18, 17
                // and 16, leaving 16.
                for (int k = xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Count - 1; k > maxTankColumns - 1; k--)
                    xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.RemoveAt(k);
            }
            // C_INT_LOCATION is the grid column of the next cargo field and grows by one per cargo
            // tank, so cargo tanks fill columns 11, 12 and so on in list order.
            int C_INT_LOCATION = 11;
            // Ballast tank columns start at column 22, eleven places after the first cargo column,
            // or right after the last cargo column when there are more than eleven cargo tanks.
            int colcount = C_INT_LOCATION + Math.Max(11, loadPattern.LDCSCargoTanks.Count);
            // Labels run on from cargo into ballast, so 3 cargo and 2 ballast tanks give T1 to T3,
            // then T4 and T5.
            int num = 1;
            #region Add Tank Bind items
            for (int x = 0; x < loadPattern.LDCSCargoTanks.Count; x++)
            {
                // The binding path indexes each record's LstCargoTanks by the pattern's position
                // x, so every record's list must be at least as long as, and in the same order as,
                // the pattern's LDCSCargoTanks. The Name comes from the tank's DataItem text and
                // serves as the duplicate key further down.
                var bind = new UnboundField()
                {
                    Label = "T" + num,
                    Name = loadPattern.LDCSCargoTanks[x].DataItem.ToString(),
                    Row = 1,
                    Column = C_INT_LOCATION,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath($"LstCargoTanks[{x}].IsFilled.Value"),
                    Converter = this.Resources["BoolToIntConverter"] as IValueConverter,
                    Width = FieldLength.Auto,// Width of each filed generated is set to auto so that the full screen will accommodtes few fields consecutively.
                    ToolTip = loadPattern.LDCSCargoTanks[x].DataItem.ToString() //Tooltip is to notify the end user on which tank the field is binded to 
                };
                ((Field)bind).Settings.AllowEdit = true;
                ((Field)bind).Settings.AllowResize = false;
                ((Field)bind).Settings.EditAsType = typeof(int);
                ((Field)bind).Settings.EditorStyle = (Style)xdg_OilTankerStrengthLoadPattern.Resources["CharField"];
                // The cell style inherits CellValueGray and adds three setters: a foreground
                // computed by the converter from the whole record and the tank's input type, a
                // tooltip bound to the tank's content, and centred content.
                var c1 = this.Resources["CellValueGray"] as Style;
                var cellStyle = new Style(typeof(CellValuePresenter), c1);
                var multiValueConvert = new MultiBinding();
                var binding2 = new Binding();
                binding2.Path = new PropertyPath($"DataItem.LstCargoTanks[{x}].IsFilled.InputType");
                var binding1 = new Binding();
                binding1.Path = new PropertyPath("DataItem");
                multiValueConvert.Bindings.Add(binding1);
                multiValueConvert.Bindings.Add(binding2);
                multiValueConvert.Converter = LoadCasesPatternGridBallastToForegroundConverter.Instance;
                var binding3 = new Binding();
                binding3.Mode = BindingMode.TwoWay;
                binding3.Path = new PropertyPath($"DataItem.LstCargoTanks[{x}].TankContent");
                var setter1 = new Setter(Control.ForegroundProperty, multiValueConvert);
                var setter2 = new Setter(FrameworkElement.ToolTipProperty, binding3);
                var setter3 = new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                cellStyle.Setters.Add(setter1);
                cellStyle.Setters.Add(setter2);
                cellStyle.Setters.Add(setter3);
                ((Field)bind).Settings.CellValuePresenterStyle = cellStyle;
                // A field whose Name already exists is not added again, but the column counter
                // below still advances either way.
                if (!xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Any(s => s.Name == bind.Name))
                {
                    xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Add(bind);
                }

                C_INT_LOCATION = C_INT_LOCATION + 1;
                num = num + 1;
            }

            // This loop follows the cargo loop, but it binds to LstBallastTanks and places fields
            // from colcount, so the ballast block starts at its own fixed column.
            for (int x = 0; x < loadPattern.LDCSBallastTanks.Count; x++)
            {
                var bind = new UnboundField()
                {
                    Label = "T" + num,
                    Name = loadPattern.LDCSBallastTanks[x].DataItem.ToString(),
                    Row = 1,
                    Column = colcount,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath($"LstBallastTanks[{x}].IsFilled.Value"),
                    Converter = this.Resources["BoolToIntConverter"] as IValueConverter,
                    Width = FieldLength.Auto,// Width of each filed generated is set to auto so that the full screen will accommodtes few fields consecutively.
                    ToolTip = loadPattern.LDCSBallastTanks[x].DataItem.ToString() //Tooltip is to notify the end user on which tank the field is binded to 
                };
                ((Field)bind).Settings.AllowEdit = true;
                ((Field)bind).Settings.AllowResize = false;
                ((Field)bind).Settings.EditAsType = typeof(int);
                ((Field)bind).Settings.EditorStyle = (Style)xdg_OilTankerStrengthLoadPattern.Resources["CharField"];
                var c1 = this.Resources["CellValueGray"] as Style;
                var cellStyle = new Style(typeof(CellValuePresenter), c1);
                var multiValueConvert = new MultiBinding();
                var binding2 = new Binding();
                binding2.Path = new PropertyPath($"DataItem.LstBallastTanks[{x}].IsFilled.InputType");
                var binding1 = new Binding();
                binding1.Path = new PropertyPath("DataItem");
                multiValueConvert.Bindings.Add(binding1);
                multiValueConvert.Bindings.Add(binding2);
                multiValueConvert.Converter = LoadCasesPatternGridBallastToForegroundConverter.Instance;
                var binding3 = new Binding();
                binding3.Mode = BindingMode.TwoWay;
                binding3.Path = new PropertyPath($"DataItem.LstBallastTanks[{x}].TankContent");
                var setter1 = new Setter(Control.ForegroundProperty, multiValueConvert);
                var setter2 = new Setter(FrameworkElement.ToolTipProperty, binding3);
                var setter3 = new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                cellStyle.Setters.Add(setter1);
                cellStyle.Setters.Add(setter2);
                cellStyle.Setters.Add(setter3);
                ((Field)bind).Settings.CellValuePresenterStyle = cellStyle;
                if (!xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Any(s => s.Name == bind.Name))
                {
                    xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Add(bind);
                }

                // colcount moves one column per ballast tank, independent of C_INT_LOCATION.
                colcount = colcount + 1;
                num = num + 1;
            }
            #endregion
        }

        /// <summary>
        /// To rrefresh the strength load case grid.
        /// </summary>
        private void RefreshStrengthLoadCaseGrid()
        {
            // The data source is detached while the filter is added and then reattached, so the
            // records are loaded again with the filter in place.
            xdg_OilTankerStrengthLoadCases.DataSource = null;
            RecordFilter recordFilter = new RecordFilter { FieldName = "LoadCondition" };
            // Only load cases whose LoadCondition text contains "Sales" stay visible in the
            // strength grid.
            var approachMethodCondition = new ComparisonCondition(ComparisonOperator.Contains, "Sales");
            recordFilter.Conditions.Add(approachMethodCondition);
            xdg_OilTankerStrengthLoadCases.FieldLayouts[0].RecordFilters.Add(recordFilter);
            xdg_OilTankerStrengthLoadCases.DataSource = LoadCaseVM.LstLoadCases;
        }
    }

    #endregion

}
