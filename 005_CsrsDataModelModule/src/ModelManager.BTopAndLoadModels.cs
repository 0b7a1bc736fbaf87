/*
 * Provides static accessors on the data model manager. BTOPForCargoTank derives two tank heights
 * from the strake and geometry data of the active section. GetAssessmentSectionModel looks up an
 * assessment section by ID, and the remaining getters read sub-models off the Root that the Unity
 * container resolves under the name "Root". BTOPForCargoTank picks strakes by member type, turns
 * their truncated thickness values into geometry IDs, and measures vertical distances between the
 * highest points of those geometries. Each getter resolves Root again at call time, and only the
 * project library and intermediate hull girder getters write back to Root before reading.
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using System;
using Csrs.Common;
using System.Collections.ObjectModel;
using System.Linq;
using EnumCategory = Csrs.Common.CommonEntities.Enumeration.EnumCategory;
using EnumPriority = Csrs.Common.CommonEntities.Enumeration.EnumPriority;
using StrakeTypes = Csrs.Common.CommonEntities.Enumeration.StrakeTypes;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Manager for Simtool data
    /// </summary>
    public partial class ModelManager : Common.Base.BaseDataModelManager, IDataQueryAPI
    {

        #region BTOPForCargoTank
        /// <summary>
        /// Results come back through two nullable out values that start as null. They stay null
        /// when there is no active section, when IsLoads is false, or when both derived geometry
        /// IDs are zero. Exceptions are logged and swallowed, so null means "not computed", and a
        /// value set before a failing step can remain, such as bTop set while btopside failed.
        /// </summary>
        public static void BTOPForCargoTank(int iTankID, out double? bTop, out double? btopside, bool IsLoads = false)
        {
            bTop = null; btopside = null;
            try
            {
                int _geoIDnearCenter = 0;
                int _geoIDnearInnerHullOrTS = 0;
                LongModelinglModel longModelinglModel = GetLongModelingModel();

                // Compares by equality with ActiveSectionModel, so the active section is used only
                // if SectionList also holds it.
                SectionModel sectionLoads = longModelinglModel.SectionList.Where(tmpSection => tmpSection == longModelinglModel.ActiveSectionModel).FirstOrDefault();
                if (sectionLoads == null)
                {
                    return;
                }

                SectionModel section = null;

                // Only the loads path assigns section; with IsLoads false, section stays null and
                // both outputs remain null.
                if (IsLoads)
                {
                    section = sectionLoads;
                }

                if (section != null)
                {
                    #region Intial Data
                    var _DeltaTH = 0;
                    if (section.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.TransverseBulkhead))
                    {
                        // The thickness is cast to int, which truncates any fraction, and the
                        // result is later used as a geometry ID in GeometryList lookups; when
                        // several strakes share the member type, the first one wins.
                        _DeltaTH = (int)section.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.TransverseBulkhead).Thickness.Value;
                    }

                    var _DeltaTV = 0;
                    if (section.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.VerticalBhd))
                    {
                        _DeltaTV = (int)section.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.VerticalBhd).Thickness.Value;
                    }

                    // Follows the same pattern for centerline and outboard strakes, with 0 when no
                    // such strake exists.
                    int _iCenterlinegeomID = section.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.AtCenterline) ? (int)section.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.AtCenterline).Thickness.Value : 0;
                    int _iInnerHull = section.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.Outboard) ? (int)section.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.Outboard).Thickness.Value : 0;

                    // A nonzero vertical bulkhead value takes precedence over the centerline one;
                    // for example, vertical 0 and centerline 12 gives 12.
                    if (_DeltaTV > 0)
                    {
                        _geoIDnearCenter = _DeltaTV;
                    }
                    else
                    {
                        _geoIDnearCenter = _iCenterlinegeomID;
                    }

                    if (_DeltaTH > 0)
                    {
                        _geoIDnearInnerHullOrTS = _DeltaTH;
                    }
                    else
                    {
                        _geoIDnearInnerHullOrTS = _iInnerHull;
                    }
                    #endregion

                    // When both IDs are zero there is no geometry to measure, so both outputs stay
                    // null.
                    if ((_geoIDnearCenter != 0) || (_geoIDnearInnerHullOrTS != 0))
                    {
                        #region BTOP

                        if (section.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.PortTank || p.MemberType.Value == StrakeTypes.AtCenterline))
                        {
                            // bTop is twice the highest Z of the centerline geometry, divided by
                            // 1000: a max Z of 7500 gives 15000, then 15. SingleOrDefault throws
                            // if two geometries share the ID, and a missing ID yields null whose
                            // list access throws; both cases end in the catch.
                            bTop = section.GeometryList.SingleOrDefault(m => m.GeometryID.Value == _iCenterlinegeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)) * 2;
                            if (bTop != 0)
                            {
                                bTop = bTop.Value / 1000;
                            }
                            // Subtracts the highest Z of the geometry whose ID is one below the
                            // centerline ID from the highest Z of the inner hull or transverse
                            // bulkhead geometry; for example, 20000 - 14000 = 6000, stored as 6.
                            btopside = section.GeometryList.SingleOrDefault(m => m.GeometryID.Value == _geoIDnearInnerHullOrTS).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value))
                                        - section.GeometryList.SingleOrDefault(m => m.GeometryID.Value == _iCenterlinegeomID - 1).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value));
                            if (btopside != 0)
                            {
                                btopside = btopside.Value / 1000;
                            }
                        }

                        #endregion

                        #region Single Hold Tank

                        // Runs after the block above, so when a single hold tank strake is also
                        // present, its results overwrite both outputs.
                        if (section.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.SingleHoldTank))
                        {
                            // _Z1 is the Z of the point with the largest Radius, not the highest
                            // Z; an empty display list gives null from FirstOrDefault, and the .Z
                            // access then throws.
                            var _Z1 = section.GeometryList.SingleOrDefault(p => p.GeometryID.Value == _geoIDnearInnerHullOrTS).GeometryDisplayList.OrderByDescending(p => p.Radius.Value).FirstOrDefault().Z.Value;
                            var _Z2 = section.GeometryList.SingleOrDefault(p => p.GeometryID.Value == _geoIDnearCenter).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value));

                            bTop = _Z1 - _Z2;
                            if (bTop != 0)
                            {
                                bTop = bTop.Value / 1000;
                            }
                            // A single hold tank reports the same value for both outputs.
                            btopside = bTop;
                        }
                        #endregion

                    }
                }
            }
            catch (Exception ex)
            {
                // Logs at low priority and does not rethrow, so the caller only sees whatever
                // outputs were already set.
                CsrsFrameworkHelper.Log(ex, EnumCategory.Function_Trace, EnumPriority.Logcat_Low_Priority);
            }
        }
        #endregion

        #region GetAssessmentSectionModel

        /// <summary>
        /// Returns null when AssessmentModel or SectionCollection is null, when no section has the
        /// ID, or when the search throws. The Root resolve sits outside the try, so a failure there
        /// propagates to the caller.
        /// </summary>
        public static AssessmentSectionModel GetAssessmentSectionModel(int sectionId)
        {
            AssessmentSectionModel assessmentSectionModel = null;
            Root _root = Container.Resolve<Root>("Root");
            try
            {
                if (_root.AssessmentModel != null)
                {
                    if (_root.AssessmentModel.SectionCollection != null)
                    {
                        // If several sections share an ID, the first match is returned.
                        assessmentSectionModel = _root.AssessmentModel.SectionCollection.FirstOrDefault(p => p.SectionID.Value == sectionId);
                    }
                }
                return assessmentSectionModel;
            }
            catch (Exception)
            {
                return assessmentSectionModel;
            }
        }
        #endregion

        #region Public Methods

        public static ProjectLibrary GetProjectLibrary()
        {
            // The current ProjectLibrary goes through GetModel, and the result is stored back on
            // Root before being read again. The value returned matches what was stored only if
            // every Resolve under "Root" yields the same Root.
            Container.Resolve<Root>("Root").ProjectLibrary = GetModel<ProjectLibrary>(Container.Resolve<Root>("Root").ProjectLibrary);
            return Container.Resolve<Root>("Root").ProjectLibrary;
        }

        /// <summary>
        /// Get an IntermediateHullGirder Model
        /// </summary>
        /// <returns></returns>
        public static IntermediateHullGirder GetIntermediateHullGirderModel()
        {
            // Uses the same write-back pattern as GetProjectLibrary.
            Container.Resolve<Root>("Root").IntermediateHullGirder = GetModel<IntermediateHullGirder>(Container.Resolve<Root>("Root").IntermediateHullGirder);
            return Container.Resolve<Root>("Root").IntermediateHullGirder;
        }

        public static DraughtModel GetDraguhtModel()
        {
            // Like the getters below it, this is a plain pass-through with no null check and no
            // write-back, so a null DraughtModel is returned as is.
            return Container.Resolve<Root>("Root").DraughtModel;
        }


        /// <summary>
        /// Get an CargoTank Model
        /// </summary>
        /// <returns></returns>
        public static CargoTankModel GetCargoTankModel()
        {
            return Container.Resolve<Root>("Root").CargoTankModel;
        }

        /// <summary>
        /// Get an  BendingMomemt Model
        /// </summary>
        /// <returns></returns>
        public static BendingMomentModel GetBendingMomentModel()
        {
            return Container.Resolve<Root>("Root").BendingMomentModel;
        }

        /// <summary>
        /// Get an ShearForce Model
        /// </summary>
        /// <returns></returns>
        public static ShearForceModel GetShearForceModel()
        {
            return Container.Resolve<Root>("Root").ShearForceModel;
        }

        /// <summary>
        /// Get an DeckLoading model 
        /// </summary>
        /// <returns></returns>
        public static DeckLoadingModel GetDeckLoadingModel()
        {
            return Container.Resolve<Root>("Root").DeckLoadingModel;
        }


        /// <summary>
        /// Get an SteelCoil model 
        /// </summary>
        /// <returns></returns>
        public static SteelCoilModel GetSteelCoilModel()
        {
            return Container.Resolve<Root>("Root").SteelCoilModel;
        }

        /// <summary>
        /// Get an Port Load Case Control Model 
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<LoadCaseControlModel> GetLDCSModel()
        {
            // Dereferences LDCSModel without a catch, so a null LDCSModel throws to the caller
            // rather than returning null; GetHatchCoverLoadsModel behaves the same for
            // HatchCoverLoadsModel.
            return Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels;
        }

        /// <summary>
        /// Get an HatchCoverLoads  Model 
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<HatchCoverLoadsDataModel> GetHatchCoverLoadsModel()
        {
            return Container.Resolve<Root>("Root").HatchCoverLoadsModel.HatchCoverLoadsModels;
        }

        #endregion Public Methods
    }
}
