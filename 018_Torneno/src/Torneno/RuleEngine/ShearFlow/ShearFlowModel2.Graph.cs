using System;
using System.Collections.Generic;
using System.Linq;

// The section graph ShearFlowModel2 walks: points with their branches sorted by direction,
// junctions with the segments that leave them, paths and cells of junction tags, written from
// ShearFlowModel2's calls.
namespace Csrs.RuleEngine.ShearFlow
{
    /// <summary>
    /// A node of the section: its node id, its tag (the rounded coordinates "x=y=z" the model keys
    /// points by) and the branches (edges) leaving it, sorted by direction angle.
    /// </summary>
    public class ShearPoint
    {
        public string NodeID;
        public string tagID;
        public double x, y, z;
        public LinkedList<SHR_Branch> Branches = new LinkedList<SHR_Branch>();

        public ShearPoint(string nodeId, double x, double y, double z)
        {
            NodeID = nodeId;
            this.x = x;
            this.y = y;
            this.z = z;
            tagID = Math.Round(x).ToString() + "=" + Math.Round(y).ToString() + "=" + Math.Round(z).ToString();
        }

        /// <summary>
        /// Adds a branch in the order of its direction angle, so that neighbouring branches are
        /// neighbouring directions around the point.
        /// </summary>
        public void addBr(SHR_Branch branch)
        {
            LinkedListNode<SHR_Branch> node = Branches.First;
            while (node != null && node.Value.zeta <= branch.zeta)
            {
                node = node.Next;
            }
            if (node == null)
            {
                Branches.AddLast(branch);
            }
            else
            {
                Branches.AddBefore(node, branch);
            }
        }

