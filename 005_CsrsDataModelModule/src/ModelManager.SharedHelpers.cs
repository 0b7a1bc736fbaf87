using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Members the ModelManager pieces call and no piece holds, written from their calls.
    /// </summary>
    public partial class ModelManager
    {
        /// <summary>The container the project's Root is registered in.</summary>
        public static global::Unity.IUnityContainer RootContainer => CsrsFrameworkHelper.UnityContainer;

        /// <summary>True while the shell undoes (redoes) a change, so model code tells it from an edit.</summary>
        public static bool IsUndoInProcess, IsRedoInProcess;

        public static bool IsModelChanged => HasChanges();

        public static void Undo() => Csrs.Common.Undo.UndoManager.Undo();

        public static void Redo() => Csrs.Common.Undo.UndoManager.Redo();

        /// <summary>The section of the id (the pieces call this lookup under several names; GetSectionModel does the work).</summary>
        public static SectionModel GetSection(int secID) => GetSectionModel(secID);
        public static SectionModel GetSectionById(int secID) => GetSectionModel(secID);
        public static SectionModel GetSectionBySectionId(int secID) => GetSectionModel(secID);
        public static SectionModel GetSectionBySectionID(int secID) => GetSectionModel(secID);
        public static SectionModel GetSectionInfo(int secID) => GetSectionModel(secID);

        /// <summary>The global FE model of the project (the one the local models are cut from).</summary>
        public static FEDataModel GetGlobalFEDataModel()
        {
            return Container.Resolve<Root>("Root").FEModel.FEDataModels.FirstOrDefault(m => m.IsGlobalModel);
        }

        /// <summary>The load case control (LDCS) model of an FE model; null when it has none yet.</summary>
        public static LoadCaseControlModel GetLDCSModel(FEDataModel model)
        {
            return Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels.FirstOrDefault(l => l.ModelId.Value == model.ModelId.Value);
        }

        /// <summary>
        /// The frames of the bulkheads that bound the section regions (IdentifyCurrentSectionsRegion):
        /// _fore, _mid and _aft pick the first, middle and last bulkhead frame in frame order;
        /// for a pipe-tunnel table _afterHP, _fore_2 and _fore_1 do the same.
        /// </summary>
        private static Func<FrameLocation, bool> _fore => BulkheadFrameAt(b => b.First());
        private static Func<FrameLocation, bool> _mid => BulkheadFrameAt(b => b[b.Count / 2]);
        private static Func<FrameLocation, bool> _aft => BulkheadFrameAt(b => b.Last());
        private static Func<FrameLocation, bool> _afterHP => _fore;
        private static Func<FrameLocation, bool> _fore_2 => _mid;
        private static Func<FrameLocation, bool> _fore_1 => _aft;

        private static Func<FrameLocation, bool> BulkheadFrameAt(Func<List<int>, int> pick)
        {
            List<int> frames = GetBulkheadInformation().BHDInfoColl.Select(b => b.FrameNumber.Value).OrderBy(f => f).ToList();
            return frame => frames.Count > 0 && frame.FrameNumber.Value == pick(frames);
        }

        /// <summary>Picks the saved load case settings of one FE model (GetLoadCaseModel).</summary>
        internal sealed class LoadCaseModelFilter
        {
            public FEDataModel model;

            internal bool MatchesModel(LoadCaseControlModel loadCaseModel)
            {
                return loadCaseModel.ModelId.Value == model.ModelId.Value;
            }
        }

        /// <summary>Picks the saved load case settings of the global model.</summary>
        internal sealed class GlobalLoadCaseCheck
        {
            public FEDataModel globalModel;

            internal bool MatchesGlobalModelCheck(LoadCaseControlModel loadCaseModel)
            {
                return loadCaseModel.ModelId.Value == globalModel.ModelId.Value;
            }
        }

        internal sealed class GlobalLoadCaseMatch
        {
            public FEDataModel globalModel;

            internal bool MatchesGlobalModelMatch(LoadCaseControlModel loadCaseModel)
            {
                return loadCaseModel.ModelId.Value == globalModel.ModelId.Value;
            }
        }

        /// <summary>
        /// Creates a line over the nodes (the rest of a spline turned into a line); edgeID 0 takes
        /// the section's next edge id.
        /// </summary>
        public static int CreateLine(int secID, int geomID, List<int> nodeIDs, int edgeID = 0)
        {
            Line line = new Line();
            line.NodeList = new List<int>(nodeIDs);
            line.ConnectionType.Value = ConnectionType.Line;
            line.GeomID.Value = geomID;
            line.EdgeID.Value = edgeID > 0 ? edgeID : GetNextEdgeID(secID);
            GetSectionModel(secID).GlobalEdgeList.AddUniqueItem(line);
            GetGeometryModel(secID, geomID).EdgeList.AddUniqueItem(line.EdgeID.Value);
            return line.EdgeID.Value;
        }

        /// <summary>Removes the edge of the id from its section and geometry.</summary>
        public static void RemoveEdge(int secID, int geomID, int edgeID)
        {
            Edge edge = GetEdge(secID, geomID, edgeID);
            GetSectionModel(secID).GlobalEdgeList.Remove(edge);
            GetGeometryModel(secID, geomID)?.EdgeList.Remove(edgeID);
        }

        /// <summary>Makes the section node of a geometry node: its id, display text and coordinates.</summary>
        internal static class NodeFactory
        {
            public static Node CreateNode(int nodeID, string displayCoordinate, double? y, double? z)
            {
                Node node = new Node { DisplayCoordinate = displayCoordinate };
                node.NodeID.Value = nodeID;
                node.Y.Value = y ?? 0;
                node.Z.Value = z ?? 0;
                return node;
            }
        }

        /// <summary>
        /// Picks the stiffeners of one group on one geometry (GetStiffenerStartPoint).
        /// (The bodies ModelManager.GeometryClosures.cs gives these members rest on obfuscated holders: ModelManager.GeometryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class StiffenerPropertyGroupGeometryFilter
        {

            internal bool MatchesPropertyGroup(StiffenerProperty p)
            {
                return p.StiffGroupID.Value == stiffGroupId;
            }

            internal bool MatchesPropertyGroupGeometry(StiffenerProperty p)
            {
                return p.StiffGroupID.Value == stiffGroupId && p.GeometryID.Value == geomId;
            }

            internal bool MatchesPropertyGeometryGroup(StiffenerProperty p)
            {
                return p.GeometryID.Value == geomId && p.StiffGroupID.Value == stiffGroupId;
            }
        }

        /// <summary>
        /// Picks a stiffener group and its stiffeners (DeleteStiffenerGroup).
        /// (The bodies ModelManager.GeometryClosures.cs gives these members rest on obfuscated holders: ModelManager.GeometryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class StiffenerGroupDeleteContext
        {

            internal bool MatchesModelGroup(StiffenerModel p)
            {
                return p.StiffenerGroupID.Value == stiffGroupID;
            }

            internal bool MatchesPropertyGroupOnly(StiffenerProperty p)
            {
                return p.StiffGroupID.Value == stiffGroupID;
            }

            internal bool MatchesPropertyGroupCheck(StiffenerProperty p)
            {
                return p.StiffGroupID.Value == stiffGroupID;
            }
        }

        /// <summary>Height (m) of the stiffener's location in the section.</summary>
        private static double GetZfromLocation(int sectionId, int stiffenerId)
        {
            StiffenerProperty stiffener = GetSectionModel(sectionId).StiffenersList.FirstOrDefault(s => s.StiffenerID.Value == stiffenerId);
            return stiffener == null ? 0 : stiffener.StiffenerZ.Value / 1000;
        }

        /// <summary>Thickness (m) of the strake the stiffener is attached to; 0 when it has none.</summary>
        private static void GetEdgeProperties(int sectionId, out double thickness, int stiffenerId)
        {
            SectionModel section = GetSectionModel(sectionId);
            int strakeId = GetValue(false, stiffenerId, section.StiffenerIDListForStrakeID).FirstOrDefault();
            StrakeModel strake = section.StrakeList.FirstOrDefault(s => s.StrakeID.Value == strakeId);
            thickness = (strake?.Thickness.Value ?? 0) / 1000;
        }

        // Accessors the load-calculation-point pieces read the section model through.
        public static string GetEPPLabel(EPPModel epp) => epp.EPPLabel.Value;
        public static int GetEPPId(EPPModel epp) => epp.EPPId.Value;
        public static EPPModel GetModelEPP(EPPModel epp) => epp;
        public static List<EPPModel> GetModelEPPFrameType(SectionModel section) => section.EppList;
        public static List<StrakeModel> GetModelStrake(SectionModel section) => section.StrakeList;
        public static List<StrakeModel> GetSectionStrakes(SectionModel section) => section.StrakeList;
        public static StrakeTypes? GetStrakeType(StrakeModel strake) => strake.MemberType.Value;
        public static IEnumerable<StrakeMemberTypeModel> GetMemberType(StrakeModel strake) => strake.LongCorrBulkHeadModel;

        /// <summary>The load calculation points of the section's elements, by element id.</summary>
        public static Dictionary<int, double[]> VLCP(SectionModel section) => section.LCPForEPPID;
        public static void VLCP(SectionModel section, Dictionary<int, double[]> points) => section.LCPForEPPID = points;

        /// <summary>Breadth of an element for its load calculation point (0 when it has none).</summary>
        public static double GetEPPBreadthForDimension(SectionModel section, EPPModel epp) => CalculateEPPBreadth(epp, section.SectionID.Value) ?? 0;

        /// <summary>Ids of the strakes of the list that hold the element of the id.</summary>
        public static List<int> GetStrakesAttachedToStiffenersOnEitherSide(bool isKey, int eppId, List<StrakeModel> strakes)
        {
            return strakes.Where(s => s.EppList != null && s.EppList.Any(e => e.EPPId.Value == eppId)).Select(s => s.StrakeID.Value).ToList();
        }

        /// <summary>
        /// Longitudinal place of a section's load calculation points (CalculateLCPXForEPP): the
        /// section's position (m, from its frame and offset), the web frame spacing there for a
        /// frame type, and the position in mm for elements at the section end.
        /// </summary>
        internal static class FrameInformation
        {
            public static double GetLCPXForEPP(string sectionId, FrameType frameType)
            {
                return GetSectionModel(int.Parse(sectionId)).XL.Value;
            }

            public static void GetAdjacentFrameSpacing(string sectionId, out double frameSpacing, FrameType frameType)
            {
                GetWebFrameSpacing(GetSectionModel(int.Parse(sectionId)).FrameNo.Value, out frameSpacing, frameType);
            }

            public static double GetMaxLCPX(string sectionId)
            {
                return GetSectionModel(int.Parse(sectionId)).XL.Value * 1000;
            }
        }

        /// <summary>Ids of the strakes an element (EPP) of the section is attached to.</summary>
        public static List<int> GetStrakesId(int sectionId, int eppId)
        {
            return GetValue(false, eppId, GetSectionModel(sectionId).EppIDlistForStrakeID);
        }

        /// <summary>Span (m) of a longitudinal element: the web frame spacing of its frame type at the section.</summary>
        private static void LongitudinalLength(SectionModel section, out double length, FrameType frameType)
        {
            GetWebFrameSpacing(section.FrameNo.Value, out length, frameType);
        }

        /// <summary>
        /// Tells whether an element of the section lies on a bilge strake (CalculateLCPYAndZCoordinateForTranseverse).
        /// (The bodies ModelManager.GeometryClosures.cs gives these members rest on obfuscated holders: ModelManager.GeometryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class BilgeDetector
        {

            internal bool MatchesStrakeId(StrakeModel p)
            {
                return p.StrakeID.Value == _strkid;
            }

            /// <summary>Sets _isbilge when the first strake the element is attached to is a bilge strake.</summary>
            internal void DetectBilge(EPPModel epp)
            {
                int strakeId = GetValue(false, epp.EPPId.Value, section.EppIDlistForStrakeID).FirstOrDefault();
                StrakeModel strake = section.StrakeList.FirstOrDefault(p => p.StrakeID.Value == strakeId);
                if (strake != null && strake.MemberType.Value == StrakeTypes.Bilge)
                {
                    _isbilge = true;
                }
            }
        }

        /// <summary>
        /// (The bodies ModelManager.GeometryClosures.cs gives these members rest on obfuscated holders: ModelManager.GeometryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class AttachedStrakeMatcher
        {

            internal bool MatchesFirstAttachedStrake(StrakeModel p)
            {
                return p.StrakeID.Value == _attachedStrkid[0];
            }
        }

        /// <summary>Frame spacing (m) at the section's frame.</summary>
        public static double FindFrameSpacing(int secId)
        {
            double spacing;
            GetFrameTableSpacing(GetSectionModel(secId).FrameNo.Value, out spacing);
            return spacing;
        }

        /// <summary>A compartment id not yet used in the section (one past the highest).</summary>
        private static int MakeNewCompID(SectionModel section)
        {
            return section.CompartmentList.Count == 0 ? 1 : section.CompartmentList.Max(c => c.CompartmentId.Value) + 1;
        }

        /// <summary>The manager the pieces reach the project root through.</summary>
        public static ModelManager GetInstance() => csrsDataModelManager;

        public Root GetRoot() => Container.Resolve<Root>("Root");

        /// <summary>The model of the root that has type T.</summary>
        public T GetComponent<T>() => (T)typeof(Root).GetProperties().First(p => p.PropertyType == typeof(T)).GetValue(GetRoot(), null);

        /// <summary>Id of the (first) strake a stiffener of the section is attached to; 0 when none.</summary>
        private static int GetParentStrakeOfStiffeners(int sectionId, int stiffenerId)
        {
            return GetValue(false, stiffenerId, GetSectionModel(sectionId).StiffenerIDListForStrakeID).FirstOrDefault();
        }

        /// <summary>Y (mm) of the section's first longitudinal bulkhead, the reference a deck strake lies in way of.</summary>
        private static double RefCurvaturePoints(int sectionId)
        {
            StrakeModel bulkhead = GetSectionModel(sectionId)?.StrakeList.FirstOrDefault(s => s.MemberType.Value == StrakeTypes.LongitudinalBulkhead);
            return bulkhead == null ? 0 : bulkhead.StartY.Value;
        }

        /// <summary>Compartments a strake of the section bounds.</summary>
        private static List<int> GetCompartmentsByStrakeId(int sectionId, int strakeId)
        {
            return ((IDataQueryAPI)csrsDataModelManager).GetAttached3DCompartmentIdStarkeId(sectionId, strakeId);
        }

        /// <summary>The compartment information of the id (a long member's assignment).</summary>
        private static CompartmentInformation GetLongMemberInformation(int compartmentId)
        {
            return GetCompartmentInformationModel().CompInfoColl?.FirstOrDefault(c => c.CompartmentID.Value == compartmentId);
        }

        /// <summary>Ids of the strakes of the list that share an end point with the strake of the id.</summary>
        private static List<int> GetStrakesBetweenMemberTypes(bool isKey, int strakeId, List<StrakeModel> strakes)
        {
            StrakeModel strake = strakes.FirstOrDefault(s => s.StrakeID.Value == strakeId);
            if (strake == null)
            {
                return new List<int>();
            }
            Func<StrakeModel, bool> touches = s =>
                (s.StartY.Value == strake.EndY.Value && s.StartZ.Value == strake.EndZ.Value) ||
                (s.EndY.Value == strake.StartY.Value && s.EndZ.Value == strake.StartZ.Value);
            return strakes.Where(s => s != strake && touches(s)).Select(s => s.StrakeID.Value).ToList();
        }

        /// <summary>
        /// Strakes within 3 m below the top of the section (GetStrakes3MeterBelowTankTopByStrakeId).
        /// (The bodies ModelManager.StrakeQueryClosures.cs gives these members rest on obfuscated holders: ModelManager.StrakeQueryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class ZRangeContext
        {

            internal bool IsWithinZRange(StrakeModel s)
            {
                return (s.StartZ.Value >= _z3Meter && s.StartZ.Value <= _zMax) || (s.EndZ.Value >= _z3Meter && s.EndZ.Value <= _zMax);
            }
        }

        /// <summary>
        /// Strakes between the ballast and the scantling draught (mm).
        /// (The bodies ModelManager.StrakeQueryClosures.cs gives these members rest on obfuscated holders: ModelManager.StrakeQueryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class ScantlingBallastContext
        {

            internal bool IsWithinScantlingBallast(StrakeModel s)
            {
                double low = Math.Min(_ballastD, _scantlingD);
                double high = Math.Max(_ballastD, _scantlingD);
                return (s.StartZ.Value >= low && s.StartZ.Value <= high) || (s.EndZ.Value >= low && s.EndZ.Value <= high);
            }
        }

        /// <summary>
        /// (The bodies ModelManager.StrakeQueryClosures.cs gives these members rest on obfuscated holders: ModelManager.StrakeQueryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class CoamingContext
        {

            internal bool MatchesStrakeIdOnly(StrakeModel s)
            {
                return s.StrakeID.Value == strakeId;
            }
        }

        /// <summary>
        /// The uppermost strakes of the longitudinal bulkheads (IsUppermostStrakeOfLongBLHD).
        /// (The bodies ModelManager.StrakeQueryClosures.cs gives these members rest on obfuscated holders: ModelManager.StrakeQueryClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class LongBulkheadContext
        {

            internal bool IsMaxBulkhead(StrakeModel s)
            {
                double top = _longitudinalBulkheadstrakelist.Max(b => Math.Max(b.StartZ.Value, b.EndZ.Value));
                return Math.Max(s.StartZ.Value, s.EndZ.Value) == top;
            }

            internal bool MatchesBulkheadId(StrakeModel s)
            {
                return s.StrakeID.Value == strakeId;
            }
        }

        /// <summary>The strake of the list joined to the end of the current one (null when none).</summary>
        private static void FindNextStrake(StrakeModel current, List<StrakeModel> candidates, out StrakeModel next)
        {
            next = candidates.FirstOrDefault(s => s != current &&
                ((s.StartY.Value == current.EndY.Value && s.StartZ.Value == current.EndZ.Value) ||
                 (s.EndY.Value == current.EndY.Value && s.EndZ.Value == current.EndZ.Value)));
        }

        /// <summary>The point where a gunwale strake meets one of the strakes (null when they do not meet).</summary>
        private static Point3D GunwaleAndDeckConnectDcoor(StrakeModel gunwale, List<StrakeModel> strakes, out StrakeModel connected)
        {
            double[] yz = GetConnectedCorrd(new List<StrakeModel> { gunwale }, strakes);
            connected = strakes.FirstOrDefault(s => IsStrakeAtConnection(s, ToPoint(yz)));
            return connected == null ? null : ToPoint(yz);
        }

        private static Point3D GunwaleAndDeckConnectDcoor(List<StrakeModel> gunwales, List<StrakeModel> strakes)
        {
            double[] yz = GetConnectedCorrd(gunwales, strakes);
            return yz[0] == 0 && yz[1] == 0 ? null : ToPoint(yz);
        }

        /// <summary>True when one end of the strake lies on the point (Y, Z).</summary>
        private static bool IsStrakeAtConnection(StrakeModel strake, Point3D point)
        {
            return point != null &&
                ((strake.StartY.Value == point.Y.Value && strake.StartZ.Value == point.Z.Value) ||
                 (strake.EndY.Value == point.Y.Value && strake.EndZ.Value == point.Z.Value));
        }

        private static Point3D ToPoint(double[] yz)
        {
            Point3D point = new Point3D();
            point.Y.Value = yz[0];
            point.Z.Value = yz[1];
            return point;
        }

        /// <summary>Position (m from AP) of a frame in the frame table; 0 for a frame it does not hold.</summary>
        private static double GetSectionFrameNumber(int frameNumber)
        {
            return GetFrameTableModel().FLCollection?.FirstOrDefault(f => f.FrameNumber.Value == frameNumber)?.DistanceFromAP.Value ?? 0;
        }

        /// <summary>Height (mm) of the top of the section's LCB elements.</summary>
        private double GetZUpValueOfEPP(int sectionId)
        {
            return GetSectionModel(sectionId).EppList.Where(e => e.IsLCBEPP).Select(e => Math.Max(e.StartZ.Value, e.EndZ.Value)).DefaultIfEmpty(0).Max();
        }

        /// <summary>The points of a strake's polyline, each as {x, y, z}.</summary>
        private static List<double[]> GetStrakeBoundaries(StrakeModel strake)
        {
            double[] pts = strake?.StrakePts.Value ?? new double[0];
            return Enumerable.Range(0, pts.Length / 3).Select(i => new[] { pts[3 * i], pts[3 * i + 1], pts[3 * i + 2] }).ToList();
        }

        /// <summary>The manager whose assessment file DeleteAssessmentFile removes (Initialize replaces it).</summary>
        private static ModelManager csrsDataModelManager = new ModelManager();

        /// <summary>The assessment file of the project; empty while none is open.</summary>
        public string FileName { get; set; } = string.Empty;

        /// <summary>The model and compartment UpdateTankDetection looks for, and the tank it found.</summary>
        internal sealed class TankDetectionState
        {
            public int iModelID;
            public int iCompID;
            public TankDefinition _tank;

            public bool MatchesModelAndCompartment(TankDefinition tank) => tank.ModelId == iModelID && tank.CompId == iCompID;

            public bool MatchesSearchGroup(SearchGroup group) => group.Id == _tank.SearchGroupId;
        }

        /// <summary>The strake's end points as a flat run of x, y, z (x 0: a section is one plane).</summary>
        private static double[] GetPlateBoundingBox(StrakeModel strake)
        {
            return new double[] { 0, strake.StartY.Value, strake.StartZ.Value, 0, strake.EndY.Value, strake.EndZ.Value };
        }

        /// <summary>The strake ids a stiffener of SetBoundaryContionOfStiffeners is attached to.</summary>
        internal sealed class StiffenerStrakeContext
        {
            public List<int> _strakeId;

            public bool MatchesStrakeId(StrakeModel strake) => strake.StrakeID.Value == _strakeId[0];
        }

        /// <summary>The compartment ids beside the stiffener's strake.</summary>
        internal sealed class CompartmentContext
        {
            public List<int> _compId;

            public bool IsInCompartments(CompartmentInformation compartment) => _compId.Contains(compartment.CompartmentID.Value);
        }

        /// <summary>The points of the second strake list GetConnectedCorrd pairs the first list's points with.</summary>
        internal sealed class ConnectionPointsContext
        {
            public List<double[]> _points2;

            public IEnumerable<double[]> GetPoints(double[] point) => _points2;
        }

        /// <summary>The strake GetConnectedCorrd looks for a neighbour of: another strake sharing one of its end points.</summary>
        internal sealed class StrakeAdjacencyContext
        {
            public StrakeModel _strake;

            public bool IsNearStrake(StrakeModel other)
            {
                if (other == _strake)
                {
                    return false;
                }
                double[] a = GetPlateBoundingBox(_strake), b = GetPlateBoundingBox(other);
                return (ComparePoints(a[1], a[2], b[1], b[2]) || ComparePoints(a[1], a[2], b[4], b[5])
                    || ComparePoints(a[4], a[5], b[1], b[2]) || ComparePoints(a[4], a[5], b[4], b[5]));
            }
        }

        /// <summary>The frame number GetXDistanceFromAE looks up.</summary>
        internal sealed class FrameLocationContext
        {
            public DataAttribute<int> frameNumber;

            public bool MatchesFrameNumber(FrameLocation location) => location.FrameNumber.Value == frameNumber.Value;
        }

        /// <summary>The total bending moment rows and permissible bending moments of an input type (none when it has none).</summary>
        private static IEnumerable<TotalBMOutput> GetTotalBMOutput(BMInputType inputType)
        {
            var totalBM = Container.Resolve<Root>("Root").BendingMomentModel.TotalBM;
            return totalBM != null && totalBM.ContainsKey(inputType) && totalBM[inputType] != null ? totalBM[inputType] : Enumerable.Empty<TotalBMOutput>();
        }

        private static IEnumerable<PermissibleBM> GetPermissibleBM(BMInputType inputType)
        {
            var permissible = Container.Resolve<Root>("Root").BendingMomentModel.PSWBM;
            return permissible != null && permissible.ContainsKey(inputType) && permissible[inputType] != null ? permissible[inputType] : Enumerable.Empty<PermissibleBM>();
        }

        /// <summary>A moment in kNm in MNm (e.g. -250000 kNm is -250 MNm).</summary>
        private static double? ConvertFromkNmToMNm(double? moment) => moment / 1000;

        /// <summary>Every FE model of the tree, parents before their children.</summary>
        public static ObservableCollection<FEDataModel> GetAllFEDataModels()
        {
            List<FEDataModel> allModels = new List<FEDataModel>();
            GetAllFEDataModels(GetFEModel(), allModels);
            return new ObservableCollection<FEDataModel>(allModels);
        }

        /// <summary>The parent of the FE model of the id (null when the model or its parent is not found).</summary>
        private static FEDataModel GetParentModel(int iModelID)
        {
            FEDataModel model = GetAllFEDataModels().FirstOrDefault(m => m.ModelId.Value == iModelID);
            return model == null ? null : GetParentFEDataModel(model, Container.Resolve<Root>("Root"));
        }

        /// <summary>Every model below the FE model (its children and theirs), parents first.</summary>
        private static void GetAllChildModels(FEDataModel model, List<FEDataModel> childModels)
        {
            foreach (FEDataModel child in model.Children)
            {
                GetAllFEDataModels(child, childModels);
            }
        }

        /// <summary>Clears a column's buckling evaluation results (its node in the folder stays).</summary>
        private static void RemoveColumnBucklingCalcData(GroupNodeModel columnFolder, ColumnDefinition column)
        {
            column.ClearEvalResults();
        }

        /// <summary>Marks a fine-mesh screening sub-structure as not yet screened.</summary>
        private static void RemoveFineMeshScreeningCalcData(GroupNodeModel fineMeshFolder, StrengthFMSubStructure subStructure)
        {
            subStructure.NodeStatus = GroupTreeNodeStatus.Normal;
        }

        /// <summary>
        /// The load case of an id and its pattern (patterns are tied to cases by LoadPatternID).
        /// (The bodies ModelManager.FeModelClosures.cs gives these members rest on obfuscated holders: ModelManager.FeModelClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class LoadCasePatternFilter
        {

            internal bool IsCaseIdMatch(LoadCase x) => x.LoadCaseID.Value == LoadCaseId;

            internal bool IsCaseIdMatchAlt(LoadCase x) => x.LoadCaseID.Value == LoadCaseId;

            internal bool IsPatternOfCase(LoadPattern x) => x.LoadPatternID.Value == CurrentLoadCase.LoadPatternID.Value;

            internal bool IsPatternOfCaseAlt(LoadPattern x) => x.LoadPatternID.Value == CurrentLoadCase.LoadPatternID.Value;
        }

        /// <summary>
        /// The load case id GetLoadCases looks for.
        /// (The bodies ModelManager.FeModelClosures.cs gives these members rest on obfuscated holders: ModelManager.FeModelClosures.Holder.cs, not built.)
        /// </summary>
        internal sealed partial class LoadCaseFilter3
        {

            internal bool IsLoadCaseIdMatchAlt(LoadCase p) => p.LoadCaseID.Value == loadCaseID;
        }

        /// <summary>
        /// Length of the compartment between its start and end frames (m), the same length
        /// GetCompartmentLengthBasedOnFillingHeight gives.
        /// </summary>
        double IDataQueryAPI.GetCompartmentLength(int sectionId, int compartmentId)
        {
            return ((IDataQueryAPI)this).GetCompartmentLengthBasedOnFillingHeight(sectionId, compartmentId);
        }

        /// <summary>The compartment's length for each filling height (one entry per height).</summary>
        List<double> IDataQueryAPI.GetCompartmentLengthListBasedOnFillingHeight(int sectionId, int compartmentId, List<double> fillingHeightList)
        {
            double length = ((IDataQueryAPI)this).GetCompartmentLengthBasedOnFillingHeight(sectionId, compartmentId);
            return fillingHeightList.Select(height => length).ToList();
        }

        /// <summary>
        /// Area of the compartment's 2-D spaces in the section, from the Y/Z outline of each space
        /// (in the section's units, mm2); 0 when the section has none.
        /// </summary>
        double IDataQueryAPI.GetCompartment2DSpaceArea(int sectionId, int compartmentId)
        {
            SectionModel section = GetSectionInfo(sectionId);
            if (section == null || section.CompartmentList == null)
            {
                return 0;
            }
            List<int> spaceIds = GetValue(false, compartmentId, section.CompartmentIDForSpaceID);
            double area = 0;
            foreach (CompartmentModel space in section.CompartmentList.Where(c => spaceIds.Contains(c.CompartmentId.Value) && c.BoundedPointList != null))
            {
                List<Point3D> points = space.BoundedPointList;
                double twiceArea = 0;
                for (int i = 0; i < points.Count; i++)
                {
                    Point3D a = points[i], b = points[(i + 1) % points.Count];
                    twiceArea += a.Y.Value * b.Z.Value - b.Y.Value * a.Z.Value;
                }
                area += Math.Abs(twiceArea) / 2;
            }
            return area;
        }

        /// <summary>Volume of the compartment (m3): its section area (mm2 to m2) times its length (m).</summary>
        double IDataQueryAPI.GetCompartmentVolume(int sectionId, int compartmentId)
        {
            IDataQueryAPI query = this;
            return query.GetCompartment2DSpaceArea(sectionId, compartmentId) / 1e6 * query.GetCompartmentLength(sectionId, compartmentId);
        }

        /// <summary>The other compartments that share a bounding strake with the compartment.</summary>
        List<int> IDataQueryAPI.GetConnectedCompartmentIdsByCompartmentId(int sectionId, int compartmentId)
        {
            List<int> strakeIds = ((IDataQueryAPI)this).GetAttachedStrakeIdsByCompartmentId(sectionId, compartmentId) ?? new List<int>();
            return strakeIds.SelectMany(strakeId => GetCompartmentsByStrakeId(sectionId, strakeId) ?? new List<int>())
                .Where(id => id != compartmentId).Distinct().ToList();
        }

        /// <summary>
        /// For each 2-D space of the section, the compartment it belongs to when that compartment
        /// lies on the stiffener side (IsStiffenerSide); an empty list otherwise.
        /// </summary>
        private static Dictionary<int, List<int>> StiffenerSideTanks(SectionModel section)
        {
            return section.CompartmentIDForSpaceID.ToDictionary(space => space.Key,
                space => new List<int> { space.Value }.Where(id => GetLongMemberInformation(id)?.IsStiffenerSide.Value == true).ToList());
        }
            /// <summary>
        /// Fills the open project's basic data from the source project file opened in m_objDb
        /// (ImportBasicData): principal particulars, midship geometry, frame table, bulkhead frame
        /// table, bulkhead information, web frame table, compartments and permissible bending moments.
        /// </summary>
        private static void InitialiseFromSqlDB()
        {
            ImportPrincipleParticulars();
            ImportMidShipGeometry();
            ImportFrameTable();
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == ShipType.DHOT)
                ImportBulkheadFrameTableDHOT();
            else
                ImportBulkheadFrameTable();
            ImportBulkheadInformation();
            ImportWebframeTable();
            ImportCompartmentInformation();
            ImportPermissibleSWBM();
        }

        /// <summary>The compartment of the source project that the new compartment pairs with: the one of its name.</summary>
        private static bool IsSameCompartmentPair(CompartmentInformation candidate, CompartmentInformation compartment)
        {
            return HasSameCompartmentName(candidate, compartment);
        }

        /// <summary>Whether the two compartments carry the same name (an empty name matches none).</summary>
        private static bool HasSameCompartmentName(CompartmentInformation candidate, CompartmentInformation compartment)
        {
            return !string.IsNullOrEmpty(candidate.CompartmentName.Value) && candidate.CompartmentName.Value == compartment.CompartmentName.Value;
        }

        /// <summary>
        /// Gives the compartment the frames of its cargo hold and the bulkheads at those frames
        /// (the project's bulkhead information), where the project has them.
        /// </summary>
        private static void AssignBulkhead(CompartmentInformation compartment, CargoHold hold)
        {
            var bulkheads = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BHDInfoColl;
            compartment.StartFrame.Value = hold.StartFrame.Value ?? 0;
            compartment.EndFrame.Value = hold.EndFrame.Value ?? 0;
            compartment.StartBulkHead = bulkheads.FirstOrDefault(b => b.FrameNumber.Value == compartment.StartFrame.Value) ?? compartment.StartBulkHead;
            compartment.EndBulkHead = bulkheads.FirstOrDefault(b => b.FrameNumber.Value == compartment.EndFrame.Value) ?? compartment.EndBulkHead;
        }

        /// <summary>Logs the end of a basic-data import into the project, and whether it overrode existing data.</summary>
        private static void NotifyProjectImport(Root root, bool overridden)
        {
            CsrsFrameworkHelper.Log(string.Format("Basic data import into {0} ended; existing data overridden: {1}",
                root.ProjectModel.ProjectName.Value, overridden), EnumCategory.Info, EnumPriority.Low);
        }

        /// <summary>Tells the modules that the project's basic data was imported: they reload it as after an open.</summary>
        private static void NotifyBasicDataImport()
        {
            CsrsFrameworkHelper.ResolveContainerObject<IEventAggregator>().GetEvent<ProjectEvent>().Publish(ShipModeTypes.Existing);
        }
    }
}

namespace Csrs.DataModelModule
{
    /// <summary>Copies of one entry of a frame-type table (the web frame table import).</summary>
    internal static class FrameTypeTableExtensions
    {
        /// <summary>A new list holding the entry's items, or null when the table has no entry for the key.</summary>
        public static ObservableCollectionExtention<T> Clone<T>(this ObservableDictionary<FrameType, ObservableCollectionExtention<T>> table, FrameType key) where T : class, System.ComponentModel.INotifyPropertyChanged
        {
            return table.ContainsKey(key) && table[key] != null ? new ObservableCollectionExtention<T>(table[key]) : null;
        }

        /// <summary>Sets the entry of the key to the list (a null list sets nothing).</summary>
        public static void CopyFrom<T>(this ObservableDictionary<FrameType, ObservableCollectionExtention<T>> table, FrameType key, ObservableCollectionExtention<T> items) where T : class, System.ComponentModel.INotifyPropertyChanged
        {
            if (items != null)
                table[key] = items;
        }
    }
}
