/*
 * Clears the activated model's HDF5 result files and its fix file, assigns stiffener boundary
 * conditions from the strakes and compartments around them, works out where strakes join by
 * matching rounded plate corner points or strake end points, and builds the seagoing hogging chart
 * series from bending moment output. Strake and compartment lookups go through small context
 * objects whose fields are filled first and whose methods then serve as LINQ predicates or
 * selectors. Coordinate matching rounds values to whole numbers before comparing them, so points
 * that differ by less than about half a unit count as one point.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region - Private Methods

        /// <summary>
        /// Deletes the model h5 files.
        /// </summary>
        private static void DeleteHDF5Files()
        {
            // When no activated FE model exists the list below stays empty, so the loop runs zero
            // times and no file is touched.
            string filepath = string.Empty;
            string strExceptionLocation = string.Empty;
            string strLocationPrefix = "DHF000";
            int iLocationSuffix = 0;
            List<string> fileNameList = new List<string>();
            var model = GetActivatedFEModel();
            if (model != null)
            {
                filepath = GetAbsolutePath_ModelFolder(model);
                fileNameList.Add(filepath + "\\Pressure.h5");
                fileNameList.Add(filepath + "\\Elem_Attributes.h5");
                fileNameList.Add(filepath + "\\Frame2DSec.h5");
                fileNameList.Add(filepath + "\\PanelAutomation.h5");
                fileNameList.Add(filepath + "\\Yielding.h5");
                fileNameList.Add(filepath + "\\FMS.h5");
                fileNameList.Add(filepath + "\\Buckling.h5");
                fileNameList.Add(filepath + "\\Assessment.h5");
                fileNameList.Add(filepath + "\\" + model.ModelName.Value + "_FIX.dat");
            }

            try
            {
                foreach (string fileName in fileNameList)
                {
                    // The running index makes each file's log location unique: the prefix is
                    // followed by 1 for the first file in the list and 9 for the last, so a
                    // failure on the third file is logged with suffix 3.
                    iLocationSuffix = iLocationSuffix + 1;
                    strExceptionLocation = strLocationPrefix + iLocationSuffix.ToString();
                    // Each deletion has its own try block, so one locked or missing-permission
                    // file is logged and the remaining files are still attempted.
                    try
                    {
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                    }
                    catch (Exception)
                    {
                        CsrsException csrsResultEx = new CsrsException(strExceptionLocation, "HDF5 file could not be deleted");
                        csrsResultEx.Log();
                    }
                }
            }
            catch (Exception)
            {
                // This outer handler logs with whatever location was last assigned, which is the
                // file being processed when the failure happened.
                CsrsException csrsResultEx = new CsrsException(strExceptionLocation, "HDF5 file could not be deleted");
                csrsResultEx.Log();
            }
        }

        #endregion

        /// <summary>
        /// Sets the boundary conditions of stiffeners/Girders.
        /// </summary>
        /// <param name="_sectionId">The _section id.</param>
        public static void SetBoundaryContionOfStiffeners(int _sectionId) {
            // Stiffeners whose strake or compartment lookups fail keep their existing boundary
            // condition, because each branch below assigns a value only after every lookup it
            // depends on succeeds.
            SectionModel sectionModel = GetSectionModel(_sectionId);
            List<StiffenerProperty> stiffenerPropertyList = new List<StiffenerProperty>();
            if (sectionModel != null && sectionModel.StiffenersList != null && sectionModel.StiffenersList.Count > 0)
            {
                stiffenerPropertyList = sectionModel.StiffenersList;
            }
            if (stiffenerPropertyList != null && stiffenerPropertyList.Count > 0)
            {
                foreach (var item in stiffenerPropertyList)
                {
                    ModelManager.StiffenerStrakeContext stiffenerStrakeContext = new ModelManager.StiffenerStrakeContext();
                    // The stiffener ID is looked up in the section's stiffener-to-strake mapping,
                    // and only the first strake ID in the result is used further down.
                    stiffenerStrakeContext._strakeId = GetValue(false, item.StiffenerID.Value, sectionModel.StiffenerIDListForStrakeID);
                    if (stiffenerStrakeContext._strakeId.Count > 0)
                    {
                        var strakeModel = sectionModel.StrakeList.FirstOrDefault(stiffenerStrakeContext.MatchesStrakeId);
                        if (strakeModel != null)
                        {
                            // Upper and lower deck longitudinal strakes always get the minimum
                            // condition without any compartment check.
                            if (strakeModel.MemberType.Value == StrakeTypes.Upper_Deck_Longitudinal || strakeModel.MemberType.Value == StrakeTypes.Lower_Deck_Longitudinal)
                            {
                                item.CurrentBoundaryCondition.Value = BoundaryConditionType.Minimum;
                            }
                            else
                            {
                                ModelManager.CompartmentContext compartmentCheck = new ModelManager.CompartmentContext();
                                compartmentCheck._compId = GetCompartmentsByStrakeId(_sectionId, stiffenerStrakeContext._strakeId[0]);
                                if (compartmentCheck._compId != null && compartmentCheck._compId.Count > 0)
                                {
                                    // Only the first compartment returned for the strake is
                                    // checked here, and it must resolve to non-null information
                                    // before any boundary is set.
                                    CompartmentInformation compartmentInformation = GetLongMemberInformation(compartmentCheck._compId[0]);
                                    if (compartmentInformation != null)
                                    {
                                        var contenttype = compartmentInformation.ContentType.Value;
                                        var compartmentInformationModel = GetCompartmentInformationModel();
                                        if (compartmentInformationModel != null && compartmentInformationModel.CompInfoColl != null && compartmentInformationModel.CompInfoColl.Count > 0)
                                        {
                                            bool iscompartmentboundaryexist = false;
                                            // Filtering the model-wide compartment collection with
                                            // the context predicate gives the compartments on
                                            // either side of the strake in collection order.
                                            List<CompartmentInformation> compartmentInformationList1 = compartmentInformationModel.CompInfoColl.Where(compartmentCheck.IsInCompartments).ToList();
                                            // The boundary is minimum only when at least two
                                            // compartments are found and the first two share both
                                            // content type and tank type, for example two adjacent
                                            // ballast tanks; a single compartment or any
                                            // difference gives the typical condition.
                                            if (compartmentInformationList1 != null && compartmentInformationList1.Count > 1 && compartmentInformationList1[0].ContentType.Value == compartmentInformationList1[1].ContentType.Value && compartmentInformationList1[0].CompartmentTankType.Value == compartmentInformationList1[1].CompartmentTankType.Value)
                                            {
                                                iscompartmentboundaryexist = true;
                                            }
                                            if (iscompartmentboundaryexist)
                                            {
                                                item.CurrentBoundaryCondition.Value = BoundaryConditionType.Minimum;
                                            }
                                            else
                                            {
                                                item.CurrentBoundaryCondition.Value = BoundaryConditionType.Typical;
                                            }
                                        }
                                    }
                                }
                            }                            
                            // The log line is written for every stiffener whose strake was found,
                            // including those whose condition was left unchanged.
                            LoggerUtil.WriteToLog(string.Format("StrakeMemberType:{0},StiffenerID:{1},BoundaryIdentified:{2}", strakeModel.MemberType.Value, item.StiffenerID.Value, item.CurrentBoundaryCondition.Value), EnumCategory.DevelopmentInformation, EnumPriority.Medium);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Gets the connected correct based on intersect Positions.
        /// </summary>
        /// <param name="_strakelist1">The strakelist1.</param>
        /// <param name="_strakelist2">The strakelist2.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">_strakelist1</exception>
        public static double[] GetConnectedCorrd(List<StrakeModel> _strakelist1, List<StrakeModel> _strakelist2)
        {
            // The result stays {0, 0} when either list is null or empty or no shared point is
            // found, so callers can't tell "no connection" apart from a connection at the origin.
            var array = new double[2];
            try
            {
                if (_strakelist1 != null && _strakelist1.Count > 0 && _strakelist2 != null && _strakelist2.Count > 0)
                {
                    ModelManager.ConnectionPointsContext intersectPositions = new ModelManager.ConnectionPointsContext();
                    var points = new List<double[]>();
                    intersectPositions._points2 = new List<double[]>();
                    // Both lists are expanded into rounded corner points, and the second set is
                    // stored on the context so its GetPoints selector can pair it with each point
                    // of the first set.
                    GetStrakepts(_strakelist1, points);
                    GetStrakepts(_strakelist2, intersectPositions._points2);
                    // Every point of the first list is paired with the second list's points, and
                    // the first exact match of all three rounded coordinates is kept.
                    var longpoints = points.SelectMany(intersectPositions.GetPoints, (p1, p2) => new { p1, p2 })
                                           .Where(a => a.p1[0] == a.p2[0] && a.p1[1] == a.p2[1] && a.p1[2] == a.p2[2])
                                           .Select(a => a.p1)
                                           .FirstOrDefault();
                    if (longpoints != null)
                    {
                        // Only the second and third coordinates of the shared point are returned,
                        // matching the two-value layout used by the other overload.
                        array[0] = longpoints[1];
                        array[1] = longpoints[2];
                        return array;
                    }
                    else
                    {
                        return array;
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            return array;
        }

        /// <summary>
        /// Gets the strakepts.
        /// </summary>
        /// <param name="_strakelist">The strakelist.</param>
        /// <param name="_points">The points.</param>
        private static void GetStrakepts(List<StrakeModel> _strakelist, List<double[]> _points)
        {
            if (_strakelist != null && _points != null)
            {
                foreach (var strake in _strakelist)
                {                    
                    // The bounding box comes back as a flat sequence of coordinates that is read
                    // three values at a time.
                    var result = GetPlateBoundingBox(strake);
                    if (result != null)
                    {
                        var count = result.Count();
                        // The loop starts at index 2 so that each pass reads one complete triple;
                        // with 7 values it reads indices 0 to 2 and 3 to 5, and the leftover value
                        // at index 6 is ignored.
                        for (int i = 2; i < count; i += 3)
                        {
                            _points.Add(
                                new double[]
                                    {
                                        Math.Round(result[i - 2]),
                                        Math.Round(result[i - 1]),
                                        Math.Round(result[i])
                                    });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the connected correct.
        /// </summary>
        /// <param name="_strake">The strake.</param>
        /// <param name="_strakelist2">The strakelist2.</param>
        /// <param name="adjacentstrake">The adjacentstrake.</param>
        /// <returns></returns>
        public static double[] GetConnectedCorrd(StrakeModel _strake, List<StrakeModel> _strakelist2,out StrakeModel adjacentstrake)
        {
            // The strake is put on the context first because IsNearStrake reads it when filtering
            // the candidate list.
            ModelManager.StrakeAdjacencyContext connectedCorrd = new ModelManager.StrakeAdjacencyContext();
            connectedCorrd._strake = _strake;
            var array = new double[2];
            var strakemodellist = new List<StrakeModel>();
            try
            {
                strakemodellist = _strakelist2.Where(connectedCorrd.IsNearStrake).ToList();
                if (strakemodellist != null && strakemodellist.Count > 0)
                {
                    // Each difference is rounded before the 0.001 test, so the test passes
                    // whenever it is at most 0.5; an end of (1200.3, 800.0) against a candidate
                    // start of (1200.0, 800.4) counts as joined and gives the end point.
                    if (Math.Round(Math.Abs(connectedCorrd._strake.EndY.Value - strakemodellist[0].StartY.Value)) <= .001
                        && Math.Round(Math.Abs(connectedCorrd._strake.EndZ.Value - strakemodellist[0].StartZ.Value)) <= .001)
                    {
                        array[0] = connectedCorrd._strake.EndY.Value;
                        array[1] = connectedCorrd._strake.EndZ.Value;
                    }
                    else
                    {
                        // If the strake's end does not meet the candidate's start, its own start
                        // point is reported as the connection instead.
                        array[0] = connectedCorrd._strake.StartY.Value;
                        array[1] = connectedCorrd._strake.StartZ.Value;
                    }
                }              
            }
            catch (CsrsException ex)
            {
                throw ex;
            }
            // The out value is the first nearby strake, or null when none was found, and in that
            // case the returned array is {0, 0}.
            if (strakemodellist != null && strakemodellist.Count > 0)
            {
                adjacentstrake = strakemodellist[0];
            }
            else
            {
                adjacentstrake = null;
            }
            return array;
        }

        /// <summary>
        /// Gets the x distance from ae.
        /// </summary>
        /// <param name="frameNumber">The frame number.</param>
        /// <returns></returns>
        private double GetXDistanceFromAE(DataAttribute<int> frameNumber)
        {
            // The frame number is stored on the context before querying, since MatchesFrameNumber
            // compares each frame location against it.
            ModelManager.FrameLocationContext frameNumberCheck = new ModelManager.FrameLocationContext();
            frameNumberCheck.frameNumber = frameNumber;
            var frameTableModel = Container.Resolve<Root>("Root").FrameTableModel;
            // The first frame location with a matching number supplies its distance attribute; no
            // match gives null and the method returns 0.
            var LocationDataAttribute = frameTableModel.FLCollection.Where(frameNumberCheck.MatchesFrameNumber).Select(frameLocation => frameLocation.DistanceFromAE).FirstOrDefault();
            if (LocationDataAttribute != null)
            {
                return LocationDataAttribute.Value;
            }
            {
                return 0;
            }
        }

        /// <summary>
        /// Compares the points.
        /// </summary>
        /// <param name="startY">The start y.</param>
        /// <param name="startZ">The start z.</param>
        /// <param name="endY">The end y.</param>
        /// <param name="endZ">The end z.</param>
        /// <returns></returns>
        public static bool ComparePoints(double startY, double startZ, double endY, double endZ)
        {
            // Coordinates are rounded to the nearest whole number, so 10.4 and 9.6 both become 10
            // and match, while 10.4 and 10.6 become 10 and 11 and do not.
            if (Math.Round(startY) == Math.Round(endY) && Math.Round(startZ) == Math.Round(endZ))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Compares the points.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        /// <returns></returns>
        public static bool ComparePoints(Point3D startPoint, Point3D endPoint)
        {
            // All three axes are rounded the same way as in the two-coordinate overload.
            if (Math.Round(startPoint.X.Value) == Math.Round(endPoint.X.Value) && Math.Round(startPoint.Y.Value) == Math.Round(endPoint.Y.Value) && Math.Round(startPoint.Z.Value) == Math.Round(endPoint.Z.Value))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Msws the seagoing hog points.
        /// </summary>
        /// <param name="_inputType">Type of the input.</param>
        /// <returns></returns>
        public static ObservableCollection<CsrsChartModel> MswSeagoingHogPoints(BMInputType _inputType)
        {
            var _HoggingOutputCollection = new ObservableCollection<CsrsChartModel>();
            CsrsChartModel seriesHogging = null;
            // No total bending moment output means there is nothing to plot, so an empty
            // collection is returned.
            if (GetTotalBMOutput(_inputType).FirstOrDefault() == null)
            {
                return _HoggingOutputCollection;
            }
            // The series is also skipped when no permissible bending moment entry carries a
            // seagoing hogging value.
            if (GetPermissibleBM(_inputType).Where(p => p.MswHog.Nvalue != null).Count() == 0 || GetPermissibleBM(_inputType).Where(p => p.MswHog.Nvalue == null).Count() == GetPermissibleBM(_inputType).Count())
            {
                return _HoggingOutputCollection;
            }
            // Only output positions with a hogging value for the extreme sea load scenario become
            // chart points, each placed at its X position.
            foreach (var InternalBM in GetTotalBMOutput(_inputType).Where(p => p.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswHog.Nvalue != null))
            {
                
                seriesHogging = new CsrsChartModel(InternalBM.X.Value, InternalBM.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswHog.Nvalue, "Legend_Msw-h_Seagoing_Hog");

                // Negative values are dropped, so the series holds only zero or positive hogging
                // moments.
                if (!(seriesHogging.YValue < 0))
                {
                    _HoggingOutputCollection.Add(seriesHogging);
                }
            }
            return _HoggingOutputCollection;
        }

    }
}
