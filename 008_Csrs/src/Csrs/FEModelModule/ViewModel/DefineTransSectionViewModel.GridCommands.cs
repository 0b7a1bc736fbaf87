/*
 * Handles row insertion, deletion and selection for a grid of shape definitions and a grid of the
 * selected shape's Y/Z points. IntializeShapeMembers binds the public commands to private
 * handlers. The grid passes CsrsRowInsertingEventArgs or CsrsRowDeletingEventArgs; each handler
 * clears Cancel, edits m_ShapeDefinitionModel.ShapeDefinitions or SelectedShapeData.YZPoints, and
 * then sets the selection indices or SelectedResult. ExecuteCommandName is shared state: deletes
 * act only while it is "Delete" and reset it, and "Paste" changes how a point insert picks its
 * selection. Selection changes that must follow the grid's own update are queued on the current
 * dispatcher.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Stage2 = Csrs.Stage2.Common;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Xceed.Wpf.Toolkit;
using Infragistics.Windows.DataPresenter.Events;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Common;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class DefineTransSectionViewModel : BaseViewModel
    {
        #region Propeties
        // <summary>
        // Holds the Shape Grid last selected row index
        // </summary>
        public int SelectedShapeIndex
        {
            get { return m_selectedShapeIndex; }
            set
            {
                // Every assignment, even of an unchanged index, calls OnShapeSelected(null) after
                // the change notification, so setting this property is how the handlers below move
                // the shape selection.
                m_selectedShapeIndex = value;
                base.RaisePropertyChanged("SelectedShapeIndex");
                OnShapeSelected(null);
            }
        }

        // <summary>
        // Holds the Y/Z point grid last selected row index
        // </summary>
        public int SelectedYZPointIndex
        {
            get { return m_selectedYZPointIndex; }
            set
            {
                m_selectedYZPointIndex = value;
                base.RaisePropertyChanged("SelectedYZPointIndex");
            }
        }

        // <summary>
        // Holds the selected tab index for the view Properties window.
        // </summary>
        public int SelectedTabIndex
        {
            get { return m_iSelectedTabIndex; }
            set
            {
                m_iSelectedTabIndex = value;
                base.RaisePropertyChanged("SelectedTabIndex");
                // RaiseCanExecuteChanged runs after the notification on every tab change.
                RaiseCanExecuteChanged();
            }
        }

        // <summary>
        // Holds the Y/Z points and in this case we don't need look the data source always take the selected shape Y/Z points.
        // </summary>
        public object SelectedYZPoints
        {
            get { return m_selectedYZPoints; }
            set
            {
                m_selectedYZPoints = value;
                base.RaisePropertyChanged("SelectedYZPoints");
            }
        }

        // <summary>
        // Treate Point grid enablement.
        // </summary>
        public bool PointsGridEnable
        {
            get { return m_bPointsGridEnable; }
            set
            {
                m_bPointsGridEnable = value;
                base.RaisePropertyChanged("PointsGridEnable");
            }
        }

        // <summary>
        // Treat Combine button enablement.
        // </summary>
        public bool IsCombineEnable
        {
            get { return m_bIsCombineEnable; }
            set
            {
                m_bIsCombineEnable = value;
                base.RaisePropertyChanged("IsCombineEnable");
            }
        }


        // <summary>
        // Holds execute command name either Copy,Cut or Delete
        // </summary>
        public string ExecuteCommandName
        {
            // OnDeletingShape and OnDeletingYZPoints act only while this equals "Delete" and set
            // it to empty, and OnInsertingYZPoint compares it with "Paste".
            get { return m_executeCommandName; }
            set
            {
                m_executeCommandName = value;
                base.RaisePropertyChanged("ExecuteCommandName");
            }
        }

        // <summary>
        // To Show context menu for the Y/Z point grid.
        // </summary>
        public GridContextMenu ShowPointContextMenu
        {
            get { return m_ShowContextMenu; }
            set
            {
                m_ShowContextMenu = value;
                base.RaisePropertyChanged("ShowPointContextMenu");
            }
        }
        #endregion Propeties

        #region Commands
        /// <summary>
        /// These auto-properties raise no change notification, so each stays null until
        /// IntializeShapeMembers assigns it, and a binding that read it earlier keeps the null.
        /// </summary>
        public DelegateCommand<object> InsertingShape { get; set; }
        public DelegateCommand<object> DeletingShape { get; set; }
        public DelegateCommand<object> CanInsertShape { get; set; }
        public DelegateCommand<object> ShapeGridValueChnages { get; set; }
        public DelegateCommand<object> ShapePointValueChanges { get; set; }
        public DelegateCommand<object> ShapeSelected { get; set; }
        public DelegateCommand<object> CanInsertYZPoints { get; set; }
        public DelegateCommand<object> CanDeleteYZPoints { get; set; }
        public DelegateCommand<object> InsertingYZPoints { get; set; }
        public DelegateCommand<object> DeletingYZPoints { get; set; }
        #endregion Commands

        #region Methods
        // <summary>
        // Handles an error reported by the patron.
        // </summary>
        private void HandleErrorFromPatron(Stage2.Common.MessageEventArgs args)
        {
        }

        // <summary>
        // Determines true when the shape is used by any tank.
        // </summary>
        private bool IsShapeUsed(ShapeDefinition deletedShape)
        {
            // A tank data record whose first and second shapes both match adds its DTSID twice;
            // only whether the list is non-empty matters. A null deletedShape never matches, so
            // the result is then false, and tanks with null TankData are skipped.
            List<Guid> usingTankIds = new List<Guid>();
            foreach (TankDefinition tank in TankDetectionModel.Instance.TankDefinitions)
            {
                if (tank.TankData != null)
                {
                    foreach (DTSTankData tankData in tank.TankData)
                    {
                        if (tankData.FirstShape != null && deletedShape != null
                            && tankData.FirstShape.ID == deletedShape.ID)
                        {
                            usingTankIds.Add(tankData.DTSID.Value);
                        }
                        if (tankData.SecondShape != null && deletedShape != null
                            && tankData.SecondShape.ID == deletedShape.ID)
                        {
                            usingTankIds.Add(tankData.DTSID.Value);
                        }
                    }
                }
            }
            return usingTankIds.Count > 0;
        }

        // <summary>
        // This method wiil helps to intialize the shape model and commands.
        // </summary>
        private void IntializeShapeMembers()
        {
            InsertingShape = new DelegateCommand<object>(OnInsertingShape);
            // CanInsertShape is an executed command like the others, not a CanExecute predicate;
            // its handler works by clearing Cancel on the event args.
            CanInsertShape = new DelegateCommand<object>(OnCanInsertShape);
            ShapeGridValueChnages = new DelegateCommand<object>(OnShapeGridValueChanged);
            ShapeSelected = new DelegateCommand<object>(OnShapeSelected);
            DeletingShape = new DelegateCommand<object>(OnDeletingShape);
            ShapePointValueChanges = new DelegateCommand<object>(OnShapePointValueChanged);
            CanInsertYZPoints = new DelegateCommand<object>(OnCanInsertYZPoints);
            CanDeleteYZPoints = new DelegateCommand<object>(OnCanDeleteYZPoints);
            InsertingYZPoints = new DelegateCommand<object>(OnInsertingYZPoint);
            DeletingYZPoints = new DelegateCommand<object>(OnDeletingYZPoints);
            // SelectedResult must already be a list here, because the work that OnInsertingShape
            // queues calls Clear on it.
            SelectedResult = new List<object>();
            AttachStage2PresentationEvents();
            AddPropagateStage2Events();
        }

        // <summary>
        // This method will raise when inserting a shape from gird.
        // </summary>
        private void OnInsertingShape(object param)
        {
            int shapeindex = -1;

            CsrsRowInsertingEventArgs e = param as CsrsRowInsertingEventArgs;
            if (e == null)
                return;

            e.Cancel = false;


            // Before inserts at the clicked row and any other type one row below it: InsertIndex 3
            // with After gives shapeindex 4.
            shapeindex = e.InsertType == EnumInsert.Before ? e.InsertIndex : e.InsertIndex + 1;
            // The first row with a null or empty ShapeName is the blank entry row; it is moved to
            // the insert position rather than adding another blank shape.
            var emptyrecord = m_ShapeDefinitionModel.ShapeDefinitions.FirstOrDefault(p => string.IsNullOrEmpty(p.ShapeName));
            if (emptyrecord != null)
            {
                // Example: [A, blank, B, C, D], inserting after C (index 3) gives 4; the blank at
                // index 1 lies before it, so 3; removal leaves [A, B, C, D] and the insert yields
                // [A, B, C, blank, D].
                if (m_ShapeDefinitionModel.ShapeDefinitions.IndexOf(emptyrecord) < shapeindex)
                    shapeindex--;
                m_ShapeDefinitionModel.ShapeDefinitions.Remove(emptyrecord);
            }
            else
            {
                emptyrecord = new ShapeDefinition();
            }
            // Insert throws if shapeindex is beyond Count; after removing the blank record the
            // list is one shorter, so shapeindex was moved down when the blank row sat before
            // that position.
            m_ShapeDefinitionModel.ShapeDefinitions.Insert(shapeindex, emptyrecord);

            // Queued on the current thread's dispatcher so the selection runs after the grid
            // finishes this insert; the lambda captures the final shapeindex.
            Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
            {
                if (m_ShapeDefinitionModel != null


                    && m_ShapeDefinitionModel.ShapeDefinitions.Count > 0)
                {

                    SelectedResult.Clear();

                    // Setting the index triggers OnShapeSelected for the inserted row after
                    // SelectedResult was emptied.
                    SelectedShapeIndex = shapeindex;
                }

            }));
        }

        // <summary>
        // This method will raise when Deleting a shape from gird.
        // </summary>
        private void OnDeletingShape(object param)
        {
            CsrsRowDeletingEventArgs e = param as CsrsRowDeletingEventArgs;

            if (e == null)
                return;

            e.Cancel = false;

            // Ignored unless the Delete command named itself; clearing the name at once makes any
            // further deleting event for the same action do nothing.
            if (ExecuteCommandName == "Delete")
            {
                ExecuteCommandName = string.Empty;
                // A false result from FillRowSelectedEvent or a negative selection ends the
                // handler with every shape kept.
                if (!FillRowSelectedEvent(e, 0) || SelectedShapeIndex < 0)
                    return;

                // Saved before the removal so the same position can be reselected afterwards.
                int ShapeIndex = SelectedShapeIndex;
                // The list only ever holds the selected shape, so the loop below runs once.
                List<object> deletedRows = new List<object>() { m_ShapeDefinitionModel.ShapeDefinitions[SelectedShapeIndex] };
                ShapeDefinition deletedShape = null;

                if (deletedRows != null && deletedRows.Count > 0)
                {
                    foreach (var item in deletedRows)
                    {
                        deletedShape = item as ShapeDefinition;
                        if (deletedShape != null)
                        {
                            // The shape's points and combined-point selection are cleared before
                            // it leaves the collection; physical coordinates, dimension labels and
                            // the configurator are then refreshed.
                            deletedShape.YZPoints.Clear();
                            deletedShape.CombinedYZPoints.SelectedIndex = null;
                            m_ShapeDefinitionModel.ShapeDefinitions.Remove(deletedShape);
                        }
                        GetPhysicalCoordinates();
                        RefreshDimensionLabels();
                        RaiseResetConfiguratorEvent();
                    }
                }

                // Example: deleting index 4 of five shapes with SelectedShapeIndex still 4 leaves
                // four, 4 > 4 fails, so index 3 is selected; deleting index 2 reselects 2, now the
                // shape that moved up.
                if (m_ShapeDefinitionModel.ShapeDefinitions.Count == 0)
                {
                    // With no shapes left, the Stage 2 presentation events are attached again and
                    // selection returns to 0.
                    AttachStage2PresentationEvents();
                    SelectedShapeIndex = 0;


                }
                else if (m_ShapeDefinitionModel.ShapeDefinitions.Count > SelectedShapeIndex)
                {
                    SelectedShapeIndex = ShapeIndex;


                }
                else
                {
                    SelectedShapeIndex = m_ShapeDefinitionModel.ShapeDefinitions.Count - 1;
                }
            }

        }

        // <summary>
        // This method will raise when Deleting a Point from gird.
        // </summary>
        private void OnDeletingYZPoints(object param)
        {

            CsrsRowDeletingEventArgs e = param as CsrsRowDeletingEventArgs;
            if (e == null)
            {
                return;
            }

            e.Cancel = false;

            // Same "Delete" gate as the shape grid; the name is cleared before anything is
            // removed.
            if (ExecuteCommandName == "Delete")
            {
                ExecuteCommandName = string.Empty;
                // FillRowSelectedEvent receives the current Y/Z point row index; a false result
                // leaves every point in place.
                if (!FillRowSelectedEvent(e, SelectedYZPointIndex))
                    return;
                // e.Rows is read as a List<object> of the point rows chosen for deletion.
                List<object> selectedrow = e.Rows as List<object>;


                YZPoint deletedPoint = null;

                foreach (var item in selectedrow)
                {
                    deletedPoint = item as YZPoint;
                    if (deletedPoint != null)
                    {
                        // Renumbering and refreshing follow each single removal, so a multi-row
                        // delete repeats them for every point.
                        SelectedShapeData.YZPoints.Remove(deletedPoint);
                        RenumberYZPoints();
                        RefreshShapePoints();
                    }
                }


                // With no points left or the grid disabled, the grid reset is queued until after
                // the grid finishes the delete.
                if ((SelectedShapeData != null && SelectedShapeData.YZPoints.Count == 0) ||
                   IsPointsGridDisabled())
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
                {
                    ResetPointsGrid();


                }));
                }
                ExecuteCommandName = string.Empty;

            }
        }
        // <summary>
        // This method will raise when Inserting a Point to gird.
        // </summary>
        private void OnInsertingYZPoint(object param)
        {
            CsrsRowInsertingEventArgs e = param as CsrsRowInsertingEventArgs;
            if (e == null)
            {
                return;
            }

            int PointIndex = -1;
            e.Cancel = false;

            // When the points grid is disabled or a paste is running, the blank point is not
            // moved; a non-paste insert then selects the last row, e.g. with five points
            // SelectedYZPointIndex becomes 4.
            if (IsPointsGridDisabled() || ExecuteCommandName.Equals("Paste"))
            {
                SelectedShapeData.ClearSelectedYZPoints();
                if (!ExecuteCommandName.Equals("Paste"))
                {
                    SelectedYZPointIndex = SelectedShapeData.YZPoints.Count - 1;

                    PointIndex = SelectedYZPointIndex;
                }
            }
            else
            {
                // The blank point has neither Y nor Z; it is moved to the requested index.
                // Example: [P1, P2, blank] with InsertIndex 1 becomes [P1, blank, P2] and
                // PointIndex is 1. With no blank point PointIndex stays -1.
                YZPoint newPoint = SelectedShapeData.YZPoints.FirstOrDefault(p => !p.Y.HasValue && !p.Z.HasValue);
                if (newPoint != null)
                {
                    SelectedShapeData.YZPoints.Remove(newPoint);
                    SelectedShapeData.YZPoints.Insert(e.InsertIndex, newPoint);
                    PointIndex = e.InsertIndex;
                }

            }
            // Paste leaves the selection alone; otherwise SelectedResult is replaced by a fresh
            // list holding only the new row index.
            if (PointIndex >= 0 && !ExecuteCommandName.Equals("Paste"))
            {
                SelectedResult = null;
                SelectedResult = new List<object>() { PointIndex };
            }
        }


        // <summary>
        // This method will raise to check whether Inserting a shaped from grid  is allowed or not.
        // </summary>
        private void OnCanInsertShape(object param)
        {
            CsrsRowInsertingEventArgs e = param as CsrsRowInsertingEventArgs;

            if (e == null)
            {
                return;
            }

            // Each check tests a shape beside the new row with IsShapeInsertValid and clears
            // Cancel when that shape fails; Cancel is never set true here, so otherwise e keeps
            // its incoming value. InsertIndex is used directly as a list index and must lie within
            // ShapeDefinitions. Append tests the row at InsertIndex and does not return, but the
            // later checks need Before or After.
            if (!IsShapeInsertValid(m_ShapeDefinitionModel.ShapeDefinitions[e.InsertIndex])
                && e.InsertType == EnumInsert.Append)
            {
                e.Cancel = false;
            }

            // After on the last row tests that row itself, since no row follows it.
            if (e.InsertIndex == m_ShapeDefinitionModel.ShapeDefinitions.Count - 1 && !IsShapeInsertValid(m_ShapeDefinitionModel.ShapeDefinitions[e.InsertIndex])
                && e.InsertType == EnumInsert.After)
            {
                e.Cancel = false;
                return;
            }


            // Before on the first row tests that row itself, since no row precedes it.
            if (e.InsertIndex == 0 && !IsShapeInsertValid(m_ShapeDefinitionModel.ShapeDefinitions[e.InsertIndex])
                && e.InsertType == EnumInsert.Before)
            {

                e.Cancel = false;
                return;
            }


            // Before on a later row tests the row above: InsertIndex 2 tests ShapeDefinitions[1].
            if (e.InsertIndex > 0 && !IsShapeInsertValid(m_ShapeDefinitionModel.ShapeDefinitions[e.InsertIndex - 1])
                && e.InsertType == EnumInsert.Before)
            {
                e.Cancel = false;
                return;
            }


            // After on a row that is not last tests the row below: InsertIndex 2 tests
            // ShapeDefinitions[3].
            if (e.InsertIndex < m_ShapeDefinitionModel.ShapeDefinitions.Count - 1
                && !IsShapeInsertValid(m_ShapeDefinitionModel.ShapeDefinitions[e.InsertIndex + 1])
                && e.InsertType == EnumInsert.After)
            {
                e.Cancel = false;
                return;
            }
        }
        #endregion Methods

    }
}
