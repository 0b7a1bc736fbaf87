/*
 * Implements sketcher operations for a transverse section view. Stiffeners are split where
 * horizontal stringers cross them: intersection nodes are gathered per stiffener, turned into
 * sorted offsets, and trimmed into chained pieces. Those pieces are recorded in two maps, one
 * keyed by original stiffener and one by stringer ID. Strakes are built as planar surfaces from
 * contours and cut wherever a seam line starts inside one. Adding and removing stiffeners and
 * strakes goes through AddEntityToViewport and RemoveEntityFromViewport, with a layer name chosen
 * per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
#region Eyeshot References
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using Csrs.Common;
using Csrs.DataModelEntities;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using Color = System.Drawing.Color;

#endregion
namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// Interaction logic for TxTwoDimModelerViewPort.xaml
    /// </summary>
    public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
    {
        #region Stiffener Methods
        /// <summary>
        /// Always returns true; the real results are the two out maps. A stiffener that no stringer
        /// crosses gets no entry in either map.
        /// </summary>
        bool ITxSketcher.GetSplittedStiffeners(List<ITxStiffenerProperty> OriginalStiffeners, List<ITxHorizontalStringer> HorizontalStringersList, out Dictionary<ITxStiffenerProperty, List<ITxStiffenerProperty>> StiffenerToSplittedStiffMap, out Dictionary<int, List<ITxStiffenerProperty>> HSToSplittedStifferners)
        {

            // Tolerance comparer used below to collapse nodes that coincide within 0.01 into one.
            var comparer = new TxWireEqualityComparer(0.01);
            StiffenerToSplittedStiffMap = new Dictionary<ITxStiffenerProperty, List<ITxStiffenerProperty>>();
            HSToSplittedStifferners = new Dictionary<int, List<ITxStiffenerProperty>>();
            Dictionary<ITxStiffenerProperty, List<ITxNode>> intersectionNodeToStiff = new Dictionary<ITxStiffenerProperty, List<ITxNode>>();

            foreach (var HS in HorizontalStringersList.Cast<ITxSegment>().ToList())
            {
                foreach (var stiff in OriginalStiffeners)
                {
                    List<ITxNode> intersectionPoints = HS.GetIntersectionPoints(stiff);
                    if (intersectionPoints.Count > 0)
                    {
                        if (intersectionNodeToStiff.ContainsKey(stiff))
                        {
                            intersectionNodeToStiff[stiff].AddRange(intersectionPoints);
                        }
                        else
                        {
                            // On a stiffener's first hit, its own start and end nodes are stored
                            // with the crossings. Its later pieces then run all the way to the end
                            // node.
                            List<ITxNode> addingr = new List<ITxNode>();
                            addingr.AddRange(intersectionPoints);
                            addingr.Add(stiff.StartNode);
                            addingr.Add(stiff.EndNode);
                            intersectionNodeToStiff.Add(stiff, addingr);
                        }
                        // Deduplicates after every stringer, so a node shared by two stringers or
                        // equal to an endpoint appears once. The casts require every node to also
                        // be a Point3D.
                        intersectionNodeToStiff[stiff] = intersectionNodeToStiff[stiff].Cast<Point3D>().Distinct(comparer).Cast<ITxNode>().ToList();
                    }
                }
            }

            // calculating the stiffeners

            ITxNode stifferStartPoint = null;
            ITxNode stifferEndPoint = null;
            List<double> SortedNode = new List<double>();
            foreach (var key in intersectionNodeToStiff.Keys)
            {
                var _CurrentStiff = key;
                ITxSegment StiffenerSgement = null;
                double _distance = 0;

                stifferStartPoint = _CurrentStiff.StartNode;
                SortedNode.Clear();
                // Keeps only nodes whose X is beyond the start node's X, stored as X offsets from
                // it. Example: start X=0 and nodes at X=0, 2, 5, 5 give offsets 2, 5, 5, which
                // sort and Distinct reduce to 2, 5.
                SortedNode = intersectionNodeToStiff[_CurrentStiff].Where(d => d.X > _CurrentStiff.StartNode.X).Select(f => f.X - _CurrentStiff.StartNode.X).ToList();

                SortedNode.Sort();
                SortedNode = SortedNode.Distinct().ToList();
                foreach (var sn in SortedNode)
                {
                    if (sn > 0)
                    {
                        // The X offset is passed to GetPointAtDistance as the distance along the
                        // stiffener.
                        stifferEndPoint = _CurrentStiff.GetPointAtDistance(sn);
                    }
                    else
                    {
                        stifferEndPoint = _CurrentStiff.EndNode;
                    }

                    // Cuts the stiffener between the running start and the current end point into
                    // StiffenerSgement.
                    SegmentHelper.Trim3DLine(_CurrentStiff, stifferStartPoint, stifferEndPoint, out StiffenerSgement);


                    if (!StiffenerToSplittedStiffMap.ContainsKey(_CurrentStiff))
                    {
                        StiffenerToSplittedStiffMap.Add(_CurrentStiff, new List<ITxStiffenerProperty>());
                    }
                    ITxStiffenerProperty stiffAddTo;
                    // When trimming yields no segment, the whole original stiffener is recorded as
                    // the piece.
                    if (StiffenerSgement != null)
                    {
                        stiffAddTo = StiffenerSgement as ITxStiffenerProperty;
                    }
                    else
                    {
                        stiffAddTo = _CurrentStiff;
                    }

                    // Each piece is registered with the original stiffener's EntityData.
                    SplittedStiffeners.AddStiffenerEntityating(stiffAddTo, ((Entity)_CurrentStiff).EntityData);

                    StiffenerToSplittedStiffMap[_CurrentStiff].Add(stiffAddTo);


                    // The next piece begins where this one ended. With offsets 2, 5 the pieces are
                    // start to P(2), then P(2) to P(5).
                    stifferStartPoint = stifferEndPoint;

                    foreach (var a in HorizontalStringersList.Cast<ITxSegment>().ToList())
                    {
                        // A stringer gets the piece under its ID when its start value, rounded to
                        // 3 decimals, matches the piece's start or end value. A piece touching two
                        // stringers is recorded under both.
                        if (Math.Round(SegmentHelper.GetXOrYValueForStiff(a.StartPt), 3) == Math.Round(SegmentHelper.GetXOrYValueForStiff(StiffenerSgement.StartPt), 3) ||
                            Math.Round(SegmentHelper.GetXOrYValueForStiff(StiffenerSgement.EndPt), 3) == Math.Round(SegmentHelper.GetXOrYValueForStiff(a.StartPt), 3))
                        {

                            HSToSplittedStifferners = CheckandAddSplittedStiffenersToHS(HSToSplittedStifferners, a.ID, stiffAddTo);

                        }
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// Creates the list on a key's first use and then appends. It returns the same dictionary
        /// instance, so the caller's reassignment keeps its reference. A null dictionary is
        /// returned as is, with nothing added.
        /// </summary>
        private Dictionary<int, List<ITxStiffenerProperty>> CheckandAddSplittedStiffenersToHS(Dictionary<int, List<ITxStiffenerProperty>> SplittedStifferners, int key, ITxStiffenerProperty val)
        {
            if (SplittedStifferners == null)
            {
                return SplittedStifferners;
            }
            if (!SplittedStifferners.ContainsKey(key))
            {
                SplittedStifferners.Add(key, new List<ITxStiffenerProperty>());
            }
            SplittedStifferners[key].Add(val);

            return SplittedStifferners;
        }
        #endregion

        #region Strake Methods

        /// <summary>
        /// Builds a planar surface from the outer contour, which must be a TxWire. The optional
        /// inner contours are appended to the strake's list, and the strake is regenerated at 0.01
        /// before it is returned.
        /// </summary>
        ITxStrakes ITxSketcher.CreateStrakes(ITxWire outerContour, List<ITxWire> innerContour)
        {
            var strake = TxStrake.CreateStrake(Surface.CreatePlanar(outerContour as Csrs.Modeler.Transverse.TxWire));
            strake.SetOuterContour(outerContour);
            if (innerContour != null)
            {
                strake.GetInnerContourList().AddRange(innerContour);
            }
            strake.Regen(0.01);
            return strake;
        }

        List<ITxStrakes> ITxSketcher.SplitStrakes(List<ITxStrakes> strakes, List<ITxSeamLine> seamLines)
        {
            List<ITxStrakes> _outputStrake = new List<ITxStrakes>();
            // The result is the caller's own list, so the removals and additions below change it
            // directly. Each seam line also sees the pieces made by earlier seams.
            _outputStrake = strakes;
            Surface[] S1 = null;
            Surface[] S2 = null;


            foreach (TxSeamLine seamline in seamLines)
            {

                var stks = _outputStrake.Select(_str => _str as TxStrake);
                // Projects each strake's outer contour vertices to (Y, Z) points. It takes the
                // first strake whose polygon contains the seam's start (Y, Z); if none does, this
                // seam is skipped.
                var bstk = stks.Select(a => new { _stk = a, ps = a.GetOuterContour() as Csrs.Modeler.Transverse.TxWire })
                       .Select(a => new { _stk = a._stk, ps = a.ps.Vertices.Select(pt => new Point2D(pt.Y, pt.Z)).ToList() })
                      .Where(a => devDept.Geometry.Utility.PointInPolygon(new Point2D(seamline.StartPt.Y, seamline.StartPt.Z), a.ps)).FirstOrDefault();
                if (bstk != null)
                {
                    Point3D sp = ((Point3D)seamline.StartNode);
                    Point3D ep = ((Point3D)seamline.EndNode);
                    // Hack to cut the selected strake , just split ((Need to change for splitting only selected portion in strake))
                    Point3D bigSP = new Point3D(3, sp.Y, sp.Z);

                    // These three lines form a closed triangle: the seam, then from its end to
                    // bigSP, then back to its start. bigSP shares the start's Y and Z but has X
                    // fixed at 3.
                    var line12 = new devDept.Eyeshot.Entities.Line(sp, ep);
                    var line23 = new devDept.Eyeshot.Entities.Line(ep, bigSP);
                    var line34 = new devDept.Eyeshot.Entities.Line(bigSP, sp);

                    // The planar surface filling that triangle is the cutting surface.
                    var limitingSurfaceStart = Surface.CreatePlanar(new CompositeCurve(line12, line23, line34));

                    // SplitBy fills S1 and S2; both arrays go into the result.
                    bstk._stk.SplitBy(limitingSurfaceStart, 2, ref S1, ref S2);

                    List<Surface> newStrakes = new List<Surface>();
                    newStrakes.AddRange(S1);
                    newStrakes.AddRange(S2);

                    // The cut strake is replaced by its pieces, each cast with as to ITxStrakes.
                    _outputStrake.Remove(bstk._stk);
                    newStrakes.ForEach(s1 => _outputStrake.Add(s1 as Csrs.Modeler.Interfaces.Transverse.ITxStrakes));
                }
            }
            return _outputStrake;
        }

        bool ITxSketcher.AddStrake(ITxStrakes strake)
        {
            // Strakes are placed on a layer named "Strake".
            return AddEntityToViewport(strake, "Strake");
        }

        bool ITxSketcher.RemoveStrake(ITxStrakes strake)
        {
            return RemoveEntityFromViewport(strake);
        }

        #endregion

        #region Stiffenergroup , Stiffener, frame, beam


        /// <summary>
        /// Returns a new, empty stiffener group.
        /// </summary>
        ITxStiffenerGroup ITxSketcher.CreateStiffenerGroup()
        {
            var stiffenerGrp = new TxStiffenerGroup();
            var Pt0 = new Point3D();
            var Pt1 = new Point3D();
            return stiffenerGrp;
        }

        /// <summary>
        /// Converts both coordinate arrays to nodes. If that fails, the error message is logged and
        /// null is returned.
        /// </summary>
        ITxStiffenerProperty ITxSketcher.CreateStiffenerProperty(double[] startPoint, double[] endPoint)
        {
            try
            {
                TxNode stPoint = Conversions.ConvertToTxNode(startPoint);
                Point3D endPt = Conversions.ConvertToTxNode(endPoint);
                return new TxStiffener(stPoint, endPt);
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Places each stiffener on the stiffener location layer. It returns true whatever each add
        /// reports.
        /// </summary>
        bool ITxSketcher.AddStiffeners(params ITxStiffenerProperty[] stiffeners)
        {

            foreach (var stiff in stiffeners)
            {
                AddEntityToViewport(stiff, LayerTypes.StiffenerLocationLayer.ToString());
            }
            return true;
        }
        /// <summary>
        /// Same as AddStiffeners, but uses the stiffener properties layer.
        /// </summary>
        bool ITxSketcher.AddStiffenersToPropertiesTab(params ITxStiffenerProperty[] stiffeners)
        {
            foreach (var stiff in stiffeners)
            {
                AddEntityToViewport(stiff, LayerTypes.StiffenerPropertiesLayer.ToString());
            }
            return true;
        }

        /// <summary>
        /// Returns false for a null group. Otherwise it removes the group's stiffeners and then its
        /// sub-groups from the viewport.
        /// </summary>
        bool ITxSketcher.RemoveStiffenerGroup(ITxStiffenerGroup stiffenerGroup)
        {
            if (stiffenerGroup == null)
            {
                return false;
            }
            foreach (var stiff in stiffenerGroup.GetStiffeners())
            {
                RemoveEntityFromViewport(stiff);
            }

            foreach (var ss in stiffenerGroup.GetSubStiffenerGroups())
            {
                RemoveEntityFromViewport(ss);
            }
            return true;
        }


        /// <summary>
        /// Returns true whatever each removal reports.
        /// </summary>
        bool ITxSketcher.RemoveStiffeners(params ITxStiffenerProperty[] stiffeners)
        {
            foreach (var stiff in stiffeners)
            {
                RemoveEntityFromViewport(stiff);
            }
            return true;
        }
        #endregion
    }
}