        private LinkedListNode<SHR_Branch> Find(string endId)
        {
            for (LinkedListNode<SHR_Branch> node = Branches.First; node != null; node = node.Next)
            {
                if (node.Value.EndID == endId)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// The branch after the one leading to endId, turning one way round the point.
        /// </summary>
        public SHR_Branch getNxBr(string endId)
        {
            LinkedListNode<SHR_Branch> node = Find(endId);
            return (node?.Next ?? Branches.First).Value;
        }

        /// <summary>
        /// The branch before the one leading to endId.
        /// </summary>
        public SHR_Branch getPrBr(string endId)
        {
            LinkedListNode<SHR_Branch> node = Find(endId);
            return (node?.Previous ?? Branches.Last).Value;
        }

        public SHR_Branch getNxBr(string endId, int dir)
        {
            return dir >= 0 ? getNxBr(endId) : getPrBr(endId);
        }
    }

    /// <summary>
    /// One direction of an edge at a point: from stID to EndID, at direction angle zeta.
    /// </summary>
    public class SHR_Branch
    {
        public string stID;
        public string EndID;
        public double zeta;
        public string EdgeID;

        public SHR_Branch(string startId, string endId, double angle, string edgeId)
        {
            stID = startId;
            EndID = endId;
            zeta = angle;
            EdgeID = edgeId;
        }

        /// <summary>
        /// The branch that goes on through a point reached from fromId: the point's branch that does
        /// not lead back to fromId.
        /// </summary>
        public SHR_Branch(ShearPoint point, string fromId)
        {
            SHR_Branch next = point.Branches.FirstOrDefault(b => b.EndID != fromId) ?? point.Branches.First.Value;
            stID = next.stID;
            EndID = next.EndID;
            zeta = next.zeta;
            EdgeID = next.EdgeID;
        }
    }

    /// <summary>
    /// An edge between two points with its direction angle each way.
    /// </summary>
    public class SHR_Edge
    {
        public string EdgeID;
        public ShearPoint Pt1, Pt2;
        public double zeta_F, zeta_R;

        public SHR_Edge(string edgeId, ShearPoint pt1, ShearPoint pt2)
        {
            EdgeID = edgeId;
            Pt1 = pt1;
            Pt2 = pt2;
            zeta_F = ShearFlowModel.GetThetaIn360(pt1.y, pt1.z, pt2.y, pt2.z);
            zeta_R = ShearFlowModel.GetThetaIn360(pt2.y, pt2.z, pt1.y, pt1.z);
        }
    }

    /// <summary>
    /// A run of branches from a junction to the next junction. Status 1 is a run that can be
    /// followed; 0 a dead end.
    /// </summary>
    public class SHR_Segmnt
    {
        public LinkedList<SHR_Branch> Brs = new LinkedList<SHR_Branch>();
        public int Status = 1;

        public SHR_Segmnt(SHR_Branch first)
        {
            Brs.AddLast(first);
        }

        /// <summary>
        /// The same run the other way round.
        /// </summary>
        public SHR_Segmnt(SHR_Segmnt other)
        {
            foreach (SHR_Branch b in other.Brs)
            {
                Brs.AddFirst(new SHR_Branch(b.EndID, b.stID, (b.zeta + Math.PI) % (2 * Math.PI), b.EdgeID));
            }
            Status = other.Status;
        }

        public void addBr(SHR_Branch branch)
        {
            Brs.AddLast(branch);
        }

        /// <summary>
        /// Junction the run leaves.
        /// </summary>
        public string FirstID => Brs.First.Value.stID;

        /// <summary>
        /// Junction the run reaches.
        /// </summary>
        public string LastID => Brs.Last.Value.EndID;

        /// <summary>
        /// Point just before the junction reached.
        /// </summary>
        public string NxToLastID => Brs.Last.Value.stID;

        /// <summary>
        /// Key of the run at its junction: the first point after it.
        /// </summary>
        public string TagID => Brs.First.Value.EndID;

        /// <summary>
        /// The run as one element of the section: its edges and end junctions.
        /// </summary>
        public Element toElm()
        {
            var element = new Element { StartID = FirstID, EndID = LastID };
            foreach (SHR_Branch b in Brs)
            {
                element.Edges.AddLast(b.EdgeID);
            }
            return element;
        }
    }

    /// <summary>
    /// A run between two junctions as the elements of a cell list it: its edges in order.
    /// </summary>
    public class Element
    {
        public string StartID, EndID;
        public LinkedList<string> Edges = new LinkedList<string>();
    }

    /// <summary>
    /// A junction (point where walls meet or turn) and the runs that leave it, keyed by the first
    /// point after it.
    /// </summary>
    public class BranchPoint
    {
        public string ptID;
        public SortedList<string, SHR_Segmnt> Segmnts = new SortedList<string, SHR_Segmnt>();

        public BranchPoint(ShearPoint point)
        {
            ptID = point.tagID;
        }

        /// <summary>
        /// Key of the run leading to the given point (the junction it reaches, or its first point).
        /// </summary>
        public string getNxSeg(string pointId)
        {
            foreach (KeyValuePair<string, SHR_Segmnt> item in Segmnts)
            {
                if (item.Value.LastID == pointId || item.Key == pointId)
                {
                    return item.Key;
                }
            }
            throw new KeyNotFoundException(pointId);
        }
    }

    /// <summary>
    /// A path of junction tags. Status 0 is open; 1 and -1 a closed loop traced each way; 2 a walk
    /// that ran into itself; 3 a loop already known; 4 the outer shell.
    /// </summary>
    public class SHR_path_p
    {
        public LinkedList<string> pts = new LinkedList<string>();
        public int status;

        public SHR_path_p()
        {
        }

        public SHR_path_p(ShearPoint start)
        {
            pts.AddLast(start.tagID);
        }

        public SHR_path_p(string start)
        {
            pts.AddLast(start);
        }

        /// <summary>
        /// Cross-reference of the path: its count, its status and its start point.
        /// </summary>
        public string[] strXref => new[] { pts.Count.ToString(), status.ToString(), pts.First?.Value };

        /// <summary>
        /// One-based position of a point on the path, 0 when it is not on it.
        /// </summary>
        public int indxof_PtInC(string pointId)
        {
            int i = 1;
            foreach (string p in pts)
            {
                if (p == pointId)
                {
                    return i;
                }
                i++;
            }
            return 0;
        }

        /// <summary>
        /// True when both paths hold the same points, whatever their start and direction.
        /// </summary>
        public bool cmpPath(SHR_path_p other)
        {
            return other != null && pts.Count == other.pts.Count && !pts.Except(other.pts).Any();
        }
    }

    /// <summary>
    /// A closed loop of junctions, with the direction it was traced in as its status.
    /// </summary>
    public class SHR_Cell : SHR_path_p
    {
        public SHR_Cell()
        {
        }

        public SHR_Cell(SHR_path_p path, int dir)
        {
            foreach (string p in path.pts)
            {
                pts.AddLast(p);
            }
            status = dir;
        }

        /// <summary>
        /// True when the point is a corner of the cell.
        /// </summary>
        public bool isif_obtlPt(ShearPoint point)
        {
            return pts.Contains(point.tagID);
        }

        /// <summary>
        /// The cell's points from the given one round the loop, forward for dir 1 or more and
        /// backward otherwise, as a path.
        /// </summary>
        public SHR_path_p indx_by_ptofP(string pointId, int dir)
        {
            var path = new SHR_path_p { status = status };
            List<string> points = dir >= 0 ? pts.ToList() : pts.Reverse().ToList();
            int start = Math.Max(0, points.IndexOf(pointId));
            for (int i = 0; i < points.Count; i++)
            {
                path.pts.AddLast(points[(start + i) % points.Count]);
            }
            return path;
        }

        /// <summary>
        /// The loop cut open at the given point, as an open cell.
        /// </summary>
        public SHR_Cell cut_Path(string pointId, int dir)
        {
            return new SHR_Cell(indx_by_ptofP(pointId, dir), 0);
        }
    }

    /// <summary>
    /// The elements of a cell or path, numbered by space.
    /// </summary>
    public class SHR_Elms
    {
        public int spaceID;
        public int status;
        public LinkedList<Element> Elms = new LinkedList<Element>();
    }
}

namespace Csrs.RuleEngine.ShearFlow
{
    /// <summary>
    /// The steps of ShearFlowModel2 that its callers name and the file does not hold.
    /// </summary>
    public partial class ShearFlowModel2
    {
        public void loadPts(string nodeId, double x, double y, double z) => load_Pt(nodeId, x, y, z);

