/*
 * Holds the working state for computing shear flow around a section built from ShearElements that
 * meet at ShearNodes. The constructor keeps the section model and an output writer and starts
 * every collection empty. Stage2Data reads '~'-separated node, stiffener and element rows from
 * fixed file paths and stores the resulting element list, stiffener properties and side-stiffener
 * map on a section. IdentifyShearNode walks the section's elements, sorts nodes by how many
 * elements meet there into junction and free-end maps, and writes node and element tables to the
 * writer. CalculateShearFlow then picks a path strategy from those maps and runs the path,
 * indeterminate and summing steps in order.
 */
using devDept.Eyeshot;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.RuleEngine.ShearFlow;
namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        public bool IsContainInner;
        ClosedCell InnerCell;
        ShearNode FirstNode;
        ShearNode LastNode;
        ShearNode TFirstNode;
        ShearNode TLastNode;
        ShearElement FirstElement;
        ShearElement LastElement;
        List<ShearElement> UnconnectDPathElemLst;
        List<int> DeletedNodeLst;
        List<int> DeletedElemLst;
        bool IsRightSideFirst;
        bool IsRightSideSecond;
        bool IsRightSideDone;
        bool IsLeftSideTriangle;
        bool IsClosed;
        ShearElement m_finalElement;
        ShearNode m_finalNode;
        ShearElement m_savedStartElement;
        ShearNode m_savedStartNode;
        bool IsSavedStartElement;
        double m_Ymin;
        double m_Ymax;
        double m_Zmin;
        double m_Zmax;
        bool oneCell;
        bool onePath;
        bool m_twoJunctionNode;
        bool m_recursiveD;
        int m_recursiceFrameNumber;
        int m_recursiveCount;
        int m_recursiveDCount;
        int m_recursiveFindPath;
        StreamWriter MainOutfile;
        List<DeterminateShearFlowPath> UnClosedDeterminatePath;
        ShearFlowModel m_sectionModel;
        public double DistanceAP;
        public bool HalfShip;
        List<ShearNode> m_ShearNodeLst;
        List<ShearNode> m_TotalShearNodeLst;
        Dictionary<int, ShearNode> m_ShearNodeMap;
        List<ShearElement> m_shearElementLst;
        Dictionary<int, List<ShearElement>> m_shearNodeMapElements;
        /// <summary>
        /// Node id to its attached elements, for nodes where more than two elements meet; the value
        /// is the same list object held in m_shearNodeMapElements, not a copy.
        /// </summary>
        Dictionary<int, List<ShearElement>> m_shearJunctionNodes;
        /// <summary>
        /// Same keys as m_shearJunctionNodes, but each value is a separate copy of the element
        /// list, so changing it leaves the shared list alone.
        /// </summary>
        Dictionary<int, List<ShearElement>> m_TmpJunctionNodes;
        Dictionary<int, List<ShearElement>> m_3JunctionNodes;
        /// <summary>
        /// Nodes with more than three elements; each value is the same list object stored for that
        /// node in m_3JunctionNodes, so a change through either map shows in both.
        /// </summary>
        Dictionary<int, List<ShearElement>> m_4JunctionNodes;
        Dictionary<int, List<ShearElement>> SavedPrevJunctionElementList = new Dictionary<int, List<ShearElement>>();
        List<int> m_prevJuncIdLst;
        List<int> m_curJuncIdLst;
        List<int> m_EndJunctionNodes;
        List<ShearElement> m_curJuncElementLst;
        int MaxSpaceId;
        ShearFlowFormula m_shearFlowFormula;
        List<ShearNode> m_NodeListForIndividualElement;
        ShearNode m_minShearNode;
        List<ShearElement> m_mainFlowPathElements;
        List<DeterminateShearFlowPath> m_determinatePath;
        ShearFlowModel2 m_clsShrObj;
        double m_areaOfStiffeners;
        double m_areaOfElements;
        double m_totalArea;
        double m_stiffenersMI;
        double m_stiffenersSM;
        double m_elementsMI;
        double m_elementsSM;
        double m_totalMI;
        double m_totalSM;
        Dictionary<Boolean, List<Point3D>> m_arcNodes;
        List<ShearSpaceModel> m_shearSpaceIDLst;
        int m_stiffCount;
        List<int> m_stiffList;
        Dictionary<string, int> m_NodeStrToIdMap = new Dictionary<string, int>();
        Dictionary<int, string> m_NodeIdToStrMap = new Dictionary<int, string>();
        Dictionary<int, ShearElement> m_ElementIdMap = new Dictionary<int, ShearElement>();
        Dictionary<int, int> m_ClosedToHamiltonIdMap = new Dictionary<int, int>();
        /// <summary>
        /// Public maps start empty here, while most other collections are created in the
        /// constructor.
        /// </summary>
        public Dictionary<int, List<ShearNode>> NodeConnectionsList = new Dictionary<int, List<ShearNode>>();
        public Dictionary<int, List<ShearElement>> NodeElementConnectionsList = new Dictionary<int, List<ShearElement>>();
        /// <summary>
        /// Node id of a free end mapped to the single element attached there; IdentifyShearNode
        /// rebuilds it on each call, and CalculateShearFlow uses its first key to pick a start
        /// node.
        /// </summary>
        public Dictionary<int, ShearElement> FreeEndElementMap = new Dictionary<int, ShearElement>();

        Dictionary<int, List<ShearElement>> m_startNodeElemLstMap;
        Dictionary<int, List<ShearElement>> m_endNodeElemLstMap;

        Dictionary<int, HamiltonCell> m_hCellMap = new Dictionary<int, HamiltonCell>();
        Dictionary<int, HamiltonCell> m_hCWCellMap = new Dictionary<int, HamiltonCell>();
        Dictionary<int, HamiltonCell> m_hCCWCellMap = new Dictionary<int, HamiltonCell>();
        Dictionary<int, HamiltonCell> m_hPathMap = new Dictionary<int, HamiltonCell>();
        Dictionary<int, HamiltonCell> m_hCWPathMap = new Dictionary<int, HamiltonCell>();
        Dictionary<int, HamiltonCell> m_hCCWPathMap = new Dictionary<int, HamiltonCell>();
        Dictionary<int, List<int>> m_hCWBranchCellsMap = new Dictionary<int, List<int>>();
        Dictionary<int, List<int>> m_hCCWBranchCellsMap = new Dictionary<int, List<int>>();
        Dictionary<int, List<int>> m_hBranchCellsMap = new Dictionary<int, List<int>>();
        Dictionary<int, List<int>> m_hBranchPathsMap = new Dictionary<int, List<int>>();

        List<DeterminateShearFlowPath> _shearFlowPathList;
        int m_SpaceId = 0;


        /// <summary>
        /// The writer is kept, not opened here; CloseFile closes it, so the caller decides when
        /// output ends.
        /// </summary>
        public ShearFlowProc(ShearFlowModel currentSection, StreamWriter path)
        {
            MainOutfile = path;
            m_stiffList = new List<int>();
            m_totalArea = 0;
            m_sectionModel = currentSection;
            // Placeholder start node; CalculateShearFlow replaces it with a real node in the
            // single-cell and free-end cases.
            m_minShearNode = new ShearNode();
            m_ShearNodeLst = new List<ShearNode>();
            m_TotalShearNodeLst = new List<ShearNode>();
            m_ShearNodeMap = new Dictionary<int, ShearNode>();
            m_NodeListForIndividualElement = new List<ShearNode>();
            m_shearElementLst = new List<ShearElement>();
            m_shearFlowFormula = new ShearFlowFormula();
            m_determinatePath = new List<DeterminateShearFlowPath>();
            m_mainFlowPathElements = new List<ShearElement>();
            m_arcNodes = new Dictionary<bool, List<Point3D>>();
            m_totalMI = 0.0;
            m_totalSM = 0.0;
            m_areaOfElements = 0.0;
            m_areaOfStiffeners = 0.0;
            m_stiffenersMI = 0.0;
            m_stiffenersSM = 0.0;
            m_shearNodeMapElements = new Dictionary<int, List<ShearElement>>();
            m_shearJunctionNodes = new Dictionary<int, List<ShearElement>>();
            m_TmpJunctionNodes = new Dictionary<int, List<ShearElement>>();
            m_3JunctionNodes = new Dictionary<int, List<ShearElement>>();
            m_4JunctionNodes = new Dictionary<int, List<ShearElement>>();
            m_EndJunctionNodes = new List<int>();
            m_startNodeElemLstMap = new Dictionary<int, List<ShearElement>>();
            m_endNodeElemLstMap = new Dictionary<int, List<ShearElement>>();
            this.m_prevJuncIdLst = new List<int>();
            m_curJuncIdLst = new List<int>();
            this.m_curJuncElementLst = new List<ShearElement>();
            m_shearSpaceIDLst = new List<ShearSpaceModel>();
            UnClosedDeterminatePath =
                new List<DeterminateShearFlowPath>();

            InnerCell = new ClosedCell();
            // Starts at -1 so the inner cell has no space id until one is set.
            InnerCell.SpaceID = -1;
            this.UnconnectDPathElemLst = new List<ShearElement>();
            FirstNode = new ShearNode();
            LastNode = new ShearNode();
            TFirstNode = new ShearNode();
            TLastNode = new ShearNode();
            // Defaults to true; callers can change the public field after construction.
            HalfShip = true;
            DeletedNodeLst = new List<int>();
            DeletedElemLst = new List<int>();
            m_clsShrObj = new ShearFlowModel2();
        }

        /// <summary>
        /// Loads nodes first, then stiffeners, then elements, because the later files look up
        /// coordinates in the node map and will throw KeyNotFoundException for a node id it does
        /// not hold.
        /// </summary>
        public void Stage2Data(ShearFlowModel currentSection)
        {
            string path1 = "C:\\FSTEST\\elementInfo_new2.csv";
            string path2 = "C:\\FSTEST\\stiffInfo_new.csv";
            string path3 = "C:\\FSTEST\\nodeInfo_new.csv";

            string currentLine;
            // Stiffener element ids are handed out in file order from this value, so the first
            // stiffener row gets 419, the second 420, and so on.
            int nextStiffElemId = 419;  // decided before for other aspects so won't change now.

            Dictionary<int, NodeInfo> nodesMap = new Dictionary<int, NodeInfo>();
            List<ElementInfo> elementList = new List<ElementInfo>();
            Dictionary<int, StiffInfo> stiffInfoMap = new Dictionary<int, StiffInfo>();
            Dictionary<int, StiffInfo> stiffElementsMap = new Dictionary<int, StiffInfo>();
            List<ShearElement> finalElemLst = new List<ShearElement>();

            Dictionary<int, List<int>> sideStiffsMap = new Dictionary<int, List<int>>();
            List<StiffenerProperty> stiffProps = new List<StiffenerProperty>();

            int sectionSpaceID = currentSection.SectionShearSpaceId;

            // Create nodes map
            using (StreamReader sr1 = new StreamReader(path3))
            {
                while ((currentLine = sr1.ReadLine()) != null)
                {
                    char[] splitChar1 = { '~' };
                    // RemoveEmptyEntries collapses doubled separators, so an empty field shifts
                    // the later fields down by one index instead of producing a blank.
                    string[] strArr1 = currentLine.Split(splitChar1, StringSplitOptions.RemoveEmptyEntries);
                    NodeInfo newNode = new NodeInfo();
                    newNode.id = Convert.ToInt32(strArr1[0]);
                    // Row fields are id, y, z, x in that order; a row "7~0.5~1.2~3" gives y = 500,
                    // z = 1200, x = 3000.
                    newNode.y = Convert.ToDouble(strArr1[1]) * 1000;   // multiply by 1000 to get in mm.
                    newNode.z = Convert.ToDouble(strArr1[2]) * 1000;
                    newNode.x = Convert.ToDouble(strArr1[3]) * 1000;
                    // Dictionary.Add throws on a repeated node id, which ends the whole load.
                    nodesMap.Add(newNode.id, newNode);   // make it a dict for faster retrieval from nodeID
                }
                sr1.Close();
            }

            // Create stiff elem data list too
            using (StreamReader sr2 = new StreamReader(path2))
            {
                while ((currentLine = sr2.ReadLine()) != null)
                {
                    char[] splitChar1 = { '~' };
                    string[] strArr1 = currentLine.Split(splitChar1, StringSplitOptions.RemoveEmptyEntries);
                    StiffInfo newStiffNode = new StiffInfo();
                    newStiffNode.elemId = nextStiffElemId++;
                    // Stiffener rows are node id, area, y offset, z offset, sd; only the offsets
                    // are scaled by 1000, while area and sd are kept as read.
                    newStiffNode.nodeId = Convert.ToInt32(strArr1[0]);
                    newStiffNode.area = Convert.ToDouble(strArr1[1]);
                    newStiffNode.yoff = Convert.ToDouble(strArr1[2]) * 1000;
                    newStiffNode.zoff = Convert.ToDouble(strArr1[3]) * 1000;
                    newStiffNode.sd = Convert.ToDouble(strArr1[4]);
                    // Keyed by node, so only one stiffener is allowed per node; a second row for
                    // the same node throws here.
                    stiffInfoMap.Add(newStiffNode.nodeId, newStiffNode);
                    stiffElementsMap.Add(newStiffNode.elemId, newStiffNode);

                    // Add stiffness list too
                    StiffenerProperty stiffProp = new StiffenerProperty();
                    stiffProp.Thickness = 0;
                    stiffProp.IsStiffener = true;
                    stiffProp.ElementId = newStiffNode.elemId;
                    // The stiffener's start point is the coordinate of the node it sits on.
                    stiffProp.StartY = nodesMap[newStiffNode.nodeId].y;
                    stiffProp.StartZ = nodesMap[newStiffNode.nodeId].z;
                    stiffProp.yoffset = newStiffNode.yoff;
                    stiffProp.zoffset = newStiffNode.zoff;
                    stiffProp.area = newStiffNode.area;
                    stiffProps.Add(stiffProp);
                }
                sr2.Close();
            }

            // Records stiffener nodes already handed to an element, so each stiffener goes into
            // sideStiffsMap at most once.
            List<int> stiffNodesDone = new List<int>();

            // Create elements data list
            using (StreamReader sr3 = new StreamReader(path1))
            {
                while ((currentLine = sr3.ReadLine()) != null)
                {
                    char[] splitChar1 = { '~' };
                    string[] strArr1 = currentLine.Split(splitChar1, StringSplitOptions.RemoveEmptyEntries);
                    ElementInfo newEl = new ElementInfo();
                    newEl.id = Convert.ToInt32(strArr1[0]);
                    newEl.nodeId1 = Convert.ToInt32(strArr1[1]);
                    newEl.nodeId2 = Convert.ToInt32(strArr1[2]);
                    newEl.thickness = Convert.ToDouble(strArr1[3]);
                    newEl.length = Convert.ToDouble(strArr1[4]);
                    elementList.Add(newEl);

                    // make the shear elements and store in second list for smoother process
                    ShearElement shEl = new ShearElement();
                    shEl.Id = newEl.id;  // Id == elementId is the existing convention
                    shEl.ElementId = newEl.id;
                    // Packed as start x, y, z followed by end x, y, z.
                    Double[] coords = { nodesMap[newEl.nodeId1].x, nodesMap[newEl.nodeId1].y,
                                                nodesMap[newEl.nodeId1].z, nodesMap[newEl.nodeId2].x,
                                                nodesMap[newEl.nodeId2].y, nodesMap[newEl.nodeId2].z };
                    shEl.NodePts = coords;
                    shEl.EndY = nodesMap[newEl.nodeId2].y;
                    shEl.EndZ = nodesMap[newEl.nodeId2].z;
                    shEl.StartY = nodesMap[newEl.nodeId1].y;
                    shEl.StartZ = nodesMap[newEl.nodeId1].z;
                    shEl.startNodeId = newEl.nodeId1;
                    shEl.endNodeId = newEl.nodeId2;

                    // Add any stiffElement (in any end) and remove nodes from list after properties are set
                    if (stiffInfoMap.ContainsKey(newEl.nodeId1)) 
                    {
                        shEl.IsStartStiff = true;
                        shEl.startYoffset = stiffInfoMap[newEl.nodeId1].yoff;
                        shEl.startZoffset = stiffInfoMap[newEl.nodeId1].zoff;
                        shEl.startNodalArea = stiffInfoMap[newEl.nodeId1].area;

                    }
                    if (stiffInfoMap.ContainsKey(newEl.nodeId2))
                    {
                        shEl.IsEndStiff = true;
                        shEl.endYoffset = stiffInfoMap[newEl.nodeId2].yoff;
                        shEl.endZoffset = stiffInfoMap[newEl.nodeId2].zoff;
                        shEl.endNodalArea = stiffInfoMap[newEl.nodeId2].area;

                    }
                    shEl.Thickness = newEl.thickness;
                    shEl.SpaceID = sectionSpaceID;


                    finalElemLst.Add(shEl);

                    // Populate stiffenerInfo data structure - key = destiffNode and value = stiffElemId. 
                    // This is like an adjacency list for side stiffs that are being considered.
                    List<int> currNodeIds = new List<int>();
                    currNodeIds.Add(newEl.nodeId1);
                    currNodeIds.Add(newEl.nodeId2);
                    // Only the end node can add to the map because of the check inside. With
                    // element 5 running 10→11, element 6 running 11→12, and a stiffener at node
                    // 11, element 5 gets the stiffener id in sideStiffsMap and node 11 is marked
                    // done. Element 6 still has IsStartStiff set but gets no map entry.
                    for (int i = 0; i < currNodeIds.Count(); i++)
                    {
                        int currNodeId = currNodeIds[i];
                        if (stiffInfoMap.ContainsKey(currNodeId) && !stiffNodesDone.Contains(currNodeId))
                        {
                            if (currNodeId == shEl.endNodeId)
                            {
                                int stiffElemId = stiffInfoMap[currNodeId].elemId;
                                List<int> currStiffElems;
                                // Each element has a single end node, so its list normally holds
                                // one stiffener id; more appear only if the same element id is
                                // read again.
                                if (!sideStiffsMap.ContainsKey(shEl.Id))
                                {
                                    currStiffElems = new List<int>();
                                    currStiffElems.Add(stiffElemId);
                                    sideStiffsMap.Add(shEl.Id, currStiffElems);
                                }
                                else
                                {
                                    currStiffElems = sideStiffsMap[shEl.Id];
                                    if (!currStiffElems.Contains(stiffElemId))
                                    {
                                        currStiffElems.Add(stiffElemId);
                                    }
                                }
                                stiffNodesDone.Add(currNodeId);
                            }

                        }
                    }

                }
                sr3.Close();
            }

            // Now, we have our data structures all made, just populate them into the main shearflow compute model
            currentSection.SideStiffenersMap = sideStiffsMap;
            currentSection.stiffenerpropertylist = stiffProps;
            currentSection.ShearElementList = finalElemLst;

        }

        public void CloseFile()
        {
            // After this, any later write through MainOutfile throws ObjectDisposedException.
            MainOutfile.Close();
        }

        public bool CalculateShearFlow()
        {
            try
            {
                m_stiffCount = 0;
                Boolean status = false;
                // Shear data and then junction data must be set up before the junction and node
                // counts below are read.
                this.InitializeShearData();
                this.InitializeJunctionData();

                // Two or more junction nodes mean the section has several branches joined at
                // junctions, so the paths between junctions are traced.
                if (m_shearJunctionNodes.Count >= 2)
                {
                    this.FindJunctionPaths();
                }
                else if (m_3JunctionNodes.Count < 2 && m_ShearNodeLst.Count > 0)
                {
                    // Without free ends the section is one closed loop, so any node works as the
                    // start and the first one is taken. Otherwise the section is a single open
                    // path, and it starts at the node of the first free end found.
                    if (FreeEndElementMap.Count == 0)
                    {
                        m_minShearNode = m_ShearNodeLst[0];
                        oneCell = true;
                    }
                    else
                    {
                        m_minShearNode = m_ShearNodeMap[this.FreeEndElementMap.Keys.ToList()[0]];
                        this.onePath = true;
                    }
                }
                else if (m_ShearNodeLst.Count == 0 && m_TotalShearNodeLst.Count != 0)
                {
                    this.onePath = true;
                }
                else if (m_ShearNodeLst.Count == 0 && m_TotalShearNodeLst.Count == 0)
                {
                    // No nodes at all: the thrown exception is caught below and turns into a false
                    // return.
                    Exception ex = new Exception();
                    throw (ex);
                }

                // The main flow path is searched only when the section is not a single open path.
                if (!onePath)
                    this.FindMainFlowPath();

                // The steps after this depend on each other: path flows, then indeterminate flows,
                // then their sum.
                this.CalculatePathShearFlow();
                this.ProcessIndeterminateShearFlow();
                this.SumShearFlow();

                // CleanUp runs on both the success and the failure path, so state left from this
                // run is handled either way; a failure gives only false, with no exception detail
                // passed to the caller.
                status = true;
                CleanUp();
                return status;
            }
            catch (Exception)
            {
                CleanUp();
                return false;
            }
        }

        public void IdentifyShearNode()
        {
            try
            {
                FreeEndElementMap.Clear();
                // Works on a copy of the section's element list, so the loop is not affected by
                // changes to the model's list.
                m_shearElementLst = new List<ShearElement>(m_sectionModel.ShearElementList);
                foreach (ShearElement preShrEl in m_shearElementLst)
                {
                    AddShearNodes(preShrEl);
                    IdentifyShearElements(preShrEl);
                    // Cleared after each element so nothing carries over into the next element.
                    m_NodeListForIndividualElement.Clear();
                    // Element ids must be unique; Dictionary.Add throws on a repeated id, and the
                    // catch below rethrows it.
                    m_ElementIdMap.Add(preShrEl.Id, preShrEl);
                }

                //find all the junction nodeids
                foreach (var item in m_shearNodeMapElements)
                {
                    // Node classes by element count: three plates meeting at a node give a count
                    // of 3, and the node goes into the junction, temporary and 3-junction maps. A
                    // count of 4 or more also adds it to the 4-junction map. A count of 2 is a
                    // plain through node and is not recorded. A count of 1 is a free end.
                    if (item.Value.Count > 2)
                    {
                        List<ShearElement> shrLst = new List<ShearElement>();
                        List<ShearElement> shrLst_2 = new List<ShearElement>();
                        for (int i = 0; i < item.Value.Count; i++)
                        {
                            shrLst.Add(item.Value[i]);
                            shrLst_2.Add(item.Value[i]);
                        }
                        m_shearJunctionNodes.Add(item.Key, item.Value);
                        m_TmpJunctionNodes.Add(item.Key, shrLst);
                        m_3JunctionNodes.Add(item.Key, shrLst_2);

                        if (item.Value.Count > 3)
                            m_4JunctionNodes.Add(item.Key, shrLst_2);
                    }
                    else if (item.Value.Count == 1)
                    {

                        FreeEndElementMap.Add(item.Key, item.Value[0]);
                    }
                }


                //write printable out file
                string st = "";
                string st1 = "";

                // Writes a header, then one "id~y~z" row per node in list order.
                st = " Node Information below:";
                MainOutfile.WriteLine(st);
                st = " node id~y~z";
                MainOutfile.WriteLine(st);
                st = "";
                for (int i = 0; i < m_ShearNodeLst.Count; i++)
                {
                    int nodeid = m_ShearNodeLst[i].Id;
                    double z = m_ShearNodeLst[i].Z;
                    double y = m_ShearNodeLst[i].Y;
                    st = nodeid.ToString() + "~" + y.ToString() + "~" + z.ToString();
                    MainOutfile.WriteLine(st);

                }

                st1 = "Element Information below:";
                MainOutfile.WriteLine(st1);
                // The element header uses tab-separated labels, while the data rows below use '~'
                // only: element id, start node id, end node id, thickness.
                st1 = "eid~\tnodeid1~\tnodeid 2~\tthickness";
                MainOutfile.WriteLine(st1);
                st1 = "";
                for (int i = 0; i < m_shearElementLst.Count; i++)
                {
                    int eleid = m_shearElementLst[i].Id;
                    int nid1 = m_shearElementLst[i].StartNode.Id;
                    int nid2 = m_shearElementLst[i].EndNode.Id;
                    double thicknes = m_shearElementLst[i].Thickness;
                    st1 = eleid.ToString() + "~" + nid1.ToString() + "~" + nid2.ToString() + "~" + thicknes.ToString();
                    MainOutfile.WriteLine(st1);
                }

            }
            catch (Exception ex)
            {
                // Builds a trail of method names in the exception's UserMessage: an existing
                // message gets "-> IdentifyShearNode" appended, and otherwise a message naming
                // this method is added.
                if (ex.Data.Contains("UserMessage"))
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + "-> IdentifyShearNode";
                else
                    ex.Data.Add("UserMessage", "An error occurred while trying to IdentifyShearNode.");
                // Rethrows the same exception object, so callers higher up read the accumulated
                // UserMessage.
                throw ex;
            }
        }
    }
}
