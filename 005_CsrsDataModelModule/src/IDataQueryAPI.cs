/*
 * Declares the queries over a section's structural model: strakes, stiffeners, EPPs, 2D spaces and
 * 3D compartments. Most queries take a section id first and an element id second, and return
 * related ids, a Point3D, a double measure or a flag. A few take SectionModel and EPPModel
 * objects, or raw double[] arrays and lists of them, instead of ids. Ids returned by one query can
 * feed another; for example, the strake id from GetAttachedStrakeIdByStiffenerId can be passed as
 * strakeId to GetStrakeTypeByStrakeId.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System.Collections.Generic;

namespace Csrs.DataModelModule
{
    public interface IDataQueryAPI
    {
        /// <summary>
        /// Single-valued lookups like this return one plain int, which has no built-in not-found
        /// case, unlike the List&lt;int&gt; queries, which can return several ids or none.
        /// </summary>
        int GetAttachedStrakeIdByStiffenerId(int sectionId, int stiffenerId);
        /// <summary>
        /// Returns a Point3D for the given stiffener; the hull girder variant below has the same
        /// parameters, so only the method name picks which point is computed.
        /// </summary>
        Point3D CalculateLocalScantlingLcpByStiffenerId(int sectionId, int stiffenerId);
        Point3D CalculateHullGriderLcpByStiffenerId(int sectionId, int stiffenerId);
        int GetEnclosed2DSpaceIdByStiffenerId(int sectionId, int stiffenerId);
        int GetAttached3DCompartmentIdByStiffenerId(int sectionId, int stiffenerId);
        List<int> GetAttachedStiffnerIdsByStrakeId(int sectionId, int strakeId);
        List<int> GetAttachedEppIdsByStrakeId(int sectionId, int strakeId);
        List<int> GetAttached2DSpaceIdByStrakeId(int sectionId, int strakeId);
        List<int> GetAttached3DCompartmentIdStarkeId(int sectionId, int strakeId);
        /// <summary>
        /// Paired with GetSucceedingStrakeId; both take and return strake ids in the same section,
        /// so their calls can be chained to walk from strake to neighbouring strake.
        /// </summary>
        int GetPreceedingStrakeId(int sectionId, int strakeId);
        int GetSucceedingStrakeId(int sectionId, int strakeId);
        /// <summary>
        /// Returns a list limited by the distance argument, while the next method returns one int
        /// id and takes currentStrakeId last rather than second, so argument order differs between
        /// these siblings.
        /// </summary>
        List<int> GetAdjacentStrakeByMemberTypeInDistance(int sectionId, int strakeId, StrakeTypes adjacentStrakeType, double distance);
        int GetAdjacentStrakesByMemberType(int sectionId, StrakeTypes adjacentStrakeType, int currentStrakeId);
        double GetMaxThicknessOfAdjacentStrakesByStrakeId(int sectionId, int strakeId);
        double GetMaxThicknessOfAdjacentStrakesByStrakeMemberType(int sectionId, StrakeTypes adjacentStrakeType, int currentStrakeId, double Distance);
        /// <summary>
        /// Unlike its neighbours, it takes the StrakeModel object rather than a strake id, so the
        /// caller must resolve the id to a model first.
        /// </summary>
        List<ContentType> GetContentListByStrakeId(int sectionId, StrakeModel strakeModel);
        bool GetStrakes3MeterBelowTankTopByStrakeId(int sectionId, StrakeTypes strakeType, int strakeId);
        List<int> GetStrakesBetweenMemberTypes(int sectionId, StrakeTypes strakeType1, StrakeTypes strakeType2);
        List<int> GetStrakesBetweenScantlingAndBallastDraught(int sectionId);
        double GetCoamingLengthByStrakeId(int sectionId, int strakeId);
        double GetSideFrameLengthByStrakeId(int sectionId, int strakeId);
        bool IsUppermostStrakeOfLongBLHD(int sectionId, int strakeId, StrakeTypes strakeType);
        double GetRadiusByStrakeId(int sectionId, int strakeId);
        bool IsExposedDeck(int sectionId, int strakeId);
        bool IsOuterShell(int sectionId, int strakeId);
        double GetExposedDeckHeightBySectionId(int sectionId);
        /// <summary>
        /// isForecastleDeck defaults to false, so callers that omit it ask for the plain free board
        /// deck case.
        /// </summary>
        Point3D GetZFreeboardDeckAtSideBySectionId(int sectionId, bool isForecastleDeck = false);
        double GetZIntersectSideShellAndBilgeHopperPlating(int sectionId, int strakeId);
        bool IsSingleSideStrake(int sectionId, int strakeId);
        double GetZCoordinateOfBulkheadDeck(int sectionId, int strakeId);
        Point3D GetHatchCoamingTop(int sectionId);
        bool IsUppermostSlopedStrakeOfTopWingStrake(int sectionId, int strakeId);
        bool IsDoubleBottomOverFullBreadth(int sectionId, int strakeId);
        bool IsSingleSkinBulkCarrier(int sectionId, int strakeId);
        StrakeTypes GetStrakeTypeByStrakeId(int sectionId, int strakeId);
        double GetExtremePositiveYCoordinateBySectionId(int sectionId);
        bool IsStiffenerSide(int sectionId, int spaceID,int strakeId);
        List<int> GetStrakeIdBySectionId(int sectionId);
        /// <summary>
        /// Delivers its result through the out parameter _bx rather than a return value, so the
        /// caller must supply a variable and read it after the call.
        /// </summary>
        void GetBxValueBasedonTlc(int _secid, double tlc, out double _bx);
        double GetYOfFirstOutboardGirder(int sectionId,double lbhDistance);
        double GetYOfFirstInwardGirder(int sectionId,double lbhDistance);
        double GetNearestBulkheadY(int _sectionid);
        double GetNearestBulkheadYForSloshing(int _sectionid, double eppy);
        double GetDoubleBottomHeight(int sectionId);
        /// <summary>
        /// Its int parameter is named sectionFrameNo, whereas the other double-bottom queries take
        /// sectionId; the compiler cannot tell the two apart.
        /// </summary>
        double GetDoubleBottomLength(int sectionFrameNo);
        double GetDoubleBottomBreadth(int sectionId);
        double GetGriderSpacing(int sectionId, double griderStartY);
        double GetZintesectionOfHopperInnerhull(int sectionId);
        /// <summary>
        /// One of the few queries keyed by no section: it works only from the given rootPoint array
        /// and the list of curve point arrays, and returns a double.
        /// </summary>
        double GetAttachedStrakeAngleWithHorizontal(double[] rootPoint, List<double[]> strakeCurvePointsList);
        bool IsShearStrakeAttachedToMdk(int sectionId, int strakeId);
        StrakeModel GetLowerMostStrakeOfLcb(int sectionId);
        StrakeModel GetMiddleStrakeOfLcb(int sectionId, double lengthofLcb, double heightOfStool);
        List<int> GetAttachedStiffnerIdsByEppId(int sectionId, int eppId);
        bool StrakeOfStringerPlateInStrengthDeck(int sectionId, int strakeId);
        bool DeckStrakeInWayOfLBH(int sectionId, int strakeId);
        List<int> GetAttachedStrakeIdsByEppId(int sectionId, int eppId);
        List<int> GetAttached2DSpaceIdByEppId(int sectionId, int eppId);
        List<int> GetAttached3DCompartmentIdEppId(int sectionId, int eppId);
        List<ContentType> GetContentTypeByEppId(int sectionId, int eppId);
        Point3D CalculateLcpByEppId(int sectionId, int stiffenerId);
        /// <summary>
        /// Takes a SectionModel and an EPPModel rather than int ids.
        /// </summary>
        List<double[]> GetAttachedStrakeCurvePoints(SectionModel sectionId, EPPModel eppId);
        List<int> GetAttached2DSpaceIdByCompartmentId(int sectionId, int CompartmentId);
        double GetCompartmentLength(int sectionId, int compartmentId);
        double GetCompartment2DSpaceArea(int sectionId, int compartmentId);
        double GetCompartmentVolume(int sectionId, int compartmentId);
        List<Point3D> GetCOG(int sectionId, int compartmentId);
        List<int> GetAttachedStiffnerIdsByCompartmentId(int sectionId, int compartmentId);
        List<int> GetAttachedStrakeIdsByCompartmentId(int sectionId, int compartmentId);
        List<int> GetConnectedCompartmentIdsByCompartmentId(int sectionId, int compartmentId);
        double GetCompartmentLengthBasedOnFillingHeight(int sectionId, int compartmentId);
        /// <summary>
        /// List form of GetCompartmentLengthBasedOnFillingHeight: it takes the filling heights as a
        /// list, where the single-value form takes none, and returns a list of doubles.
        /// </summary>
        List<double> GetCompartmentLengthListBasedOnFillingHeight(int sectionId, int compartmentId, List<double> fillingHeightList);
        double GetCompartmentBreadthBasedOnFillingHeight(int sectionId, int compartmentId, double fillingHeight);
        double GetMaximumTankHeight(int sectionId, int compartmentId);
        List<int> GetAttachedStrakeByStrakeID(int sectionID, int strakeID);
        double GetDepthOfOpeningByGriderStrakeID(int sectionID, int strakeID);
        List<int> GetAttachedComparmentByStrakeID(int sectionID, int strakeID);
        int GetCargoHoldIdBySectionId(int sectionId);
        double GetNearestWebFrameStructureLocation(int sectionID, FrameType frameType, bool fromaft);
        // The queries of the rule manager's preparation of a section (ModelManager.RuleEngine.cs).
        double GetDeckZPositionInM(int sectionId);
        bool IsApplicable(int sectionId, int deckSide);
        /// <summary>
        /// isPort defaults to true, so omitting it requests the port-side position.
        /// </summary>
        Point3D GetHullGirderPMLPosition(int sectionId, bool isPort = true);
        bool GetIsLaterallySupported(int sectionId, int strakeId);
        Point3D GetEppGeometryPoint(int sectionId, int eppId);
        List<double[]> GetEppPMLAtXsInM(SectionModel section, EPPModel epp);
        /// <summary>
        /// Section-free like GetAttachedStrakeAngleWithHorizontal; its pml parameter has the same
        /// type as the result of GetEppPMLAtXsInM, so the two can be chained.
        /// </summary>
        double[] GetPMLPointAtX(double[] point, List<double[]> pml);
    }
}
