/*
 * Validates and tidies the shape grid and the YZ-point grid: it drops rows that fail IsValidShape
 * or IsValidYZPoint, decides whether a new shape or point row may be added, and sets whether the
 * point grid and its buttons are usable. Each add method runs its check first, and the check
 * refuses while a blank row (a shape with no name, or a point with neither coordinate) is present.
 * Deleting a shape first searches tank data for StartShape or EndShape references to it and either
 * refuses with the referencing tank names or asks for confirmation. The methods share ShapeData,
 * SelectedShape and SelectedShapeIndex with the rest of the class.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Infragistics.Collections;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Collections;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class DefineTransSectionViewModel : BaseViewModel
    {
        private void RemoveInvalidShapeRows()
        {
            if (ShapeData == null || ShapeData.ShapeDefinitions == null)
            {
                return;
            }

            // Invalid rows are gathered first and removed after the loop, because removing from
            // ShapeDefinitions while enumerating it would break the foreach.
            List<ShapeDefinition> invalidShapes = new List<ShapeDefinition>();
            foreach (ShapeDefinition shape in ShapeData.ShapeDefinitions)
            {
                // The count is taken before any removal, so a lone invalid shape is kept, while
                // with two or more shapes every invalid one is collected.
                if (!IsValidShape(shape) && ShapeData.ShapeDefinitions.Count > 1)
                {
                    invalidShapes.Add(shape);
                }
            }
            invalidShapes.ForEach(item => ShapeData.ShapeDefinitions.Remove(item));
        }

        private void RemoveInvalidYZPointRow()
        {
            if (SelectedShape == null || SelectedShape.YZPoints == null)
            {
                return;
            }

            List<YZPoint> invalidPoints = new List<YZPoint>();
            foreach (YZPoint point in SelectedShape.YZPoints)
            {
                // Same rule as for shapes: a single remaining point stays even when it is invalid,
                // so the grid is not left empty by this method.
                if (!IsValidYZPoint(point) && SelectedShape.YZPoints.Count > 1)
                {
                    invalidPoints.Add(point);
                }
            }
            invalidPoints.ForEach(yzPoint => SelectedShape.YZPoints.Remove(yzPoint));
        }

        /// <summary>
        /// Unlike RemoveInvalidYZPointRow, this goes over every shape and has no keep-one rule, so
        /// a shape can end up with no points.
        /// </summary>
        private void RemoveInvalidYZPointRows()
        {
            if (ShapeData == null || ShapeData.ShapeDefinitions == null)
            {
                return;
            }

            // The list is declared outside the shape loop, so points gathered for earlier shapes
            // are still in it when later shapes are processed.
            List<YZPoint> invalidPoints = new List<YZPoint>();
            foreach (ShapeDefinition item in ShapeData.ShapeDefinitions)
            {
                foreach (YZPoint point in item.YZPoints)
                {
                    if (!IsValidYZPoint(point))
                    {
                        invalidPoints.Add(point);
                    }
                }
                invalidPoints.ForEach(yzPoint => item.YZPoints.Remove(yzPoint));
            }
        }

        private void SetPointGridActive()
        {
            // The index is checked against both -1 and the count before indexing, so a stale
            // selection leaves the flags unchanged instead of throwing.
            if (ShapeData != null && ShapeData.ShapeDefinitions != null && SelectedShapeIndex != -1 && ShapeData.ShapeDefinitions.Count > SelectedShapeIndex)
            {
                IsPointGridActive = IsValidShape(ShapeData.ShapeDefinitions[SelectedShapeIndex]) && !IsReadOnly;
                // Predefined shapes allow editing and deleting points when the grid is active, but
                // not adding them.
                IsAddPointEnabled = IsPointGridActive && !SelectedShape.IsPredefined && !IsReadOnly;
                IsDeletePointEnabled = IsPointGridActive && !IsReadOnly;
                RefreshCommands();
            }
        }

        private bool CheckShapeUsed()
        {
            bool isUsed = false;
            if (m_tankDefintion != null && m_tankDefintion.TankDefinitions != null)
            {
                IEnumerable<TankDefinition> tanksWithData = m_tankDefintion.TankDefinitions.Where(p => p.DTSTankDataList != null);
                // A shape ID of 0 is never treated as present in ShapeDefinitionList, so for such
                // a shape the method returns false.
                bool shapeExists = SelectedShape != null && ShapeDefinitionList.Any(p => p.ShapeID != 0 && p.ShapeID == SelectedShape.ShapeID);

                if ((tanksWithData != null && tanksWithData.Count() > 0) && shapeExists)
                {
                    IEnumerable<DTSTankData> usedTankData = from item in tanksWithData
                                                            from itemTD in item.DTSTankDataList
                                                            where (itemTD.StartShape != null && itemTD.StartShape.ShapeID != 0 && ShapeDefinitionList.Any(p => p.ShapeID == itemTD.StartShape.ShapeID))
                                                               || (itemTD.EndShape != null && itemTD.EndShape.ShapeID != 0 && ShapeDefinitionList.Any(p => p.ShapeID == itemTD.EndShape.ShapeID))
                                                            select itemTD;

                    if (usedTankData != null && usedTankData.Count() > 0 && SelectedShape != null)
                    {
                        // Returns true only if a start or end shape in the filtered tank data has
                        // the selected ID. For example, with the selected ID 7 and one entry whose
                        // EndShape ID is 7, the result is true.
                        isUsed = usedTankData.Any(p => (p.EndShape != null && p.EndShape.ShapeID == SelectedShape.ShapeID)
                                                    || (p.StartShape != null && p.StartShape.ShapeID == SelectedShape.ShapeID));
                    }
                }
            }
            return isUsed;
        }

        private bool CheckAddNewRow()
        {
            bool canAdd = false;
            if (ShapeData != null && ShapeData.ShapeDefinitions != null)
            {
                // An empty list always allows a new row. Otherwise any shape with a null or empty
                // name blocks adding.
                canAdd = ShapeData.ShapeDefinitions.Count == 0;
                if (!canAdd)
                {
                    canAdd = !ShapeData.ShapeDefinitions.Any(p => string.IsNullOrEmpty(p.ShapeName));
                }
            }
            return canAdd;
        }

        private bool DeletingShapeInformation(CsrsRowDeletingEventArgs param, int iTankID = 0)
        {
            CsrsRowDeletingEventArgs args = param;
            // Falls back to the row at SelectedShapeIndex when nothing is selected. That fallback
            // needs ShapeData and a valid index.
            ShapeDefinition shape = SelectedShape != null ? SelectedShape : ShapeData.ShapeDefinitions.ElementAt(SelectedShapeIndex);
            List<Guid> referencedTankData = new List<Guid>();
            string tankNames = string.Empty;
            bool isDeleted = false;
            args.DisplayPromptMessage = false;

            // A nonzero iTankID limits the reference search to that tank. With 0, every tank in
            // TankDetectionModel is searched.
            IEnumerable<TankDefinition> tanks = iTankID != 0
                ? TankDetectionModel.Instance.TankDefinitions.Where(p => p.TankID == iTankID)
                : TankDetectionModel.Instance.TankDefinitions;

            // Shapes with a blank or whitespace name skip the search and go straight to the
            // confirmation prompt.
            if (!string.IsNullOrEmpty(shape.ShapeName) && !string.IsNullOrWhiteSpace(shape.ShapeName))
            {
                foreach (TankDefinition tank in tanks)
                {
                    if (tank.DTSTankDataList != null)
                    {
                        foreach (DTSTankData tankData in tank.DTSTankDataList)
                        {
                            // An exception while reading one tank data entry, such as DTSID having
                            // no value, is swallowed, and that entry is not counted as a
                            // reference.
                            try
                            {
                                if (tankData.StartShape != null || tankData.EndShape != null)
                                {
                                    if ((tankData.StartShape != null && tankData.StartShape.ShapeID == shape.ShapeID) || (tankData.EndShape != null && tankData.EndShape.ShapeID == shape.ShapeID))
                                    {
                                        referencedTankData.Add(tankData.DTSID.Value);
                                        if (string.IsNullOrEmpty(tankNames))
                                        {
                                            tankNames = tank.TankName;
                                        }
                                        else
                                        {
                                            // Each matching entry appends its tank name, so a tank
                                            // with two referencing entries appears twice, e.g.
                                            // "T1, T1".
                                            tankNames = tankNames + ", " + tank.TankName;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }

            // Deletion is allowed only when no reference was found and the user answers Yes.
            // DisplayPromptMessage stays false on every path, because it is assigned before
            // isDeleted becomes true.
            if (referencedTankData.Count <= 0)
            {
                if (m_dialogService.ShowMessage("Delete Operation Confirmation", "Are you sure you want to delete?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, null) == MessageBoxResult.Yes)
                {
                    args.DisplayPromptMessage = isDeleted;
                    isDeleted = true;
                }
            }
            else
            {
                m_dialogService.ShowMessage("Operation Denied", "The Requested operation cannot be completed. The Shape requested to be deleted has an active reference with " + tankNames, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
            }
            return isDeleted;
        }

        private bool CheckAddNewYZPointRow()
        {
            bool canAdd = false;
            if (SelectedShape != null && SelectedShape.YZPoints != null)
            {
                canAdd = SelectedShape.YZPoints.Count == 0;
                if (!canAdd)
                {
                    // Coordinates are nullable values held in a Value member. A point counts as
                    // blank only when both Y and Z are unset, so a point with only Y set still
                    // allows a new row.
                    canAdd = !SelectedShape.YZPoints.Any(p => !p.YCoordinate.Value.HasValue && !p.ZCoordinate.Value.HasValue);
                }
            }
            return canAdd;
        }

        private void AddShapeDefintion()
        {
            if (ShapeData == null || ShapeData.ShapeDefinitions == null)
            {
                return;
            }

            if (CheckAddNewRow())
            {
                AddNewShapeRow();
                // Whether or not AddNewShapeRow adds the row at the end, the first shape row is
                // the one selected afterward.
                SelectedShapeIndex = 0;
            }
        }

        private void AddShapeYZPoint()
        {
            if (SelectedShape == null || SelectedShape.YZPoints == null)
            {
                return;
            }

            if (CheckAddNewYZPointRow())
            {
                SelectedShape.AddYZPoint();
                // Selects the last point. For example, if the list grows to 4 points, the selected
                // index becomes 3.
                SelectedYZPointIndex = SelectedShape.YZPoints.Count - 1;
            }
        }
    }

}
