/*
 * Implements the transverse sketcher operations on the 2D view: moving a stiffener's end points to
 * an offset against limit curves, rotating a stiffener group to an angle and clipping it to an end
 * limit, and reporting a stiffener's angle. It also builds EPP planar surfaces split by stiffener
 * profiles, stringers and seam lines, adds and removes them from the left view, and manages
 * selection colour and layer visibility. Stiffeners are drawn in the Y-Z plane with X = 0. Methods
 * that change entities set Modeler2DView.IsViewExpired so the view redraws.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Helpers;
using Csrs.Modeler.Event;
using Csrs.Modeler.Interfaces.ILongitudinal;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.Views;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using IRulerHost = Csrs.Modeler.Interfaces.IRulerHost;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// Interaction logic for TxTwoDimModelerViewPort.xaml
    /// </summary>
    public partial class TxTwoDimModelerViewPort : UserControl,ITxSketcher, IRulerHost
    {
        #region Properties

        /// <summary>
        /// Updating the transverse stiffener end point with respect to the select end limit.
        /// </summary>
        /// <param name="startEntity">Longlimit</param>
        /// <param name="endEntity">Transverse limit</param>
        /// <param name="stiffenerGrp">Stiffener group to be updated </param>
        /// <param name="offset">Offset Value entered</param>
        /// <param name="currentOffset">Offset or global type</param>
        List<ITxNode> ITxSketcher.UpdateStiffenerOffset(List<IEntity> startEntity, List<IEntity> endEntity , ITxStiffenerGroup stiffenerGrp, double offset , OffsetMethodsEnum currentOffset)
        {
            List<ICurve> _startLimit = new List<ICurve>();
            List<ICurve> _endLimit = new List<ICurve>();
            Point3D point1 = new Point3D() , point2 = new Point3D();
            List<ITxNode> bPoints = new List<ITxNode>();
            // An entity that is not an ICurve is added as null, so each limit list keeps the same
            // count as its input.
            startEntity.ForEach(e => _startLimit.Add(e as ICurve));
            endEntity.ForEach(e => _endLimit.Add(e as ICurve));
            // Only the first stiffener of the group is used. In Normal mode the distance is
            // measured along Y, otherwise along Z, as the entered offset minus the node
            // coordinate; e.g. offset 500 with start Y = 200 passes 300.
            if (currentOffset == OffsetMethodsEnum.Normal)
            {
                point1 = TransverseSketcherExtensions.FindNormalPoint(this, offset - stiffenerGrp.First().StartNode.Y, _startLimit, (Point3D)stiffenerGrp.First().StartNode, true);
                point2 = TransverseSketcherExtensions.FindNormalPoint(this, offset - stiffenerGrp.First().EndNode.Y, _endLimit, (Point3D)stiffenerGrp.First().EndNode, true);
            }
            else
            {
                point1 = TransverseSketcherExtensions.FindNormalPoint(this, offset - stiffenerGrp.First().StartNode.Z, _startLimit, (Point3D)stiffenerGrp.First().StartNode, false);
                point2 = TransverseSketcherExtensions.FindNormalPoint(this, offset - stiffenerGrp.First().EndNode.Z, _endLimit, (Point3D)stiffenerGrp.First().EndNode, false);
            }
            // Both points found gives two nodes and only the start point found gives one node. Any
            // other result, including only the end point found, returns null.
            if(point1 != null && point2!=null)
            {
                bPoints.Add(point1.ToTxNode());
                bPoints.Add(point2.ToTxNode());
                return bPoints;
            }
            if(point1 != null && point2 == null)
            {
                bPoints.Add(point1.ToTxNode());
                return bPoints;
            }
            return null;
        }
        /// <summary>
        /// Update the stiffener as per the passed angle.
        /// </summary>
        /// <param name="originalgrP">Stiffeners need to be updated</param>
        /// <param name="updateAngle">Rotation angle in the XY plane.</param>
        /// <returns>Updated flag</returns>
        bool ITxSketcher.UpdateStiffenerAngle(ITxStiffenerGroup originalgrP, double updateAngle, List<IEntity> endLimit)
        {
            // Index 0 is never written, so every rotated end point has X = 0.
            double[] updatedPoint = new double[3];
            bool isSuccess = true;
            double _endMaxY = 0;
            double _endMinZ = 0;
            double _endMaxZ = 0;
            double _endMinY = 0;
            Line intersectionEntity = null;
            List<Point3D> updatedLines = new List<Point3D>();
            foreach (ITxStiffenerProperty prop in originalgrP)
            {
                Line l = new Line((Point3D)prop.StartNode, (Point3D)prop.EndNode);
                l.Regen(0.01);
                // The end limit is reduced to one line, from (0, minY, minZ) to (0, maxY, maxZ),
                // across the extent of all limit curves. It is rebuilt for each stiffener, though
                // it depends only on endLimit.
                if (endLimit != null  && endLimit.Count > 0)
                {
                    _endMinY = Math.Min(endLimit.Min(e => (e as ICurve).StartPoint.Y), endLimit.Min(e => (e as ICurve).EndPoint.Y));
                    _endMaxY = Math.Max(endLimit.Max(e => (e as ICurve).StartPoint.Y), endLimit.Max(e => (e as ICurve).EndPoint.Y));
                    // When every limit curve has the same Y (a vertical limit), the Z range comes
                    // from the curve end points. Otherwise it comes from the entities' bounding
                    // boxes.
                    if (_endMinY == _endMaxY)
                    {
                        _endMinZ = Math.Min(endLimit.Min(e => (e as ICurve).StartPoint.Z), endLimit.Min(e => (e as ICurve).EndPoint.Z));
                        _endMaxZ = Math.Max(endLimit.Max(e => (e as ICurve).StartPoint.Z), endLimit.Max(e => (e as ICurve).EndPoint.Z));
                    }
                    else
                    {
                        _endMinZ = endLimit.Min(e => e.LineAbsBoxMin.Z);
                        _endMaxZ = endLimit.Max(e => e.LineAbsBoxMax.Z);
                    }
                    intersectionEntity = new Line(new Point3D(0, _endMinY, _endMinZ), new Point3D(0, _endMaxY, _endMaxZ));
                }
                var len = l.Length();
                var angle = updateAngle;
                // Adding 360 to a negative angle does not change the cosine or sine, so both
                // branches give theta = 180 - updateAngle degrees. E.g. 30 gives 150°, so the end
                // moves toward -Y and +Z; -30 gives 180 - 330 = -150°.
                if (updateAngle < 0)
                {
                    angle = (360) + angle;
                    angle = 180 - angle;
                }
                else
                    angle = 180 - angle;
                var theta = (angle * Math.PI) / 180;
                // The new end keeps the original length and is placed from the fixed start point
                // along theta, with Y as the horizontal axis and Z as the vertical axis.
                updatedPoint[1] = l.StartPoint.Y + (len * Math.Cos(theta));
                updatedPoint[2] = l.StartPoint.Z + (len * Math.Sin(theta));
                l.EndPoint = new Point3D(updatedPoint);
                l.Scale(l.StartPoint, 0, l.BoxMax.Y, l.BoxMax.Z);
                l.Regen(0.01);
                ICurve crv = intersectionEntity;
                ICurve crv2 = l;
                // The first intersection with the limit line becomes the stiffener's new end. If
                // any stiffener misses the limit, the loop stops and false is returned before any
                // stiffener is modified.
                var pts = Curve.Intersection(crv, crv2);
                if (pts.Count() > 0)
                {
                    updatedLines.Add(pts[0]);
                    isSuccess = true;
                }
                else
                {
                    isSuccess = false;
                    break;
                }
            }
            // Points were collected in the group's enumeration order, so the running index pairs
            // each stiffener with its own new end point.
            if(isSuccess && updatedLines.Count>0)
            {
                int index = 0;
                foreach (ITxStiffenerProperty prop in originalgrP)
                {
                    prop.ModifyPoint(updatedLines[index].ToArray());
                    prop.Regen(0.01);
                    index++;
                }
                Modeler2DView.IsViewExpired = true;
            }
            return isSuccess;
        }
        /// <summary>
        /// Get angle between two nodes in the XY plane projection.
        /// </summary>
        /// <param name="startNode">Start node</param>
        /// <param name="endNode">end node </param>
        /// <returns>Returns the angle in the XY plane projection.</returns>
        double ITxSketcher.GetAngle(ITxNode startNode, ITxNode endNode)
        {
            // The line uses Y as x and Z as y, and 180 minus its XY angle in degrees reverses the
            // mapping in UpdateStiffenerAngle. E.g. a line pointing toward +Z gives 90°, and one
            // pointing toward +Y gives 180. A result that rounds to 360 is reported as 0.
            double angle = 0;
            double dotProduct = 0;
            Line l = new Line(new Point3D(startNode.Y, startNode.Z), new Point3D(endNode.Y, endNode.Z));
            dotProduct = (l.Direction.AngleInXY * 180) / Math.PI;
            angle = 180 - dotProduct;
            angle = Convert.ToInt16(angle) == 360 ? 0 : angle;
            return angle;
        }
        /// <summary>
        /// To create epps on the transverse sketcher view.
        /// </summary>
        List<ITxEpp> ITxSketcher.CreateEpp(ITxWire eppBoundary, List<ITxLine> txStiffeners, List<ITxLine> seamLines ,List<ITxLine> horStringers)
        {
            // The EPP list starts as one planar surface built from the boundary wire. Every later
            // split step replaces this list with the pieces it produces.
            List<PlanarSurface> createdEpps = new List<PlanarSurface>();
            List<Surface> profileSurfaces = new List<Surface>();
            List<ICurve> profileCurve = new List<ICurve>();
            var planarRegion = eppBoundary as TxWire;
            PlanarSurface srf = Surface.CreatePlanar(planarRegion) as PlanarSurface;
            srf.RegenMode = regenType.CompileOnly;
            srf.Regen(0.01);
            createdEpps.Add(srf);
            // For each stiffener, the cutting profile is built from the heel plate boundaries of
            // the stiffener side and flange side, where present, plus the stiffener line itself.
            // These are joined into a sorted wire and extruded 100 along X into surfaces that cut
            // the EPP.
            foreach (ITxLine t in txStiffeners ?? new List<ITxLine>())
            {
                profileCurve.Clear();
                List<Surface> profilesSrf = new List<Surface>();
                ITxStiffenerProperty stf = t as ITxStiffenerProperty;
                if (stf.Stiffener_Side is ILongStiffener stifener)
                {
                    stifener.GetHeelPlateBoundary(stifener.StiffenerHeight, stifener.StiffenerThickness, out ITxWire heelSkirt);
                    if (heelSkirt != null)
                    {
                        var heelSkirts = (heelSkirt as ICurve).GetIndividualCurves();
                        profileCurve.AddRange(heelSkirts);
                    }
                }
                if (stf.Flange_Side is ILongStiffener flange)
                {
                    flange.GetHeelPlateBoundary(flange.StiffenerHeight, flange.StiffenerThickness, out ITxWire flangeSkirt);
                    if (flangeSkirt != null)
                    {
                        var flangeSkirts = (flangeSkirt as ICurve).GetIndividualCurves();
                        profileCurve.AddRange(flangeSkirts);
                    }
                }
                profileCurve.Add(t as ICurve);
                if (profileCurve != null && profileCurve.Count > 0)
                {
                    var createdProf = profileCurve.ToTxWire();
                    createdProf.SortAndOrient();
                    createdProf.Regen(0.01);
                    var profiles = createdProf.Extrude(100, 0, 0);
                    profilesSrf.AddRange(profiles);
                }
                profileSurfaces.AddRange(profilesSrf);
            }
            // Splitting runs in a fixed order: stiffener profiles first, then horizontal
            // stringers. Seam lines do not create separate EPPs; they only fill each EPP's
            // SplitEps below.
            if (txStiffeners != null)
                createdEpps = this.SplitSurface(createdEpps, profileSurfaces);
            if (horStringers != null)
                createdEpps = this.SplitSurface(createdEpps, horStringers);
            List<ITxEpp> epps = new List<ITxEpp>();
            foreach (PlanarSurface plSrf in createdEpps)
            {
                List<PlanarSurface> planarSrf = new List<PlanarSurface>() { plSrf };
                TxEpp ep = plSrf.ToEpp();
                // Each EPP is split on its own by the seam lines. Removing the input surface
                // leaves only the other pieces, and those are kept as SplitEps of that EPP. Pieces
                // are dropped if SplitEps is null.
                var temp = this.SplitSurface(planarSrf, seamLines);
                temp.Remove(plSrf);
                if (temp.Count > 0 && ep.SplitEps != null)
                {
                    ep.SplitEps.AddRange(temp.Select(epp => epp.ToEpp()));
                }
                epps.Add(ep);
            }
            return epps;
        }
        bool ITxSketcher.AddEpp(ITxEpp epp)
        {
            if (epp != null)
            {
                // An EPP with no split pieces is drawn as itself. Otherwise only its pieces are
                // drawn, so the whole EPP never appears alongside them. The method returns true
                // even when epp is null.
                if (epp.SplitEps.Count == 0)
                    AddEPPEntity(this, epp, "EPP", EViewports.LeftView);
                else
                {
                    epp.SplitEps.ForEach(p =>
                    {
                        AddEPPEntity(this, p, "EPP", EViewports.LeftView);
                    });
                }
            }
            return true;
        }
        bool ITxSketcher.RemoveEpp(ITxEpp epp)
        {
            if (epp != null)
            {
                // This mirrors AddEpp. Removal follows SplitEps as it is now, so the pieces must
                // match those added, or the drawn entities are not found.
                if (epp.SplitEps.Count == 0)
                    RemoveEpp(this, epp,EViewports.LeftView);
                else
                {
                    epp.SplitEps.ForEach(p =>
                    {
                        RemoveEpp(this, p, EViewports.LeftView);
                    });
                }
            }
            return true;
        }
        #endregion
        #region public functions
        /// <summary>
        /// Show or hide the shipside view.
        /// </summary>
        public void ShowTopView(bool isVisible)
        {
            // Delegates showing or hiding the shipside view to SetTopView.
            this.SetTopView(isVisible);
        }

        /// <summary>
        /// Select or deselect the entities which need to be shown in the selected color.
        /// </summary>
        /// <param name="bSelected">Entities selected or de-selected</param>
        /// <param name="entities">Entities list for modification</param>
        public void SetSelected(bool bSelected, params IEntity[] entities)
        {
            // Each Entity gets the layer index that the pick analyser chooses for its selected
            // state. Items that are not Entity are skipped. The view is marked expired even when
            // nothing was passed.
            if (entities != null && entities.Count() > 0)
            {
                foreach (IEntity entity in entities)
                {
                    if (entity != null && entity is Entity)
                        (entity as Entity).LayerIndex = m_pickAnalyser.VisiblelayerMode(entity, bSelected);
                }
            }
            Modeler2DView.IsViewExpired = true;
        }

        /// <summary>
        /// Clear the selection.
        /// </summary>
        public void ClearEntitySelection()
        {
            // Clears the Selected flag in both the main view and, when present, the second view.
            // Layer-based selection colouring from SetSelected is not reset here.
            if (Entities != null && Entities.Count > 0)
            {
                Entities.ToList().ForEach(p => p.Selected = false);
            }
            if (m_modeler2dSecondView != null && m_modeler2dSecondView.Entities != null && m_modeler2dSecondView.Entities.Count > 0)
            {
                ((EntityList)m_modeler2dSecondView.Entities).ToList().ForEach(p => p.Selected = false);
            }
        }
        private void SetVisibility(string visibilityMode,EViewports viewportMode=EViewports.LeftView)
        {
            if (m_pickAnalyser != null)
            {
                // A layer in either view becomes visible when its name contains any visible layer
                // name, as a substring. All other layers are hidden, and nothing changes while
                // m_pickAnalyser is null.
                var visibleLayers = m_pickAnalyser.GetVisibleLayers(visibilityMode);
                List<Layer> layers = new List<Layer>();
                layers.AddRange(m_modeler2dView.Layers.ToList());
                if (m_modeler2dSecondView != null)
                    layers.AddRange(m_modeler2dSecondView.Layers.ToList());
                layers.ToList().ForEach(layer=>layer.Visible = visibleLayers.Any(txlayer => layer.Name.Contains(txlayer.LayerName)));
            }
        }
        #endregion
    }
}
