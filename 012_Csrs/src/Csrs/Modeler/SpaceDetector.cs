/*
 * Finds the closed regions bounded by a network of strakes in a 2D section and turns each one into
 * a coloured planar LongSpace. CreateSpace takes the node dictionary and strake list, builds a
 * table of the angles other nodes record toward each node, marks dead-end nodes to skip, and then
 * starts a walk from every node in turn. The walk in VisitNodeByAngle steps from node to node by
 * choosing an outgoing angle relative to the direction of arrival, using the clockwise-ordering
 * helpers, until some node id repeats. The node path then becomes a composite curve: the strake
 * piece between each pair of consecutive nodes is extracted and oriented head to tail. A closed
 * curve with positive area, a new centroid and a new node set becomes a space. The walk keeps its
 * state in instance fields that CreateSpace resets for each start node, so the helpers depend on
 * CreateSpace having set them up first.
 */
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Csrs.Modeler
{
    /// <summary>
    /// Holds the results of the last CreateSpace run in its fields: spaces, their strakes, and the
    /// overhanging nodes and strakes. Each run clears and rebuilds them, so a caller reads
    /// SpaceList, AllSpaces and the overhanging properties only after CreateSpace.
    /// </summary>
    class SpaceDetector
    {

        /// <summary>
        /// Resolved in the constructor from the shared Unity resolver, and used for debug traces of
        /// each space and for logging failed paths.
        /// </summary>
        private ILoggerFacade m_loggerFacade;

        /// <summary>
        /// Maps the start node id of each accepted walk to its full node path, which ends with a
        /// repeated id. It rejects a new walk whose distinct node set matches a stored one, and
        /// afterwards shows which nodes take part in no space.
        /// </summary>
        protected Dictionary<string, List<string>> SpaceDictionary { get; set; }
        internal SpaceDetector()
        {
            if (m_loggerFacade == null)
            {
                // The field has no initializer, so this lookup runs on every construction.
                m_loggerFacade = Csrs.Common.UnityInitializer.Resolver.Resolve<ILoggerFacade>();
            }
            SpaceDictionary = new Dictionary<string, List<string>>();
            m_spaceList = new List<LongSpace>();
            m_allSpace = new Dictionary<LongSpace, List<LongStrake>>();
            m_overHangingStrakes = new List<LongStrake>();
            m_overHangingStrakeNodes = new List<string>();
        }
        /// <summary>
        /// Node ids of the walk from the current start node, in visiting order; the walk stops as
        /// soon as an id is added a second time.
        /// </summary>
        private List<string> m_path;
        internal List<LongSpace> SpaceList
        { get { return m_spaceList; } }
        internal Dictionary<LongSpace, List<LongStrake>> AllSpaces
        { get { return m_allSpace; } }
        /// <summary>
        /// Set when the walk closes a loop; together with m_unreachablePath it stops all pending
        /// recursive steps of VisitNodeByAngle.
        /// </summary>
        private bool m_pathCraeted;
        /// <summary>
        /// Set when the walk reaches a node with fewer than two usable neighbours, finds no allowed
        /// next angle, or a deeper step throws. The current start node then yields no space.
        /// </summary>
        private bool m_unreachablePath;
        /// <summary>
        /// Direction in radians of the last step taken, used to compute the reverse direction at
        /// the next node; -360 marks that the walk is still at its start node.
        /// </summary>
        private double m_spaceAngle;
        /// <summary>
        /// Id of the start node of the current walk, set by CreateSpace and not moved along the
        /// path.
        /// </summary>
        private string m_currentNode = "0";
        /// <summary>
        /// Strakes gathered by GetStrakeCurve while the current boundary is built; they are copied
        /// into an accepted space and then cleared.
        /// </summary>
        private List<LongStrake> m_strakelistCom = new List<LongStrake>();
        internal List<string> OverHangingStrakeNodes { get => m_overHangingStrakeNodes; set => m_overHangingStrakeNodes = value; }
        internal List<LongStrake> OverHangingStrakes { get => m_overHangingStrakes; set => m_overHangingStrakes = value; }
        private List<LongStrake> m_strakeList;
        private List<LongSpace> m_spaceList;
        private List<string> m_overHangingStrakeNodes;
        private List<LongStrake> m_overHangingStrakes;
        /// <summary>
        /// Node id to node. Nodes also serve as points: they are added to m_boundedPoints and
        /// measured against curve ends. Each node's angle collection maps a neighbour node's id to
        /// the angle of the edge to it.
        /// </summary>
        private Dictionary<string, StrakeNode> m_gloablStrakeNodeList;
        private Dictionary<LongSpace, List<LongStrake>> m_allSpace;
        /// <summary>
        /// Points of the nodes in m_path, kept in step with it and handed to each new LongSpace.
        /// </summary>
        private List<Point3D> m_boundedPoints;
        /// <summary>
        /// For each node id, the angles that other nodes record for their edge to it; filled by
        /// GetAllAngleByNodeId.
        /// </summary>
        private Dictionary<string, List<double>> m_globalAngleList;
        /// <summary>
        /// Supplies fallback geometry, looked up by strake full name, when a strake's own SubCurve
        /// fails.
        /// </summary>
        private SectionGeometry m_sectionGeometry;

        /// <summary>
        /// Clears earlier results, then tries each node as a start. A walk that closes yields a
        /// composite boundary, which becomes a LongSpace with its strakes if it is closed, has
        /// positive area and is not a repeat. The method ends by recomputing the overhanging nodes
        /// as those on no accepted path, and the overhanging strakes as those touching them.
        /// </summary>
        internal void CreateSpace(Dictionary<string, StrakeNode> strkNode, List<LongStrake> strkList, SectionGeometry sectionGeometry)
        {
            m_sectionGeometry = sectionGeometry;
            // 28 opaque colours are assigned to spaces in order, wrapping back to the first after
            // the 28th.
            var colorList = new List<Color>();
            colorList.Add(Color.FromArgb(255, Color.Lime));
            colorList.Add(Color.FromArgb(255, Color.Blue));
            colorList.Add(Color.FromArgb(255, Color.Yellow));
            colorList.Add(Color.FromArgb(255, Color.Cyan));
            colorList.Add(Color.FromArgb(255, Color.Magenta));
            colorList.Add(Color.FromArgb(255, Color.DarkOrange));
            colorList.Add(Color.FromArgb(255, Color.Green));
            colorList.Add(Color.FromArgb(255, Color.Maroon));
            colorList.Add(Color.FromArgb(255, Color.DarkKhaki));
            colorList.Add(Color.FromArgb(255, Color.Silver));
            colorList.Add(Color.FromArgb(255, Color.PaleVioletRed));
            colorList.Add(Color.FromArgb(255, Color.GreenYellow));
            colorList.Add(Color.FromArgb(255, Color.Purple));
            colorList.Add(Color.FromArgb(255, Color.CornflowerBlue));
            colorList.Add(Color.FromArgb(255, Color.Olive));
            colorList.Add(Color.FromArgb(255, Color.MediumAquamarine));
            colorList.Add(Color.FromArgb(255, Color.Gray));
            colorList.Add(Color.FromArgb(255, Color.Goldenrod));
            colorList.Add(Color.FromArgb(255, Color.SandyBrown));
            colorList.Add(Color.FromArgb(255, Color.Teal));
            colorList.Add(Color.FromArgb(255, Color.Plum));
            colorList.Add(Color.FromArgb(255, Color.Gold));
            colorList.Add(Color.FromArgb(255, Color.Navy));
            colorList.Add(Color.FromArgb(255, Color.LightSteelBlue));
            colorList.Add(Color.FromArgb(255, Color.DarkSeaGreen));
            colorList.Add(Color.FromArgb(255, Color.Indigo));
            colorList.Add(Color.FromArgb(255, Color.Peru));
            colorList.Add(Color.FromArgb(255, Color.Salmon));

            int spaceCounter = 1;
            // The colour index starts at the number of spaces from the previous run, taken before
            // the list is cleared, so a second call continues the colour sequence; the wrap below
            // keeps it within 0..27.
            var index = m_spaceList.Count;
            m_allSpace.Clear();
            SpaceDictionary.Clear();
            m_spaceList.Clear();
            m_gloablStrakeNodeList = strkNode;
            // The angle table and the first overhanging set must exist before the walks: the walk
            // excludes overhanging nodes and reads the angle table at the start node.
            this.GetAllAngleByNodeId();
            this.GetOverHangingStrakeNodes();
            m_strakeList = strkList;

            foreach (var key in m_gloablStrakeNodeList.Keys)
            {
                // Resets the walk state for this start node; -360 makes
                // VisitNextNodeInClockWiseOrinetation use the start-node rule for the first step.
                m_spaceAngle = -360;

                m_pathCraeted = false;
                m_unreachablePath = false;
                m_path = new List<string>();
                m_boundedPoints = new List<Point3D>();
                var csnode = m_gloablStrakeNodeList[key];
                m_path.Add(csnode.NodeId);
                m_boundedPoints.Add(csnode);

                m_currentNode = csnode.NodeId;

                // Fills m_path and m_boundedPoints and leaves one of the two flags set.
                VisitNodeByAngle(csnode);

                if (m_pathCraeted)
                {
                    var _compCurve = new CompositeCurve();
                    try
                    {
                        // Each consecutive pair of ids in the path is one edge. For example, path
                        // A,B,C,A gives edges A-B, B-C and C-A, each turned into a curve piece and
                        // appended in that order.
                        for (int i = 0; i < m_path.Count - 1; i++)
                        {
                            string st1 = m_path[i];
                            string ed1 = m_path[i + 1];

                            var strk = GetStrakeCurve(st1, ed1);
                            if (strk != null)
                            {
                                this.SortAndAddCurve(_compCurve, strk);
                            }
                            else
                            {
                                // The strake search matches both nodes either way round, but the
                                // swapped call asks SubCurve for the piece from the other end,
                                // which may succeed where the first order returned null.
                                strk = GetStrakeCurve(ed1, st1);

                                if (strk != null)
                                {
                                    this.SortAndAddCurve(_compCurve, strk);
                                }
                            }
                            m_loggerFacade.Log("Creating Connected strake bondary " + m_path[i].ToString(), Category.Debug, Priority.None);

                        }
                    }
                    catch (Exception exp)
                    {
                        // Any exception while the boundary is built ends the loop early; the path
                        // is logged, and the closed test below decides on the pieces added so far.
                        m_loggerFacade.Log("Exception at connected composite curve creation m_path", Category.Exception, Priority.High);
                        m_path.ForEach(p => m_loggerFacade.Log(p.ToString(), Category.Exception, Priority.High));
                        Csrs.Common.Logger.Instance.Log(exp.Message, EnumCategory.Exception, EnumPriority.Low);
                    }
                    const double tolerance = 0.01;
                    // Gap closing and regeneration are done only for boundaries of three or more
                    // pieces; two-piece boundaries go straight to the closed test.
                    if (_compCurve.CurveList.Count() > 2)
                    {
                        _compCurve.RegenMode = regenType.RegenAndComputeBoxUsingVertices;
                        this.CheckForSnappingOfStartAndPoint(_compCurve);
                        _compCurve.Regen(tolerance);
                    }
                    // Only a closed boundary can become a space; otherwise the strakes gathered
                    // for it are discarded.
                    if (_compCurve.IsClosed)
                    {
                        PlanarSurface _ps = null;

                        try
                        {
                            // Builds a plane surface from the closed boundary; if that throws, a
                            // straight polyline through the boundary's vertices is tried instead.
                            _ps = Surface.CreatePlanar(_compCurve);
                        }
                        catch (Exception _e)
                        {
                            Csrs.Common.Logger.LogMessage(_e.Message, EnumCategory.Exception);
                            _ps = Surface.CreatePlanar(new LinearPath(_compCurve.Vertices));
                        }


                        _ps.ColorMethod = colorMethodType.byLayer;
                        // Wraps after the last of the 28 colours, so index 28 goes back to 0.
                        if (index > 27) { index = 0; }

                        // Area and centroid of the boundary polygon in the YZ plane; the centroid
                        // is matched against existing spaces to catch the same region found from
                        // another start node.
                        var _ap = new AreaProperties(Plane.YZ, _compCurve.Vertices);
                        var _space = m_spaceList.Where(p => p.Centroid == _ap.Centroid).FirstOrDefault();

                        if (_ap.Centroid != null)
                        {
                            m_loggerFacade.Log("Creating  2D Space, Cenroid in mm  " + _ap.Centroid.ToString(), Category.Debug, Priority.None);
                            bool isclosed = false;
                            foreach (var _k in this.SpaceDictionary.Keys)
                            {
                                // Two-way set difference. When neither path has an id the other
                                // lacks, both enclose the same node set (e.g. A,B,C,A and B,C,A,B)
                                // and the region is already stored.
                                List<string> differenceExcept = this.SpaceDictionary[_k].Except(this.m_path).ToList();
                                if (differenceExcept.Count == 0)
                                {
                                    differenceExcept = this.m_path.Except(this.SpaceDictionary[_k]).ToList();
                                }
                                if (differenceExcept.Count == 0)
                                {
                                    isclosed = true;
                                    break;
                                }
                            }

                            // Accepts only a region with a new centroid, a positive area and a new
                            // node set.
                            if (_space == null && _ap.Area > 0 && !isclosed)
                            {
                                _ps.Color = colorList[index];
                                index++;
                                // The area is divided by 1,000,000 before storing, so 2,500,000
                                // becomes 2.5.
                                var _Ls = new LongSpace(_ps, spaceCounter, (_ap.Area / 1000000), m_boundedPoints, _compCurve);
                                m_loggerFacade.Log("Creating  unique 2D Long space, Cenroid in mm  " + _ap.Centroid.ToString(), Category.Debug, Priority.None);
                                _Ls.ProjectionOfCentroid(_ap.Centroid);
                                m_spaceList.Add(_Ls);

                                // The space and the dictionary entry take copies of the gathered
                                // strakes, because the list itself is reused for the next start
                                // node.
                                _Ls.StrakeList.AddRange(m_strakelistCom);
                                m_allSpace.Add(_Ls, new List<LongStrake>(m_strakelistCom));
                                this.SpaceDictionary.Add(m_path[0], this.m_path);
                                spaceCounter = spaceCounter + 1;
                            }
                            m_strakelistCom.Clear();
                        }
                    }
                    else
                    {
                        m_strakelistCom.Clear();
                    }
                }
            }
            // Ids appearing in any accepted path. Every node outside them is overhanging, which
            // replaces the set computed before the walks.
            var usedNodes = from node in this.SpaceDictionary.Values.SelectMany(x => x).Distinct()
                            select node;
            this.OverHangingStrakeNodes = m_gloablStrakeNodeList.Keys.Except(usedNodes).ToList();

            var _strakNodeList = from key in m_gloablStrakeNodeList
                                 where this.OverHangingStrakeNodes.Contains(key.Key)
                                 select key.Value;
            // A strake is overhanging if any of its vertices equals the point of an overhanging
            // node.
            this.OverHangingStrakes = m_strakeList.Where(_strake => _strake.GetVertices().Intersect(_strakNodeList).Count() > 0).Distinct().ToList();

            m_loggerFacade.Log("Identified spaces are " + this.SpaceDictionary.Count().ToString(), Category.Debug, Priority.None);

        }

        /// <summary>
        /// Marks dead ends to skip during walks: nodes with a single neighbour, plus nodes with
        /// exactly two neighbours of which one is such a dead end. Only one level is added, so for
        /// a spur A-B-C ending at a junction, A and B are marked but C is not.
        /// </summary>
        private void GetOverHangingStrakeNodes()
        {
            if (m_gloablStrakeNodeList.Count() > 0)
            {
                this.OverHangingStrakeNodes = (from p in m_gloablStrakeNodeList
                                               where p.Value.GetAngleCollection().Count() == 1
                                               select p.Key).ToList<string>();
                var nodelist = (from strakeNodes in m_gloablStrakeNodeList.Values
                                from id in this.OverHangingStrakeNodes
                                where strakeNodes.GetAngleCollection().Keys.Contains(id) &&
                                strakeNodes.GetAngleCollection().Count() == 2
                                select strakeNodes.NodeId).ToList<string>();
                if (nodelist.Count() > 0)
                {
                    this.OverHangingStrakeNodes.AddRange(nodelist);
                }
            }
            else
            {
                // With no nodes, nothing is overhanging.
                this.OverHangingStrakeNodes = new List<string>();
            }
        }

        /// <summary>
        /// Appends a strake piece so the boundary runs head to tail. The first piece is reversed
        /// unless it starts within 1 unit of the path's start node; each later piece is reversed
        /// unless it starts within 1 unit of the previous piece's end. The reversed piece is added
        /// without a further distance check.
        /// </summary>
        private void SortAndAddCurve(CompositeCurve _compCurve, ICurve _strk)
        {
            Point3D point = m_gloablStrakeNodeList[m_path[0]];
            if (_compCurve.CurveList.Count() == 0)
            {
                if (point.DistanceTo(_strk.StartPoint) < 1)
                {
                    _compCurve.CurveList.Add(_strk);
                }
                else
                {
                    _strk.Reverse();
                    _compCurve.CurveList.Add(_strk);
                }
            }
            else
            {
                if (_compCurve.CurveList[_compCurve.CurveList.Count() - 1].EndPoint.DistanceTo(_strk.StartPoint) <= 1)
                {
                    _compCurve.CurveList.Add(_strk);
                }
                else
                {
                    _strk.Reverse();
                    _compCurve.CurveList.Add(_strk);
                }
            }
        }

        /// <summary>
        /// Returns the curve between nodes st and ed, taken from a strake that has both node points
        /// as vertices, and records the first such strake in m_strakelistCom. A strake with only
        /// its two end vertices and one segment is used whole; otherwise its SubCurve between the
        /// points is taken, with the section geometry's curve for that strake as fallback.
        /// </summary>
        private ICurve GetStrakeCurve(String st, String ed)
        {
            ICurve _retCurve = null;
            var p1 = m_gloablStrakeNodeList[st];
            var p2 = m_gloablStrakeNodeList[ed];
            var _findstrakes = from strake in m_strakeList
                               where strake.GetVertices().Contains(p1) &&
                               strake.GetVertices().Contains(p2)
                               select strake;
            // The first matching strake supplies the geometry lookup and is the one recorded. With
            // no matching strake this indexing throws, and CreateSpace's catch handles it.
            var strakeitem = _findstrakes.ToList()[0];
            ModelGeometry geom = null;
            if (m_sectionGeometry.m_geomList.ContainsKey(strakeitem.GetFullName()))
            {
                geom = m_sectionGeometry.m_geomList[strakeitem.GetFullName()];
            }
            if (_findstrakes.Count() > 0 && !m_strakelistCom.Contains(strakeitem))
            {
                m_strakelistCom.Add(strakeitem);
            }
            // Tries each matching strake in turn and stops at the first successful extraction.
            foreach (var strake in _findstrakes)
            {
                var _found = false;
                double outparam1;
                double outparam2;
                strake.ClosestPointTo(p1, out outparam1);
                strake.ClosestPointTo(p2, out outparam2);
                var _ipoint1 = strake.PointAt(outparam1);
                var _ipoint2 = strake.PointAt(outparam2);

                double[] psort1 = this.PointRoundOffVerification(p1);
                double[] psort2 = this.PointRoundOffVerification(p2);
                double[] pisort1 = this.PointRoundOffVerification(_ipoint1);
                double[] pisort2 = this.PointRoundOffVerification(_ipoint2);

                Array.Sort(psort1);
                Array.Sort(psort2);
                Array.Sort(pisort1);
                Array.Sort(pisort2);

                // A strake whose only vertices are the two nodes is a single edge, so a clone of
                // the whole strake is the piece.
                if (strake.GetVertices().Count() == 2 && strake.CurveList.Count() == 1)
                {
                    _retCurve = (strake.Clone() as CompositeCurve);
                    _found = true;
                }
                else
                {
                    _found = strake.SubCurve(p1, p2, out _retCurve);
                }

                if (_found)
                {
                    CompositeCurve compCurve = new CompositeCurve();
                    compCurve.CurveList.Add(_retCurve);

                    // If the piece ends short of ed by less than 1 unit, rounded to 3 decimals, a
                    // line bridges the gap. A gap of 0.4 adds a 0.4 line; a gap of 0.0004 rounds
                    // to 0 and adds nothing.
                    if ((Math.Round(_retCurve.EndPoint.DistanceTo(p2), 3) < 1) && (Math.Round(_retCurve.EndPoint.DistanceTo(p2), 3) != 0))
                    {
                        Line ln = new Line(_retCurve.EndPoint, p2);
                        compCurve.CurveList.Add(ln);
                        compCurve.RegenMode = regenType.RegenAndComputeBoxUsingVertices;
                        compCurve.Regen(0.1);
                    }
                    _retCurve = compCurve;
                    break;
                }
                // When extraction from the strake fails, the section geometry's copy is tried. Its
                // result is returned as is unless a later matching strake succeeds.
                if (geom != null)
                {
                    geom.SubCurve(p1, p2, out _retCurve);
                }

            }
            return _retCurve;
        }

        /// <summary>
        /// One step of the walk. Among neighbours not marked overhanging, it picks the next by
        /// angle, appends it to the path and recurses from it, until a node id repeats or no step
        /// is possible. Every return leaves one of the two flags set, so the loop below takes only
        /// one effective step per node.
        /// </summary>
        private void VisitNodeByAngle(StrakeNode _node)
        {
            double currentAngle = 0;
            // Neighbour ids and their angles with overhanging nodes removed; both lists keep the
            // order of the angle collection.
            List<string> angles = _node.GetAngleCollection().Keys.Except(
                                 this.OverHangingStrakeNodes).ToList();

            var startAngles = _node.GetAngleCollection().Where(p =>
                           !this.OverHangingStrakeNodes.Contains(p.Key)).Select(
                           q => q.Value).ToList();
            string key1 = "-1";

            // A node with fewer than two usable neighbours cannot be passed through, so it is
            // taken off the path and the walk is abandoned.
            if (angles.Count > 1)
            {
                for (int i = 0; i < angles.Count; i++)
                {
                    if (!m_pathCraeted && !m_unreachablePath)
                    {
                        currentAngle = this.VisitNextNodeInClockWiseOrinetation(startAngles);
                        m_spaceAngle = currentAngle;
                        if (startAngles.Contains(currentAngle))
                        {
                            // Maps the chosen angle back to a neighbour id by exact match over the
                            // whole angle collection.
                            key1 = _node.GetAngleCollection().FirstOrDefault(pair => pair.Value == currentAngle).Key;
                            this.m_path.Add(key1);
                            m_boundedPoints.Add(m_gloablStrakeNodeList[key1]);
                            // The loop closes when the id just added was already in the path,
                            // whichever node that is. The closing id stays at the end, as in
                            // A,B,C,A.
                            if (this.m_path.Count(n => n == key1) == 2)
                            {
                                this.m_pathCraeted = true;
                                break;
                            }
                            else
                            {
                                try
                                {
                                    VisitNodeByAngle(m_gloablStrakeNodeList[key1]);
                                }
                                catch (Exception exp)
                                {
                                    // A failure deeper in the walk abandons this start node, and
                                    // the path is logged for diagnosis.
                                    m_loggerFacade.Log("Invalid path input", Category.Exception, Priority.High);
                                    this.m_path.ForEach(p => m_loggerFacade.Log(p.ToString(), Category.Exception, Priority.High));
                                    m_unreachablePath = true;
                                    Csrs.Common.Logger.Instance.Log(exp.Message, EnumCategory.Exception, EnumPriority.Low);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The chosen angle is not among this node's usable angles (for example
                            // the -720 no-choice result), so the node is dropped and the walk
                            // abandoned.
                            this.m_path.Remove(_node.NodeId);
                            m_boundedPoints.Remove(_node);
                            m_unreachablePath = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                this.m_path.Remove(_node.NodeId);
                m_boundedPoints.Remove(_node);
                m_unreachablePath = true;

            }

        }

        /// <summary>
        /// Chooses the next outgoing angle; -720 means no choice. At the start node (m_spaceAngle
        /// still -360) it reads the angles other nodes record toward the start. If any of those
        /// exceeds π and some candidate is below π, the smallest positive candidate is taken;
        /// otherwise the smallest candidate is taken. After the first step, the choice depends on
        /// the arrival direction.
        /// </summary>
        private double VisitNextNodeInClockWiseOrinetation(List<double> angleList)
        {

            var _currAngle = -720.0;
            if (m_spaceAngle == -360)
            {
                var sortAngleP = m_globalAngleList[m_currentNode].Where(angle => angle > Math.PI).OrderBy(angle => angle);
                if (sortAngleP.Count() > 0)
                {
                    var remangles = (from p in angleList where p < Math.PI select p).ToList();
                    if (remangles.Count() > 0)
                    {
                        _currAngle = GetNextNodePathAngleListFromtTheStarttNodeGTE180(angleList);
                    }
                    else
                    {
                        _currAngle = GetNextNodePathAngleListFromtTheStarttNodeLT180(angleList);
                    }
                }
                else
                {
                    _currAngle = GetNextNodePathAngleListFromtTheStarttNodeLT180(angleList);
                }
            }
            else
            {
                _currAngle = GetNextNodePathAngleListForNonStartNode(angleList);
            }
            return _currAngle;
        }

        /// <summary>
        /// Computes the reverse of the arrival direction, which is the edge back to the previous
        /// node, and excludes it within 1e-6. With more than two candidates, the rest go through
        /// RemoveCounterClockWiseAnglePath and the first survivor wins; with at most two, the
        /// smallest remaining angle wins.
        /// </summary>
        private double GetNextNodePathAngleListForNonStartNode(List<double> angleList)
        {
            var _checkAngleReverse = (double)-720;
            // Arriving at 0.5 rad gives a back edge at about 3.64, arriving at π gives 0, and
            // arriving at 4.0 gives about 0.86. Above 2π it stays -720 and nothing is excluded.
            if (m_spaceAngle < Math.PI)
            {
                _checkAngleReverse = Math.PI + m_spaceAngle;
            }
            else if (m_spaceAngle == Math.PI)
            {
                _checkAngleReverse = Math.PI - m_spaceAngle;
            }
            else if (m_spaceAngle > Math.PI && m_spaceAngle <= 2 * Math.PI)
            {
                _checkAngleReverse = m_spaceAngle - Math.PI;
            }


            if (angleList.Count > 2)
            {
                var sortAngleP = angleList.Where(angle => Math.Abs(angle - _checkAngleReverse) > 0.000001).OrderByDescending(
                                                                                             angle => angle).ToList();

                var _updatedAngleList = RemoveCounterClockWiseAnglePath(sortAngleP, _checkAngleReverse);
                if (_updatedAngleList.Count() > 0)
                {
                    return _updatedAngleList[0];
                }
                else
                {
                    return -720;
                }
            }
            else if (angleList.Count <= 2)
            {
                // With the back edge removed, candidates 1.0 and 3.64 after arriving at 0.5 leave
                // only 1.0, which is returned. If nothing remains, the indexing throws, and the
                // calling level's catch in VisitNodeByAngle abandons the walk.
                return angleList.Where(angle => Math.Abs(angle - _checkAngleReverse) > 0.000001
                                                                                          ).OrderBy(angle => angle).ToList()[0];
            }
            return -720;
        }

        /// <summary>
        /// Narrows the descending candidates to the sector allowed for the arrival direction,
        /// ordered so that the first element is the one taken. A single candidate passes unchanged.
        /// </summary>
        private List<double> RemoveCounterClockWiseAnglePath(List<double> angleList, double _checkAngleReverse)
        {
            List<double> sorted = null;
            if (angleList.Count > 1)
            {
                // Arrival at most π/6 keeps candidates up to π, largest first, so 4.0, 2.0 and 1.0
                // give 2.0. Only when every candidate is at least 3π/2 are those above π kept.
                if (m_spaceAngle <= Math.PI / 6.0)
                {
                    var angleP1 = angleList.Where(angle => angle > Math.PI).OrderByDescending(angle => angle);
                    var angleP2 = angleList.Where(angle => angle < 3 * Math.PI / 2).OrderByDescending(angle => angle);
                    if (angleP2.Count() > 0)
                    {
                        sorted = angleP2.Except(angleP1).ToList();
                    }
                    else
                    {
                        sorted = angleP1.ToList();
                    }
                }
                else if (m_spaceAngle < Math.PI / 2.0)
                {
                    // Arrival below π/2 keeps candidates below both 3π/2 and the back direction,
                    // largest first. Arrival 1.0 puts the back edge at about 4.14, so 3.0 beats
                    // 1.5 and 4.5 is dropped.
                    sorted = angleList.Where(angle => angle < 3 * Math.PI / 2 &&
                            angle < _checkAngleReverse).
                            OrderByDescending(angle => angle).ToList();

                }
                else if (m_spaceAngle <= Math.PI)
                {
                    // Arrival up to π drops candidates beyond the back direction when that
                    // direction exceeds π, and keeps the rest up to 2π, largest first. At arrival
                    // exactly π the back direction is 0, so it drops nothing.
                    var angleP1 = angleList.Where(angle => angle > _checkAngleReverse &&
                            _checkAngleReverse > Math.PI).
                            OrderByDescending(angle => angle);
                    var angleP2 = angleList.Where(angle => angle <= 2 * Math.PI).
                            OrderByDescending(angle => angle);
                    if (angleP2.Count() > 0)
                    {
                        sorted = angleP2.Except(angleP1).ToList();
                    }
                    else
                    {
                        sorted = angleP1.ToList();
                    }
                }
                else if (m_spaceAngle < 3 * Math.PI / 2)
                {
                    // Arrival between π and 3π/2 puts the back direction between 0 and π/2. A
                    // candidate at exactly 0 wins; otherwise candidates below the back direction
                    // win, largest first; otherwise candidates from π upward, largest first.
                    var angleP1 = angleList.Where(angle => angle >= 0 && angle < Math.PI);
                    var angleP2 = angleList.Select(angle => angle);
                    if (angleP1.Count() > 0 && angleP1.Contains(0))
                    {
                        angleP2 = angleP1.Where(angle => angle >= 0).OrderBy(angle => angle);
                    }
                    else if (angleP1.Count() > 0 && angleP1.Where(angle => angle <= _checkAngleReverse).Count() > 0)
                    {
                        angleP2 = angleP1.Where(angle => angle < _checkAngleReverse).OrderByDescending(angle => angle);
                    }
                    else
                    {
                        angleP2 = angleList.Where(angle => angle >= Math.PI).OrderByDescending(angle => angle);
                    }
                    sorted = angleP2.ToList();
                }
                else
                {
                    // Arrival from 3π/2 upward sets d = 2π − arrival and prefers candidates below
                    // π − d, largest first, then those at or above 3π/2. If neither exists, all
                    // candidates are used, largest first when any exceeds π and smallest first
                    // otherwise. Arrival 5.0 gives d ≈ 1.28, so the limit is about 1.86.
                    var angleP1 = angleList.Where(angle => angle >= 3 * Math.PI / 2).OrderByDescending(angle => angle);
                    var _dAngle = (double)(2 * Math.PI - m_spaceAngle);
                    var angleP0 = angleList.Where(angle => angle < Math.PI - _dAngle);
                    if (angleP0.Count() > 0 && angleP1.Count() > 0)
                    {
                        sorted = angleList.Where(angle => angle < Math.PI - _dAngle).OrderByDescending(angle => angle).ToList();
                    }
                    else if (angleP0.Count() == 0 && angleP1.Count() > 0)
                    {
                        sorted = angleP1.OrderByDescending(angle => angle).ToList();
                    }
                    else if (angleP0.Count() > 0 && angleP1.Count() == 0)
                    {
                        sorted = angleP0.OrderByDescending(angle => angle).ToList();
                    }
                    else if (angleList.Where(p => p > Math.PI).Count() > 0)
                    {
                        sorted = angleList.OrderByDescending(angle => angle).ToList();
                    }
                    else
                    {
                        sorted = angleList.OrderBy(angle => angle).ToList();
                    }
                }
            }
            else
            {
                sorted = angleList;
            }
            return sorted;
        }

        /// <summary>
        /// Start-node rule used when some candidate lies below π: the smallest strictly positive
        /// angle, so a candidate at 0 is passed over and 0, 1.2 and 4.0 give 1.2. A single
        /// candidate is returned as is.
        /// </summary>
        private double GetNextNodePathAngleListFromtTheStarttNodeGTE180(List<double> angleList)
        {
            var _currAngle = (double)-720;
            if (angleList.Count > 1)
            {
                _currAngle = angleList.Where(angle => angle > 0).OrderBy(angle => angle).ToList()[0];
            }
            else
            {
                _currAngle = angleList[0];
            }
            return _currAngle;
        }

        /// <summary>
        /// Start-node rule otherwise: the smallest candidate, so 0, 1.2 and 4.0 give 0. A single
        /// candidate is returned as is.
        /// </summary>
        private double GetNextNodePathAngleListFromtTheStarttNodeLT180(List<double> angleList)
        {
            double _currAngle = -720;
            if (angleList.Count > 1)
            {
                _currAngle = angleList.OrderBy(angle => angle).ToList()[0];
            }
            else
            {
                _currAngle = angleList[0];
            }
            return _currAngle;
        }
        private Point3D ArrayToPoint3D(double[] _p1)
        {
            if (_p1 == null && _p1.Count() == 2)
            {
                return Point3D.Origin;
            }
            return new Point3D(_p1[0], _p1[1], _p1[2]);
        }

        /// <summary>
        /// Rounds the first three coordinates to whole numbers with Math.Round's default to-even
        /// rule, so 2.5, 3.5 and 7.6 become 2, 4 and 8.
        /// </summary>
        private double[] PointRoundOffVerification(Point3D pt)
        {
            double[] arrPt = pt.ToArray();
            for (int i = 0; i < 3; i++)
            {
                arrPt[i] = Math.Round(arrPt[i], 0);
            }
            return arrPt;
        }

        /// <summary>
        /// Inverts the per-node angle collections: for every edge from node N to neighbour X with
        /// angle a, a is added to the list under X. A node that no other node names as a neighbour
        /// gets no entry.
        /// </summary>
        private void GetAllAngleByNodeId()
        {
            // The angle table is rebuilt from the current node collection on every call.
            this.m_globalAngleList = new Dictionary<string, List<double>>();
            foreach (string strkNodeStKey in m_gloablStrakeNodeList.Keys)
            {
                var angles = m_gloablStrakeNodeList[strkNodeStKey].GetAngleCollection();
                foreach (string angleKys in angles.Keys)
                {
                    if (this.m_globalAngleList.ContainsKey(angleKys))
                    {
                        this.m_globalAngleList[angleKys].Add(angles[angleKys]);
                    }
                    else
                    {
                        this.m_globalAngleList.Add(angleKys, new List<double>());
                        this.m_globalAngleList[angleKys].Add(angles[angleKys]);
                    }
                }
            }
        }

        /// <summary>
        /// Closes a boundary whose ends are less than 1 unit apart by appending a joining line. If
        /// the result is closed but its start point then occurs other than exactly twice among the
        /// vertices, the line is removed again. The last piece is then cut back to end at the
        /// boundary's start, if SubCurve succeeds.
        /// </summary>
        private void CheckForSnappingOfStartAndPoint(CompositeCurve _compCurve)
        {
            if (_compCurve.StartPoint != _compCurve.EndPoint)
            {
                if (_compCurve.StartPoint.DistanceTo(_compCurve.EndPoint) < 1)
                {
                    Line line = new Line(_compCurve.EndPoint, _compCurve.StartPoint);
                    _compCurve.CurveList.Add(line);
                    if (_compCurve.IsClosed)
                    {
                        _compCurve.Regen(0.01);
                        var verticesCount = _compCurve.Vertices.Where(p => p.Equals(_compCurve.StartPoint)).ToList().Count;
                        if (verticesCount != 2) // special case for vertical strakes
                        {
                            // The joining line is last, so after it is removed the previous index
                            // holds the last original piece, which is swapped for its trimmed
                            // part.
                            var currentItem = _compCurve.CurveList.Count() - 1;
                            _compCurve.CurveList.RemoveAt(currentItem);
                            ICurve subCurve;
                            var result1 = _compCurve.CurveList[currentItem - 1].SubCurve
                                        (_compCurve.CurveList[currentItem - 1].StartPoint, _compCurve.StartPoint,
                                        out subCurve);
                            if (result1)
                            {
                                _compCurve.CurveList.RemoveAt(currentItem - 1);
                                _compCurve.CurveList.Add(subCurve);
                            }
                        }
                    }
                }
            }


        }
    }
}
