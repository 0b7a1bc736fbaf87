/*
 * Turns loaded points and edges into a graph, traces closed cells and half shells through it, and
 * converts them into element lists. load_Pt and load_Edge fill allpts, keyed by rounded "x=y=z"
 * coordinates, with points that carry outgoing branches; load_BrPts picks the points where a path
 * can turn or split, and load_Segments joins the two-branch chains between them into segments.
 * setStartPt finds a start on the line x = 0, z = 0, and addSegToPath and addPathToHPath trace
 * loops segment by segment into colCells, colVoids and the shell fields. getAll runs these steps
 * in that order, then splits shells with HPCells and converts the pieces with ToElms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Msh = devDept.Geometry;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowModel2
    {
        /// <summary>
        /// Master point table keyed by the rounded coordinate key built in load_Pt; paths, segments
        /// and branch tables refer to points by these keys, not by node IDs.
        /// </summary>
        public SortedList<string, ShearPoint> allpts;
        /// <summary>
        /// Accepted edges by edge ID; an edge appears here only when both of its node IDs were
        /// already known when load_Edge ran.
        /// </summary>
        public SortedList<string, SHR_Edge> allEdges;
        /// <summary>
        /// Points where a traced path may turn or split, keyed by ptID: more than two branches, or
        /// exactly two branches meeting at less than ratio_zeta of a half turn. Each holds the
        /// segments that leave it.
        /// </summary>
        public SortedList<string, BranchPoint> BranchPts;
        /// <summary>
        /// Every stored segment by TagID, including the second segment built from each one in
        /// getSegFrPt; only the first segment stored under a key is kept.
        /// </summary>
        public SortedList<string, SHR_Segmnt> Segments;
        public SortedList<string, ShearPoint> DuplicatePoints;
        /// <summary>
        /// Raw edge triples (edge ID and two node IDs) whose node IDs were not both found in
        /// NodeIDXRef; these edges add no branches to any point.
        /// </summary>
        public SortedList<string, string[]> edges_Bpts;
        /// <summary>
        /// Raw triples of edges whose ID was already in allEdges; the first edge loaded with that
        /// ID stays in effect.
        /// </summary>
        public SortedList<string, string[]> edges_Dup;
        /// <summary>
        /// Points left out of BranchPts: ends and isolated points with fewer than two branches, and
        /// two-branch points whose branches are close to opposite. Rebuilt on every load_BrPts
        /// call.
        /// </summary>
        public SortedList<string, ShearPoint> PointsWithFewBranches;
        /// <summary>
        /// Node ID to point key, used by load_Edge to resolve edge ends; NodeTagIdXRef holds the
        /// reverse map.
        /// </summary>
        public SortedList<string, string> NodeIDXRef;
        public SortedList<string, string> NodeTagIdXRef;

        /// <summary>
        /// Start point keys for the clockwise and counter-clockwise traces, set by setStartPt.
        /// "0=0=0" is both the origin key and the value left when no start is found; gOutShell
        /// reads it as a request to use StartPt_CW.
        /// </summary>
        public String StartPt_CW = "0=0=0";
        public String StartPt_CCW = "0=0=0";
        public SHR_path_p Path_HCW;
        public SHR_path_p Path_HCCW;
        /// <summary>
        /// Open half shells: paths from gOutShell or gOutShell_CCW that stopped at a dead end or
        /// ran into an earlier point instead of closing, stored with their status negated.
        /// </summary>
        public SHR_path_p HShell_CW;
        public SHR_path_p HShell_CCW;
        /// <summary>
        /// Closed outer loop from gOutShell; getAll replaces it with an empty SHR_Cell before
        /// tracing and checks pts.Count afterwards to see whether one was found.
        /// </summary>
        public SHR_Cell outerShell;
        /// <summary>
        /// Closed loop from gOutShell_CCW, built the same way with the opposite direction sign.
        /// </summary>
        public SHR_Cell innerShell;
        /// <summary>
        /// Every closed loop recorded while tracing; addSegToPath compares new loops against it to
        /// mark repeats with status 3, and HPCells uses it to find the cell next to each side of a
        /// shell.
        /// </summary>
        public LinkedList<SHR_Cell> colCells;
        /// <summary>
        /// Loops from addPathToHPath that passed its size test; getAll splits each one with HPCells
        /// into inColPa.
        /// </summary>
        public LinkedList<SHR_Cell> colVoids;
        /// <summary>
        /// Per-cell paths around the outer shell or half shells, in order along the shell; inColPa
        /// holds those around voids with repeats removed.
        /// </summary>
        public LinkedList<SHR_path_p> outColPa;
        public LinkedList<SHR_path_p> inColPa;
        /// <summary>
        /// Element lists made from outColPa, split into clockwise and counter-clockwise groups by
        /// getAll; each entry's spaceID counts from 0 within its own list.
        /// </summary>
        public LinkedList<SHR_Elms> outerElms_CW;
        public LinkedList<SHR_Elms> outerElms_CCW;
        public LinkedList<SHR_Elms> innerElms;
        /// <summary>
        /// y_max and z_max start at 10000 and only grow: load_BrPts raises them to the truncated
        /// absolute y and z of any branch point further out. y_max bounds the start point search in
        /// setStartPt.
        /// </summary>
        public int y_max = 10000;
        public int z_max = 10000;
        /// <summary>
        /// Lower bound for the near-axis search radius in setStartPt, which uses max(y_max / 100,
        /// y_min); with y_max = 10000 that is max(100, 800) = 800, and with y_max = 250000 it is
        /// 2500.
        /// </summary>
        public int y_min = 800;
        /// <summary>
        /// A two-branch point becomes a branch point when its branch angles differ by less than
        /// this fraction of pi, i.e. 150 degrees: branches at 0 and 1.2 rad (gap 1.2 &lt; 2.618)
        /// form a corner, while a straight run with gap pi does not.
        /// </summary>
        public double ratio_zeta = 5.0 / 6.0;
        /// <summary>
        /// One degree in radians.
        /// </summary>
        public double dz_Min = Math.PI / 180.0;

        /// <summary>
        /// Creates the point, edge and lookup tables; the cell, path and element collections stay
        /// null until getAll or getAllInOne creates them.
        /// </summary>
        public ShearFlowModel2()
        {
            allpts = new SortedList<string, ShearPoint>();
            allEdges = new SortedList<string, SHR_Edge>();
            NodeIDXRef = new SortedList<string, string>();
            NodeTagIdXRef = new SortedList<string, string>();

            BranchPts = new SortedList<string, BranchPoint>();
            Segments = new SortedList<string, SHR_Segmnt>();
            DuplicatePoints = new SortedList<string, ShearPoint>();
            edges_Bpts = new SortedList<string, string[]>();
            edges_Dup = new SortedList<string, string[]>();
            PointsWithFewBranches = new SortedList<string, ShearPoint>();
        }
        /// <summary>
        /// Adds a point under a key made of its coordinates rounded to whole units. Math.Round
        /// rounds midpoints to even, so (0.4, 12.5, -3.6) gives "0=12=-4" while 13.5 gives 14;
        /// points that round to the same key collapse to the first one loaded.
        /// </summary>
        public void load_Pt(string tmpPID, double x, double y, double z)
        {
            string tagID = Math.Round(x).ToString() + "=" + Math.Round(y).ToString() + "=" + Math.Round(z).ToString();
            ShearPoint b = new ShearPoint(tmpPID, x, y, z);
            if (!allpts.ContainsKey(tagID))
            {
                // Node IDs must be unique among accepted points, since SortedList.Add throws on a
                // repeated key. The cross-reference maps use the point's own NodeID and tagID
                // while later lookups use the key built here, so the two must agree.
                allpts.Add(tagID, b);
                NodeIDXRef.Add(b.NodeID, b.tagID);
                NodeTagIdXRef.Add(b.tagID, b.NodeID);
            }
            else
            {
                // Only the first point with a given key enters the model, and later ones are set
                // aside. A later point with the same key replaces the one already held in
                // DuplicatePoints.
                DuplicatePoints[tagID] = b;
            }
        }

        /// <summary>
        /// Registers an edge between two node IDs and hangs one branch on each end point: the
        /// forward branch with zeta_F at the first node and the reverse branch with zeta_R at the
        /// second, both carrying the edge ID. Points must be loaded first; an edge whose ends are
        /// not yet known lands in edges_Bpts and is not retried.
        /// </summary>
        public void load_Edge(String tmpEgID1, String tmpID2, String tmpID3)
        {
            SHR_Edge b;
            string[] sEdg = new string[] { tmpEgID1, tmpID2, tmpID3 };
            // The duplicate ID check comes first, so a repeated edge is set aside even when its
            // nodes are unknown.
            if (allEdges.ContainsKey(tmpEgID1))
            {
                edges_Dup.Add(tmpEgID1, sEdg);
            }
            else if (NodeIDXRef.ContainsKey(tmpID2) && NodeIDXRef.ContainsKey(tmpID3))
            {
                b = new SHR_Edge(tmpEgID1, allpts[NodeIDXRef[tmpID2]], allpts[NodeIDXRef[tmpID3]]);
                allEdges.Add(tmpEgID1, b);
                SHR_Branch b2 = new SHR_Branch(NodeIDXRef[tmpID2], NodeIDXRef[tmpID3], b.zeta_F, tmpEgID1);
                allpts[NodeIDXRef[tmpID2]].addBr(b2);
                b2 = new SHR_Branch(NodeIDXRef[tmpID3], NodeIDXRef[tmpID2], b.zeta_R, tmpEgID1);
                allpts[NodeIDXRef[tmpID3]].addBr(b2);
            }
            else
            {
                edges_Bpts.Add(tmpEgID1, sEdg);
                return;
            }
        }
        /// <summary>
        /// Sorts every point into BranchPts or PointsWithFewBranches from its branch count and, for
        /// two-branch points, the angle between the branches, and widens y_max and z_max to cover
        /// the branch points. Must run after all edges are loaded and before load_Segments and
        /// setStartPt.
        /// </summary>
        public void load_BrPts()
        {
            int cnt = 0;
            PointsWithFewBranches = new SortedList<string, ShearPoint>();
            foreach (KeyValuePair<string, ShearPoint> keyValuePair in allpts)
            {
                ShearPoint valu = keyValuePair.Value;
                if (valu.Branches.Count > 2)
                {
                    BranchPoint b = new BranchPoint(valu);
                    cnt++;
                    // BranchPts is replaced only when the first branch point is found, so a model
                    // with none keeps whatever BranchPts held before the call.
                    if (cnt == 1)
                    {
                        BranchPts = new SortedList<string, BranchPoint>();
                        BranchPts.Add(b.ptID, b);
                    }
                    else { BranchPts.Add(b.ptID, b); };
                    if (Math.Abs(valu.y) > y_max)
                    { y_max = (int)Math.Abs(valu.y); }
                    if (Math.Abs(valu.z) > z_max)
                    { z_max = (int)Math.Abs(valu.z); }
                }
                else if (valu.Branches.Count == 2)
                {
                    SHR_Branch x = valu.Branches.First.Value;
                    SHR_Branch y = valu.Branches.Last.Value;
                    // Angular gap folded into 0..pi: zeta 0.1 and 6.0 give 5.9, which becomes 2pi
                    // - 5.9 = 0.38, a sharp corner, so the point is kept as a branch point.
                    double diff = Math.Abs(y.zeta - x.zeta);
                    if (diff > Math.PI)
                    {
                        diff = 2 * Math.PI - diff;
                    }
                    // A gap under 5/6 pi means the path turns at this point rather than running
                    // straight through it.
                    if (diff < Math.PI * ratio_zeta)
                    {
                        BranchPoint b = new BranchPoint(valu);
                        cnt++;
                        if (cnt == 1)
                        {
                            BranchPts = new SortedList<string, BranchPoint>();
                            BranchPts.Add(b.ptID, b);
                        }
                        else { BranchPts.Add(b.ptID, b); };
                        if (Math.Abs(valu.y) > y_max)
                        { y_max = (int)Math.Abs(valu.y); }
                        if (Math.Abs(valu.z) > z_max)
                        { z_max = (int)Math.Abs(valu.z); }
                    }
                    else
                    {
                        PointsWithFewBranches.Add(keyValuePair.Key, valu);
                    }
                }
                else
                {
                    // Zero or one branch: a dead end or an isolated point.
                    PointsWithFewBranches.Add(keyValuePair.Key, valu);
                }
            }
        }

        /// <summary>
        /// For every branch point, walks each of its branches with getSegFrPt so that each branch
        /// point ends up holding the segments leaving it. allpts is indexed by the BranchPts key,
        /// so ptID values must be allpts keys.
        /// </summary>
        public void load_Segments()
        {
            foreach (KeyValuePair<string, BranchPoint> keyValuePair in BranchPts)
            {
                BranchPoint b = keyValuePair.Value;
                String p1 = keyValuePair.Key;

                ShearPoint bc = allpts[p1];
                // Branch points have at least two branches, so First is never null here.
                LinkedListNode<SHR_Branch> n1 = bc.Branches.First;
                getSegFrPt(ref b, n1);
                while (n1.Next != null)
                {
                    n1 = n1.Next;
                    getSegFrPt(ref b, n1);
                }
            }
        }

        /// <summary>
        /// Builds the segment that starts with branch tmpN of tmpBP and follows it through
        /// two-branch points that are not in BranchPts until it reaches another branch point. A
        /// chain that hits a non-branch point with other than two branches gets Status 0 and is
        /// dropped; otherwise the segment is filed under its TagID in the start point's Segmnts and
        /// in Segments, together with a second segment built from it.
        /// </summary>
        public void getSegFrPt(ref BranchPoint tmpBP, LinkedListNode<SHR_Branch> tmpN)
        {
            string p1 = tmpBP.ptID;
            SHR_Branch b = tmpN.Value;
            SHR_Segmnt s1 = new SHR_Segmnt(b);
            ShearPoint se = allpts[b.EndID];
            int n = se.Branches.Count;
            // An end that is already a branch point gives a one-branch segment that keeps the
            // status its constructor set.
            if (!BranchPts.ContainsKey(se.tagID))
            {
                if (n == 2)
                {
                    // Each step builds the next branch from the current end point and the start ID
                    // of the previous branch.
                    SHR_Branch c = new SHR_Branch(se, b.stID);
                    s1.addBr(c);
                    while (true)
                    {
                        int n1 = allpts[c.EndID].Branches.Count;
                        // Reaching a branch point ends the segment; it is marked Status 1 only
                        // when it collected more than two branches, so shorter ones keep their
                        // constructor status.
                        if (BranchPts.ContainsKey(c.EndID))
                        {
                            if (s1.Brs.Count > 2)
                            { s1.Status = 1; }
                            break;
                        }
                        else if (n1 != 2)
                        {
                            s1.Status = 0;
                            break;
                        };
                        c = new SHR_Branch(allpts[c.EndID], c.stID);
                        s1.addBr(c);
                    }
                }
                else
                {
                    s1.Status = 0;
                }
            }
            // Lookups such as Segmnts[b.EndID] in getShell find segments by the end of their first
            // branch, so they succeed only where TagID matches that value.
            if (s1.Status != 0)
            {
                bool b3 = (s1.Status == 0) ? false : true;
                if (b3)
                {
                    try
                    {
                        BranchPts[p1].Segmnts.Add(s1.TagID, s1);
                    }
                    catch (Exception e1)
                    {
                        tmpBP.Segmnts.Add(s1.TagID, s1);
                        BranchPts[p1] = tmpBP;
                    }
                    if (!Segments.ContainsKey(s1.TagID))
                    {
                        Segments.Add(s1.TagID, s1);
                    }
                    // The segment built from s1 by the copy constructor is filed in Segments as
                    // well, but not in the branch point's Segmnts.
                    s1 = new SHR_Segmnt(s1);
                    if (!Segments.ContainsKey(s1.TagID))
                    {
                        Segments.Add(s1.TagID, s1);
                    }
                }
            }
        }
        /// <summary>
        /// Follows tmpB through chained two-branch points and returns the key of the first point
        /// with three or more branches, or "0=0=0" when the chain reaches a point with fewer than
        /// two. Unlike getSegFrPt it stops on branch count, not BranchPts membership, so sharp
        /// two-branch corners are walked through; tmpB's own end is returned at once if it already
        /// has three or more branches.
        /// </summary>
        public string getBrPtFrPt(ref ShearPoint tmpP, SHR_Branch tmpB)
        {
            string strPt = "0=0=0";
            SHR_Branch b;

            ShearPoint se = allpts[tmpB.EndID];
            int n = se.Branches.Count;
            if (n < 3)
            {
                if (n == 2)
                {
                    b = new SHR_Branch(se, tmpB.stID);
                    while (true)
                    {
                        int n1 = allpts[b.EndID].Branches.Count;
                        if (n1 >= 3)
                        {
                            break;
                        }
                        else if (n1 != 2)
                        {
                            return strPt;
                        };
                        b = new SHR_Branch(allpts[b.EndID], b.stID);
                    }
                    return b.EndID;
                }
                else
                {
                    return strPt;
                }
            }
            else
            {
                return se.tagID;
            }
        }
        /// <summary>
        /// Returns the stored start key for CW or CCW and "0=0=0" for any other Path_dir value.
        /// </summary>
        public string startPt(Path_dir tmpdir = Path_dir.CW)
        {
            if (tmpdir == Path_dir.CW)
            {
                return (StartPt_CW);
            }
            else if (tmpdir == Path_dir.CCW)
            {
                return (StartPt_CCW);
            }
            else
            {
                return ("0=0=0");
            }
        }
        /// <summary>
        /// Picks start points among BranchPts keys of the form "0=y=0". It tries the origin, then y
        /// = 1, -1, 2, -2 and so on out to ymid, and uses the first hit for both directions;
        /// failing that, it searches beyond ymid out to y_max on the positive side only for the CW
        /// start and on the negative side only for the CCW start. Starts that are not found keep
        /// their earlier values.
        /// </summary>
        public void setStartPt1(Path_dir tmpdir = Path_dir.CW)
        {
            string b = "0=0=0";
            int ycut = y_max;
            int ymid = Math.Max(y_max / 100, y_min);
            int i = 0;
            if (BranchPts.ContainsKey(b))
            {
                StartPt_CW = b;
                StartPt_CCW = b;
                return;
            }

            // Integer steps are enough because keys hold rounded coordinates: only points whose y
            // rounds to that integer and whose x and z round to 0 can match.
            for (i = 0; i <= ymid; )
            {
                i++;
                b = "0=" + i.ToString() + "=0";
                if (BranchPts.ContainsKey(b))
                    break;


                b = "0=" + (-i).ToString() + "=0";
                if (BranchPts.ContainsKey(b))
                { break; }
            }

            if (i <= ymid)
            {
                StartPt_CW = b;
                StartPt_CCW = b;
                return;
            }

            while (i <= ycut)
            {
                i++;
                b = "0=" + (i).ToString() + "=0";
                if (BranchPts.ContainsKey(b))
                    break;
            }
            if (i <= ycut)
                StartPt_CW = b;

            for (i = ymid + 1; i <= ycut; )
            {
                i++;
                b = "0=" + (-i).ToString() + "=0";
                if (BranchPts.ContainsKey(b))
                {
                    break;
                }
            }
            if (i <= ycut)
                StartPt_CCW = b;
        }

        /// <summary>
        /// Same near-axis search as setStartPt1, but its fallback looks for any loaded point near
        /// the axis, not only branch points, then follows that point's last branch for the CW start
        /// and its first branch for the CCW start with getBrPtFrPt to the nearest point with three
        /// or more branches. If nothing lies within ymid, both starts keep their earlier values; a
        /// fallback chain that dead-ends sets the start to "0=0=0".
        /// </summary>
        public void setStartPt(Path_dir tmpdir = Path_dir.CW)
        {
            string b = "0=0=0";
            int ycut = y_max;
            int ymid = Math.Max(y_max / 100, y_min);
            int i = 0;
            if (BranchPts.ContainsKey(b))
            {
                StartPt_CW = b;
                StartPt_CCW = b;
                return;
            }

            for (i = 0; i <= ymid; )
            {
                i++;
                b = "0=" + i.ToString() + "=0";
                if (BranchPts.ContainsKey(b))
                    break;


                b = "0=" + (-i).ToString() + "=0";
                if (BranchPts.ContainsKey(b))
                { break; }
            }

            if (i <= ymid)
            {
                StartPt_CW = b;
                StartPt_CCW = b;
                return;
            }

            for (i = 0; i <= ymid; )
            {
                i++;
                b = "0=" + i.ToString() + "=0";
                if (allpts.ContainsKey(b))
                { break; }


                b = "0=" + (-i).ToString() + "=0";
                if (allpts.ContainsKey(b))
                { break; }
            }

            if (i <= ymid)
            {
                ShearPoint oldp = allpts[b];
                SHR_Branch tmpB = oldp.Branches.Last.Value;
                string b1 = getBrPtFrPt(ref oldp, tmpB);
                StartPt_CW = b1;

                tmpB = oldp.Branches.First.Value;
                b1 = getBrPtFrPt(ref oldp, tmpB);
                StartPt_CCW = b1;
            }
        }

        /// <summary>
        /// Traces the outer shell from the CW start, or from strSPt when given, first in one
        /// direction and, unless that closes a loop, again in the other, reading the status
        /// addSegToPath set: 0 dead end, 2 ran into an earlier point, 3 matched a known cell, 4
        /// matched outerShell, 1 or -1 a new closed loop. Open results become HShell_CW or
        /// HShell_CCW with negated status; status 3 or -1 becomes outerShell, tagged 1 on the first
        /// pass and -1 on the second.
        /// </summary>
        public void gOutShell(string strSPt = "0=0=0")
        {
            SHR_path_p p1;

            if (strSPt == "0=0=0")
            {
                p1 = getShell(startPt(Path_dir.CW), Path_dir.CW);
            }
            else
            { p1 = getShell(strSPt, Path_dir.CW); }

            if (p1.status == 0)
            {
                HShell_CW = p1;
                HShell_CW.status = -p1.status;
            }
            else
            {
                switch (p1.status)
                {
                    case 1:
                        break;
                    case 2:
                        HShell_CW = p1;
                        HShell_CW.status = -p1.status;
                        break;
                    case 3:
                        outerShell = new SHR_Cell(p1, 1);
                        return;
                    case -1:
                        outerShell = new SHR_Cell(p1, 1);
                        return;
                    default:
                        break;
                }
            }
            // The second pass always starts from StartPt_CW, even when strSPt was given.
            p1 = getShell(startPt(Path_dir.CW), Path_dir.CCW);
            switch (p1.status)
            {
                case 0:
                    HShell_CCW = p1;
                    HShell_CCW.status = -p1.status;
                    break;
                case 1:
                    break;
                case 2:
                    HShell_CCW = p1;
                    HShell_CCW.status = -p1.status;
                    break;
                case 3:
                    outerShell = new SHR_Cell(p1, -1);
                    break;
                case -1:
                    outerShell = new SHR_Cell(p1, -1);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Mirror of gOutShell that fills innerShell, tracing CCW from StartPt_CCW first and then
        /// CW from StartPt_CW. It writes the same HShell_CW and HShell_CCW fields, so running it
        /// after gOutShell can replace the half shells gOutShell stored.
        /// </summary>
        public void gOutShell_CCW()
        {
            SHR_path_p p1;

            p1 = getShell(startPt(Path_dir.CCW), Path_dir.CCW);
            if (p1.status == 0)
            {
                HShell_CW = p1;
                HShell_CW.status = -p1.status;
            }
            else
            {
                switch (p1.status)
                {
                    case 2:
                        HShell_CW = p1;
                        HShell_CW.status = -p1.status;
                        break;
                    case 3:
                        innerShell = new SHR_Cell(p1, -1);
                        return;
                    case -1:
                        innerShell = new SHR_Cell(p1, -1);
                        return;
                    default:
                        break;
                }
            }
            p1 = getShell(startPt(Path_dir.CW), Path_dir.CW);
            switch (p1.status)
            {
                case 0:
                    HShell_CCW = p1;
                    HShell_CCW.status = -p1.status;
                    break;
                case 1:
                    break;
                case 2:
                    HShell_CCW = p1;
                    HShell_CCW.status = -p1.status;
                    break;
                case 3:
                    innerShell = new SHR_Cell(p1, 1);
                    break;
                case -1:
                    innerShell = new SHR_Cell(p1, 1);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Starts a loop at a branch point: direction value 1 takes the point's first branch, any
        /// other value its last, and the segment leaving along that branch is handed to
        /// addSegToPath with the direction negated. A non-branch point gives an empty path. A
        /// branch whose segment was dropped as a dead end has no Segmnts entry, so the lookup
        /// throws KeyNotFoundException.
        /// </summary>
        public SHR_path_p getShell(string tmpPID, Path_dir tmpDir = Path_dir.CW)
        {
            SHR_path_p p1;
            ShearPoint pt1;
            SHR_Branch b;
            SHR_Segmnt s1;
            int dir = (int)tmpDir;
            if (BranchPts.ContainsKey(tmpPID))
            {
                pt1 = allpts[tmpPID];
                if (dir == 1)
                {
                    b = pt1.Branches.First.Value;
                }
                else
                {
                    b = pt1.Branches.Last.Value;
                }
                s1 = BranchPts[tmpPID].Segmnts[b.EndID];
                p1 = new SHR_path_p(pt1);
                addSegToPath(ref p1, s1, -dir);
                return p1;
            }
            else
            {
                return new SHR_path_p();
            }
        }



        /// <summary>
        /// Entry point for addPathToHPath: picks the start branch as getShell does and starts with
        /// an empty half path and both advance counters at 1. bHalf makes the trace stop where a
        /// step crosses y = 0.
        /// </summary>
        public SHR_path_p get_Hpath(string tmpPID, bool bHalf = false, Path_dir tmpDir = Path_dir.CW)
        {
            SHR_path_p p2;
            ShearPoint pt;
            SHR_Branch b;
            SHR_Segmnt s1;

            int dir = (int)tmpDir;
            int bAdvance0 = 1;
            int stAdv = 1;
            int cntAdv3 = 0;
            if (BranchPts.ContainsKey(tmpPID))
            {
                pt = allpts[tmpPID];
                if (dir == 1)
                {
                    b = pt.Branches.First.Value;
                }
                else
                {
                    b = pt.Branches.Last.Value;
                }
                s1 = BranchPts[tmpPID].Segmnts[b.EndID];
                p2 = new SHR_path_p();
                bAdvance0 = 1;
                stAdv = 1;
                bool bFirst = true;
                addPathToHPath(ref p2, s1, stAdv, bAdvance0, cntAdv3, bFirst, bHalf, dir, dir);
                return p2;
            }
            else
            {
                return new SHR_path_p();
            }
        }
        /// <summary>
        /// Builds a half path one loop at a time: from the start of stS it traces a loop with
        /// addSegToPath, records a new closed loop in colCells (and colVoids when it passes the
        /// size test), appends part of that loop to Path_H and recurses from the next branch point
        /// with the direction flipped. It stops when the next point is already on Path_H, has fewer
        /// branches than cntAdvance, or with bHalf steps across y = 0, then appends the loop's
        /// leading points. colCells and colVoids must exist first.
        /// </summary>
        private void addPathToHPath(ref SHR_path_p Path_H, SHR_Segmnt stS, int bAdv0, int cntAdv, int cntPre3, bool bFirst, bool bHalf = false,
         int tmpDir = 1, int tmpDirP = 1)
        {
            SHR_path_p p1;
            SHR_Branch b;
            int dir = tmpDir;
            string id = "";
            string endID = stS.FirstID;
            int bAdvance0 = bAdv0;
            int cntAdvance = cntAdv;
            int cntPre = cntPre3;
            int dPtr = 0;
            bool bUp = false;
            p1 = new SHR_path_p(allpts[endID]);
            addSegToPath(ref p1, stS, dir, !bHalf);
            LinkedListNode<string> x = p1.pts.First;
            SHR_Cell c;
            int n;
            // Status 0 means the trace hit a dead end: the start point is appended and the walk
            // moves one point on without recording a cell.
            if (p1.status != 0)
            {
                // Only new loops, status 1 or negative, are recorded as cells; repeats (3), hits
                // on an earlier point (2) and outer shell matches (4) are not.
                if (p1.status < 2)
                {
                    c = new SHR_Cell(p1, dir);
                    colCells.AddLast(c);
                    if (p1.pts.Count - indx_CO_ptofVP(p1, 0) > 4)
                    {
                        if (!InCells(c, colVoids))
                        {
                            colVoids.AddLast(c);
                        }
                    }
                }
                dPtr = p1.indxof_PtInC(Path_H.pts.First.Value);
                if (dPtr == 0)
                {
                    dPtr = p1.pts.Count;
                    cntAdvance = cntAdvance + 2; // 2 larger than even odd, because one extra to close,another to get segments ahead, allpts - dPtr sets this correcction
                }
                else
                {
                    dPtr = dPtr - 1;
                    cntAdvance = cntAdvance + 1; // One larger than even odd , because one extra to close
                };
                // Cut mode 1 is used when the start point's branch count exceeds cntAdvance by
                // more than one (4 branches with cntAdvance 2 gives 2 > 1), after a multi-point
                // advance with more than three earlier points, or when the loop matched
                // outerShell; otherwise mode 2.
                if (allpts[endID].Branches.Count - cntAdvance > 1 ||
                    (bAdvance0 >= 2 && cntPre > 3) || p1.status == 4)
                {
                    n = p1cutVoidC(p1, dPtr, 1);
                }
                else
                { n = p1cutVoidC(p1, dPtr, 2); }// once per call on single path when branching exceeds twice, subsequent in a call with two paths

                cntPre = dPtr - (indx_CO_ptofVP(p1, 0) + 1); // 1 is for indx of first added point 
                if (Path_H.pts.Count == 0)
                { cntPre--; } // removed onebecause it closes the cell and picked in next n
                // n is how many loop points p1cutVoidC lets the half path take: n <= 1 leaves
                // Path_H unchanged and continues from the loop's second point; n == 2 appends the
                // start and moves one point on; larger n appends n - 1 points, so n = 4 appends
                // the start, second and third points and continues from the fourth, entered from
                // the third.
                if (n <= 1)
                {
                    bAdvance0 = 0; // easy way to say no advancement, no branching point 
                    id = x.Next.Value;
                    bUp = false;
                }
                else
                {
                    Path_H.pts.AddLast(endID);
                    if (n == 2)
                    {
                        bAdvance0 = 1;
                        id = endID;
                        x = x.Next;
                        endID = x.Value;
                        if (bHalf)
                        {
                            // A product of y values at or below zero means the step from id to
                            // endID touches or crosses y = 0; y 50 then -30 gives -1500.
                            bUp = (allpts[id].y * allpts[endID].y) <= 0;
                        }
                    }
                    else
                    {
                        for (int i = 2; i < n; i++)
                        {
                            x = x.Next;
                            Path_H.pts.AddLast(x.Value);
                        };
                        bAdvance0 = 2;
                        id = x.Value;
                        x = x.Next;
                        if (bHalf)
                        {
                            bUp = (allpts[id].y * allpts[endID].y) <= 0;
                        }
                        endID = x.Value;
                    };
                    cntAdvance = 1;
                    if (p1.status == 4)
                        cntAdvance = 0;
                }
            }
            else
            {
                Path_H.pts.AddLast(endID);
                id = endID;
                x = x.Next;
                endID = x.Value;
                bAdvance0 = 1;
                cntAdvance = 1;
                if (bHalf)
                {
                    bUp = (allpts[id].y * allpts[endID].y) <= 0;
                }
            };
            // The first step never stops at the axis, so a start lying on y = 0 can still leave
            // it.
            if (bFirst)
            {
                bUp = false;
                bFirst = false;
            }
            // The recursion continues only onto a point not yet on Path_H whose branch count is at
            // least cntAdvance, and not across the axis.
            if (!Path_H.pts.Contains(endID) && cntAdvance <= allpts[endID].Branches.Count && !bUp)

            {
                // After an advance the direction is flipped before choosing the next branch;
                // without one the branch is chosen in the current direction and the flip applies
                // to the next call.
                if (bAdvance0 > 0)
                {
                    tmpDir = -tmpDir;
                    b = allpts[endID].getNxBr(BranchPts[endID].getNxSeg(id), tmpDir);
                }
                else
                {
                    b = allpts[endID].getNxBr(BranchPts[endID].getNxSeg(id), tmpDir);
                    tmpDir = -tmpDir;
                };

                stS = BranchPts[endID].Segmnts[b.EndID];
                addPathToHPath(ref Path_H, stS, bAdvance0, cntAdvance, cntPre, bFirst, bHalf, tmpDir, tmpDirP);
            }
            else //Destination is not the new pt so adding pts in sequence
            {
                // Appends the loop's first ndx points in order; with ndx 3 these are the first
                // three points of p1.
                int ndx = indx_CO_ptofVP(p1, Path_H.pts.First.Value);
                if (ndx >= 1)
                {
                    LinkedListNode<string> y = p1.pts.First;
                    int k = 1;
                    Path_H.pts.AddLast(y.Value);
                    for (; k < ndx; k++)
                    {
                        y = y.Next;
                        Path_H.pts.AddLast(y.Value);
                    }
                }
            }
        }
        /// <summary>
        /// Walks segment to segment from the end of tmpPa, appending only segment end points, until
        /// it meets a dead-end segment or a point already on the path. Returning to the first point
        /// closes the loop: status 3 if an equal cell is in colCells, 4 if it equals outerShell,
        /// otherwise tmpDir; reaching any other earlier point gives status 2, so for [A, B, C] an
        /// end at A closes and an end at B gives 2. Each step recurses, so depth grows with the
        /// number of segments.
        /// </summary>
        public void addSegToPath(ref SHR_path_p tmpPa, SHR_Segmnt tmpS, int tmpDir = 1, bool bLoop = true)
        {
            SHR_Branch b;
            SHR_Segmnt s1;
            ShearPoint pt;
            string endID = tmpS.LastID;
            string topID = tmpS.FirstID;
            bool b1 = false;
            double dy = allpts[topID].y;
            double dyLast = allpts[endID].y;
            double dz = allpts[topID].z;
            double dzLast = allpts[endID].z;

            // A dead-end segment stops the walk before its end point is added.
            if (tmpS.Status == 0)
            {
                tmpPa.status = 0;
                return;
            }

            b1 = tmpPa.pts.Contains(endID);
            if (b1)
            {
                if (endID == tmpPa.pts.First.Value)//Neutral Internal hyperplane 
                {
                    // colCells must not be null here; getAll and getAllInOne create it before
                    // tracing.
                    if (InCells(tmpPa, colCells))
                    {
                        tmpPa.status = 3;
                        return;

                    }
                    else if (outerShell != null)
                    {
                        if (outerShell.cmpPath(tmpPa))
                        {
                            tmpPa.status = 4;
                            return;
                        }
                    }
                    tmpPa.status = tmpDir;
                    return;
                }
                else
                {
                    tmpPa.status = 2;
                }
                return;
            }

            tmpPa.pts.AddLast(endID);
            pt = allpts[endID];
            // At each branch point the next branch is chosen relative to the segment's
            // next-to-last point, the way the walk came in: getNxBr for direction 1, getPrBr
            // otherwise, the same rule at every point.
            if (tmpDir == 1)
            {
                b = pt.getNxBr(tmpS.NxToLastID);
            }
            else
            {
                b = pt.getPrBr(tmpS.NxToLastID);
            }
            s1 = BranchPts[endID].Segmnts[b.EndID];
            addSegToPath(ref tmpPa, s1, tmpDir, bLoop);
        }

        /// <summary>
        /// Membership tests by cmpPath: linear scans that return true on the first match and false
        /// for an empty list. The four overloads differ only in the element and list types.
        /// </summary>
        private Boolean InCells(SHR_Cell tmpC, LinkedList<SHR_Cell> tmpCs)
        {
            if (tmpCs.Count < 1)
            { return false; }
            foreach (var item in tmpCs)
            {
                if (item.cmpPath(tmpC))
                { return true; };
            }
            return false;
        }
        private Boolean InCells(SHR_path_p tmpC, LinkedList<SHR_Cell> tmpCs)
        {
            if (tmpCs.Count < 1)
            { return false; }
            foreach (var item in tmpCs)
            {
                if (item.cmpPath(tmpC))
                { return true; };
            }
            return false;
        }
        private Boolean InPaths(SHR_Cell tmpC, LinkedList<SHR_path_p> tmpCs)
        {
            if (tmpCs.Count < 1)
            { return false; }
            foreach (var item in tmpCs)
            {
                if (item.cmpPath(tmpC))
                { return true; };
            }
            return false;
        }
        private Boolean InPaths(SHR_path_p tmpC, LinkedList<SHR_path_p> tmpCs)
        {
            if (tmpCs.Count < 1)
            { return false; }
            foreach (var item in tmpCs)
            {
                if (item.cmpPath(tmpC))
                { return true; };
            }
            return false;
        }

        /// <summary>
        /// Counts two-branch points on the path from its second point up to 1-based position indx;
        /// an out-of-range indx means the whole path. For [A, B, C, D] and indx 3 only B and C are
        /// checked, and indx 1 gives 0.
        /// </summary>
        public int typCnt2(SHR_path_p tmpP, int indx = 0)
        {
            LinkedListNode<string> x = tmpP.pts.First;
            if (indx <= 0 || indx > tmpP.pts.Count)
            {
                indx = tmpP.pts.Count;
            }
            int cnt = 0;
            if (indx == 1)
            {
                return cnt;
            }
            for (int i = 1; i < indx; i = i + 1)
            {
                x = x.Next;
                if (allpts[x.Value].Branches.Count == 2)
                { cnt++; }
            }
            return cnt;
        }
        /// <summary>
        /// 1-based position in tmpP2 of the first point after its first that also lies on tmpP1, or
        /// 0 when none does; for tmpP2 [A, B, C] and tmpP1 containing only C the result is 3.
        /// </summary>
        public int IndxOf1stJoint(SHR_path_p tmpP1, SHR_path_p tmpP2)
        {
            int indx = tmpP2.pts.Count;
            LinkedListNode<string> x = tmpP2.pts.First;
            int y = 0;
            for (int i = 2; i <= indx; i++)
            {
                x = x.Next;
                if (tmpP1.pts.Contains(x.Value))
                { return i; }
            }
            return y;
        }
        /// <summary>
        /// 1-based position of the indx-th point with more than two branches, counting from the
        /// second point within the first cntP points; if fewer exist it returns the position of the
        /// last one found, or 0. For [A, B, C, D, E] with C and E branching, indx 1 gives 3 and
        /// indx 2 or 3 gives 5.
        /// </summary>
        public int findTyp3Indx(SHR_path_p tmpP, int cntP = 0, int indx = 1)
        {
            LinkedListNode<string> x = tmpP.pts.First;
            if (cntP <= 0 || cntP > tmpP.pts.Count)
            { cntP = tmpP.pts.Count; }
            if (indx <= 0)
            {
                indx = 1;
            }
            int n1 = 0, y = 0;
            for (int i = 2; i <= cntP; i++)
            {
                x = x.Next;
                if (allpts[x.Value].Branches.Count > 2)
                {
                    y = i;
                    n1++;
                }
                if (n1 >= indx)
                {
                    return y;
                }
            }
            return y;
        }

        /// <summary>
        /// NodeID of the point under a key, as an int, or -1 for an unknown key; Convert.ToInt32
        /// throws FormatException when a NodeID is not numeric text.
        /// </summary>
        public int gPtNodeID(string tmpPtTagID)
        {
            ShearPoint ptemp;
            allpts.TryGetValue(tmpPtTagID, out ptemp);
            if (ptemp != null)
            { return Convert.ToInt32(ptemp.NodeID); }
            else { return -1; };
        }

        /// <summary>
        /// Full pipeline after loading: rebuilds BranchPts and Segments, runs getAllcells, resets
        /// the shell and cell collections, picks the start points and collects loops from them in
        /// both directions with colFrPt. It then splits the outer shell, or failing that the half
        /// shells, into per-cell paths in outColPa with element lists, and splits each void into
        /// inColPa.
        /// </summary>
        public void getAll()
        {
            BranchPts = new SortedList<string, BranchPoint>();
            // load_BrPts must precede setStartPt because it widens y_max, which sets the search
            // range.
            load_BrPts();
            Segments = new SortedList<string, SHR_Segmnt>();
            load_Segments();
            getAllcells(Path_dir.CW);
            outerShell = new SHR_Cell();
            HShell_CW = new SHR_path_p();
            HShell_CCW = new SHR_path_p();

            // Created after getAllcells, so the tracing from the start point begins with empty
            // lists.
            colCells = new LinkedList<SHR_Cell>();
            colVoids = new LinkedList<SHR_Cell>();
            setStartPt();// must run if Segments and BranchPts are not null
            bool bFirst = true;
            string stP = StartPt_CW;

            colFrPt(stP, bFirst, Path_dir.CW);
            colFrPt(stP, bFirst, Path_dir.CCW);
            outColPa = new LinkedList<SHR_path_p>();
            // An empty outerShell means no closed outer loop was traced, so the half shells are
            // split instead.
            if (outerShell != null && outerShell.pts.Count != 0)
            {
                outColPa = HPCells(outerShell, colCells, 1);
                outerElms_CW = new LinkedList<SHR_Elms>();
                outerElms_CCW = new LinkedList<SHR_Elms>();
                int cCW = 0;
                int cCCW = 0;
                bool b2 = true;
                if (outColPa.Count > 0)
                {
                    foreach (var p1 in outColPa)
                    {
                        // b2 switches once: paths go to the CW list until the first path with
                        // negative status, and that path and every later one go to the CCW list.
                        // Statuses 1, 1, -1, 1 give two CW and two CCW entries, numbered 0 and 1
                        // in each list.
                        if (p1.status < 0)
                        {
                            b2 = false;
                        }
                        if (b2)
                        {
                            SHR_Elms b1 = ToElms(p1, cCW);
                            outerElms_CW.AddLast(b1);
                            cCW++;
                        }
                        else
                        {
                            SHR_Elms b1 = ToElms(p1, cCCW);
                            outerElms_CCW.AddLast(b1);
                            cCCW++;
                        }
                    }
                }
            }
            else
            {
                if (HShell_CW != null)
                {
                    if (HShell_CW.pts.Count != 0)
                    {
                        outColPa = HPCells(HShell_CW, colCells, 1);
                        outerElms_CW = new LinkedList<SHR_Elms>();
                        int cCW = 0;
                        if (outColPa.Count > 0)
                        {
                            foreach (var p1 in outColPa)
                            {
                                SHR_Elms b1 = ToElms(p1, cCW);
                                outerElms_CW.AddLast(b1);
                                cCW++;
                            }
                        }
                    }
                }
                if (HShell_CCW != null)
                {
                    if (HShell_CCW.pts.Count != 0)
                    {
                        // The CCW half shell is split with direction -1 and its paths are appended
                        // to outColPa after the CW ones.
                        var colHP_CCW = HPCells(HShell_CCW, colCells, 1, -1);
                        outerElms_CCW = new LinkedList<SHR_Elms>();
                        int cCCW = 0;
                        if (colHP_CCW.Count > 0)
                        {
                            foreach (var p1 in colHP_CCW)
                            {
                                SHR_Elms b1 = ToElms(p1, cCCW);
                                outerElms_CCW.AddLast(b1);
                                cCCW++;
                            }
                        }
                        foreach (var item in colHP_CCW)
                        {
                            outColPa.AddLast(item);
                        }
                    }
                }
            }
            inColPa = new LinkedList<SHR_path_p>();
            if (colVoids.Count > 0)
            {
                foreach (SHR_Cell item in colVoids)
                {
                    // Voids are split with bFindMissingCell on and bHH off: no stop at y = 0, and
                    // sides with no neighbouring cell are filled by missCell. A piece already in
                    // inColPa by cmpPath is skipped.
                    var colHP_inCCW = HPCells(item, colCells, 1, 1, true, false);
                    foreach (var hp in colHP_inCCW)
                    {
                        SHR_Cell c1 = new SHR_Cell(hp, 0);
                        if (!InPaths(c1, inColPa))
                        {
                            inColPa.AddLast(hp);
                        };
                    }
                }
            }
        }
        /// <summary>
        /// Same pipeline as getAll without rebuilding BranchPts and Segments, so load_BrPts and
        /// load_Segments must have run first.
        /// </summary>
        public void getAllInOne()
        {
            getAllcells(Path_dir.CW);
            outerShell = new SHR_Cell();
            HShell_CW = new SHR_path_p();
            HShell_CCW = new SHR_path_p();
            colCells = new LinkedList<SHR_Cell>();
            colVoids = new LinkedList<SHR_Cell>();
            setStartPt();// must run if Segments and BranchPts are not null
            bool bFirst = true;
            string stP = StartPt_CW;

            colFrPt(stP, bFirst, Path_dir.CW);
            colFrPt(stP, bFirst, Path_dir.CCW);
            outColPa = new LinkedList<SHR_path_p>();
            if (outerShell != null && outerShell.pts.Count != 0)
            {
                outColPa = HPCells(outerShell, colCells, 1);
                outerElms_CW = new LinkedList<SHR_Elms>();
                outerElms_CCW = new LinkedList<SHR_Elms>();
                int cCW = 0;
                int cCCW = 0;
                bool b2 = true;
                if (outColPa.Count > 0)
                {
                    foreach (var p1 in outColPa)
                    {
                        if (p1.status < 0)
                        {
                            b2 = false;
                        }
                        if (b2)
                        {
                            SHR_Elms b1 = ToElms(p1, cCW);
                            outerElms_CW.AddLast(b1);
                            cCW++;
                        }
                        else
                        {
                            SHR_Elms b1 = ToElms(p1, cCCW);
                            outerElms_CCW.AddLast(b1);
                            cCCW++;
                        }
                    }
                }
            }
            else
            {
                if (HShell_CW != null)
                {
                    if (HShell_CW.pts.Count != 0)
                    {
                        outColPa = HPCells(HShell_CW, colCells, 1);
                        outerElms_CW = new LinkedList<SHR_Elms>();
                        int cCW = 0;
                        if (outColPa.Count > 0)
                        {
                            foreach (var p1 in outColPa)
                            {
                                SHR_Elms b1 = ToElms(p1, cCW);
                                outerElms_CW.AddLast(b1);
                                cCW++;
                            }
                        }
                    }
                }
                if (HShell_CCW != null)
                {
                    if (HShell_CCW.pts.Count != 0)
                    {
                        var colHP_CCW = HPCells(HShell_CCW, colCells, 1, -1);
                        outerElms_CCW = new LinkedList<SHR_Elms>();
                        int cCCW = 0;
                        if (colHP_CCW.Count > 0)
                        {
                            foreach (var p1 in colHP_CCW)
                            {
                                SHR_Elms b1 = ToElms(p1, cCCW);
                                outerElms_CCW.AddLast(b1);
                                cCCW++;
                            }
                        }
                        foreach (var item in colHP_CCW)
                        {
                            outColPa.AddLast(item);
                        }
                    }
                }
            }
            inColPa = new LinkedList<SHR_path_p>();
            if (colVoids.Count > 0)
            {
                foreach (SHR_Cell item in colVoids)
                {
                    var colHP_inCCW = HPCells(item, colCells, 1, 1, true, false);
                    foreach (var hp in colHP_inCCW)
                    {
                        SHR_Cell c1 = new SHR_Cell(hp, 0);
                        if (!InPaths(c1, inColPa))
                        {
                            inColPa.AddLast(hp);
                        };
                    }
                }
            }
        }
        /// <summary>
        /// Splits the closed loop tmpC1 into the pieces that border other cells: for each
        /// consecutive pair of loop points it looks for a different cell in tmpC2 containing both
        /// and takes that cell's path from x1 in direction tmpDir3; a pair with no such cell
        /// becomes a plain path through the following points with fewer than three branches up to
        /// the next point with three or more. x1 then jumps ahead to that next point. tmpDir 0
        /// takes the direction from tmpC1.status, and a zero status means 1.
        /// </summary>
        public LinkedList<SHR_path_p> HPCells(SHR_Cell tmpC1, LinkedList<SHR_Cell> tmpC2, int cntS,
          int tmpDir = 1, bool bFindMissingCell = false, bool bHH = true)
        {
            LinkedList<SHR_path_p> tmpPs = new LinkedList<SHR_path_p>();
            SHR_path_p tmpP;
            bool bBreak = false;
            bool bTryAgain = false;
            bool b3 = false;
            int tmpDir3 = tmpDir;
            int j = 0;
            if (tmpDir == 0)
            { tmpDir3 = tmpC1.status; }
            if (tmpDir3 == 0)
            { tmpDir3 = 1; }

            if (tmpC1.pts.Count < 1)
            {
                return tmpPs;
            }
            if (tmpC2.Count < 1)
            {
                return tmpPs;
            }

            LinkedListNode<string> x1 = tmpC1.pts.First;
            while (x1 != null)
            {
                // With bHH, once more than one piece is found the walk stops where consecutive
                // points have y values of opposite sign (product below zero, so a point exactly on
                // y = 0 does not stop it), and the second pass below takes over.
                if(bHH && j > 1)
                {
                    if (allpts[x1.Value].y*allpts[x1.Previous.Value].y < 0)
                    {
                        bBreak = true;
                        break;
                    }
                }
                LinkedListNode<string> x2 = x1.Next;
                // The pair from the last point back to the first closes the loop, and the walk
                // ends after it.
                if (x2 == null)
                {
                    x2 = tmpC1.pts.First;
                    bTryAgain = true;
                    bBreak = false;
                }
                b3 = false;
                foreach (SHR_Cell item in tmpC2)
                {
                    if (!(item.cmpPath(tmpC1)))
                    {
                        if (item.pts.Contains(x1.Value))
                        {
                            if (item.pts.Contains(x2.Value))
                            {
                                b3 = true;

                                tmpP = item.indx_by_ptofP(x1.Value, tmpDir3);

                                // In void mode a neighbouring cell is taken only if it is not
                                // already in outColPa or in this result; outColPa must exist
                                // before the call.
                                if (bFindMissingCell)
                                {
                                    Boolean bOut = (InPaths(item, outColPa) || InPaths(item, tmpPs));
                                    if (bOut)
                                    {
                                        break;
                                    }
                                    tmpPs.AddLast(tmpP);
                                    break;
                                };
                                // A path already collected: for cells with more than four points
                                // the scan tries the remaining cells; for smaller ones the whole
                                // walk stops and the second pass runs.
                                if (InPaths(tmpP, tmpPs))
                                {
                                    if (item.pts.Count > 4)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        bBreak = true;
                                        break;
                                    }
                                }
                                tmpPs.AddLast(tmpP);
                                j++;
                                break;
                            }
                        }
                    }
                }
                if (bBreak)
                    break;

                if (!b3)
                {
                    SHR_path_p pt1 = new SHR_path_p(x1.Value);
                    if (allpts[x2.Value].Branches.Count < 3)
                    {
                        x2 = x2.Next;
                        while (x2 != null)
                        {
                            if (allpts[x2.Value].Branches.Count >= 3)
                            {
                                break;
                            }
                            pt1.pts.AddLast(x2.Value);
                            x2 = x2.Next;
                        }
                        if (x2 == null)
                        {
                            tmpPs.AddLast(pt1);
                            j++; bBreak = true;
                            break;
                        }
                    }
                    if (bFindMissingCell)
                    {
                        // In void mode an unmatched side is closed into a cell by missCell in the
                        // opposite direction; a result with status 1 or negative is kept when not
                        // already in inColPa and is also added to colCells so later calls see it.
                        tmpP = missCell(pt1, x2.Value, - tmpDir3);
                        if (tmpP.status != 0)
                        {
                            if(tmpP.status <= 1)
                            {
                                SHR_Cell outp1 = new SHR_Cell(tmpP, 0);
                                if (!InPaths(outp1, inColPa))
                                {
                                    tmpPs.AddLast(tmpP);
                                    j++;
                                    colCells.AddLast(outp1);
                                }
                            }
                        }
                    }
                    else
                    {
                        pt1.pts.AddLast(x2.Value);
                        tmpPs.AddLast(pt1);
                        j++;
                    }
                }
                if (bTryAgain || bBreak)
                { break; }
                x1 = x2;
                while (x1 != null)
                {
                    if (allpts[x1.Value].Branches.Count >= 3)
                    { break; }
                    x1 = x1.Next;
                }
                if (x1 == null)
                {
                    bBreak = true;
                    break;
                }
            }
            // Second pass: the loop is reopened at StartPt_CW with cut_Path in the opposite
            // direction and walked from its start without wrapping, appending to the same result
            // list. Here bBreak starts true and a repeated small cell clears it, which ends the
            // pass; the pass also ends once there are as many pieces as cells in tmpC2.
            if (bBreak)
            {
                j = 0;
                tmpC1 = tmpC1.cut_Path(StartPt_CW, -tmpDir3);
                x1 = tmpC1.pts.First;
                while (x1 != null)
                {
                    if (bHH && j > 1)
                    {
                        if (allpts[x1.Value].y * allpts[x1.Previous.Value].y < 0)
                        {
                            bBreak = true;
                            break;
                        }
                    }
                    LinkedListNode<string> x2 = x1.Next;
                    if (x2 == null)
                    {
                        break;
                    }
                    b3 = false;
                    foreach (SHR_Cell item in tmpC2)
                    {
                        if (!(item.cmpPath(tmpC1)))
                        {
                            if (item.pts.Contains(x1.Value))
                            {
                                if (item.pts.Contains(x2.Value))
                                {
                                    b3 = true;
                                    // With bHH the neighbouring cell's path is taken from x1 in
                                    // the opposite direction, otherwise from x2 in the same
                                    // direction.
                                    if (bHH)
                                    { tmpP = item.indx_by_ptofP(x1.Value, -tmpDir3); }
                                    else
                                    { tmpP = item.indx_by_ptofP(x2.Value, tmpDir3); }

                                    if (InPaths(tmpP, tmpPs))
                                    {
                                        if (item.pts.Count > 4)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            bBreak = false;
                                            break;
                                        }
                                    }
                                    tmpPs.AddLast(tmpP);
                                    j++;
                                    break;
                                }
                            }
                        }
                    }
                    if (!bBreak)
                        break;
                    if (tmpPs.Count >= (tmpC2.Count))
                        break;

                    if (!b3)
                    {
                        SHR_path_p pt1 = new SHR_path_p(x1.Value);
                        if (allpts[x2.Value].Branches.Count < 3)
                        {
                            x2 = x2.Next;
                            while (x2 != null)
                            {
                                if (allpts[x2.Value].Branches.Count >= 3)
                                {
                                    break;
                                }
                                pt1.pts.AddLast(x2.Value);
                                x2 = x2.Next;
                            }
                            if (x2 == null)
                            {
                                tmpPs.AddLast(pt1);
                                j++;
                                break;
                            }
                            pt1.pts.AddLast(x2.Value);
                        }
                        else
                        {
                            pt1.pts.AddLast(x2.Value);
                        }
                        tmpPs.AddLast(pt1);
                        j++;
                    }

                    x1 = x2;
                    while (x1 != null)
                    {
                        if (allpts[x1.Value].Branches.Count >= 3)
                        { break; }
                        x1 = x1.Next;
                    }
                }
            }
            return tmpPs;
        }
        /// <summary>
        /// Simpler split for an open half shell: the same pairwise neighbour search and chain
        /// handling, but no wrap to the first point, no y = 0 stop and no second pass; it ends at
        /// the last point, at a repeated small cell or when a chain runs off the end.
        /// </summary>
        public LinkedList<SHR_path_p> HPCells(SHR_path_p tmpC1, LinkedList<SHR_Cell> tmpC2, int cntS,
          int tmpDir = 1, bool bFindMissingCell = false)
        {
            LinkedList<SHR_path_p> tmpPs = new LinkedList<SHR_path_p>();
            SHR_path_p tmpP;
            bool bBreak = false;
            int tmpDir3 = tmpDir;
            if (tmpDir == 0)
            { tmpDir3 = tmpC1.status; }
            if (tmpDir3 == 0)
            { tmpDir3 = 1; }

            if (tmpC1.pts.Count < 1)
            {
                return tmpPs;
            }
            if (tmpC2.Count < 1)
            {
                return tmpPs;
            }

            LinkedListNode<string> x1 = tmpC1.pts.First;
            while (x1 != null)
            {
                LinkedListNode<string> x2 = x1.Next;
                if (x2 == null)
                {
                    break;
                }
                Boolean b3 = false;
                foreach (SHR_Cell item in tmpC2)
                {
                    if (item.pts.Contains(x1.Value)&& (item.pts.Contains(x2.Value)))
                    { 
                        b3 = true;
                        tmpP = item.indx_by_ptofP(x1.Value, tmpDir3);
                        if (InPaths(tmpP, tmpPs))
                        {
                            if (item.pts.Count > 4)
                                { continue; } 
                            else 
                            {   
                                bBreak = true; break; }
                        }
                        tmpPs.AddLast(tmpP); break;
                    }
                }
                if (bBreak)
                    break;

                if (!b3)
                {
                    SHR_path_p pt1 = new SHR_path_p(x1.Value);
                    if (allpts[x2.Value].Branches.Count < 3)
                    {
                        x2 = x2.Next;
                        while (x2 != null)
                        {
                            if (allpts[x2.Value].Branches.Count >= 3)
                            {
                                break;
                            }
                            pt1.pts.AddLast(x2.Value);
                            x2 = x2.Next;
                        }
                        if (x2 == null)
                        {
                            tmpPs.AddLast(pt1);
                            break;
                        }
                        pt1.pts.AddLast(x2.Value);
                    }
                    else
                    {
                        pt1.pts.AddLast(x2.Value);
                    }
                    tmpPs.AddLast(pt1);
                }

                x1 = x2;
                while (x1 != null)
                {
                    if (allpts[x1.Value].Branches.Count >= 3)
                    { break; }
                    x1 = x1.Next;
                }
            }

            return tmpPs;
        }

        /// <summary>
        /// Extends tmpPath from its last point, which must be a branch point, along the segment
        /// getNxSeg picks toward tmpPID2 and then around the rest of the loop with addSegToPath. If
        /// the segment lookup throws, the path comes back unchanged; a non-branch last point gives
        /// a new empty path.
        /// </summary>
        public SHR_path_p getPath(SHR_path_p tmpPath, string tmpPID2, int pdir = 1)
        {
            string id = tmpPath.pts.Last.Value;
            if (BranchPts.ContainsKey(id))
            {
                SHR_Segmnt s;
                try
                {
                    s = BranchPts[id].Segmnts[BranchPts[id].getNxSeg(tmpPID2)];
                }
                catch
                {
                    return tmpPath;
                }
                addSegToPath(ref tmpPath, s, pdir);
                return tmpPath;
            }
            else
            {
                return new SHR_path_p();
            }
        }
        /// <summary>
        /// For every cell that contains tmpP by isif_obtlPt, takes its path starting at tmpP; then
        /// for each branch of tmpP and each such path, adds that path if it contains the far end of
        /// the branch's segment, else a two-point path from tmpP to that end. The result has one
        /// entry per branch per matching cell, so 3 branches and 2 cells give 6 entries, repeats
        /// included. Segments must hold an entry under every branch's EndID.
        /// </summary>
        public LinkedList<SHR_path_p> InCells(ShearPoint tmpP, LinkedList<SHR_Cell> tmpCs, int tmpDir = 0)
        {
            LinkedList<SHR_path_p> tmpPs = new LinkedList<SHR_path_p>();
            LinkedList<SHR_path_p> orPs = new LinkedList<SHR_path_p>();
            if (tmpCs.Count < 1)
            {
                return tmpPs;
            }
            foreach (SHR_Cell item in tmpCs)
            {
                if (item.isif_obtlPt(tmpP))
                {
                    SHR_path_p p3 = item.indx_by_ptofP(tmpP.tagID, tmpDir);
                    tmpPs.AddLast(p3);
                }
            }
            LinkedListNode<SHR_Branch> bID = tmpP.Branches.First;
            for (; bID != null; bID = bID.Next)
            {
                SHR_Segmnt s1 = Segments[bID.Value.EndID];
                ShearPoint pt1 = allpts[s1.LastID];
                foreach (var item in tmpPs)
                {
                    if (item.pts.Contains(pt1.tagID))
                    { orPs.AddLast(item); }
                    else
                    {
                        SHR_path_p p2 = new SHR_path_p(tmpP);
                        p2.pts.AddLast(pt1.tagID);
                        orPs.AddLast(p2);
                    }
                }
            }

            return orPs;
        }
        /// <summary>
        /// Returns the first path, started at tmpP, of a cell containing tmpP that also contains
        /// tmpE; when cells contain tmpP but none contains tmpE, a two-point path from tmpP to
        /// tmpE; when no cell contains tmpP, the one-point path holding tmpP.
        /// </summary>
        public SHR_path_p InCells(ShearPoint tmpP, ShearPoint tmpE, LinkedList<SHR_Cell> tmpCs, int tmpDir = 1)
        {
            SHR_path_p hPa = new SHR_path_p(tmpP);
            LinkedList<SHR_path_p> colhPa = new LinkedList<SHR_path_p>();
            if (tmpCs.Count < 1)
            {
                return hPa;
            }

            foreach (SHR_Cell item in tmpCs)
            {
                if (item.isif_obtlPt(tmpP))
                {
                    hPa = item.indx_by_ptofP(tmpP.tagID, tmpDir);
                    colhPa.AddLast(hPa);
                }
            }
            if (colhPa.Count < 1)
            {
                return hPa;
            }
            foreach (SHR_path_p item in colhPa)
            {
                if (item.pts.Contains(tmpE.tagID))
                {
                    return item;
                }
            }

            hPa = new SHR_path_p(tmpP);
            hPa.pts.AddLast(tmpE.tagID);
            return hPa;

        }
        /// <summary>
        /// Lists the segments along a path: for each point it takes the segment leaving that point
        /// whose last point is the next path point, the last point pairing with the first. A closed
        /// 4-point path (status 1 or -1) gives 4 segments and an open one (status 0) gives 3; a
        /// status above 1 in magnitude or an empty path gives an empty list, and a pair with no
        /// matching segment adds nothing.
        /// </summary>
        public LinkedList<SHR_Segmnt> SegmsInPath(SHR_path_p tmpPa)
        {
            LinkedList<SHR_Segmnt> colS = new LinkedList<SHR_Segmnt>();
            if (tmpPa.pts.Count < 1)
                { return colS; }
            if (Math.Abs(tmpPa.status) > 1)
            { return colS; };
            LinkedListNode<string> x = tmpPa.pts.First;
            int n = 1;
            while (true)
            {
                ShearPoint pt = allpts[x.Value];
                foreach (var item in pt.Branches)
                {
                    SHR_Segmnt s1 = Segments[item.EndID];
                    ShearPoint pt1 = allpts[s1.LastID];
                    if (pt1.tagID == (x.Next != null ? x.Next.Value : tmpPa.pts.First.Value))
                    {
                        colS.AddLast(s1);
                        break;
                    }
                }
                n++;
                if (n > tmpPa.pts.Count 
                    || (tmpPa.status == 0 && (n == tmpPa.pts.Count)))
                    {
                    break;
                }
                x = x.Next;
            }
            return colS;
        }
        /// <summary>
        /// One element per side of the closed cell, the last point pairing with the first, so n
        /// points give n elements; every point must be in BranchPts and each getNxSeg result must
        /// key its Segmnts. The list carries spID and the cell's status.
        /// </summary>
        public SHR_Elms ToElms(SHR_Cell tmpC, int spID = 0)
        {
            SHR_Elms outP1 = new SHR_Elms();
            outP1.spaceID = spID;
            outP1.status = tmpC.status;
            LinkedListNode<string> x2 = tmpC.pts.First;
            LinkedListNode<string> n;
            bool brk = false;
            for (; x2 != null; x2 = x2.Next)
            {
                n = x2.Next;
                if (n == null)
                {
                    n = tmpC.pts.First;
                    brk = true;
                }
                SHR_Segmnt s1 = BranchPts[x2.Value].Segmnts[BranchPts[x2.Value].getNxSeg(n.Value)];
                Element e1 = s1.toElm();
                outP1.Elms.AddLast(e1);
                if (brk)
                { break; }
            }
            return outP1;
        }
        /// <summary>
        /// Open-path version: one element per consecutive pair, so n points give n - 1 elements and
        /// a one-point path gives none.
        /// </summary>
        public SHR_Elms ToElms(SHR_path_p tmpC, int spID = 0)
        {
            SHR_Elms outP1 = new SHR_Elms();
            outP1.spaceID = spID;
            outP1.status = tmpC.status;
            LinkedListNode<string> x2 = tmpC.pts.First;
            LinkedListNode<string> n;
            for (; x2 != null; x2 = x2.Next)
            {
                n = x2.Next;
                if (n == null)
                {
                    break;
                }
                SHR_Segmnt s1 = BranchPts[x2.Value].Segmnts[BranchPts[x2.Value].getNxSeg(n.Value)];
                Element e1 = s1.toElm();
                outP1.Elms.AddLast(e1);
            }
            return outP1;
        }
    }

}
