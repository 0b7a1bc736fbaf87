using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.Modeler.Sketcher;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        private SectionModel m_sectionModel;

        private HullGirderResultsModel m_sectionHGResultModel;

        /// <summary>
        /// List of shear nodes
        /// </summary>
        private List<ShearNodes> m_shearNodes;

        /// <summary>
        /// List of shear elements
        /// </summary>
        private List<ShearElement> m_shearElements;

        /// <summary>
        /// Object for the class ShearFlow Formula
        /// </summary>
        private ShearFlowFormula m_shearFlowFormula;

        /// <summary>
        /// Object for the ruleengineeyeshot class
        /// </summary>
        private RuleEngineEyeshot m_eyeshotInstance;

        /// <summary>
        /// Reference for the eyeshot object
        /// </summary>
        private IRuleEngineKernel m_eyeshotKernel;

        /// <summary>
        /// Temporary list of ShearNodes
        /// </summary>
        private List<ShearNodes> m_NodeListForIndividualStrake;

        private ShearNodes m_minShearNode;

        /// <summary>
        /// List of Determinate Shear Flow Path Elements
        /// </summary>
        private List<ShearElement> m_mainFlowPathElements;

        /// <summary>
        /// List of determinate path elements
        /// </summary>
        private List<DeterminateShearFlowPath> m_determinatePath;

        /// <summary>
        /// List of results for Shear Stress and  Shear Flow
        /// </summary>
        private LocalScantlingResultsModel m_localScantling;

        private double m_areaOfStiffeners;

        private double m_areaOfElements;

        private double m_totalArea;

        private double m_stiffenersMI;

        private double m_stiffenersSM;

        private double m_elementsMI;

        private double m_elementsSM;

        private double m_totalMI;

        private double m_totalSM;

        /// <summary>
        /// Get the points in the arc
        /// Key- DoesContainsCenter
        /// value- nodes which form part of the arc.
        /// </summary>
        private Dictionary<bool, List<Point3D>> m_arcNodes;

        /// <summary>
        /// Center point is present only for the curved strakes
        /// </summary>
        private Point3D m_center;

        /// <summary>
        /// Thread used to eliminate duplicate outer line segment nodes
        /// </summary>
        private Thread m_threadEyeshot;

        /// <summary>
        /// bool to check the user had merged compartment to calculate shear flow
        /// </summary>
        private bool m_isCompartmentMerged;

        public ShearFlowProcedure(SectionModel currentSection,HullGirderResultsModel hgResultModel)
        {
            // Set to false here. It is read later to decide whether indeterminate paths are
            // traced.
            this.m_isCompartmentMerged = false;
            this.m_localScantling = new LocalScantlingResultsModel();
            this.m_sectionHGResultModel = hgResultModel;
            this.m_totalArea = 0;
            this.m_sectionModel = currentSection;
            this.m_minShearNode = new ShearNodes();
            this.m_shearNodes = new List<ShearNodes>();
            this.m_NodeListForIndividualStrake = new List<ShearNodes>();
            this.m_shearElements = new List<ShearElement>();
            this.m_shearFlowFormula = new ShearFlowFormula();
            this.m_determinatePath = new List<DeterminateShearFlowPath>();
            this.m_mainFlowPathElements = new List<ShearElement>();
            this.m_arcNodes = new Dictionary<Boolean, List<Point3D>>();
            this.m_center = null;
            this.m_totalArea = 0;
            this.m_totalMI = 0;
            this.m_totalSM = 0;
            this.m_areaOfElements = 0;
            this.m_areaOfStiffeners = 0;
            this.m_stiffenersMI = 0;
            this.m_stiffenersSM = 0;
        }

        public void CalculateShearFlow()
        {
            try
            {
                // The kernel must be set up before nodes are searched, because the arc and knuckle
                // lookups call it.
                this.Initeyeshot();
                // This resets the stored results for the section, so a rerun does not mix with
                // earlier output.
                this.InitilizeDM();
                Logger.Logs("****************SHEAR FLOW CALCULATION STARTED********************** \n\n", EnumCategory.Information, EnumPriority.High);
                Logger.Logs("**************ShearNodes***************** \n\n\n", EnumCategory.Information, EnumPriority.High);
                Logger.Logs("NodeId    NodeY       NodeZ", EnumCategory.Information, EnumPriority.High);
                DataAttribute<double> dummy = null;

                //Identify the shear nodes and elements of the section
                this.CBDEquivalenceThickness(out dummy, null);

                //Get Shear Section Area
                this.IdentifyShearNodes();

                //Get all the main path Nodes
                this.MinimumNode();

                //To find Determinate Path
                this.ClosedCellIdentification();

                //Get indeterminate path elements
                if (this.m_isCompartmentMerged)
                {
                    // Indeterminate paths are traced only when compartments are merged. Otherwise
                    // only the main and determinate paths carry shear flow.
                    this.MergeClosedCell();
                    this.UpdateSpaceId();
                }

                //Calculate Shear flow q~0~i  for Main path
                this.LogCompartment();

                //Calculate Shear flow q~0~i for Determinate path
                this.ElementSlitCreation();


                // The steps from here on depend on the shear flows computed above, so their order
                // must stay as it is.
                this.IdentifyCellOrientation();

                this.CalcSectionalProperties();
                this.CalcMainFlowPath();
                this.DeterminatePathIdentification();
                this.NAIntersectionNodeElement();
                this.DeterminateShearFlow();
                this.IndeterminateShearFlow();
                this.CalcShearFlowAtStiffener();
                this.UpdateShearFlowOfEpp();
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed. Results saved before the failure stay, and
                // later steps do not run.
                Logger.HandleError(e, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Initilize the eyeshot methods
        /// </summary>
        public void Initeyeshot()
        {
            var principleParticulars = FrameManager.GetCurrentLoadingCondition();
            this.m_eyeshotInstance = new RuleEngineEyeshot(this.m_sectionModel);
            IRuleEngineSketcher sketcher = this.m_eyeshotInstance;
            // The breadth and depth are scaled by 1000 before they go to the sketch plane, so the
            // plane is given in units a thousand times smaller than the loading condition values.
            sketcher.InitSketcher(principleParticulars.MouldedBreadth.GetValueAndDiscardUnit() * 1000, principleParticulars.MouldedDepth.GetValueAndDiscardUnit() * 1000);
            sketcher.LoadSection();
            this.m_eyeshotKernel = this.m_eyeshotInstance;
        }

        /// <summary>
        /// Initialize the shear force and bending moment results
        /// </summary>
        private void InitilizeDM()
        {
            if (this.m_sectionHGResultModel.ShearForceBendingMomentResult == null)
            {
                // The result dictionary is created once and cleared after that, so its reference
                // stays the same across reruns.
                this.m_sectionHGResultModel.ShearForceBendingMomentResult = new Dictionary<ShearDistributionType, Common.StructuralObjects.ObservableCollectionExtention<ShearInformation>>();
            }
            else
            {
                this.m_sectionHGResultModel.ShearForceBendingMomentResult.Clear();
            }
            // Only the Golden distribution entry is created here. Other distribution types are not
            // added at this point.
            this.m_sectionHGResultModel.ShearForceBendingMomentResult.Add(ShearDistributionType.Golden, new Common.StructuralObjects.ObservableCollectionExtention<ShearInformation>());
            this.m_sectionHGResultModel.ShearSectionalProperties = new HGShearSectionalProperties();
        }

        /// <summary>
        /// Identify the nodes and elements of the section based on strake types
        /// </summary>
        public void IdentifyShearNodes()
        {
            try
            {
                //Step 1:
                //Identify the shear nodes and elements for the secion
                // Step 2: Select each strake
                foreach (StrakeModel strake in this.m_sectionModel.StrakeList)
                {
                    // Bulkhead strakes add no nodes or elements. Any other type runs every step
                    // below, and each step skips what the strake does not have.
                    if (strake.StrakeType != StrakeTypes.BulkHead) // Step 3: If the strake is bulkhead ignore
                    {
                        // Step 4:- For Curved in Section
                        this.AddCurvePoints(strake);

                        // Step 5:- For Diagonals in Section
                        this.AddKnucklePoints(strake);

                        // Step 6:- For Straight Lines in Section (Straight Lines strakes includes flatbottom, lowerbilge, uppersidestrake, trunksides,upperdeck, Trunk deck, upper side stringer, strake seam, uppper bilge, Bottom Side Stringer, lower side stringer)
                        this.AddPrimaryIntersection(strake);

                        //Step 7 :- Add node for outer line segment for Straight Lines strakes
                        this.AddStrakeSeam(strake);

                        //Step 8 :- Create the shear elements from the nodes of the strake
                        this.IdentifyShearElements(this.m_NodeListForIndividualStrake, strake);
                        // The per-strake list must be emptied before the next strake, or that
                        // strake's elements would also be built from this strake's nodes.
                        this.m_NodeListForIndividualStrake.Clear();
                    }
                }
                Logger.Logs("**********Shear Elements************** \n\n", EnumCategory.Information, EnumPriority.High);
                Logger.Logs("ElementId    StartNode     EndNode", EnumCategory.Information, EnumPriority.High);
                foreach (var element in this.m_shearElements)
                {
                    Logger.Logs(element.ShearElementId.GetValueAndDiscardUnit().ToString() + ",  " + element.StartNode.Y.GetValueAndDiscardUnit().ToString() + ",  " + element.StartNode.Z.GetValueAndDiscardUnit().ToString() + ",  " + element.EndNode.Y.GetValueAndDiscardUnit().ToString() + ",  " + element.EndNode.Z.GetValueAndDiscardUnit().ToString() + "\n", EnumCategory.Information, EnumPriority.High);
                }
            }
            catch (Exception e)
            {
                Logger.HandleError(e, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Start node and end node exists for strake seams
        /// </summary>
        /// <param name="currentStrk">Input the strake to be added into shearnodes</param>
        private void AddStrakeSeam(StrakeModel currentStrk)
        {
            //Upper boundary Start Point
            ShearNodes _startNode = new ShearNodes();
            // The id set here is only a placeholder. CheckDuplicatesAndAdd assigns the real id
            // when the node is new.
            _startNode.ShearNodeId.SetWithDiscardUnit(0);
            _startNode.Y.SetWithDiscardUnit(currentStrk.StartY.GetValueAndDiscardUnit());
            _startNode.Z.SetWithDiscardUnit(currentStrk.StartZ.GetValueAndDiscardUnit());
            this.CheckDuplicatesAndAdd(_startNode);
            _startNode = new ShearNodes();
            _startNode.ShearNodeId.SetWithDiscardUnit(0);
            // The lower bound node is added after the upper one, so for a new strake the upper
            // bound comes first in the per-strake list.
            _startNode.Y.SetWithDiscardUnit(currentStrk.EndY.GetValueAndDiscardUnit());
            _startNode.Z.SetWithDiscardUnit(currentStrk.EndZ.GetValueAndDiscardUnit());
            this.CheckDuplicatesAndAdd(_startNode);
        }

        private void AddPrimaryIntersection(StrakeModel currentStrk)
        {
            //Mid points and End points
            if (currentStrk.StrakeCurvePts.GetValueAndDiscardUnit() != null)
            {
                int j = 3;
                // The list is read as flat triples starting at index 3, and each node takes Y from
                // j+1 and Z from j+2 of its triple. The loop stops while three or more values
                // remain, so the first and last triples never become nodes. For example, with 15
                // values only the triples at 3 and 6 become nodes, since 9 is not below 15 - 3 =
                // 12.
                while (j < currentStrk.StrakeCurvePts.GetValueAndDiscardUnit().Count() - 3)
                {
                    var _node = new ShearNodes();
                    _node.ShearNodeId.SetWithDiscardUnit(0);
                    _node.Y.SetWithDiscardUnit(currentStrk.StrakeCurvePts.GetValueAndDiscardUnit()[j + 1]);
                    _node.Z.SetWithDiscardUnit(currentStrk.StrakeCurvePts.GetValueAndDiscardUnit()[j + 2]);
                    j = j + 3;
                    this.CheckDuplicatesAndAdd(_node);
                }
            }
        }

        private void AddCurvePoints(StrakeModel currentStrk)
        {
            // The kernel may assign m_center through the ref argument, and it is not reset between
            // strakes. A strake without an arc can therefore keep the center left by an earlier
            // one.
            this.m_arcNodes = this.m_eyeshotKernel.CalcShearNodeOnCompositeStrake(currentStrk, out this.m_center);

            //if list is null or count equal to zero
            if (this.m_arcNodes == null || this.m_arcNodes.Count == 0)
            {
                return;
            }

            // Go for each key in the dictionary
            foreach (var item in this.m_arcNodes.Keys)
            {
                {
                    //Go for each point in the dictonary list which is assiciated with correct curve key
                    this.m_arcNodes[item].ForEach(delegate(Point3D point)
                    {
                        //Create shear node with dictonary point
                        var node = new ShearNodes();
                        // X is copied here too, but the duplicate check ignores it.
                        node.IsArcNodes = item;
                        node.Y.SetWithDiscardUnit(point.Y.Value);
                        node.Z.SetWithDiscardUnit(point.Z.Value);                        

                        //if it is lower side centerline strake
                        if (currentStrk.StrakeType == StrakeTypes.LowerSideStrake)
                        {
                            // Points on the lower side strake are folded onto positive Y, so an
                            // arc sketched on the negative side still matches existing nodes in
                            // the duplicate check.
                            if (node.Y.GetValueAndDiscardUnit() < 0)
                            {
                                node.Y.SetWithDiscardUnit(-node.Y.GetValueAndDiscardUnit());
                            }
                        }

                        //check duplicates and add node if not exists in m_shearnodes
                        this.CheckDuplicatesAndAdd(node);
                    });
                }
            }

        }

        /// <summary>
        /// Add the knuckle point of a strake polygon as a shear node
        /// </summary>
        private void AddKnucklePoints(StrakeModel currentStrake)
        {
            //Get the knuckle point of a polygon
            Point3D point = new Point3D();
            point = this.m_eyeshotKernel.KnucklePointOnStrake(currentStrake);

            // A strake without a knuckle gives null and adds no node.
            if (point != null)
            {
                var knuckleNode = new ShearNodes();
                // Only Y and Z are copied. X stays at its default, because nodes are compared and
                // placed in the Y-Z section plane.
                knuckleNode.Y.SetWithDiscardUnit(point.Y.GetValueAndDiscardUnit());
                knuckleNode.Z.SetWithDiscardUnit(point.Z.GetValueAndDiscardUnit());
                this.CheckDuplicatesAndAdd(knuckleNode);
            }
        }

        /// <summary>
        /// Method fot checking duplicate elements and adding it to the list m_shearnodes
        /// </summary>
        private void CheckDuplicatesAndAdd(ShearNodes shearNode)
        {
            //Find the node at the same position in m_shearNodes
            ShearNodes _node = this.m_shearNodes.FirstOrDefault(p => p.Y.GetValueAndDiscardUnit().Equals(shearNode.Y.GetValueAndDiscardUnit()) && p.Z.GetValueAndDiscardUnit().Equals(shearNode.Z.GetValueAndDiscardUnit()));

            //if this node doesnt exist
            if (_node == null)
            {
                _node = shearNode;
                //Add shearNode.Id each time node is added to list m_shearNodes
                _node.ShearNodeId.SetWithDiscardUnit(this.m_shearNodes.Count + 1);
                this.m_shearNodes.Add(_node);
                Logger.Logs(_node.ShearNodeId.GetValueAndDiscardUnit().ToString() + ",  " + _node.Y.GetValueAndDiscardUnit().ToString() + ",   " + _node.Z.GetValueAndDiscardUnit().ToString(), EnumCategory.Information, EnumPriority.High);
            }
            else if (shearNode.StrakeSeam)
            {
                _node.StrakeSeam = true;
            }

            //Add the elements to seam of the strake node list
            if (!this.m_NodeListForIndividualStrake.Exists(p => p.Y.GetValueAndDiscardUnit().Equals(_node.Y.GetValueAndDiscardUnit()) && p.Z.GetValueAndDiscardUnit().Equals(_node.Z.GetValueAndDiscardUnit())))
            {
                this.m_NodeListForIndividualStrake.Add(_node);
            }
        }

        /// <summary>
        /// Get the minimum node
        /// Find the minimum node based on minimum Y and Z according to Eyeshot.
        /// </summary>
        private void MinimumNode()
        {
            //Find the Y and Z axis range of values
            List<double> _nodeYList = new List<double>();
            List<double> _nodeZList = new List<double>();
            this.m_shearNodes.ForEach(delegate(ShearNodes _node)
            {
                _nodeYList.Add(_node.Y.GetValueAndDiscardUnit());
            });

            this.m_shearNodes.ForEach(delegate(ShearNodes _node)
            {
                _nodeZList.Add(_node.Z.GetValueAndDiscardUnit());
            });

            //Find the minumum shear node
            this.m_minShearNode = this.m_shearNodes.FirstOrDefault(p => p.Y.GetValueAndDiscardUnit().Equals(_nodeYList.Min()) && p.Z.GetValueAndDiscardUnit().Equals(_nodeZList.Min()));
        }
    }
}
