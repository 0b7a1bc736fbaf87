/*
 * Binds every button, grid event and key action of the transfer-section view model to a
 * DelegateCommand, whose body either runs inline or calls a method of this partial class. Most
 * handlers act on the shared SelectedShape and SelectedShell. They report bad input through
 * m_dialogService message boxes instead of throwing. Some commands take a CanExecute predicate;
 * for example, CanPickNodes gates RFNChange. Entering a reference frame runs a fixed sequence: a
 * bounds check, a frame lookup, then refreshing, combining, tank evaluation and shell filling.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Asf = Csrs.DataModel.Entities;
using Csrs.Common.Constants;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class DefineTransSectionViewModel : BaseViewModel
    {
        /// <summary>
        /// Every command property stays null until this method assigns it.
        /// </summary>
        private void InitiateAllCommands()
        {
            CloseCommand_object = new DelegateCommand(() =>
            {
                // Edit mode ends only when the selected shape passes IsValidShape; otherwise the
                // command does nothing.
                if (IsValidShape(SelectedShape))
                {
                    IsEditMode = false;
                }
            });

            ResetCommand_object = new DelegateCommand(() =>
            {
                ResetButtonClickMethod();
            });

            AddShellCommand = new DelegateCommand(() =>
            {
                if (SelectedShape != null)
                {
                    // The first add while m_IsFirstRun is set discards the existing coordinates.
                    // The flag is then cleared, so later adds append.
                    if (m_IsFirstRun)
                    {
                        SelectedShape.Coordinates.Clear();
                        m_IsFirstRun = false;
                    }
                    Asf.YZPoint yzPoint = CreateDummyYZPoints();
                    // Each point is placed at (10n, 20n), where n is the counter before the
                    // increment. For example, a counter of 3 gives Y 30 and Z 60, and the counter
                    // becomes 4.
                    yzPoint.YValue = 10 * m_DeleteThisCounter;
                    yzPoint.ZValue = 20 * m_DeleteThisCounter;
                    ++m_DeleteThisCounter;
                    SelectedShape.Coordinates.Add(yzPoint);
                }
                else
                {
                    m_dialogService.ShowMessageBox("Define Transfer Section", "There is no Selected Shape", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                }
            });

            AddShapeCommand = new DelegateCommand(AddShape, CanAddShape);
            // Cell activation and cell update events are accepted but ignored.
            CellActivatedCommand = new DelegateCommand<CellActivatedEventArgs>((CellActivatedEventArgs e) => { });
            CellUpdatedCommand = new DelegateCommand<CellUpdatedEventArgs>((CellUpdatedEventArgs e) => { });
            DeleteShapeCommand = new DelegateCommand<object>(OnDeleteShape);
            RFNChange = new DelegateCommand(RFNChangedMethod, CanPickNodes);
            // Any exception from RFNChangedMethod during a selection change is caught and
            // discarded, so it does not propagate out of the command.
            ShapeSelectionChanged = new DelegateCommand<SelectionChangedEventArgs>((SelectionChangedEventArgs args) =>
            {
                try
                {
                    RFNChangedMethod();
                }
                catch (Exception e) { }
            });
            AddShapeButtonClick = new DelegateCommand(() =>
            {
                FrameLocation minFL = null;
                var flloc = 48.180000000000014;
                //get the appropriate frame location
                var fl = m_FEModelModelData.FrameTableModelData;
                // An exact LocationX match with flloc is tried first; the nearest-neighbour search
                // runs only when none exists.
                minFL = fl.Where(x => x.LocationX == flloc).FirstOrDefault();
                if (minFL == null)
                {
                    // First and Last give the nearest frames above and below only if
                    // FrameTableModelData is ordered by LocationX. First throws when no frame lies
                    // above flloc, and Last throws when none lies below.
                    var nearestMax = fl.Where(x => x.LocationX > flloc).First();
                    var nearestMin = fl.Where(x => x.LocationX < flloc).Last();
                    //get the absolute distance from the problem loc to the nearest frame loc
                    var dmax = Math.Abs(flloc - nearestMax.LocationX);
                    // Example: frames at 47.0 and 49.0 give dmin 1.18 and dmax 0.82, so the frame
                    // at 49.0 is chosen.
                    var dmin = Math.Abs(flloc - nearestMin.LocationX);
                    //short circuit if one is shorter than the other
                    if (dmin < dmax) { minFL = nearestMin; }
                    else if (dmax < dmin) { minFL = nearestMax; }
                    else if (dmax == dmin)
                    {
                        //if they're the same distance, compare both frame locations with half the gap width
                        var gapWidth = SelectedMaterial.Length;
                        // Each flag tests a neighbour against half of SelectedMaterial.Length. The
                        // earlier frame wins only when both flags are true; every other
                        // combination takes the later frame.
                        var firsthalf = nearestMax.LocationX < (gapWidth / 2);
                        var secondhalf = nearestMin.LocationX < (gapWidth / 2);
                        //if both lie in the first half, go with the earlier frame
                        if (firsthalf && secondhalf) { minFL = nearestMin; }
                        //otherwise go with the later frame
                        else if (!secondhalf && !firsthalf) { minFL = nearestMax; }
                        else { minFL = nearestMax; }
                    }
                }
                // SelectedShape must be non-null here, and minFL must have been set by one of the
                // branches above.
                SelectedShape.RefFrameNumber.Data = minFL.FrameNumber;
            });
            AddTDCommand = new DelegateCommand(AddTDMethod, CanAddTDMethod);
            DeleteTDCommand = new DelegateCommand(DeleteTDMethod, CanDeleteTDMethod);
            OnEnter = new DelegateCommand<object>(RFNChangedOnEnterMethod);
            // Starting to edit a cell also selects it.
            EditModeStartingCommand = new DelegateCommand<Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs>((Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs e) => { e.Cell.IsSelected = true; });
            UnloadCommand = new DelegateCommand(() =>
             {
                 // Before the view unloads, the current tab's data is written back through
                 // UpdateTabItemWIthMethodAndDataModel.
                 int tabIndex = TabSelectedIndex;
                 UpdateTabItemWIthMethodAndDataModel(tabIndex);
             });
            TankDataUpdatedCommand = new DelegateCommand<Infragistics.Windows.DataPresenter.Events.CellUpdatedEventArgs>((e) =>
             {
                 if (e != null && e.Record != null && e.Record.DataItem is YZPoint)
                 {
                     var item = e.Record.DataItem as YZPoint;
                     // An edit counts as a clear when the edited field is YValue or ZValue, it now
                     // has no value, and its Old value had one.
                     bool isYValueCleared = item as YZPoint != null && e.Field.Name == "YValue" && !item.YValue.HasValue && item.OldYValue.HasValue;
                     bool isZValueCleared = item as YZPoint != null && e.Field.Name == "ZValue" && !item.ZValue.HasValue && item.OldZValue.HasValue;
                     // A tank data row is appended after every YZPoint edit except a clear, so
                     // emptying a cell does not add a row.
                     if (!(isYValueCleared | isZValueCleared))
                     {
                         AddTankDataRow();
                     }
                 }
             });
            LinkAllTanksCommand = new DelegateCommand(() =>
            {
                foreach (DTSTankData logicalTank in TankDataFe.Tanks)
                {
                    // Only tanks without a LogicalComponentID are reset; tanks that already have
                    // one keep their data.
                    if (logicalTank.LogicalComponentID == null)
                    {
                        logicalTank.FileName = TankDataFe.Material.FileName;
                        logicalTank.MatLength = TankDataFe.Material.Length;
                        // Each reset tank gets its own list built from FrameRanges and a fresh
                        // Guid. It also gets two separate default template shapes, one for Shape
                        // and one for ShellShape.
                        logicalTank.NodeIds = FrameRanges.ToList();
                        logicalTank.ID = Guid.NewGuid();
                        logicalTank.IsEnabled = false;
                        logicalTank.IsDiameterTypeTank = false;
                        logicalTank.Shape = CreateDefaultTemplateShape();
                        logicalTank.ShellShape = CreateDefaultTemplateShape();
                        logicalTank.GlobalY = null;
                        logicalTank.GlobalZ = null;
                    }
                }
            });
            CombineProfileCommand = new DelegateCommand(() =>
            {
                // Combining needs an open shape, a selected shell and at least three points in
                // both. Each failed check shows a message and returns before CombineShapes runs.
                if (IsShapeClosed(SelectedShape))
                {
                    m_dialogService.ShowMessageBox("Combine Operation", "The Selected shape is already closed.", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                    return;
                }
                if (SelectedShell == null)
                {
                    m_dialogService.ShowMessageBox("Combine Operation", "Please select a Shell for combine operation.", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                    return;
                }
                if (SelectedShell.Coordinates.Count < 3 || SelectedShape.Coordinates.Count < 3)
                {
                    m_dialogService.ShowMessageBox("Combine Operation", "Either the Selected Shell or the Selected Shape have less than 3 points.", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                    return;
                }
                CombineShapes();
            });

            CloseShapeCommand = new DelegateCommand(() =>
            {
                // The flag is set before CloseShapeButtonClick and is not reset here.
                m_isViewClosing = true;
                CloseShapeButtonClick();
                // The warning is informational only; HandleOnModuleClose runs whether or not every
                // tank has a shape.
                if (TankDataFe != null && !TankDataFe.All(t => (t.Shape != null)))
                {
                    m_dialogService.ShowMessageBox("Define Trans. Sections", "One or more sections in the Tank Definition Tab are missing Valid Shape or the sections do not cover the entire range!", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                }
                HandleOnModuleClose();
            });

            CloseGapShapeCommand = new DelegateCommand(() =>
            {
                if (SelectedShell != null && SelectedShape != null && SelectedShape.IsClosed.Value == false)
                {
                    // A shell with fewer than three points still lets the gap close, after a
                    // message saying it won't be combined. Either path calls
                    // CloseGapShapeButtonClick exactly once.
                    if(SelectedShell.Coordinates.Count < 3)
                    {
                        m_dialogService.ShowMessageBox("Combine Operation", "The selected shell has less than 3 points, it won't be used for Combine Operation.", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                        CloseGapShapeButtonClick();
                        return;
                    }
                    CloseGapShapeButtonClick();
                }
            });
        }
        private bool CanPickNodesForEnterMethod(object arg)
        {
            return IsPickNodesEnabled;
        }

        private void RFNChangedOnEnterMethod(object e)
        {
            // When a frame number is present, it is validated and applied. When it is absent, the
            // YZ coordinates are restored and RFNChangedMethod refreshes the view.
            if (SelectedShape.RefFrameNumber.Data.HasValue)
            {
                int refFrame = SelectedShape.RefFrameNumber.Data.Value;
                // The bounds are inclusive. With a minimum of 0 and a maximum of 200, 200 is
                // accepted and 201 is rejected.
                if (refFrame < m_MinFrame.FrameNumber || refFrame > m_MaxFrame.FrameNumber)
                {
                    string message = string.Format("The Reference Frame Number is out of FE Model bounds. It can be between {0} and {1}", m_MinFrame.FrameNumber, m_MaxFrame.FrameNumber);
                    m_dialogService.ShowMessageBox("Frame Number", message, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                    return;
                }

                try
                {
                    // The counter is incremented before the lookup, so it also counts attempts
                    // that then fail.
                    m_pickNodesClick++;
                    // First throws when no frame row has this number, for instance a gap in the
                    // numbering inside the bounds. The catch below turns that into the valid-frame
                    // message.
                    double componentLocationX = m_FEModelModelData.FrameTableModelData.First(f => f.FrameNumber == refFrame).LocationX;
                    ReferenceFrame = refFrame;
                    FrameLocX = componentLocationX;
                    // These calls run in a fixed order after ReferenceFrame and FrameLocX are set.
                    // An exception in any of them skips the rest and shows the same frame-number
                    // message.
                    RFNChangedMethod();
                    CombineShellXAndShapeYorZ();
                    EvaluateTankData();
                    FillShellCoordinates(componentLocationX);
                }
                catch (Exception e3)
                {
                    m_dialogService.ShowMessageBox("Frame Number", "Please Enter a valid Frame Number", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                }
            }
            else
            {
                RestoreYZCoordinates();
                RFNChangedMethod();
            }
        }

        private bool CanPickNodes()
        {
            // RFNChange is executable only with a selected shape that has a reference frame
            // number. Prism re-evaluates this only when CanExecuteChanged is raised.
            return SelectedShape != null && SelectedShape.RefFrameNumber.Data.HasValue;
        }
    }
}
