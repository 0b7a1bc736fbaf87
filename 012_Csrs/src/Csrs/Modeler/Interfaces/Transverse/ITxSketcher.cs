using System.Collections.Generic;
using System.Drawing;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces.ILongitudinal;
using devDept.Geometry;
using Newtonsoft.Json.Serialization;

namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// Contract for the transverse section sketcher. It creates, adds and removes nodes, lines,
    /// arcs, splines, segments, wires, seam lines, strakes, stiffeners, stringers, face plates,
    /// brackets and end plate portions in the sketcher viewports. It also holds the geometry
    /// helpers that build boundaries and derive longitudinal views from the sketch. Add and Remove
    /// methods report success through their bool result.
    /// </summary>
    public interface ITxSketcher
    {
        /// <summary>
        /// Method to create longitudianl section
        /// </summary>
        /// <returns></returns>
        ILongSection CreateLongSection();

        /// <summary>
        /// Method to load longitudinal section to transverse section in left view
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        bool LoadSection(ILongSection section);

        /// <summary>
        /// Method to create longitudinal geometries
        /// </summary>
        /// <returns></returns>
        ILongGeometry CreateLongGeometry();

        /// <summary>
        /// Method to add longitudinal geometry to transverse section
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        bool AddLongGeometry(ILongGeometry geometry);

        /// <summary>
        /// Method to remove longitudinal geometry from transverse section
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        bool RemoveLongGeometry(ILongGeometry geometry);

        /// <summary>
        /// Method to create longitudinal strakes
        /// </summary>
        /// <param name="strakePortion"></param>
        /// <returns></returns>
        ILongStrake CreateLongStrake(ITxWire strakePortion);

        /// <summary>
        /// Method to add longitudinal strake to transverse section
        /// </summary>
        /// <param name="strake"></param>
        /// <returns></returns>
        bool AddLongStrake(ILongStrake strake);

        /// <summary>
        /// Method to remove longitudinal strake from transverse section
        /// </summary>
        /// <param name="strake"></param>
        /// <returns></returns>
        bool RemoveLongStrake(ILongStrake strake);

        /// <summary>
        /// Method to create longitudinal stiffener group
        /// </summary>
        /// <returns></returns>
        ILongStiffenerGroup CreateLongStiffenerGroup();

        /// <summary>
        /// Method to add longitudinal stiffener group to transverse section
        /// </summary>
        /// <param name="stiffGroup"></param>
        /// <returns></returns>
        bool AddLongStiffenerGroup(ILongStiffenerGroup stiffGroup);

        /// <summary>
        /// Method to remove longitudinal stiffener group from transverse section
        /// </summary>
        /// <param name="stiffGroup"></param>
        /// <returns></returns>
        bool RemoveLongStiffenerGroup(ILongStiffenerGroup stiffGroup);

        /// <summary>
        /// Method to create longitudinal stiffener
        /// </summary>
        /// <returns></returns>
        ILongStiffener CreateLongStiffener();

        /// <summary>
        /// Method to add longitudinal stiffener to transverse section
        /// </summary>
        /// <param name="stiffeners"></param>
        /// <returns></returns>
        bool AddLongStiffener(params ILongStiffener[] stiffeners);

        /// <summary>
        /// Method to remove longitudinal stiffener from transverse section
        /// </summary>
        /// <param name="stiffeners"></param>
        /// <returns></returns>
        bool RemoveLongStiffeners(params ILongStiffener[] stiffeners);

        /// <summary>
        /// Method to Show Selected Longitudinal Stiffeners in longitudinal plan view
        /// </summary>
        /// <param name="stiffeners"></param>
        /// <returns></returns>
        bool ShowSelectedStiffeners(List<ILongStiffener> stiffeners , List<ITxSegment> selectedSegments);

        /// <summary>
        /// Overload of AddLongStiffener that names the target viewport layout. The overload without
        /// a viewport leaves the choice of view to the implementation.
        /// </summary>
        bool AddLongStiffener(EViewports ViewPortLayout, params ILongStiffener[] stiffeners);

        /// <summary>
        /// Viewport-specific counterpart of RemoveLongStiffeners. Use the same layout that was
        /// passed when the stiffeners were added.
        /// </summary>
        bool RemoveLongStiffeners(EViewports ViewPortLayout, params ILongStiffener[] stiffeners);

        /// <summary>
        /// Clears the current entity selection in the sketcher.
        /// </summary>
        void ClearEntitySelection();

        /// <summary>
        /// Method to split the strakes based on seam lines
        /// </summary>
        /// <param name="strakes"></param>
        /// <param name="seamLines"></param>
        /// <returns></returns>
        List<ITxStrakes> SplitStrakes(List<ITxStrakes> strakes, List<ITxSeamLine> seamLines);

        /// <summary>
        /// Method to split segments in order to identify closed structure
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="splitSegments"></param>
        /// <returns></returns>
        bool SplitSegments(List<ITxSegment> segments, out List<ITxSegment> splitSegments);

        /// <summary>
        /// Method to get the bounded segments using the nodes
        /// </summary>
        /// <param name="BoundedPoints"></param>
        /// <param name="pointToSegments"></param>
        /// <returns></returns>
        List<ITxSegment> GetBoundedSegments(List<ITxNode> BoundedPoints, List<ITxSegment> pointToSegments);

        /// <summary>
        /// Method to get the bounded segments using the segments
        /// </summary>
        /// <param name="segments"></param>
        /// <returns></returns>
        List<ITxSegment> GetBoundedSegments(List<ITxSegment> segments);

        /// <summary>
        /// Get all the entities forming the geometry along with its offset
        /// </summary>
        /// <param name="_tempSegment">All entities with respect to its offset</param>
        /// <returns></returns>
        List<ITxNode> GetGeometryEntities(ITxSegment _tempSegment);

        /// <summary>
        /// Method to check whether given point is in the given boundary using Point in Polygon algorithm
        /// </summary>
        /// <param name="point"></param>
        /// <param name="segmentsList"></param>
        /// <returns></returns>
        bool IsPointInPolygon(ITxNode point, List<ITxSegment> segmentsList);

        /// <summary>
        /// Method to check whether given point is in the given boundary using Point in Polygon algorithm
        /// </summary>
        /// <param name="testPoint"></param>
        /// <param name="pointsList"></param>
        /// <returns></returns>
        bool IsPointInPolygon(double[] testPoint, List<ITxNode> pointsList, EPlaneType plane);

        /// <summary>
        /// Method to check whether given point is in the given boundary using Point in Polygon algorithm
        /// </summary>
        /// <param name="testPoint"></param>
        /// <param name="boundaryPoints"></param>
        /// <returns></returns>
        bool IsPointInPolygon(ITxNode testPoint, List<ITxNode> boundaryPoints, EPlaneType plane = EPlaneType.YZ);
        /// <summary>
        /// Tests a node against a wire that is expected to be closed. With bTouchingOrInside set, a
        /// point lying on the curve also counts; by default only the plain result is reported. The
        /// test is made in the YZ plane unless another plane is given.
        /// </summary>
        bool IsPointOnCurve(ITxNode testPoint, ITxWire closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ);
        /// <summary>
        /// Same test as the wire overload, made against a single segment.
        /// </summary>
        bool IsPointOnCurve(ITxNode testPoint, ITxSegment closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ);
        /// <summary>
        /// Same as the node overload, with the point given as a raw coordinate array read in the
        /// given plane.
        /// </summary>
        bool IsPointOnCurve(double[] testPoint, ITxWire closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ);
        /// <summary>
        /// Raw coordinate overload for a single segment, with the same touching rule and plane
        /// default.
        /// </summary>
        bool IsPointOnCurve(double[] testPoint, ITxSegment closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ);

        /// <summary>
        /// Identify the stiffener coordinates from start coord to count*spacing distance for every interval of spacing distance
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="startCoord"></param>
        /// <param name="spacing"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        List<ITxNode> GetStiffenerCoordinates(IEntity segment, double[] startCoord, double spacing, int count);

        /// <summary>
        /// Identify the stiffener coordinates from start coord to size of collection distance for every interval of spacing distance horizontally or vertically
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="startCoord"></param>
        /// <param name="spacing"></param>
        /// <param name="count"></param>
        /// <param name="bVertical"></param>
        /// <returns></returns>
        List<ITxNode> GetStiffenerCoordinates(List<IEntity> segment, double[] startCoord, double spacing, int count,bool bVertical = true);

        /// <summary>
        /// Methid to split the geometry based on given split lengths
        /// </summary>
        /// <param name="geometry"></param>
        /// <param name="splitLengths"></param>
        /// <returns></returns>
        List<ITxWire> GetSplitPortions(ITxWire geometry, List<double> splitLengths);

        /// <summary>
        /// Method to check whether given point is intersecting with any entities
        /// </summary>
        /// <param name="entities"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        List<IEntity> GetCrossingEntities(List<IEntity> entities, ITxNode point);

        /// <summary>
        /// Method to check whether given shape is intersecting with any entities
        /// </summary>
        /// <param name="boundary"></param>
        /// <param name="entities"></param>
        /// <returns></returns>
        List<IEntity> GetCrossingEntities(ITxWire boundary, List<IEntity> entities, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ);
    
        /// <summary>
        /// Returns the wires from boundaryList that the given wire crosses. The result is taken
        /// from boundaryList, so an empty list yields no crossings.
        /// </summary>
        List<ITxWire> GetCrossingBoundaries(ITxWire wire, List<ITxWire> boundaryList);

        /// <summary>
        /// Method to get the center point of the given arc
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        double[] GetCentrePointOfArc(double[] startCoord, double[] endCoord, double radius, EPlaneType plane = EPlaneType.YZ, bool flip = true);
        /// <summary>
        /// Finds where the limit entity bounds the segment. The limit point is returned in
        /// endLimit, and bStartLimit tells whether it lies at the segment's start. The bool result
        /// reports whether a limit point was found, so the out values should be read only when it
        /// is true.
        /// </summary>
        bool GetLimitPoints(IEntity limit, IEntity segment, out ITxNode endLimit, out bool bStartLimit);

        /// <summary>
        /// Method to suspend the current layout
        /// </summary>
        void SuspendLayout();

        /// <summary>
        /// Method to resume the current layout
        /// </summary>
        void ResumeLayout();

        /// <summary>
        /// Method to update the sketcher view
        /// </summary>
        void UpdateSketcher(bool bRegen = false);

        /// <summary>
        /// Method to clear all entities from the sketcher view
        /// </summary>
        void ClearEntities(EViewports viewport = EViewports.LeftView);

        /// <summary>
        /// Method to initialize the sketcher view
        /// </summary>
        /// <returns></returns>
        bool InitSketcher(EViewports viewport = EViewports.LeftView);

        /// <summary>
        /// Method to set the command in sketcher view
        /// </summary>
        /// <param name="commandParams"></param>
        /// <returns></returns>
        bool SetCommand(string commandParams);

        /// <summary>
        /// Method to set the mode for selection
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="viewport"></param>
        void SetMode(string mode, EViewports viewport = EViewports.LeftView);

        /// <summary>
        /// Method to fit the sketcher view
        /// </summary>
        void ZoomFit();

        /// <summary>
        /// Method to enable to top view in sketcher view
        /// </summary>
        /// <param name="isVisible"></param>
        void ShowTopView(bool isVisible);

        /// <summary>
        /// Method to set the selected entity
        /// </summary>
        /// <param name="bSelected"></param>
        /// <param name="entities"></param>
        void SetSelected(bool bSelected, params IEntity[] entities);

        /// <summary>
        /// Method to activate the mode again to viewport after tertiary command
        /// </summary>
        /// <param name="viewport"></param>
        void RefreshMode(EViewports viewport);

        /// <summary>
        /// Method to clear the current operation
        /// </summary>
        void ClearCurrentOperation();

        /// <summary>
        /// Method to get the ortho point of two entered points
        /// </summary>
        /// <param name="firstPoint"></param>
        /// <param name="secondPoint"></param>
        /// <returns></returns>
        Point3D GetArthoPoint(Point3D firstPoint, Point3D secondPoint);

        /// <summary>
        /// Method to create transverse section
        /// </summary>
        /// <returns></returns>
        ITxSection CreateTxSection();

        /// <summary>
        /// Method to load transverse section to transverse section in left view
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        bool LoadSection(ITxSection section);

        /// <summary>
        /// Method to clear the selected section
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        bool ClearSection(ITxSection section);

        /// <summary>
        /// Method to create a boundary for given segments
        /// </summary>
        /// <param name="segments"></param>
        /// <returns></returns>
        bool CreateBoundary(List<ITxSegment> segments, out ITxWire boundedSegment);

        /// <summary>
        /// Builds a closed boundary of the given structure type from the segments. The wire is
        /// returned through the out parameter, and the bool result tells whether the out value can
        /// be used.
        /// </summary>
        bool IdentifyBoundary(StructureTypesEnum structureType, List<ITxSegment> segments, out ITxWire boundedSegment);

        /// <summary>
        /// Collects closed boundaries from the section segments, keyed by structure type. Because
        /// the key is the structure type, the dictionary holds at most one boundary per type.
        /// </summary>
        bool IdentifyClosedBoundaries(List<ITxSegment> sectionSegments, out Dictionary<StructureTypesEnum, ITxWire> closedBoundaries);

        /// <summary>
        /// Identifies the structure boundary that lies inside a screen rectangle, which uses
        /// System.Drawing coordinates rather than model coordinates.
        /// </summary>
        bool IdentifyStrucutreBoundary(Rectangle region, out ITxWire boundedSegment);

        /// <summary>
        /// Method to create a transverse structure
        /// </summary>
        /// <returns></returns>
        ITxStructure CreateStructure();

        /// <summary>
        /// Zooms the view to the extent of the given bounded segments.
        /// </summary>
        bool AutoZoom(List<ITxSegment> _boundedSegments);

        /// <summary>
        /// Method to create horizontal stringer segment
        /// </summary>
        /// <param name="startpt"></param>
        /// <param name="endpt"></param>
        /// <returns></returns>
        ITxHorizontalStringer CreateHorizontalStringer(ITxNode startpt, ITxNode endpt);

        /// <summary>
        /// Method to create horizontal stringer segment
        /// </summary>
        /// <param name="startpt"></param>
        /// <param name="endpt"></param>
        /// <returns></returns>
        ITxHorizontalStringer CreateHorizontalStringer(double[] startpt, double[] endpt);

        /// <summary>
        /// Method to add preview for horizontal stringer
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        bool AddHorizontalStringer(ITxHorizontalStringer line);

        /// <summary>
        /// Method to remove horizontal stirnger from the sketcher view
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        bool RemoveHorizontalStringer(ITxHorizontalStringer line);

        /// <summary>
        /// Adds a boundary wire to a viewport, the left view by default. Remove it through
        /// RemoveBoundary using the same viewport.
        /// </summary>
        bool AddBoundary(ITxWire boundary, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Removes a boundary added by AddBoundary. The viewport should match the one used when it
        /// was added.
        /// </summary>
        bool RemoveBoundary(ITxWire boundary, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Returns the first intersection point, starting from the start node and moving toward the
        /// end node, with the face plate wires in the list.
        /// </summary>
        ITxNode GetFirstIntersecionPoint(ITxNode _startNode, ITxNode _endNode, List<ITxWire> _FacePlateList);

        /// <summary>
        /// Returns the wire from wireList that the given point is attached to.
        /// </summary>
        ITxWire GetAttachedWire(ITxNode pt, List<ITxWire> wireList);

        /// <summary>
        /// Loads a structure into the sketcher view. ClearStrucutre undoes this.
        /// </summary>
        bool LoadStructure(ITxStructure structure);

        /// <summary>
        /// Clears a structure that was loaded through LoadStructure.
        /// </summary>
        bool ClearStrucutre(ITxStructure structure);

        /// <summary>
        /// Returns the extent of the wire's segments measured along Y.
        /// </summary>
        double GetYLength(ITxWire _segments);

        #region Node Methods

        /// <summary>
        /// Method to add node to sketcher view
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        bool AddNode(ITxNode node);

        /// <summary>
        /// Method to create node 
        /// </summary>
        /// <param name="coord"></param>
        /// <returns></returns>
        ITxNode CreateNode(double[] coord);

        /// <summary>
        /// Method to update node 
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        bool UpdateNode(ITxNode node, double[] coord);

        /// <summary>
        /// Method to remove node from sketcher view
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        bool RemoveNode(ITxNode node);

        /// <summary>
        /// Method to identify the intersection points for lines
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        List<ITxNode> GetIntersectionPoints(IEntity line1, IEntity line2);
        /// <summary>
        /// Converts the given lengths using the Y distance of the wire's segments. The result is
        /// meant to be paired with GetYLength.
        /// </summary>
        List<double> GetLengthBasedOnYDistance(ITxWire _segments, List<double> Length);
        /// <summary>
        /// Trims the segment at the given intersection point.
        /// </summary>
        bool Trim(ITxNode _intersectionpnt, ITxSegment line);

       

        #endregion

        #region Line Methods

        /// <summary>
        /// Method to add line to sketcher view
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        bool AddLine(ITxLine line, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Method to create line 
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        /// <returns></returns>
        ITxLine CreateLine(double[] startCoord, double[] endCoord);

        /// <summary>
        /// Returns a new segment parallel to originalLine at the given offset. The direction flag
        /// chooses which side of the line the offset goes to.
        /// </summary>
        ITxSegment OffsetLine(ITxSegment originalLine, double offset, bool direction);

        /// <summary>
        /// Method to update line coordinates
        /// </summary>
        /// <param name="line"></param>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        bool UpdateLine(ref ITxLine line , double[] startCoord, double[] endCoord);

        /// <summary>
        /// Method to remove line from sketcher view
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        bool RemoveLine(ITxLine line, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Trims the line against the bounding segments. The bool result tells whether a trim
        /// happened.
        /// </summary>
        bool TrimLine(ITxLine line, List<ITxSegment> boundingSegments);

        #endregion

        #region Arc Methods

        /// <summary>
        /// Method to add arc to sketcher view
        /// </summary>
        /// <param name="arc"></param>
        /// <returns></returns>
        bool AddArc(ITxArc arc, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Method to create arc 
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        ITxArc CreateArc(double[] startCoord, double[] endCoord,
                                double radius, double[] prevCoord = null);

        /// <summary>
        /// Method to create arc given center point and two points
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        /// <returns></returns>
        ITxArc CreateArc(double[] centre, double[] startCoord, double[] endCoord);

        /// <summary>
        /// Method to update arc coordinates
        /// </summary>
        /// <param name="arc"></param>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        /// <param name="radius"></param>
        bool UpdateArc(ref ITxArc arc, double[] startCoord, double[] endCoord, double radius);

        /// <summary>
        /// Method to remove arc from sketcher view
        /// </summary>
        /// <param name="arc"></param>
        /// <returns></returns>
        bool RemoveArc(ITxArc arc, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Method to create fillet between two segments
        /// </summary>
        /// <returns></returns>
        bool CreateFillet(ITxSegment segment1, ITxSegment segment2, double radius, out ITxArc filletArc);

        #endregion

        #region Spline Methods

        /// <summary>
        /// Method to add spline to sketcher view
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        bool AddSpline(ISpline line, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Method to create spline
        /// </summary>
        /// <param name="splinePoints"></param>
        /// <returns></returns>
        ISpline CreateSpline(List<double[]> splinePoints);

        /// <summary>
        /// Method to update spline coordinates
        /// </summary>
        /// <param name="line"></param>
        /// <param name="splinePoints"></param>
        bool UpdateSpline(ref ISpline line, List<double[]> splinePoints);

        /// <summary>
        /// Method to remove spline from sketcher view
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        bool RemoveSpline(ISpline line, EViewports ViewportLayout = EViewports.LeftView);

        #endregion

        #region Segment Methods

        /// <summary>
        /// Method to add segment to sketcher view
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        bool AddSegment(ITxSegment segment, EViewports ViewportLayout = EViewports.LeftView);

        /// <summary>
        /// Method to create segment
        /// </summary>
        /// <param name="type"></param>
        /// <param name="segmentPoints"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        ITxSegment CreateSegment(SegmentType type, List<double[]> segmentPoints, double? radius = null);

        /// <summary>
        /// Method to remove segment from sketcher view
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        bool RemoveSegment(ITxSegment segment, EViewports ViewportLayout = EViewports.LeftView);

        #endregion

        #region Geometry methods

        /// <summary>
        /// Method to add geometry to sketcher view
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        bool AddGeometry(ITxWire geometry);

        /// <summary>
        /// Method to create geometry
        /// </summary>
        /// <returns></returns>
        ITxWire CreateGeometry();

        /// <summary>
        /// Method to remove geometry from sketcher view
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        bool RemoveGeometry(ITxWire geometry);

        #endregion

        #region FacePlate methods

        /// <summary>
        /// Method to create Faceplate
        /// </summary>
        /// <returns></returns>
        ITxFacePlate CreateFacePlate();

        /// <summary>
        /// Method to add face plate to the haul view
        /// </summary>
        /// <returns></returns>
        bool AddFaceplateHS(ITxFacePlate FacePlate);

        /// <summary>
        /// Method to remove face plate form the haul view
        /// </summary>
        /// <returns></returns>
        bool RemoveFaceplateHS(ITxFacePlate FacePlate);

        #endregion

        #region Tripping Bracket methods

        /// <summary>
        /// Method to create Tripping Bracket for face plate
        /// </summary>
        /// <returns></returns>
        ITxTrippingBracket CreateTrippingBracket();

        /// <summary>
        /// Method to add tripping bracket to the haul view
        /// </summary>
        /// <returns></returns>
        bool AddTrippingBracket(ITxTrippingBracket TrippingBracket, EViewports ViewportLayout);

        /// <summary>
        /// Method to remove tripping bracket form the haul view
        /// </summary>
        /// <returns></returns>
        bool RemoveTrippingBracket(ITxTrippingBracket TrippingBracket, EViewports ViewportLayout);
        #endregion

        #region Bracket methods

        /// <summary>
        /// Method to create Bracket for face plate
        /// </summary>
        /// <returns></returns>
        ITxWire CreateBracket();

        /// <summary>
        /// Method to add bracket to the haul view
        /// </summary>
        /// <returns></returns>
        bool AddBracket(ITxWire Bracket, EViewports ViewportLayout);

        /// <summary>
        /// Method to remove bracket form the haul view
        /// </summary>
        /// <returns></returns>
        bool RemoveBracket(ITxWire Bracket, EViewports ViewportLayout);
        #endregion

        #region Seam Line Methods
        /// <summary>
        /// Validates a seam line against the existing seam lines, keyed by ID, and against the
        /// boundary it must lie within.
        /// </summary>
        bool CheckSeamLine(Dictionary<int, ITxSeamLine> seamList, ITxSeamLine seamLine, ITxWire boundary);

        /// <summary>
        /// Method to create seam line
        /// </summary>
        /// <returns></returns>
        ITxSeamLine CreateSeamLine(double[] startCoord, double[] endCoord);

        /// <summary>
        /// Method to create seam line given the limits and offset
        /// </summary>
        /// <param name="startLimit"></param>
        /// <param name="endLimit"></param>
        /// <param name="startOffset"></param>
        /// <param name="offsetType"></param>
        /// <returns></returns>
        ITxSeamLine CreateSeamLine(ITxSegment startLimit, ITxSegment endLimit, double startOffset, OffsetMethodsEnum offsetType, double angle);

        /// <summary>
        /// Method to move the seam line to its next point given the new coord
        /// </summary>
        /// <param name="originalLine"></param>
        /// <param name="clickCoord"></param>
        /// <param name="bStartPoint"></param>
        /// <returns></returns>
        ITxSeamLine ModifySeamLine(ITxSeamLine originalLine, double[] clickCoord, bool bStartPoint = true);

        /// <summary>
        /// Method to add seam line
        /// </summary>
        /// <returns></returns>
        bool AddSeamLine(ITxSeamLine seamLine);

        /// <summary>
        /// Method to remove seam line
        /// </summary>
        /// <returns></returns>
        bool RemoveSeamLine(ITxSeamLine seamLine);

        /// <summary>
        /// Tests whether two entities intersect in the way seam lines are checked for crossing.
        /// </summary>
        bool CheckIntersectingSeamLine(IEntity firstSegment, IEntity secondSegment);
        /// <summary>
        /// Rotates a seam line to the given angle and re-ends it on the end limit entities inside
        /// the boundary.
        /// </summary>
        bool UpdateSeamLine(ITxSeamLine originalLine, double updateAngle, List<IEntity> endLimit, ITxWire boundary);
        /// <summary>
        /// Moves a seam line to a new start offset, measured with the given offset method, between
        /// the start and end limit entities.
        /// </summary>
        bool UpdateSeamLineByStartOfffset(ITxSeamLine originalSeamLine, double currentStartOffset, OffsetMethodsEnum currentOffset, List<IEntity> startEntity, List<IEntity> endEntity);

        #endregion

        #region Strakes methods

        /// <summary>
        /// Method to create strake
        /// </summary>
        /// <returns></returns>
        ITxStrakes CreateStrakes(ITxWire outerContour, List<ITxWire> innerContour);

        /// <summary>
        /// Method to update the selected strake
        /// </summary>
        /// <param name="originalStrake"></param>
        /// <param name="outerContour"></param>
        /// <param name="innerContour"></param>
        /// <returns></returns>
        ITxStrakes UpdateStrakes(ITxStrakes originalStrake, ITxWire outerContour, List<ITxWire> innerContour);

        /// <summary>
        /// Method to add strake
        /// </summary>
        /// <returns></returns>
        bool AddStrake(ITxStrakes strake);

        /// <summary>
        /// Method to remove strake
        /// </summary>
        /// <returns></returns>
        bool RemoveStrake(ITxStrakes strake);
        #endregion

        #region Stiffeners methods

        /// <summary>
        /// Method to create a stiffener group
        /// </summary>
        /// <returns></returns>
        ITxStiffenerGroup CreateStiffenerGroup();

        /// <summary>
        /// Method to create a stiffner property
        /// </summary>
        /// <param name="startLimit"></param>
        /// <param name="endLimit"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        ITxStiffenerProperty CreateStiffenerProperty(ITxSegment startLimit, ITxSegment endLimit, double angle);

        /// <summary>
        /// Method to create stiffener property
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        ITxStiffenerProperty CreateStiffenerProperty(double[] startPoint, double[] endPoint);

        /// <summary>
        /// Method to add stiffeners to the DB
        /// </summary>
        /// <param name="stiffeners"></param>
        /// <returns></returns>
        bool AddStiffeners(params ITxStiffenerProperty[] stiffeners);

        /// <summary>
        /// Method to add stiffeners to the properties tab
        /// </summary>
        /// <param name="stiffeners"></param>
        /// <returns></returns>
        bool AddStiffenersToPropertiesTab(params ITxStiffenerProperty[] stiffeners);

        /// <summary>
        /// Method to remove stiffener group from the system
        /// </summary>
        /// <param name="stiffenerGroup"></param>
        /// <returns></returns>
        bool RemoveStiffenerGroup(ITxStiffenerGroup stiffenerGroup);

        /// <summary>
        /// Method to remove stiffeners from the DB
        /// </summary>
        /// <param name="stiffeners"></param>
        /// <returns></returns>
        bool RemoveStiffeners(params ITxStiffenerProperty[] stiffeners);

        /// <summary>
        /// Chek for stiffeners are crossing with HS and split the stiffeners
        /// </summary>
        /// <param name="OriginalStiffeners"></param>
        /// <param name="HorizontalStringersList"></param>
        /// <param name="StiffenerToSplittedStiffMap"></param>
        /// <param name="SplittedStifferners"></param>
        /// <returns></returns>
        bool GetSplittedStiffeners(List<ITxStiffenerProperty> OriginalStiffeners, List<ITxHorizontalStringer> HorizontalStringersList,
            out Dictionary<ITxStiffenerProperty, List<ITxStiffenerProperty>> StiffenerToSplittedStiffMap, out Dictionary<int, List<ITxStiffenerProperty>> SplittedStifferners);

        /// <summary>
        /// Method to update stiffeners offset
        /// </summary>
        /// <param name="startEntity"></param>
        /// <param name="endEntity"></param>
        /// <param name="stiffGrp"></param>
        /// <param name="offset"></param>
        /// <param name="currentOffset"></param>
        /// <returns></returns>
        List<ITxNode> UpdateStiffenerOffset(List<IEntity> startEntity, List<IEntity> endEntity, ITxStiffenerGroup stiffGrp, double offset, OffsetMethodsEnum currentOffset);

        /// <summary>
        /// Method to Update stiffneres' angle 
        /// </summary>
        /// <param name="originalgrP"></param>
        /// <param name="updateAngle"></param>
        /// <param name="endLimit"></param>
        /// <returns></returns>
        bool UpdateStiffenerAngle(ITxStiffenerGroup originalgrP, double updateAngle, List<IEntity> endLimit);

        /// <summary>
        /// Method to get the angle between the two points
        /// </summary>
        /// <param name="StartPoint"></param>
        /// <param name="EndPoint"></param>
        /// <returns></returns>
        double GetAngle(ITxNode StartPoint, ITxNode EndPoint);
        #endregion

        #region EndPlatePortion methods

        /// <summary>
        /// Method to create Epp
        /// </summary>
        /// <param name="eppBoundary"></param>
        /// <param name="txStiffeners"></param>
        /// <param name="seamLines"></param>
        /// <param name="horStringers"></param>
        /// <returns></returns>
        List<ITxEpp> CreateEpp(ITxWire eppBoundary, List<ITxLine> txStiffeners, List<ITxLine> seamLines, List<ITxLine> horStringers);

        /// <summary>
        /// Adds an end plate portion produced by CreateEpp to the view.
        /// </summary>
        bool AddEpp(ITxEpp epp);

        /// <summary>
        /// Removes an end plate portion that was added by AddEpp.
        /// </summary>
        bool RemoveEpp(ITxEpp epp);

        #endregion

        /// <summary>The segments picked for a boundary, less the outlines already selected (the manual pick's result).</summary>
        List<ITxSegment> RemoveSelectedOutlines(List<ITxSegment> segments);

        /// <summary>The second point moved onto the horizontal or vertical through the first (ortho drawing).</summary>
        Point3D OrthoDirectionStream(Point3D firstPoint, Point3D secondPoint);

        /// <summary>The seam line through the coordinate.</summary>
        ITxSeamLine GetSeamFromCoordinate(double[] coord);

        /// <summary>Whether the seam line, moved, still lies within the boundary nodes, in the given plane.</summary>
        bool CheckMoveSeamLine(ITxSeamLine seamLine, List<ITxNode> boundary, EPlaneType plane);

        /// <summary>Whether the first seam line ends on the second (it depends on it).</summary>
        bool CheckSeamLine1InSeamLine2(ITxSeamLine seamLine1, ITxSeamLine seamLine2);
    }
}
