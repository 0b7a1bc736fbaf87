using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Modeler
{
    /// <summary>
    /// Contains the implementation of OCC Algorithms.
    /// </summary>
    public interface IKernel
    {
        /// <summary>
        /// To get the geometry Id based on coordinates values specified.
        /// </summary>

        void GetGeometryIdListByCoordinate(double[] coord);

        /// <summary>
        /// Collects the geometries that meet at the given node, like the coordinate overload above.
        /// </summary>
        void GetGeometryIdListByNodeId(int nodeId);

        /// <summary>
        /// To get the Z coordinate of the Intersection Point based on Geometry Id and Y coordinate value specified.
        /// </summary>
        /// <returns>Returns the Z coordinate of the Intersection point.</returns>
        double? GetZInterSectionCoord(int geomId, double zCoord);

        /// <summary>
        /// To get the Y coordinate of the Intersection Point based on Geometry Id and Z coordinate value specified.
        /// </summary>
        /// <returns>Returns the Y coordinate of the Intersection point.</returns>
        double? GetYInterSectionCoord(int geomId, double yCoord);

        /// <summary>The Z of the (moulded line) geometry at the Y given: where the deck loading screen's arrows stand.</summary>
        double GetSKUPDValueFromMLdataSOC(int geomId, double yCoord, bool fromModel);

        /// <summary>
        /// To get the length of geometry based on Geometry Id.
        /// </summary>
        /// <returns>Returns the length of geometry.</returns>
        double GetGeometryLength(int geomId);

        /// <summary>
        /// To get the EndPoint and Starting point of geometry based on Geometry Id.
        /// </summary>
        void GetGeometryLengthAndEndPoint(int geomId, out double width, out double[] coord);

        /// <summary>
        /// To get the length of geometry based on Geometry Id.
        /// </summary>
        /// <returns>Returns the length of curve between the 2 coordinate values specified.</returns>
        double GetGeometryLengthBetweenCoords(int geomId, double[] startCoord, double[] endCoord);

        /// <summary>
        /// To get the Coordinates of a point which is at a particular length from given start point.
        /// </summary>
        /// <returns>Returns the coordinate at specified length of geometry</returns>
        double[] GetEndPointByCurveLengthFromGivenPoint(int geomId, double[] startCoord, double width);

        /// <summary>
        /// Get the coordinates of a point in a curve at a particular length from the start point of geometry with the given id.
        /// </summary>
        /// <returns>Returns the coordinate at specified length of geometry</returns>
        double[] GetCoordOfCurveByLength(int geomId, double[] startCoord);

        /// <summary>
        /// To get the radius of Curvature of Geometry based on geometry Id.
        /// </summary>
        /// <returns>Returns the radius of Curvature of Geometry.</returns>
        double GetRadiusOfCurvatureOfGeometry(int geomId);

        /// <summary>
        /// Get Area of a 2dSpace based on the space Id.
        /// </summary>
        /// <returns>Returns the area of the space created.</returns>
        double GetAreaOf2dSpace(int spaceId);

        /// <summary>
        /// Method to calculate the Centroid of the given space.
        /// </summary>
        /// <returns>Returns the Centroid coordinates of the 2d space.</returns>
        double[] GetCentroidOf2dSpace(int spaceId);

        /// <summary>
        /// Method to get the Y coordinate of the intersection point in case the Z coordinates is already known.
        /// </summary>
        /// <returns>Return the Y coordinate of the intersection point.</returns>
        double? GetYCoordForGivenZ(int geomId, double zCoord, bool bMaxValue);

        /// <summary>
        /// Method to get the Z coordinate of the intersection point in case the Y coordinates is already known.
        /// </summary>
        /// <returns>Return the Z coordinate of the intersection point.</returns>
        double? GetZCoordForGivenY(int geomId, double yCoord, bool bMaxValue);

        /// <summary>
        /// Method to get the Z coordinate of the intersection point in case the Y coordinates is already known for Loads.
        /// </summary>
        /// <returns>Return the Z coordinate of the intersection point.</returns>
        double? GetZCoordForGivenYForLoads(int geomId, double yCoord, bool bMaxValue);

        /// <summary>
        /// The previous coordinate picks between intersections when a curve meets the line more
        /// than once.
        /// </summary>
        double? GetYCoordForGivenZ(int geomId, double zCoord, double[] prevCoord);

        double? GetZCoordForGivenY(int geomId, double yCoord, double[] prevCoord);

        /// <summary>
        /// The previous curve length, when given, picks between intersections on the curve; null
        /// means no such choice is made.
        /// </summary>
        double? GetYCoordForGivenZ(int geomId, double zCoord, double? preLength = null);

        double? GetZCoordForGivenY(int geomId, double yCoord, double? preLength = null);

        /// <summary>
        /// Method to get the projected coordinates of a point on a geometry onto another reference geometry.
        /// </summary>
        double[] GetProjectedCoord(int refGeomId, int selGeomId, int selGeomNodeId);

        /// <summary>
        /// Start point of the geometry as a coordinate array.
        /// </summary>
        double[] GetGeometryStartPoint(int refGeomId);

        /// <summary>
        /// End point of the geometry as a coordinate array.
        /// </summary>
        double[] GetGeometryEndPoint(int refGeomId);

        /// <summary>
        /// Places stiffCount stiffener points along the geometry from startCoord after the given
        /// offset and spacing; the points are returned in posList, and InputType gives how the
        /// input is read.
        /// </summary>
        void GetStiffPoints(int geomId, double[] startCoord, double offset, int stiffCount, double stiffSpacing,
                            out System.Collections.Generic.List<double[]> posList, EnumInputMethod InputType);

        /// <summary>
        /// Method to get the maximum coordinates of a geometry.
        /// </summary>
        /// <param name="geomId">Id of the geometry whose maximum coordinates are required.</param>
        /// <returns>Maximum coordinates of the geometry.</returns>
        double[] GetMaxCoord(int geomId);

        /// <summary>
        /// Method to get the minimum coordinates of a geometry.
        /// </summary>
        /// <param name="geomId">Id of the geometry whose minimum coordinates are required.</param>
        /// <returns>Minimum coordinates of the geometry.</returns>
        double[] GetMinCoord(int geomId);

        /// <summary>
        /// Checks if all the spaces in the drawing are enclosed.
        /// </summary>
        bool CheckForEnclosenessOfSpaces();

        /// <summary>
        /// Coordinates of the node with the given id.
        /// </summary>
        double[] GetCoordinateByNodeId(int id);

        /// <summary>
        /// To give error if the strake or the edges has stiffener on it
        /// </summary>
        bool CheckStrakeStiffenerPresent(int nodeId);

        /// <summary>
        /// To check if the given spline is valid
        /// </summary>
        /// <param name="geomId">The given split geometry Id.</param>
        /// <param name="nodeId">The node Id.</param>
        /// <returns>If the Spline passes the given node check false else return true.</returns>
        bool CheckForValidSpline(int nodeId, int geomId);

        /// <summary>
        /// To check if strake width which was adjusted is creating a valid strake or not.
        /// </summary>
        bool CheckStrakeWidthAdjustedWithStrakeGeometry(int geomId, int strakeId);

        /// <summary>
        /// To check if any angle formed by strake start, strake end and fillet radius is less than 90.
        /// </summary>
        /// <returns>Return false value if angle is less than 90 else true.</returns>
        bool IsValidArc(double[] startPoint, double[] endPoint, double radius);

        /// <summary>
        /// To check if any overlapping is created when arc is drawn between two lines.
        /// </summary>
        bool IsArcOverlapping(double[] startPoint, double[] endPoint, double radius);

        /// <summary>
        /// To check if the given edge is collinear with the other geometry.
        /// </summary>
        /// <param name="endPoint">The end point of the curve</param>
        /// <returns>Returns True if the edge is collinear with the other geometry else False.</returns>
        bool IsEdgeCollinearWithOtherEdges(double[] startPoint, double[] endPoint, params int[] edgeIds);

        /// <summary>
        /// To check if the given stiffener is collinear with the other stiffener.
        /// </summary>
        /// <returns>Returns True if the stiffener is collinear with the other stiffener else False.</returns>
        bool IsStiffenerCollinearWithOtherEdges(int stiffenerId);

        /// <summary>
        /// To check if the given edge is collinear with the other geometry.
        /// </summary>
        /// <param name="startPointLine1">The start point of Line 1.</param>
        /// <param name="endPointLine1">The end point of Line 1.</param>
        /// <param name="startPointLine2">The start point of Line 2.</param>
        /// <param name="endPointLine2">The end pin of Line 2.</param>
        /// <returns>Returns True if the Lines are collinear with the other else False.</returns>

        bool IsCollinearLines(double[] startPointLine1, double[] endPointLine1, double[] startPointLine2, double[] endPointLine2);

        /// <summary>
        /// Remove collinearity of existing stiffeners and the list of stiffeners passed will be the latest collinear stiffeners.
        /// </summary>
        /// <param name="stiffenersId">The lastest list of collinear stiffeners</param>
        void ClearCollinearStiffeners(System.Collections.Generic.List<int> stiffenersId);

        /// <summary>
        /// Checks if given existing stiffener is collinear with newly created dependant stiffeners.
        /// </summary>
        /// <param name="stiffenerId">Id of existing stiffener</param>
        /// <param name="dependantStiffeners">Collection of new stiffeners as ids</param>
        /// <returns>True if existing stiffener is collinear with any of the new dependant stiffeners else False</returns>
        bool IsStiffenerCollinearWithOtherStiffener(int stiffenerId, System.Collections.Generic.List<int> dependantStiffeners);
    }
}
