/*
 * Implements the ITxSketcher members of the transverse 2D viewport. Wires, face plates, brackets
 * and seam lines are created as new objects, and their add and remove calls are passed to
 * AddDataModelEntity or RemoveDataModelEntity with a category string and a target viewport. The
 * seam-line operations use Eyeshot curve intersection to check a seam against the boundary and
 * against other seams. They also recompute seam endpoints from an angle or an offset, working in
 * the YZ plane with X held at 0. The angle and offset paths end by calling
 * WorkArea.ResetPropertyGrid(false) so the property grid is refreshed.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using EventAggregator = Microsoft.Practices.Prism.Events.EventAggregator;

namespace Csrs.Modeler.Sketcher.Transverse
{
  public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
  {
    bool ITxSketcher.RemoveSegment(ITxSegment segment, EViewports ViewportLayout)
    {
      return RemoveDataModelEntity(segment, ViewportLayout);
    }

    /// <summary>
    /// Casts the segment to an Eyeshot Line, trims it at the point and regenerates it with a 0.01
    /// tolerance. If any step throws, the method returns whatever isTrimmed held at that moment:
    /// false if the cast or the trim failed, true if only the regeneration failed.
    /// </summary>
    bool ITxSketcher.Trim(ITxNode Point, ITxSegment line)
    {
      bool isTrimmed = false;

      try
      {
        Line lineentity = line as Line;
        isTrimmed = lineentity.TrimBy(Point as Point3D, false);
        lineentity.Regen(0.01);
        return isTrimmed;
      }
      catch
      {
        return isTrimmed;
      }
    }

    bool ITxSketcher.AddGeometry(ITxWire geometry)
    {
      return AddDataModelEntity(geometry, "Geometry", EViewports.LeftView);
    }

    ITxWire ITxSketcher.CreateGeometry()
    {
      return new TxWire();
    }

    bool ITxSketcher.RemoveGeometry(ITxWire geometry)
    {
      return RemoveDataModelEntity(geometry, EViewports.LeftView);
    }

    ITxFacePlate ITxSketcher.CreateFacePlate()
    {
      return new TxFacePlate();
    }

    /// <summary>
    /// A face plate with a positive width is stored under "DefinedFacePlate". A width of zero or
    /// less falls through to the plain "FacePlate" category. Both go to the top view.
    /// </summary>
    bool ITxSketcher.AddFaceplateHS(ITxFacePlate FacePlate)
    {
      if (FacePlate.Width > 0)
      {
        return AddDataModelEntity(FacePlate, "DefinedFacePlate", EViewports.TopView);
      }

      return AddDataModelEntity(FacePlate, "FacePlate", EViewports.TopView);
    }

    bool ITxSketcher.RemoveFaceplateHS(ITxFacePlate FacePlate)
    {
      return RemoveDataModelEntity(FacePlate, EViewports.TopView);
    }

    /// <summary>
    /// Both CreateTrippingBracket and CreateBracket return a TxBracket, so the two bracket kinds
    /// share one concrete type.
    /// </summary>
    ITxTrippingBracket ITxSketcher.CreateTrippingBracket()
    {
      return new TxBracket();
    }

    bool ITxSketcher.AddTrippingBracket(ITxTrippingBracket TrippingBracket, EViewports ViewportLayout)
    {
      return AddDataModelEntity(TrippingBracket, "TrippingBracket", ViewportLayout);
    }

    bool ITxSketcher.RemoveTrippingBracket(ITxTrippingBracket TrippingBracket, EViewports ViewportLayout)
    {
      return RemoveDataModelEntity(TrippingBracket, ViewportLayout);
    }

    ITxWire ITxSketcher.CreateBracket()
    {
      return new TxBracket();
    }

    bool ITxSketcher.AddBracket(ITxWire Bracket, EViewports ViewportLayout)
    {
      return AddDataModelEntity(Bracket, "Bracket", ViewportLayout);
    }

    bool ITxSketcher.RemoveBracket(ITxWire Bracket, EViewports ViewportLayout)
    {
      return RemoveDataModelEntity(Bracket, ViewportLayout);
    }

    #region Geometry Related Operation

    /// <summary>
    /// Returns true as soon as FindBetweenBoundary yields one or more wires between the two
    /// segments.
    /// </summary>
    public bool CheckIntersectingSeamLine(IEntity firstSegment, IEntity secondSegment)
    {
      List<ITxWire> wireList;

      wireList = FindBetweenBoundary(firstSegment, secondSegment);

      if (wireList.Count > 0)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Counts every intersection point of the new seam with each existing seam, then adds its
    /// intersections with the boundary. The seam is accepted only while the total is at most 2. For
    /// example, a seam whose two ends touch the boundary gives 2 and passes, while one extra
    /// crossing of another seam makes 3 and fails.
    /// </summary>
    bool ITxSketcher.CheckSeamLine(Dictionary<int, ITxSeamLine> seamList, ITxSeamLine seamLine, ITxWire boundary)
    {
      int intersectCount = 0;
      Point3D[] intersection = { };

      Point3D[] selfIntersect = Curve.Intersection(seamLine as ICurve, boundary as ICurve);

      foreach (ITxSeamLine currentSeam in seamList.Values)
      {
        intersection = Curve.Intersection(currentSeam as ICurve, seamLine as ICurve);
        intersectCount = intersectCount + intersection.Count();
      }

      if (intersectCount + selfIntersect.Count() <= 2)
      {
        return true;
      }

      return false;
    }

    //創建seamline 
    ITxSeamLine ITxSketcher.CreateSeamLine(double[] startCoord, double[] endCoord)
    {
      TxNode startTxNode;
      TxNode endTxNode;

      // On any failure the message is logged and null is returned, so callers must check for null
      // before adding the seam.
      try
      {
        startTxNode = ConvertToTxNode(startCoord);
        endTxNode = ConvertToTxNode(endCoord);

        var newSeamLine = new TxSeamLine(startTxNode, endTxNode);
        newSeamLine.Regen(0.01);
        return newSeamLine;
      }
      catch (Exception ex)
      {
        Csrs.Common.Logger.Error(ex.Message);
      }
      return null;
    }
    //修改seamline
    ITxSeamLine ITxSketcher.ModifySeamLine(ITxSeamLine originalLine, double[] clickCoord, bool bStartPoint = true)
    {
      // Moves the start point by default, or the end point when bStartPoint is false. Errors are
      // only logged, and the same line object is returned in both cases.
      try
      {
        TxNode newTxNode = ConvertToTxNode(clickCoord);

        if (bStartPoint)
        {
          originalLine.SetStartPoint(clickCoord);
        }
        else
        {
          originalLine.SetEndPoint(clickCoord);
        }
      }
      catch (Exception ex)
      {
        Csrs.Common.Logger.Error(ex.Message);
      }
      return originalLine;
    }
    //upddate seamline
    bool ITxSketcher.UpdateSeamLine(ITxSeamLine originalLine, double updateAngle, List<IEntity> endLimit, ITxWire boundary)
    {
      double endMinY = 0, endMaxY = 0, endMinZ = 0, endMaxZ = 0;
      double[] updateNodeCoords = new double[] { 0, 0, 0 };
      bool result = true;
      Line endLimitLine = null;
      double angle;
      double tempLength;
      double length;
      TxSeamLine tempSeam;

      // Works on a regenerated copy so that originalLine is changed only when every check below
      // succeeds.
      tempSeam = new TxSeamLine((Point3D)originalLine.StartPoint, (Point3D)originalLine.EndPoint);
      tempSeam.Regen(0.01);

      if (endLimit != null)
      {
        endMinY = Math.Min(endLimit.Min(e => (e as ICurve).StartPoint.Y), endLimit.Min(e => (e as ICurve).EndPoint.Y));
        endMaxY = Math.Max(endLimit.Max(e => (e as ICurve).StartPoint.Y), endLimit.Max(e => (e as ICurve).EndPoint.Y));

        // If all limit curves share one Y value, the Z range is taken over all of them. Otherwise
        // the curves are converted and only the start points of the first two entries are used, so
        // at least two are required.
        if (endMinY == endMaxY)
        {
          endMinZ = Math.Min(endLimit.Min(e => (e as ICurve).StartPoint.Z), endLimit.Min(e => (e as ICurve).EndPoint.Z));
          endMaxZ = Math.Max(endLimit.Max(e => (e as ICurve).StartPoint.Z), endLimit.Max(e => (e as ICurve).EndPoint.Z));
        }
        else
        {
          endLimit.ForEach(e => ConvertIsoToTrans(e));
          endLimit.ForEach(e => ConvertIsoToTrans(e));
          endMinY = Math.Min((endLimit[0] as ICurve).StartPoint.Y, (endLimit[1] as ICurve).StartPoint.Y);
          endMaxY = Math.Max((endLimit[0] as ICurve).StartPoint.Y, (endLimit[1] as ICurve).StartPoint.Y);
          endMinZ = Math.Min((endLimit[0] as ICurve).StartPoint.Z, (endLimit[1] as ICurve).StartPoint.Z);
          endMaxZ = Math.Max((endLimit[0] as ICurve).StartPoint.Z, (endLimit[1] as ICurve).StartPoint.Z);
        }

        // Builds the end limit as a line in the X = 0 plane, running from the lowest corner of
        // that range to the highest.
        endLimitLine = new Line(new Point3D(0, endMinY, endMinZ), new Point3D(0, endMaxY, endMaxZ));
      }

      length = originalLine.GetLength();

      angle = updateAngle;

      // Maps the requested angle to a direction measured from the -Y side. For example, 30 becomes
      // 150 degrees, and -30 becomes 330 and then -150. With a length of 10, the end offset from
      // the start is about (-8.66, 5) in the first case and (-8.66, -5) in the second.
      if (updateAngle < 0)
      {
        angle = 360 + angle;
        angle = 180 - angle;
      }
      else
      {
        angle = 180 - angle;
      }

      tempLength = (angle * Math.PI) / 180;

      // The new end keeps the original seam length and is measured from the original start point;
      // X stays 0.
      updateNodeCoords[1] = (originalLine.StartPoint.Y) + length * (Math.Cos(tempLength));
      updateNodeCoords[2] = (originalLine.StartPoint.Z) + length * (Math.Sin(tempLength));

      tempSeam.SetEndPoint(updateNodeCoords);

      List<Point3D> convertedPoints = ((TxWire)boundary).Vertices.ToList();

      List<Point2D> boundPoints = ConvertToTxNodePointsList(convertedPoints, EPlaneType.YZ);

      // Scales the temporary seam about its new end point, with factor 0 in X and the original
      // line's bounding-box maxima in Y and Z. Only the scaled line is intersected with the end
      // limit.
      tempSeam.Scale((Point3D)tempSeam.EndPoint, 0, ((TxLine)originalLine).BoxMax.Y, ((TxLine)originalLine).BoxMax.Z);
      tempSeam.Regen(0.01);

      if (originalLine.EndPoint != null && endLimitLine != null)
      {
        Line start_point = endLimitLine;
        ICurve end_point = tempSeam;
        Point3D[] commonIntersection = Curve.Intersection(start_point, end_point);
        // Uses the first intersection point only. The seam end is moved there if the node at that
        // point lies within the boundary polygon projected to YZ.
        if (commonIntersection.Count() > 0)
        {
          updateNodeCoords[1] = commonIntersection[0].Y;
          updateNodeCoords[2] = commonIntersection[0].Z;

          ITxNode txNode = WorkArea.FindNodeAtPoint(updateNodeCoords);

          if (CheckRange(txNode, boundPoints, EPlaneType.YZ))
          {
            originalLine.SetEndPoint(updateNodeCoords);
            result = true;
          }
          else
          {
            result = false;
          }
        }
        else
        {
          result = false;
        }
      }
      else
      {
        result = false;
      }

      // The property grid is reset whether the update succeeded or not.
      WorkArea.ResetPropertyGrid(false);
      updateNodeCoords = null;
      return result;
    }

    bool ITxSketcher.AddSeamLine(ITxSeamLine seamLine)
    {
      return AddDataModelEntity(seamLine, "Seam", EViewports.LeftView);
    }

    bool ITxSketcher.RemoveSeamLine(ITxSeamLine seamLine)
    {
      return RemoveDataModelEntity(seamLine, EViewports.LeftView);
    }

    #endregion

    #region Update By Offset

    bool ITxSketcher.UpdateSeamLineByStartOfffset(ITxSeamLine originalSeamLine, double currentStartOffset,
      OffsetMethodsEnum currentOffset, List<IEntity> startEntity, List<IEntity> endEntity)
    {
      Point3D originalStartLimit;
      Point3D originalEndLimit;
      double startDiff;
      List<ICurve> StartLimit = new List<ICurve>();
      List<ICurve> EndLimit = new List<ICurve>();
      bool result = true;

      // Projects the seam onto the X = 0 plane as a separate Line, so the seam itself is not moved
      // here.
      Line LimitLine = new Line(new Point3D(0, originalSeamLine.StartPoint.Y, originalSeamLine.StartPoint.Z),
        new Point3D(0, originalSeamLine.EndPoint.Y, originalSeamLine.EndPoint.Z));

      LimitLine.Regen(0.01);

      startEntity.ForEach(e => StartLimit.Add((ICurve)e));
      endEntity.ForEach(e => EndLimit.Add((ICurve)e));

      startDiff = LimitLine.StartPoint.Y;

      // A distance offset on a seam whose placement angle rounds to 90 or 270 moves both ends. Any
      // other case moves only the start point.
      if (currentOffset == OffsetMethodsEnum.Distance
        && ((Math.Round((double)originalSeamLine.GetPlacementAngle()) - 90 == 0)
          || (Math.Round((double)originalSeamLine.GetPlacementAngle()) - 270 == 0)))
      {
        // Shifts the projected line in Y by the offset minus the current start Y. For example, a
        // start Y of 2 with an offset of 5 gives a shift of 3.
        LimitLine.Translate(0, (currentStartOffset - startDiff), 0);
        LimitLine.Regen(0.01);

        originalStartLimit = DetermineStartPointByOffset(currentStartOffset - startDiff,
          StartLimit, (Point3D)originalSeamLine.StartPoint, true); // 用來控制他是直行線
        // The end is offset relative to its own Y, so both ends land on the same target Y value.
        originalEndLimit = DetermineStartPointByOffset(currentStartOffset - originalSeamLine.EndPoint.Y,
          EndLimit, (Point3D)originalSeamLine.EndPoint, true);

        // Neither endpoint is written unless both limit points were found, so a failed lookup
        // leaves the seam unchanged and returns false.
        if (originalStartLimit != null && originalEndLimit != null
          && originalStartLimit.ToArray().Length > 0 && originalEndLimit.ToArray().Length > 0)
        {

          originalSeamLine.SetStartPoint(originalStartLimit.ToArray());
          originalSeamLine.SetEndPoint(originalEndLimit.ToArray());
          originalSeamLine.Regen(0.01);
          result = true;
        }
        else
        {
          result = false;
        }
      }
      else
      {
        // Only the start is recomputed against the start entities, and the end point stays where
        // it was.
        originalStartLimit = DetermineStartPointByOffset(currentStartOffset - startDiff,
          StartLimit, (Point3D)originalSeamLine.StartPoint, true);

        if (originalStartLimit != null && originalStartLimit.ToArray().Length > 0)
        {
          originalSeamLine.SetStartPoint(originalStartLimit.ToArray());
          originalSeamLine.Regen(0.01);
          result = true;
        }
        else
        {
          result = false;
        }
      }

      WorkArea.ResetPropertyGrid(false);
      return result;
    }


    //create new point  based on current coord, update TxNode
    private void UpdateNodeByCoor(ITxNode oldNode, double[] newCoor)
    {
      // Translates the existing node in place by the vector from its current position to the
      // target. For example, moving (0, 1, 2) to (0, 4, 6) applies (0, 3, 4). The object is kept,
      // not replaced, so anything that references it sees the new position.
      Transformation transform = new Transformation();
      Point3D TargetNode = ConvertToTxNode(newCoor);
      Vector3D distanceVector = Vector3D.Subtract(TargetNode, (Point3D)oldNode);

      transform.Translation(distanceVector);

      ((TxNode)oldNode).TransformBy(transform);
      WorkArea.ResetPropertyGrid(false);

    }

    #endregion
  }
}
