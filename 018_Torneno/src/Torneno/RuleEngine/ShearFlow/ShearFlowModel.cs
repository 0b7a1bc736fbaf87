/*
 * Holds one cross-section's shear-flow data: its elements, nodes, spaces, stiffeners and section
 * totals. It also builds the node connectivity between elements. InitElementConnection must run
 * after ShearElementList holds elements whose NodePts and Start/End Y,Z are set. It gives each
 * element a line curve and registers the element in ShearElementListMap by ElementId. It then maps
 * every point to a shared ShearNode through m_gloablShearNodeList, keyed on rounded coordinates,
 * and records Y-Z edge lengths between consecutive nodes of each element. GetThetaIn360 is a
 * static direction-angle helper, and the remaining members are plain properties that callers fill.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowModel
    {
        int m_SecID;
        double m_DistanceAP;
        List<ShearNode> m_shearNodeList;
        List<ShearElement> m_shearElementList;
        List<ShearSpaceModel> m_shearSpacelList;
        List<DeterminateShearFlowPath> m_determinateShearPath;
        double m_shearTotalSMOfSection, m_shearTotalMIOfSection, m_shearTotalAreaOfSection;
        Double m_neutralAxisHeight, m_sectionMI;
        bool m_isShearCalculated;
        /// <summary>
        /// Each key is an ElementId and each value is a one-element list holding that element.
        /// InitElementConnection fills it but does not clear it.
        /// </summary>
        public Dictionary<int, List<ShearElement>> ShearElementListMap { get; set; }
        List<ClosedCell> m_spaceLst;
        public List<ClosedCell> SpaceLst { get => m_spaceLst; set => m_spaceLst = value; }
        /// <summary>
        /// Keys have the form "x=y=z", built from whole-number rounded coordinates.
        /// InitElementConnection clears this at its start.
        /// </summary>
        public Dictionary<string, ShearNode> m_gloablShearNodeList;
        public Dictionary<int, List<int>> Stiff_Elements;
        public List<Point3D> StiffenerPoints { get; set; }

        /// <summary>
        /// GlobalNodeList, StiffenersList, StiffenerPoints and the three stiffener/element/space
        /// dictionaries are not assigned here. They stay null until callers set them.
        /// </summary>
        public ShearFlowModel()
        {
            m_shearNodeList = new List<ShearNode>();
            m_shearElementList = new List<ShearElement>();
            m_shearSpacelList = new List<ShearSpaceModel>();
            m_determinateShearPath = new List<DeterminateShearFlowPath>();
            m_neutralAxisHeight = 0.0;
            m_sectionMI = 0.0;
            m_shearTotalAreaOfSection = 0.0;
            m_shearTotalMIOfSection = 0.0;
            m_shearTotalSMOfSection = 0.0;
            ShearElementListMap = new Dictionary<int, List<ShearElement>>();
            m_gloablShearNodeList = new Dictionary<string, ShearNode>();
            m_spaceLst = new List<ClosedCell>();
            Stiff_Elements = new Dictionary<int, List<int>>();
        }

        public List<ShearNode> ShearNodeList
        {
            get { return m_shearNodeList; }
            set { m_shearNodeList = value; }
        }

        public List<ShearElement> ShearElementList
        {
            get { return m_shearElementList; }
            set { m_shearElementList = value; }
        }

        public List<ShearSpaceModel> ShearSpaceList
        {
            get { return m_shearSpacelList; }
            set { m_shearSpacelList = value; }
        }

        public List<DeterminateShearFlowPath> DeterminateShearPath
        {
            get { return m_determinateShearPath; }
            set { m_determinateShearPath = value; }
        }

        public double ShearTotalSMOfSection
        {
            get { return m_shearTotalSMOfSection; }
            set { m_shearTotalSMOfSection = value; }
        }

        public double ShearTotalAreaOfSection
        {
            get { return m_shearTotalAreaOfSection; }
            set { m_shearTotalAreaOfSection = value; }
        }

        public double NeutralAxisHeight
        {
            get { return m_neutralAxisHeight; }
            set { m_neutralAxisHeight = value; }
        }

        public double SectionMI
        {
            get { return m_sectionMI; }
            set { m_sectionMI = value; }
        }

        public double ShearTotalMIOfSection
        {
            get { return m_shearTotalMIOfSection; }
            set { m_shearTotalMIOfSection = value; }
        }

        public int SectionID { get => m_SecID; set => m_SecID = value; }

        public Dictionary<int, List<int>> NodeConnectionsList = new Dictionary<int, List<int>>();
        public bool IsShearCalculated { get => m_isShearCalculated; set => m_isShearCalculated = value; }

        /// <summary>
        /// Returns the one ShearNode for a rounded position, creating and registering it on first
        /// use. Points that round alike therefore share one instance.
        /// </summary>
        private ShearNode GetShearNodeFromGlobalList(Point3D point3D)
        {
            // The value is rounded to one decimal, then to a whole number, both with .NET's
            // default round-half-to-even. For example, 12.46 becomes 12.5 and then 12, while 13.46
            // becomes 13.5 and then 14.
            double x = Math.Round(Math.Round(Convert.ToDouble(point3D.X), 1), 0);
            double y = Math.Round(Math.Round(Convert.ToDouble(point3D.Y), 1), 0);
            double z = Math.Round(Math.Round(Convert.ToDouble(point3D.Z), 1), 0);
            string key = x.ToString() + "=" + y.ToString() + "=" + z.ToString();
            if (m_gloablShearNodeList.Keys.Contains(key))
            {
                return m_gloablShearNodeList[key];
            }
            else
            {
                // The new node keeps the unrounded coordinates of the first point that produced
                // this key. Later points with the same key reuse it even if their exact
                // coordinates differ.
                m_gloablShearNodeList.Add(key, new ShearNode(point3D.X, point3D.Y, point3D.Z) { KeyId = key });
                return m_gloablShearNodeList[key];
            }
        }

        /// <summary>
        /// Returns the direction angle from (x1, y1) to (x2, y2) in radians, in the range [0, 2π).
        /// The axis cases are handled apart and the other cases by quadrant around Math.Atan.
        /// </summary>
        public static double GetThetaIn360(double x1, double y1, double x2, double y2)
        {
            //returns the theta
            double theta = 0.0;
            double eX = x2 - x1, eY = y2 - y1;
            // Coincident points have no direction, so 0 is returned.
            if (eX == 0 && eY == 0)
            {
                theta = 0.0;
            }
            else if (eX < 0 && eY == 0)
            {
                theta = 180 * Math.PI / 180.0;
            }
            else if (eX > 0 && eY == 0)
            {
                theta = 0.0;
            }
            else if (eX == 0 && eY > 0)
            {
                theta = 90 * Math.PI / 180.0;
            }
            else if (eX == 0 && eY < 0)
            {
                theta = 270 * Math.PI / 180.0;
            }
            else if (eX > 0 && eY > 0)
            {
                theta = Math.Atan(eY / eX);
            }
            else if (eX < 0 && eY > 0)
            {
                // For example, from (0,0) to (-1,1): Atan(1 / -1) = -π/4, plus π gives 3π/4
                // (135°).
                theta = Math.Atan(eY / eX) + 180 * Math.PI / 180.0;
            }
            else if (eX < 0 && eY < 0)
            {
                // For example, from (0,0) to (-1,-1): Atan(1) = π/4, plus π gives 5π/4 (225°).
                theta = Math.Atan(eY / eX) + 180.0 * Math.PI / 180.0;
            }
            else if (eX > 0 && eY < 0)
            {
                // For example, from (0,0) to (1,-1): Atan(-1) = -π/4, plus 2π gives 7π/4 (315°),
                // which keeps the result non-negative.
                theta = Math.Atan(eY / eX) + 360.0 * Math.PI / 180.0;
            }
            else
            {
                // This is reached only when a difference is NaN, since every real combination is
                // handled above.
                theta = 0.0;
            }

            return theta;
        }

        /// <summary>
        /// Works in three passes, and the order matters. First each element gets its line curve and
        /// is registered in the map. Then every point is bound to a shared node. Last, the edge
        /// lengths are recorded, which requires the nodes and their KeyIds to exist.
        /// </summary>
        public void InitElementConnection()
        {
            m_gloablShearNodeList.Clear();
            foreach (ShearElement sh in m_shearElementList)
            {
                Point3D[] shearEndPoints = Utility.DoublesToPointArray3D(sh.NodePts);
                Point3D pStart = new Point3D();
                Point3D pEnd = new Point3D();
                List<ShearElement> shearElementTemp = new List<ShearElement>();

                foreach (Point3D pt3d in shearEndPoints)
                {
                    // The match tolerance is 1e-7 in Y and Z. If several points match, the last
                    // one wins. If none matches, that end stays as a default-constructed Point3D.
                    if (Math.Abs(pt3d.Y - sh.EndY) < 0.0000001 && Math.Abs(pt3d.Z - sh.EndZ) < 0.0000001)
                        pEnd = pt3d;
                    if (Math.Abs(pt3d.Y - sh.StartY) < 0.0000001 && Math.Abs(pt3d.Z - sh.StartZ) < 0.0000001)
                        pStart = pt3d;
                }
                // The line is wrapped in its own CompositeCurve and regenerated with a 0.1
                // tolerance. It is then added as a child curve of the element, which is itself a
                // CompositeCurve.
                CompositeCurve compositeCurve = new CompositeCurve();
                Line line = new Line(pStart, pEnd);
                compositeCurve.CurveList.Add(line);
                compositeCurve.RegenMode = regenType.RegenOnly;
                compositeCurve.Regen(0.1);

                ICurve curve = compositeCurve as ICurve;

                sh.CurveList.Add(curve);
                shearElementTemp.Add(sh);
                // Dictionary.Add throws ArgumentException when the ElementId is already a key.
                // Element ids must therefore be unique, and absent from the map before the call.
                ShearElementListMap.Add(sh.ElementId, shearElementTemp);
            }

            // The map values are flattened back into one list, in dictionary enumeration order.
            List<ShearElement> all_Elems = ShearElementListMap.Select(x => x.Value).SelectMany(a => a).ToList();
            foreach (ShearElement shear in all_Elems)
            {
                Point3D[] nodePts = Utility.DoublesToPointArray3D(shear.NodePts);
                foreach (Point3D pt in nodePts)
                {
                    // Points from different elements that round to the same key get the same node,
                    // which is what links the elements together.
                    ShearNode sh = GetShearNodeFromGlobalList(pt);
                    shear.ShearNodePoints.Add(sh);
                    shear.Visited = true;
                }
            }

            foreach (ShearElement s in all_Elems)
            {
                ShearNode sn1 = null, sn2 = null;
                // Only consecutive pairs in ShearNodePoints become edges, so a list with one node
                // or none adds nothing.
                for (int j = 0; j < s.ShearNodePoints.Count - 1; j++)
                {
                    sn1 = s.ShearNodePoints[j];
                    sn2 = s.ShearNodePoints[j + 1];
                    // Distances are taken in the Y-Z plane on coordinates rounded to whole units.
                    // For example, nodes at (Y 0, Z 0) and (Y 3, Z 4) give 5. dist2 equals dist
                    // because distance is symmetric.
                    double dist = new Point2D(Math.Round(sn1.Y, 0), Math.Round(sn1.Z, 0)).DistanceTo(new Point2D(Math.Round(sn2.Y, 0), Math.Round(sn2.Z, 0)));
                    double dist2 = new Point2D(Math.Round(sn2.Y, 0), Math.Round(sn2.Z, 0)).DistanceTo(new Point2D(Math.Round(sn1.Y, 0), Math.Round(sn1.Z, 0)));

                    // The first recorded length for a neighbour is kept. If both points map to the
                    // same node, that node gets an entry keyed to itself with length 0.
                    if (!sn1.EdgeLengths.ContainsKey(sn2.KeyId))
                    {
                        sn1.EdgeLengths.Add(sn2.KeyId, dist);
                    }
                    if (!sn2.EdgeLengths.ContainsKey(sn1.KeyId))
                    {
                        sn2.EdgeLengths.Add(sn1.KeyId, dist2);
                    }
                }
            }
        }

        public Dictionary<int, List<int>> StiffenerListForSpaceID { get => m_stiffenerListForSpaceID; set => m_stiffenerListForSpaceID = value; }
        public Dictionary<int, List<int>> StiffenerIDListForElementID { get => m_stiffenerIDListForElementID; set => m_stiffenerIDListForElementID = value; }
        public Dictionary<int, List<int>> ElementIDListForSpaceID { get => m_elementIDListForSpaceID; set => m_elementIDListForSpaceID = value; }
        public int FrameNo { get => m_frameNo; set => m_frameNo = value; }
        public List<ShearNode> GlobalNodeList { get => m_gobalNodeList; set => m_gobalNodeList = value; }
        public List<StiffenerProperty> StiffenersList { get => m_stiffenersList; set => m_stiffenersList = value; }
        public double XL { get => m_xl; set => m_xl = value; }
        public double DistanceAP { get => m_DistanceAP; set => m_DistanceAP = value; }
        public bool IsSpaceCompletedDefined { get => m_isSpaceCompletedDefined; set => m_isSpaceCompletedDefined = value; }
        public double X { get => m_x; set => m_x = value; }

        double m_x;
        double m_xl;
        int m_frameNo;
        List<ShearNode> m_gobalNodeList;
        List<StiffenerProperty> m_stiffenersList;
        Dictionary<int, List<int>> m_stiffenerListForSpaceID;
        Dictionary<int, List<int>> m_stiffenerIDListForElementID;
        Dictionary<int, List<int>> m_elementIDListForSpaceID;
        bool m_isSpaceCompletedDefined;

        /// <summary>
        /// nodeId is used as a position in GlobalNodeList, not as a key. An index outside the list
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public ShearNode GetNode(int nodeId)
        {
            return GlobalNodeList[nodeId];
        }
    }
}
