/*
 * Adds strength load cases to the view model and scrolls the strength grid to the new row, lets a
 * save go ahead only after a validity check, builds fatigue grid columns for each cargo hold and
 * ballast tank of the first fatigue load pattern, and binds the fatigue load case grid once it
 * loads. AddLoadCase relies on the strength grid's record order matching
 * LoadCaseControl.LstLoadCase, so the new record sits at the row count read before the add.
 * InitializeFatigueField first trims the field layout back to its fixed columns, so calling it
 * again rebuilds the extra columns instead of stacking them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.DataPresenter;

namespace Csrs.LoadsModule.Views
{
    public partial class BCLoadCaseControlView:BaseView
    {
        /// <summary>
        /// row追加処理
        /// </summary>
        /// <param name="loadPatternID">LoadPattern.ID</param>
        private void AddLoadCase( string loadPatternID )
        {
            //　追加前の行数を取得する
            int tmpSituationCount = this.xdg_BulkCStrengthLoadCase.Records.Count;
            var viewModel = this.DataContext as BCLoadCaseViewModel;
            LoadCase tmpLoadCase = null;
            tmpLoadCase = new LoadCase();
            // The running counter LoadCaseNumbers becomes this case's No and is raised only after
            // the case is added, so a counter of 3 gives No 3 and leaves 4 for the next case.
            tmpLoadCase.No.Value = viewModel.LoadCaseControl.LoadCaseNumbers;
            tmpLoadCase.IsActive = true;
            tmpLoadCase.LoadPatternID.Value = loadPatternID;

            // The pattern is matched by ID among strength patterns only, and First() throws
            // InvalidOperationException when no strength pattern has this ID.
            LoadPattern loadPattern = viewModel.LoadCaseControl.LstLoadPattern.Where( x => x.IsStrength.Value ).ToList().Where( x => ( x.LoadPatternID.Value == tmpLoadCase.LoadPatternID.Value )).First();

            // No
            tmpLoadCase.LoadPatternNo.Value = loadPattern.No.Value;

            tmpLoadCase.Comment.Value = "";
            tmpLoadCase.Name.Value = loadPattern.PatternName.Value;

            // Dlt
            tmpLoadCase.Dlt.Value = loadPattern.DraughtCondition.Dlt.Value;

            // Trim
            tmpLoadCase.Trim = loadPattern.TrimCondition.Trim.Value;

            // GM
            tmpLoadCase.GM.Value = loadPattern.StabilityCondition.GM.Value;

            // Fresh mass and origin objects give the new case its own instances rather than
            // references held by another case.
            tmpLoadCase.LoadCaseMass = new LoadCaseMass();
            tmpLoadCase.Origins = new LoadCaseOrigins();

            viewModel.LoadCaseControl.LstLoadCase.Add( tmpLoadCase );
            viewModel.LoadCaseControl.LoadCaseNumbers++;

            this.xdg_BulkCStrengthLoadCase.SelectedItems.Records.Clear();
            // The record at the old count is the appended row, for example Records[4] when four
            // rows existed, provided the grid shows LstLoadCase in insertion order.
            this.xdg_BulkCStrengthLoadCase.Records[tmpSituationCount].IsSelected = true;
            // The layout update makes the grid take in the new record before it is scrolled.
            this.xdg_BulkCStrengthLoadCase.UpdateLayout();
            // The grid scrolls down one line for each row that existed before, bringing the
            // appended row into view.
            for( int i = 0; i < tmpSituationCount; i++ )
            {
                this.xdg_BulkCStrengthLoadCase.ScrollInfo.LineDown();
            }
        }

        /// <summary>
        /// btn_StrengthSaveLoadCaseメソッド
        /// </summary>
        private void btn_StrengthSaveLoadCase( object sender, RoutedEventArgs e )
        {
            var viewModel = this.DataContext as BCLoadCaseViewModel;
            // LoadCaseAppend is reached only when IsStrengthLoadCaseInvalid(false) returns false.
            if( viewModel.LoadCaseControl.IsStrengthLoadCaseInvalid( false ) )
            {
                return;
            }
            viewModel.LoadCaseAppend();
        }

        private void InitializeFatigueField()
        {
            //xdg_BulkCFatigueLoadPatternに貨物用列が存在する場合に削除する
            Style tmpFatigueColumnStyle = this.Resources[ "FatigueColumnStyle" ] as Style;
            // Any fields past the first seven are hold and tank columns from an earlier call.
            // Removing from the end down to index 7 keeps the fixed fields, so 12 fields means
            // indices 11 to 7 are removed.
            int FIELD_SIZE_NOT_CARGOHOLD = 7;
            if( xdg_BulkCFatigueLoadPattern.FieldLayouts[ 0 ].Fields.Count > FIELD_SIZE_NOT_CARGOHOLD )
            {
                for( int index = xdg_BulkCFatigueLoadPattern.FieldLayouts[ 0 ].Fields.Count - 1; index > FIELD_SIZE_NOT_CARGOHOLD - 1; index-- )
                {
                    xdg_BulkCFatigueLoadPattern.FieldLayouts[ 0 ].Fields.RemoveAt( index );
                }
            }
            // LoadPatternからローディングパターン取得
            var loadPattern = ( this.DataContext as BCLoadCaseViewModel ).LoadCaseControl.LstFatigueLoadPattern.First();

            // ローディングパターンの貨物数、バラスト数分フィールド追加を実施する。
            int i = 5;
            // Hold columns start at column 5 and tank columns at column 16, both in row 1. Eleven
            // holds fill columns 5 to 15, so more than eleven would run into the tank columns.
            int count = i + 11;
            int j = 1;

            for( int key = 0; key < loadPattern.LstCargoHolds.Count; key++ )
            {
                // Each hold column is named and labelled by the hold's NameNo and bound through
                // MASSCONTENT_BINDING_PATH_FORMAT with index key, so column key shows the key-th
                // hold. It is read-only in the grid.
                UnboundField field = new UnboundField()
                {
                    Label = loadPattern.LstCargoHolds[key].NameNo.Value,
                    Name = loadPattern.LstCargoHolds[key].NameNo.Value,
                    Row = 1,
                    Column = i,
                    //水密対応 モードをTwoWayへ変更 ( 水密対応のため )
                    BindingMode = BindingMode.TwoWay,

                    //水密対応 文字列のバインド作成部分(バグの原因になるため修正) ( 水密対応のためバインド修正 )
                    BindingPath = new PropertyPath( string.Format( MASSCONTENT_BINDING_PATH_FORMAT, key ) ),
                    Settings =
                    {
                        AllowEdit=false,
                        AllowResize=false,
                        CellMinWidth = 101,
                        CellMaxWidth = 140,
                        LabelTextAlignment = TextAlignment.Center,
                    }
                };
                // A separate style based on FatigueColumnStyle adds the blue text, so the shared
                // resource style is left unchanged.
                Style tmpFatigueCargoHoldColumnStyle = new Style( typeof( CellValuePresenter ), tmpFatigueColumnStyle );
                tmpFatigueCargoHoldColumnStyle.Setters.Add( new Setter( TextBlock.ForegroundProperty, Brushes.Blue ) );

                field.Settings.CellValuePresenterStyle = tmpFatigueCargoHoldColumnStyle;

                //Addメソッド内でコレクションの変更をしているため.Any()でないとExceptionが発生する。
                if( !this.xdg_BulkCFatigueLoadPattern.FieldLayouts[ 0 ].Fields.Any( x => x.Name == field.Name ) )
                {
                    // A field whose name is already present is not added, so two holds with the
                    // same NameNo give one column. i still advances, which leaves that column
                    // position empty.
                    this.xdg_BulkCFatigueLoadPattern.FieldLayouts[ 0 ].Fields.Add( field );
                }
                i++;
                j++;
            }

            for( int key = 0; key < loadPattern.LstBallastTanks.Count; key++ )
            {
                // Tank columns differ from hold columns: they edit as Int32 with the grid's
                // CharField editor style and bind through BALLASTTANK_BINDING_PATH_FORMAT.
                UnboundField field = new UnboundField()
                {
                    Label = loadPattern.LstBallastTanks[key].NameNo.Value,
                    Name = loadPattern.LstBallastTanks[key].NameNo.Value,
                    Row = 1,
                    Column = count,
                    //水密対応 モードをTwoWayへ変更 ( 水密対応のため )
                    BindingMode = BindingMode.TwoWay,

                    //水密対応 文字列のバインド作成部分(バグの原因になるため修正) ( 水密対応のためバインド修正 )
                    BindingPath = new PropertyPath( string.Format( BALLASTTANK_BINDING_PATH_FORMAT, key ) ),
                    Settings =
                    {
                        EditAsType= typeof( Int32 ),
                        EditorStyle=(Style)this.xdg_BulkCFatigueLoadPattern.Resources[ "CharField" ],
                        AllowEdit=false,
                        AllowResize=false,
                        LabelTextAlignment = TextAlignment.Center,
                        CellMinWidth = 101,
                        CellMaxWidth = 140,
                    }
                };
                Style tmpFatigueBallastColumnStyle = new Style( typeof( CellValuePresenter ), tmpFatigueColumnStyle );
                tmpFatigueBallastColumnStyle.Setters.Add( new Setter( TextBlock.ForegroundProperty, Brushes.Blue ) );
                field.Settings.CellValuePresenterStyle = tmpFatigueBallastColumnStyle;
                //Addメソッド内でコレクションの変更をしているため.Any()でないとExceptionが発生する。
                if( !this.xdg_BulkCFatigueLoadPattern.FieldLayouts[ 0 ].Fields.Any( x => x.Name == field.Name ) )
                {
                    this.xdg_BulkCFatigueLoadPattern.FieldLayouts[ 0 ].Fields.Add( field );
                }
                // count advances for every tank, including one skipped as a duplicate name.
                count++;
                j++;
            }
        }
        private void BulkCFatigueLoadCasesGrid_Loaded( object sender, RoutedEventArgs e )
        {
            var viewModel = this.DataContext as BCLoadCaseViewModel;

            // The check keeps ResourceDictionary.Add from throwing on a duplicate key when the
            // grid's Loaded event fires again.
            if( !this.xdg_BulkCFatigueLoadCases.Resources.Contains( "FilterEvaluationMode" ) )
            {
                this.xdg_BulkCFatigueLoadCases.Resources.Add( "FilterEvaluationMode", Enum.GetValues( typeof( FilterEvaluationMode ) ) );
            }

            // DataSource is set only when the list exists; otherwise the grid keeps whatever
            // source it had.
            if(viewModel.LoadCaseControl.LstBtstackLoadingPatterns != null)
            {
                this.xdg_BulkCFatigueLoadCases.DataSource = viewModel.LoadCaseControl.LstBtstackLoadingPatterns;
            }
        }
    }
}
