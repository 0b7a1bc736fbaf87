/*
 * Handles the edit events of a shape library grid and of the YZ point grid for the selected shape.
 * It decides whether point rows may be inserted or deleted, checks shape-name and coordinate
 * edits, and switches the selected shape. Each handler gets its event args as an object, casts
 * them, and returns at once if the cast fails. The handlers only ever set Cancel to false, so the
 * value the grid supplied stays unless a rule below allows the action. They share SelectedShape,
 * SelectedShapePointIndex and PasteDataType.
 */
using System;
using System.Data;
using Csrs.Common;
using Csrs.Common.Base;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Events;
using Csrs.DataModel.Entities;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class DefineTransSectionViewModel : BaseViewModel
    {
        #region Methods
        private void OnCanInsertYZPoints(object param)
        {
            CsrsRowInsertingEventArgs args = param as CsrsRowInsertingEventArgs;
            if (args == null) return;

            // Insertion is allowed only next to an incomplete point (one missing Y or Z). For
            // example, with 3 points and point 2 incomplete, After at index 2 or index 1 is
            // allowed, and Before at index 3 would be too. Replace needs the target row itself to
            // be incomplete. The first test reads ShapePoints[args.Index] before anything else, so
            // the index must be in range.
            if (!IsShapeYZPointValid(SelectedShape.ShapePoints[args.Index])
                && args.GridInsertMode == EnumInsert.Replace)
                args.Cancel = false;
            else if (
                args.Index == SelectedShape.ShapePoints.Count - 1 && !IsShapeYZPointValid(SelectedShape.ShapePoints[args.Index])
                && args.GridInsertMode == EnumInsert.After)
            {
                args.Cancel = false;                    
                return;
            }
            else if (args.Index == 0 && !IsShapeYZPointValid(SelectedShape.ShapePoints[args.Index])
                && args.GridInsertMode == EnumInsert.Before)
            {
                args.Cancel = false;                    
                return;
            }
            else if ( (args.Index > 0 && !IsShapeYZPointValid(SelectedShape.ShapePoints[args.Index - 1]))
                && args.GridInsertMode == EnumInsert.Before)
            {
                args.Cancel = false;                    
                return;
            }
            else if ( (args.Index < SelectedShape.ShapePoints.Count - 1 && !IsShapeYZPointValid(SelectedShape.ShapePoints[args.Index + 1]))
                && args.GridInsertMode == EnumInsert.After)
            {
                args.Cancel = false;                    
                return;
            }
        }

        private void OnCanDeleteYZPoints(object param)
        {
            CsrsRowDeletingEventArgs args = param as CsrsRowDeletingEventArgs;

            if (args == null) return;

            // Deletion is allowed only when CanDeleteShapePoints is true.
            if (CanDeleteShapePoints)
            {
                args.Cancel = false;
            }

        }


        private void OnShapeGridValueChanged(object param)
        {
            ShapeDefinition _shape;
            
            CsrsCellValueChangedArgs args = param as CsrsCellValueChangedArgs;

            if (args == null) return;

            _shape = args.RowData as ShapeDefinition;

            string propertyName = args.Name;
            if (propertyName.Equals("ShapeName"))
            {
                // The edited shape is already in the library under its new name, so a count above
                // 1 means some other shape has that name. Two shapes named "A" give a count of 2.
                // Shapes with empty names are left out of the count.
                bool isSameShapeNameExists = Shape.ShapeLibrary.Where<ShapeDefinition>(p => !string.IsNullOrEmpty(p.ShapeName.Data)).Where(p => p.ShapeName.Data == _shape.ShapeName.Data).Count<ShapeDefinition>() > 1;
                
                // A name cleared to empty is put back to its previous value instead of being kept.
                if (string.IsNullOrEmpty(_shape.ShapeName.Data))
                    _shape.ShapeName.SetData(_shape.ShapeName.PreviousData);
                else
                {
                    if (isSameShapeNameExists)
                    {
                        m_dialogService.ShowMessage("Shape Name", string.Format("A shape with the name {0} already exsist. Please enter a unique ShapeName", SelectedShapeName), MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                        // After the warning, the duplicate name is cleared. This leaves the shape
                        // unnamed, so IsShapeDefintionValid fails for it until a new name is
                        // entered.
                        _shape.ShapeName.SetData(string.Empty);
                    }
                    else
                    {
                        if (IsShapeDefintionValid(SelectedShape) && IsShapeLibraryChanged)
                        {
                            // The refresh is queued on the current dispatcher, so it runs after
                            // this change handler returns rather than in the middle of it.
                            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke((Action)(() =>
                            { 
                                RefreshShapeLibrary(); 
                            }), new object[0]);
                        }

                        ComputeShapeProperties();
                    }
                }
            }
            else if (propertyName.Equals("IsShell"))
            {
                // Changing IsShell changes which point properties are read-only.
                SetShapePointPropertyAsReadOnly();
            }
        }

        private void OnShapePointValueChanged(object param)
        {
            CsrsCellValueChangedArgs args = param as CsrsCellValueChangedArgs;

            if (args == null) return;
            // The edited point is taken from SelectedShapePointIndex, not from the row given in
            // the args.
            YZPoint shapePoint = SelectedShape.ShapePoints[SelectedShapePointIndex];
            int index = -1;
            if (args.Name.Equals("Y"))
            {
                // Clearing a coordinate restores its previous value, so an edit can't leave a
                // point without Y.
                if (!shapePoint.Y.Data.HasValue)
                {
                    shapePoint.Y.Data = shapePoint.Y.PreviousData;
                }
            }
            else if (args.Name.Equals("Z"))
            {
                if (!shapePoint.Z.Data.HasValue)
                {
                    shapePoint.Z.Data = shapePoint.Z.PreviousData;
                }
            }
            // Properties are recomputed only when both the edited point and the whole shape are
            // valid.
            if (IsShapeYZPointValid(shapePoint) && IsSelectedShapeValid())
            {
                SelectedShape.ComputeProperties();
                
                // Outside a paste, the selection moves to the last point. During a paste, index
                // stays -1, so the selection is left alone.
                if (!PasteDataType.Equals("Paste"))
                {
                    SelectedShapePointIndex = SelectedShape.ShapePoints.Count - 1;
                    index = SelectedShapePointIndex;
                }
            }
            if (index >= 0 && !PasteDataType.Equals("Paste"))
            {
                // Setting the selection to null before assigning the new list gives the property
                // two separate new values, even when the index is the same as before.
                SelectedShapePoints = null;
                SelectedShapePoints = new List<object> {index};
            }

            if (!SelectedShape.RefFrameNumber.Data.HasValue)
                SetYZPointDeletedEvent();
        }

        private bool IsShapeDefintionValid(ShapeDefinition oShape)
        {
            return oShape != null && !string.IsNullOrEmpty(oShape.ShapeName.Data);
        }

        private bool IsShapeYZPointValid(YZPoint oShapePoint)
        {
            return oShapePoint != null && oShapePoint.Y.Data.HasValue && oShapePoint.Z.Data.HasValue;
        }

        private void OnShapeSelected(object param)
        {
            // A negative index means no shape is selected. Selection changes are ignored while the
            // view is closing.
            if (SelectedShapeIndex < 0 || m_isViewClosing) return;

            ShapeDefinition sel_shape = Shape.ShapeLibrary[SelectedShapeIndex];

            // The shape is reloaded only when the selected ID really changes. Selecting the same
            // shape just recomputes its properties at the end.
            if (SelectedShape == null || (SelectedShape != null && SelectedShape.ShapeId != sel_shape.ShapeId))
            {
                //Save Shape Details
                SaveTransSectionShapes();

                SelectedShape = Shape.ShapeLibrary[SelectedShapeIndex];

                //Retrieve the shape details
                RetriveTransSectionShapes();
                

                // With no points this index becomes -1.
                SelectedShapePointIndex = SelectedShape.ShapePoints.Count - 1;

                // A shape counts as blank when it has no name, has no point list, or holds a
                // single point with neither coordinate set.
                if (!IsShapeDefintionValid(SelectedShape) || SelectedShape.ShapePoints == null || (SelectedShape.ShapePoints.Count == 1 && SelectedShape.ShapePoints.All<YZPoint>(p => !p.Y.Data.HasValue && !p.Z.Data.HasValue)))
                {
                    ResetTransSectionPropertyValues();

                    int? refFrameNo = null;

                    // The reference frame is kept only for a shape whose name is not null.
                    // Otherwise it is cleared.
                    if (SelectedShape.ShapeName.Data != null)
                        refFrameNo = SelectedShape.RefFrameNumber.Data;

                    if (!refFrameNo.HasValue)
                        SelectedShape.RefFrameNumber.Data = null;
                }

                if (!SelectedShape.RefFrameNumber.Data.HasValue)
                {
                    // A value of -1 in m_previousRFN means there is no earlier frame to reuse. If
                    // no frame matches the number, First throws.
                    if (m_previousRFN != -1)
                    {
                        SelectedShape.RefFrameNumber.Data = new int?(m_previousRFN);
                        double frameLocation = m_FEModelModelData.FrameTableModelData.Where<FrameLocation>(item => item.FrameNo == m_previousRFN).First<FrameLocation>().XLocation;
                        RefFrameNumber = m_previousRFN;
                        FrameLocation = frameLocation;
                    }
                }
                else
                {
                    int refFrameNumber = SelectedShape.RefFrameNumber.Data.Value;
                    double frameLocation = m_FEModelModelData.FrameTableModelData.Where<FrameLocation>(item => item.FrameNo == refFrameNumber).First<FrameLocation>().XLocation;
                    RefFrameNumber = refFrameNumber;
                    FrameLocation = frameLocation;
                }

                
                // The collections are reset and the point grid is rebuilt only after the new shape
                // and its frame are set.
                ResetTransSectionObservableCollection();
                UpdateShapePointGrid();
            }

            // Runs on every selection, whether the shape changed or not.
            ComputeShapeProperties();
        }
        #endregion

        #region Helper methods

        private void RemoveEmptyRowsInShape()
        {
            if (Shape != null && Shape.ShapeLibrary != null)
            {
                // Points with neither Y nor Z set are collected first and removed afterwards.
                // Removing them while enumerating ShapePoints would change the collection in the
                // middle of the loop. A point with only one coordinate set is kept.
                List<YZPoint> temporaryShapePointsList = new List<YZPoint>();

                foreach (ShapeDefinition oShape in Shape.ShapeLibrary)
                {
                    if(oShape != null && oShape.ShapePoints != null)
                    {
                        temporaryShapePointsList = oShape.ShapePoints.Where(p =>
                                (!(p.Y.Data.HasValue)  && !(p.Z.Data.HasValue))
                                   ).ToList<YZPoint>();

                        if(temporaryShapePointsList != null && temporaryShapePointsList.Count > 0 )
                        {
                            foreach(YZPoint oPoint in temporaryShapePointsList)
                            {
                                oShape.ShapePoints.Remove(oPoint);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
