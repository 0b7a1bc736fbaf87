/*
 * Declares the contract of the 2D section sketcher that the modeler drives. Through it a section
 * is loaded, created or cleared, and nodes, edges, segments, strakes, stiffeners, spaces and EPPs
 * are built into the view. It also switches modes and display options, and draws report and result
 * graphics. Most members address entities by integer IDs (section, geometry, segment, node,
 * strake, stiffener group), so callers pass the IDs the data model holds. Geometry changes are
 * raised outward through GeometryUpdated. The IntersectionType and SelectionModeType enums used
 * alongside the contract are declared here too.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.Modeler.Geometry;
using Csrs.Modeler.Structures;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;


namespace Csrs.Modeler
{
    public interface ISketcher
    {
        void CreateSection(int SectionID);
        void DeleteSection(int SectionID);
        /// <summary>
        /// Three LoadSection overloads each return a bool. This one takes only an ID; the next
        /// takes a SectionModel with isLoads defaulting to false; the last also takes the stiffener
        /// profile models and a bending-assessment flag, none of which is optional.
        /// </summary>
        bool LoadSection(int SectionID);
        bool LoadSection(SectionModel section, bool isLoads = false);
        bool LoadSection(SectionModel section, ObservableCollection<StiffenersModel> profmodel, bool isBendingAssessment);
        void SetPreSectionEntities(int SectionID);
        EConnectionType eConnection { get; set; }
        /// <summary>
        /// Radius is a nullable optional parameter that defaults to null, so callers creating an
        /// edge that needs no radius can leave it out.
        /// </summary>
        bool CreateEdgeInGlobalList(Common.CommonEntities.Enumeration.ConnectionType connectionType, int edgeID, List<int> nodeIDs, double? radius = null);
        bool UpdateGeometry(int geomID, List<int> geomEdges);
        /// <summary>
        /// The geometry ID is optional and defaults to null, so an edge can be deleted by its ID
        /// alone.
        /// </summary>
        bool DeleteEdgeFromGlobalList(int edgeID, int? geomID = null);
        bool RemoveEdgeFromGeometryNodeList(int edgeID, int geomID);
        void InitSketcher(double mouldedBreadth, double mouldedDepth);
        /// <summary>
        /// Each list item maps a DeckLoadType to its points. The highlighted indexes and the
        /// geometry ID are passed separately.
        /// </summary>
        void AddVerticalArrow(List<Dictionary<DeckLoadType, List<Point3D>>> points, List<int> highlightedLoadPointsIndex, int geomID);
        void SetMode(EMode eMode);
        void SetSelectionMode(SelectionModeType selectionModeType);
        EMode GetMode();
        void SetDrawMode(EDrawMode eDrawMode);
        EDrawMode GetDrawMode();
        /// <summary>
        /// The section ID defaults to null and isspaceboundary defaults to false, so the
        /// single-argument call is the common form.
        /// </summary>
        void AddGeometry(int geomId, int? secID = null, bool isspaceboundary = false);
        event EventHandler<GeometryModificationEventArgs> GeometryUpdated;
        /// <summary>
        /// The coordinates come as a double array rather than separate values, and the bool result
        /// reports the outcome to the caller.
        /// </summary>
        bool UpdateNode(double[] coord, int nodeId);
        void SetSolidBackGroundColor(System.Drawing.Color bgColor);
        void SetDefaultDrawingColor(System.Drawing.Color fgColor);
        void ShowAxes(bool visble);
        bool IsAxesVisible();
        void ShowOrigin(bool visible);
        void ShowRuler(bool visible);
        void ShowStarBoardSide(bool visible);
        bool IsOriginVisible();
        void ShowGrid(bool visible);
        bool IsGridVisible();
        void ShowToolBar(bool visible);
        bool IsToolBarVisible();
        void ZoomToFit();
        bool VerticesVisible { get; set; }
        string CommandValue { get; set; }
        int SelectGeometry
        {
            get;
            set;
        }

        /// <summary>
        /// Exposes the graphics entities through the EyeShotSerializer type from the common
        /// project, both readable and settable.
        /// </summary>
        Csrs.Common.CommonEntities.EyeShotSerializer GraphicsEntites { get; set; }

        void CreateNode(int id, double[] coord);

        void CreateLineByNode(int startNodeId, int endNodeId, int segmentId);

        void CreateArcByNode(int startNodeId, int endNodeId, double radius, int segmentId);

        void CreatSplineByNodes(List<int> nodeIdList, int segmentId);

        void CreateSegment(int geomID, Edge edge, int index);

        /// <summary>
        /// oldEdge defaults to null. This overload differs from the UpdateSegment(int, int)
        /// overload declared further down by taking Edge objects and an index.
        /// </summary>
        void UpdateSegment(int geomID, Edge edge, int index, Edge oldEdge = null);

        void CreateFilletByNode(int startNodeId, int endNodeId, double radius, int segmentId, int prevNodeID);

        void UpdateSegmentNodes(int geomID, int segmentId, List<int> nodeIdList);

        void UpdateSegmentData(int segmentId, int oldSegmentId);

        void RemoveGeometry(int geomId);

        /// <summary>
        /// bDeleteNode defaults to false, so a plain call removes the edge and leaves its nodes
        /// alone.
        /// </summary>
        void RemoveEdge(int geomId, int edgeId, bool bDeleteNode = false);

        void RemoveNode(int nodeId);

        DisplayModeType DisplayModeType
        {
            set;
            get;
        }



        /// <summary>
        /// One way to make a strake is from a start point and a width; CreateStrake makes one from
        /// start and end points. Both take an EnumInputMethod.
        /// </summary>
        void CreateStrakeWidth(int geomId, int strakeId, double[] startPoint, double width, EnumInputMethod InputType);

        void CreateStrake(int geomId, int strakeId, double[] startPoint, double[] endPoint, EnumInputMethod InputType);

        /// <summary>
        /// bRegen defaults to false, so a call regenerates only when the caller asks for it.
        /// </summary>
        void RemoveStrake(int geomId, int strakeId, bool bRegen = false);

        void RemoveStrakes(int geomId);

        void SetVisibility(DisplayModeType displayType);

        void HideGeometryIfStrakeDefined();

        void HideGeometryIfEPPDefined();

        void HideGeometryIfStiffenerDefined();

        void DisplayGeometryInGeometryMode();

        void UpdateArcRadius(double radius, int segmentId);

        void UpdateLine(int geometryID, int segmentId);

        void UpdateSpline(int geometryID, int segmentId);

        void UpdateSegment(int geometryID, int segmentID);

        /// <summary>
        /// Both node lists come back through out parameters, and the bool reports whether the split
        /// succeeded.
        /// </summary>
        bool GetSplitNodes(int geometryID, int splitNodeID, out List<int> lowerNodes, out List<int> upperNodes);

        void CreateStiffener(int geomId, int stiffGrpId, OrientationType stiffOrientation, EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation, List<double[]> stiffenerPosition, List<int> stiffIDList, SectionModel pSectionModel);

        void UpdateStiffenerFlangeOrientation(int geomId, int StrakeGrpId, EnumFlangeDirection flangeOrientation);

        void UpdateStiffenerOrientation(int geomId, int StrakeGrpId, OrientationType stiffenerOrientation);

        void UpdateStiffenerWebOrientation(int geomId, int StrakeGrpId, EnumWebDirection webOrientation);

        /// <summary>
        /// Takes the same arguments as CreateStiffener except the SectionModel.
        /// </summary>
        void UpdateStiffenerLocation(int geomId, int stiffGrpId, OrientationType stiffOrientation, EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation, List<double[]> stiffenerPosition, List<int> stiffIDList);

        void UpdateAngle(int geomID, int stiffGroupID, double attachedPlateAngle, int stiffId);
        void RemoveStiffenerGroup(int geomID, int stiffGroupID);

        void SetZoom(double zoomFactor);

        void ClearSection();

        bool CreateSpace(out List<int> _spaces, SectionModel _sectionModel);

        Dictionary<int, bool> GenerateEPP();

        StiffenerModel SelectedNodeDisplayStiffener { set; get; }

        void SelectStiffenerGroup(int geomId, int stiffenerGroupId);

        /// <summary>
        /// bRegen defaults to false.
        /// </summary>
        void UpdateSketcher(bool bRegen = false);

        void SuspendLayout();
        void ResumeLayout();

        void SuspendLabels(bool doSuspend);

        void SetDefinedProperties(bool value, string propertyName);
        void SetDefinedPropertiesForGeometry(int geomId, bool value, string propertyName);
        bool IsEPPDefined();

        void RemoveLabelsforEPP();
        bool SetEPPProperties();
        void AddEPPLabel(int selGeomID);

        void SetCompartmentProperties();
        byte[] ObjectToByteArray(Object _Object);
        /// <summary>
        /// The caller supplies the System.Type to rebuild, since the byte array carries only the
        /// data; ObjectToByteArray is the matching call that produces it.
        /// </summary>
        Object ByteArrayToObject(byte[] _ByteArray, System.Type objectType);
        void AddLabelsToStiffener(List<StiffenerProperty> _stiffener);
        void DisplaySettingsForCompartment();

        double[] GetStrakeRenderPoints(int strakeId, int geomId);

        /// <summary>
        /// bIncludeEnd defaults to true.
        /// </summary>
        bool IsNodeInGeometry(int geomid, int nodeid, bool bIncludeEnd = true);
        void SetFillingBreadthBaseduponFillinglevels(SectionModel _section, int _spaceid, List<double> _fillinglevels, double _shipbredth);

        void GetBredthAtScantlingDraft(SectionModel _section, double shipbreadth, double scantlingdraft);

        SectionModel SelectedSection { get; set; }

        void SelectSegments(List<object> SelectedObjects);
        double GetBreadthOfStool(SectionModel _section, double HeightOfStool);

        void ExecuteGeometryDelete(int _GeomID);

        /// <summary>
        /// sMode is passed as a string, and the spline segment list is optional, defaulting to
        /// null.
        /// </summary>
        void ExecuteDeleteFromGrid(List<int> LstGridInfo, String sMode, List<object> SplineSegment = null);

        void RemoveLabelsforStiffener(List<StiffenerProperty> _stiffPropList);
        void UpdateProfileOfStiffener(StiffenersModel _profModel, int _grpid, int _geomid, int _stiffid);

        void UpdateProfileOfStiffenerAssessment(StiffenersModel _profModel, int _grpid, int _geomid, int _stiffid, SectionModel SelectedSection);

        void DrawRegion();

        void SplitStrakesIntoSubStrakeForCorrosion();

        void CalculateStiffenerWebFramingRegionForSelectedGeometry(int geomId);

        /// <summary>
        /// Besides the bool result, an int count is returned through the out parameter.
        /// </summary>
        bool ISIntersectionGeometry(int prestiffid, int currentstiffid,out int count);

        bool IsNodeExistInGeometry(int nodeid, int geomid);

        void InputValidationCall(Dictionary<EnumInputValidationType, Dictionary<int, object>> InputValidationValue, EnumInputValidation EnumSelectedValue);

        void SetSelectedStiffenerTab(StiffenerSelection _eStiffSelection);
        bool AddToInvisibleLayer(int geometryID, SectionModel sectionModel, List<int> _independentGeomNodes);

        List<FrameType> GetWebFrameingRegionForEPP(int eppId);
        void RemoveStiffenersFromGraphics(List<int> _stiffIDs);

        /// <summary>
        /// Three angles come back through out parameters: angle, attached plate angle and display
        /// angle.
        /// </summary>
        void RecalculateStiffenerDisplayAngle(int geomId, int strakeGrpId, int stiffID, out double angle, out double attachedPlateAngle, out double displayAngle);

        bool DeleteDependencies(int geomID);

        /// <summary>
        /// Returns a WPF Cursor chosen by the given NodeType.
        /// </summary>
        Cursor GetWICursor(NodeType type);
        
        /// <summary>
        /// IsYCoordinate defaults to true.
        /// </summary>
        bool DoesSegmentHaveSameYorZStartAndEndCoordinate(int geomId, double yorzCoord, bool IsYCoordinate = true);

        void SetStrakeGraphicsLabel(int iIndex);
        /// <summary>
        /// Overloads the parameterless ClearSection with one that takes a section ID.
        /// </summary>
        void ClearSection(int SectionId);
        
        void ResetForUndoRedo(string sIntersectionCmdArg);

        void SetStrakeStiffenerMap();
        void SetSelectedEPPGeometryId(int selectedId);

        /// <summary>
        /// defSegmentIds is optional and defaults to null.
        /// </summary>
        void HighlightSegments(List<int> segmentIds, DisplayModeType displayModeType, List<int> defSegmentIds = null);
        void SetSelectedModule(EnumModules selectedModule);
        void SetNoneSelectable();
        void DrawShearGraphics(HullGirderResultsModel _modellingSectionMode, double zoom_percentage, bool _isShear);
        void DrawBendingGraphics(SectionModel _modellingSectionMode, HullGirderResultsModel _hullGirderModel);

        void RemovePlanersurface();
        void RemoveBendingLayer();
        void DrawEppLable(SectionModel _modellingSectionMode);
        void SetSliderVisibility(bool _isVisible);
        void HideNodeID(bool flag);
        void Refresh_2DView();

        void ClearShearSelection();

        void GetGridRowIndex(List<int> Epp_idRowIndex, int _rowIndex);

        void HighlightScantlingStiffeners(StiffenerProperty stiffenerProperty, bool _isScantling = false);
        void SaveGraphicsImage(string fileName);
        void DrawReportForStiffnerGraphics(double StiffenerTopPositionY, double StiffenerTopPositionZ, double StiffenerY, double StiffenerZ, String Profile, String Matrial, String StiffnerId, DisplayModeType displayMode);
        void RemoveReportLabel(DisplayModeType displayMode);
        void DispalyReportLabel(SectionModel _modellingSectionModel, DisplayModeType displayMode, List<int> defStrakes, List<int> ErrorStrakes);
        void SetZoomLavelForReport();
        void SetlandscapeMode();

        void ClearViewPort();
        void HideCoordinates(bool visible);

        /// <summary>The report's contact diagram: the unit drawing of the ship (depth and breadth in mm) is made, then put on the view.</summary>
        void CreateContactUnitDrawing(double depth, double breadth);
        /// <summary>
        /// Takes a regen flag, unlike CreateContactUnitDrawing, which takes the depth and breadth.
        /// </summary>
        void BuildUnitDrawing(bool regen);
    }

    /// <summary>
    /// Names the three axes X, Y and Z.
    /// </summary>
    public enum IntersectionType
    {
        X,
        Y,
        Z
    }

    /// <summary>
    /// The first nine members take implicit values 0 to 8 (None = 0 through InputValidationMode =
    /// 8). PointMode is set to 9 explicitly, which continues that run without a gap, and Display
    /// follows as 10.
    /// </summary>
    public enum SelectionModeType
    {
        None,
        Node,
        EdgeMode,
        GeometryMode,
        StrakeMode,
        StiffenerMode,
        EppMode,
        SpaceMode,
        InputValidationMode,
        // Members the modeler reads.
        PointMode = 9,
        // Nothing is picked: the view only shows (the deck loading screen).
        Display
    }
}