        public void lineList(string edgeId, string nodeId1, string nodeId2) => load_Edge(edgeId, nodeId1, nodeId2);

        /// <summary>
        /// Finds the junctions of the loaded points.
        /// </summary>
        public void pointsCalc() => load_BrPts();

        /// <summary>
        /// Traces the runs between the junctions, then the cells and the paths of the section.
        /// </summary>
        public void lineStructuring()
        {
            load_Segments();
            getAllInOne();
        }

        /// <summary>
        /// Traces the loop that starts along each run of each junction, turning the given way at
        /// every junction, and keeps each closed loop once in colCells.
        /// </summary>
        public void getAllcells(Path_dir dir)
        {
            if (colCells == null)
            {
                colCells = new LinkedList<SHR_Cell>();
            }
            foreach (BranchPoint junction in BranchPts.Values)
            {
                foreach (SHR_Segmnt run in junction.Segmnts.Values)
                {
                    var path = new SHR_path_p(allpts[junction.ptID]);
                    addSegToPath(ref path, run, (int)dir);
                    if (Math.Abs(path.status) == 1)
                    {
                        var cell = new SHR_Cell(path, path.status);
                        if (!InCells(cell, colCells))
                        {
                            colCells.AddLast(cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the shells and the cells met from the start point: the outer shell (or the half
        /// shells) with the clockwise walk, and the half path of the given direction.
        /// </summary>
        public void colFrPt(string startId, bool bFirst, Path_dir dir)
        {
            if (dir == Path_dir.CW)
            {
                if (bFirst)
                {
                    gOutShell(startId);
                }
                Path_HCW = get_Hpath(startId, false, Path_dir.CW);
            }
            else
            {
                Path_HCCW = get_Hpath(startId, false, Path_dir.CCW);
            }
        }

        /// <summary>
        /// One-based position of a point on the loop, 0 when it is not on it.
        /// </summary>
        public int indx_CO_ptofVP(SHR_path_p loop, string pointId) => loop.indxof_PtInC(pointId);

        /// <summary>
        /// The given position on the loop (its points before that one were added earlier).
        /// </summary>
        public int indx_CO_ptofVP(SHR_path_p loop, int position) => Math.Min(Math.Max(position, 0), loop.pts.Count);

        /// <summary>
        /// How many points of the loop, up to the point where the half path started (position
        /// startPtr), the half path takes on: all of them when the junction still has branches to
        /// follow (mode 1), at most two when only one more run is taken (mode 2).
        /// </summary>
        public int p1cutVoidC(SHR_path_p loop, int startPtr, int mode)
        {
            int n = Math.Min(startPtr, loop.pts.Count);
            return mode == 1 ? n : Math.Min(n, 2);
        }

        /// <summary>
        /// Closes an open stretch of points into a cell, following the runs on from its last point
        /// toward the given junction.
        /// </summary>
        public SHR_path_p missCell(SHR_path_p stretch, string pointId, int dir) => getPath(stretch, pointId, dir);
    }
}
