using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.StiffenerLibrary;
using Csrs.Stage2.Common;
using Microsoft.Practices.Prism.Interactivity;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        public static EnforcedBoundaryConditionsModel GetEnforcedBoundaryConditionsModel()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").EnforcedBoundaryConditionsModel;
        }

        public static EnforcedBoundaryConditionsDataModel GetEnforcedBoundaryConditionsModelsForActive_FEModel()
        {
            var model = GetActivatedFEModel();
            EnforcedBoundaryConditionsDataModel returnObj = null;
            // The lookup only evaluates model.ModelId, so it fails before the null check below
            // when there is no active model.
            if (GetEnforcedBoundaryConditionsModel().EBC.Count > 0 && GetEnforcedBoundaryConditionsModel().EBC.Any(x => x.ActiveModelId == (int)model.ModelId))
            {
                // Only the first record is used if several share the same model id.
                returnObj = GetEnforcedBoundaryConditionsModel().EBC.Where(x => x.ActiveModelId == (int)model.ModelId).First();
            }
            // When no record exists for the active model, an empty one is created and added to the
            // shared root, so later calls return that same instance.
            if (GetEnforcedBoundaryConditionsModel().EBC.Count <= 0 || returnObj == null)
            {
                if (model != null)
                {
                    returnObj = new EnforcedBoundaryConditionsDataModel();
                    returnObj.ActiveModelId = (int)model.ModelId;
                    CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").EnforcedBoundaryConditionsModel.EBC.Add(returnObj);
                }
            }
            return returnObj;
        }

        /// <summary>
        /// Retrives the properties of a frame based on the model type
        /// </summary>
        /// <returns>A list of frame properties</returns>
        public static List<FramePropertyDataModel> GetFramePropertiesDataModelsForActive_FEModel()
        {
            //get the properties of the frame if it exists for the current model
            FramePropertyModel vc = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FramePropertyModel; ;

            int loadID = 0;

            // Fine mesh models read the frame properties stored against their parent model, so
            // both share one property set.
            if (GetActivatedFEModel().ModelInfo.ModelType == ModelType.FineMesh)
            {
                FEDataModel parentModel = GetActivatedFEModel().ParentModel as FEDataModel;
                loadID = (int)parentModel.ModelId;
            }
            else
            {
                loadID = (int)GetActivatedFEModel().ModelId;
            }

            // Sorted by FramePropertyID so callers get a stable order.
            return vc.FrameProperties.Where(x => x.ActiveModelId == loadID).OrderBy(frm => frm.FramePropertyID).ToList();

        }

        /// <summary>
        /// gets the boundary conditions model
        /// </summary>
        /// <returns></returns>

        public static BoundaryConditionsModel GetBoundaryConditionsModel()
        {
            return ((Root)CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")).BoundaryConditionsModel;
        }

        /// <summary>
        /// Returns the list of available blockheads for a give model
        /// </summary>
        /// <returns>collection of int</returns>
        public static IEnumerable<int> DetermineBHDFrames()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var project = ModelManager.GetProjectModel(root);
            var bhdInformationModel = ModelManager.GetBhdInformationsModel(root);

            var frames = new List<int>();
            // The && binds tighter than the ||, so the hull type check applies only to bulkers;
            // tankers and ORE carriers take the first list whatever their hull type.
            if (project.ShipType == ShipType.DHOT ||
                project.ShipType == ShipType.ORE ||
                project.ShipType == ShipType.BulkCarrier &&
                (project.HullType == HullType.SingleSkin || project.HullType == HullType.DoubleHull))
            {
                frames = bhdInformationModel.BHD_DHOT_df_Info.Select(bhdInfo => (int)bhdInfo.frameNo).ToList();
            }
            else
            {
                frames = bhdInformationModel.BH_df_Info.Select(bhdInfo => (int)bhdInfo.frameNo).ToList();
            }

            // Assumes FrameNumbers is non-empty and ordered ascending, with the first entry the
            // lowest frame and the last the highest; an empty list throws here. For example,
            // frames 20 to 80 keep a bulkhead at 50 and drop one at 90.
            int minFrameNumber = ModelManager.GetLoadDataExchangeViewModel().FrameNumbers.First();
            int maxFrameNumber = ModelManager.GetLoadDataExchangeViewModel().FrameNumbers.Last();

            return frames.Where(frames1 => frames1 >= minFrameNumber && frames1 <= maxFrameNumber).ToList();
        }

        #region Solution Editor

        public static SolutionModel GetSolutionModel()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").SolutionModel;
        }

        public static List<SolutionDataModel> GetSolutionDataModelsForActive_FEModel()
        {
            var model = ModelManager.GetSolutionModel();

            // Returns only the solutions whose parent is the active model; the result is a new
            // list, so adding to it does not change the stored collection.
            return model.SolutionDataModels.
                                  Where(x => x.ParentModelID == (int)GetActivatedFEModel().ModelId).
                                  ToList();
        }


        #endregion

        /// <summary>
        /// Returns a colour code for a load pattern: 0 when nothing matches, otherwise 1 to 3 as
        /// set below.
        /// </summary>
        public static int DetermineColor(LoadPattern lp)
        {
            int dmxvm = 0;
            var ship = ModelManager.GetProjectModel();

            // Only double hull bulkers are coded from tank loading; every other ship type is coded
            // from the design condition of each cargo hold.
            if (ship.ShipType == ShipType.BulkCarrier && ship.HullType == HullType.DoubleHull)
            {
                // Double Hull - Bulker
                foreach (LDCSCargoTanks ct in lp.CargoTanks)
                {
                    // Any loaded cargo or ballast tank gives code 1; with no loaded tank the code
                    // stays 0. No other code is produced on this path.
                    if (ct.Status.IsLoaded)
                        dmxvm = 1;
                }

                foreach (LDCSBallastTanks bt in lp.BallastTanks)
                {
                    if (bt.Status.IsLoaded)
                        dmxvm = 1;
                }
            }
            else
            {
                // Single Hull - Tanker n Bulker
                bool first = false;
                // Holds with an unrecognised condition leave the code at 0 and do not set the
                // first-match flag, so a later hold can still decide it.
                foreach (LDCSCargoHolds ch in lp.CargoHolds)
                {
                    // Holds whose design condition name is "0" are skipped and never set the code.
                    if (ch.DesignCondition.Name.ToString() != "0")
                    {
                        // Only the first hold with a recognised design condition sets the code: 1
                        // for these partial or alternate partial conditions, 2 for full, 3 for
                        // ballast. Later holds are ignored once one has matched.
                        if (ch.DesignCondition.Name.ToString() == CargoMassHoldDD.MH ||
                            (ch.DesignCondition.Name.ToString() == CargoMassHoldDD.BC_FORMULA2p &&
                            lp.MSC.Name == "ALTLoad Partial") ||
                            ch.DesignCondition.Name.ToString() == CargoMassHoldDD.BC_FORMULA1 ||
                            ch.DesignCondition.Name.ToString() == CargoMassHoldDD.MHD)
                        {
                            //mh and altload partial
                            if (!first)
                            {
                                dmxvm = 1;
                                first = true;
                            }
                        }
                        else if (ch.DesignCondition.Name.ToString() == CargoMassHoldDD.MFULL ||
                            (ch.DesignCondition.Name.ToString() == CargoMassHoldDD.BC_FORMULA2f &&
                            lp.MSC.Name == "ALTLoad Full") || ch.DesignCondition.Name.ToString() == CargoMassHoldDD.HALF_MH)
                        {
                            if (!first)
                            {
                                dmxvm = 2;
                                first = true;
                            }
                        }
                        else if (ch.DesignCondition.Name.ToString() == CargoMassHoldDD.BALLAST)
                        {
                            if (!first)
                            {
                                dmxvm = 3;
                                first = true;
                            }
                        }
                    }
                }
            }

            return dmxvm;
        }


        public static int DetermineColorByLoadCaseId(int LoadCaseId)
        {

            int color = 0;

            var lc = GetActiveLoading().LoadCases.Where(x => x.LoadCaseID == LoadCaseId).FirstOrDefault();

            LoadPattern selectedLoadPattern = null;
            LoadPattern selectedLoadPattern1 = null;

            if (lc != null)
            {
                if (GetActiveLoading().LoadPatterns != null)
                {
                    // Pattern1 is looked up in LoadPatterns and Pattern2 in LoadPatterns2; the two
                    // lists are searched separately.
                    selectedLoadPattern = GetActiveLoading().LoadPatterns.Where(x => x.LoadPatternId == lc.Pattern1).FirstOrDefault();
                }

                if (GetActiveLoading().LoadPatterns2 != null)
                {
                    selectedLoadPattern1 = GetActiveLoading().LoadPatterns2.Where(x => x.LoadPatternId == lc.Pattern2).FirstOrDefault();
                }

                // The first pattern takes precedence; the second is used only when the first is
                // not found. Returns 0 when the load case or both patterns are missing.
                if (selectedLoadPattern != null)
                {
                    color = DetermineColor(selectedLoadPattern);
                }
                else if (selectedLoadPattern1 != null)
                {
                    color = DetermineColor(selectedLoadPattern1);
                }
            }
            return color;
        }
    }
}
