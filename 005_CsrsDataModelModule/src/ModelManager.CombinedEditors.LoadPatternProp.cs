/*
 * These static ModelManager helpers read per-model data from the shared "Root" object, which they
 * resolve from the framework container. The data covers enforced boundary conditions, frame
 * properties, boundary conditions, solutions and bulkhead frames, and most of it is filtered to
 * the activated FE model. The enforced-boundary-condition lookup creates and registers an entry
 * when none exists for the active model. Later calls then return that same object. For colour
 * codes, DetermineColorByLoadCaseId finds a load case's pattern in the active model's LDCS model
 * and passes it to DetermineColor, which turns tank and hold contents into a code from 0 to 3.
 */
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

using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        /// <summary>
        /// Root is resolved from the container on every call, so this always returns whatever
        /// boundary-condition model Root holds at that moment.
        /// </summary>
        public static EnforcedBoundaryConditionsModel GetEnforcedBoundaryConditionsModel()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").EnforcedBoundaryConditionsModel;
        }

        public static EnforcedBoundaryConditionsDataModel GetEnforcedBoundaryConditionsModelsForActive_FEModel()
        {
            var model = GetActivatedFEModel();
            EnforcedBoundaryConditionsDataModel returnObj = null;
            // Matching is on ModelId against the active model's id. If several entries share that
            // id, only the first in collection order is returned.
            if (GetEnforcedBoundaryConditionsModel().EBCDataModels.Count > 0 && GetEnforcedBoundaryConditionsModel().EBCDataModels.Any(x => x.ModelId == model.ModelId.Value))
            {
                returnObj = GetEnforcedBoundaryConditionsModel().EBCDataModels.Where(x => x.ModelId == model.ModelId.Value).First();
            }
            // When nothing matched, a new entry keyed by the active model id is added to Root's
            // collection, so the next call finds it instead of adding another. If the collection
            // is empty and there is no active model, nothing is created and null is returned.
            if (GetEnforcedBoundaryConditionsModel().EBCDataModels.Count <= 0 || returnObj == null)
            {
                if (model != null)
                {
                    returnObj = new EnforcedBoundaryConditionsDataModel();
                    returnObj.ModelId = model.ModelId.Value;
                    CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").EnforcedBoundaryConditionsModel.EBCDataModels.Add(returnObj);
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

            // loadID is the model id whose frame properties are returned. The properties are
            // matched through their ProjectID.
            int loadID = 0;

            // A fine model reads the frame properties of its parent model. For example, a fine
            // model under a model with id 3 gets the properties whose ProjectID is 3, while any
            // other model type uses its own id.
            if (GetActivatedFEModel().FEModelType.Value == ModelType.Fine)
            {
                FEDataModel parentModel = GetParentFEDataModel(GetActivatedFEModel(), CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"));
                loadID = (int)parentModel.ModelId;
            }
            else
            {
                loadID = (int)GetActivatedFEModel().ModelId;
            }

            // Sorted by frame number so callers get a stable order.
            return vc.FramePropertyDataModels.Where(x => x.ProjectID == loadID).OrderBy(frm => frm.FrameNumber).ToList();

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
            var project = root.ProjectModel;
            var bhdInformationModel = root.BulkheadInformationModel;

            var frames = new List<int>();
            // Because && binds tighter than ||, the hull-type test applies only to BulkCarrier.
            // DHOT and ORE always read BhdDHOTInfoColl, a BulkCarrier with a single-skin or double
            // hull does too, and a BulkCarrier with any other hull type reads BHDInfoColl.
            if (project.ShipType.Value == ShipType.DHOT ||
                project.ShipType.Value == ShipType.ORE ||
                project.ShipType.Value == ShipType.BulkCarrier &&
                (project.HullType.Value == HullType.SingleSkin || project.HullType.Value == HullType.DoubleHull))
            {
                frames = bhdInformationModel.BhdDHOTInfoColl.Select(bhdInfo => bhdInfo.FrameNumber.Value).ToList();
            }
            else
            {
                frames = bhdInformationModel.BHDInfoColl.Select(bhdInfo => bhdInfo.FrameNumber.Value).ToList();
            }

            // The frames of the active model, ordered ascending: the first entry is the lowest
            // frame and the last the highest; an empty list throws here. For example, frames 20
            // to 80 keep a bulkhead at 50 and drop one at 90.
            int minFrameNumber = GetLocalModelFrames().First();
            int maxFrameNumber = GetLocalModelFrames().Last();

            // Both bounds are inclusive, so a bulkhead on the model's first or last frame is kept.
            // The collection's order and any repeated frame numbers are carried through unchanged.
            return frames.Where(frame => frame >= minFrameNumber && frame <= maxFrameNumber).ToList();
        }

        #region Solution Editor

        public static SolutionModel GetSolutionModel()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").SolutionModel;
        }

        public static List<SolutionDataModel> GetSolutionDataModelsForActive_FEModel()
        {
            var model = ModelManager.GetSolutionModel();

            // GetActivatedFEModel is called again inside the filter for each solution. The result
            // therefore follows whichever model is active while the list is built.
            return model.SolutionDataModels.
                                  Where(x => x.ModelID == (int)GetActivatedFEModel().ModelId).
                                  ToList();
        }


        #endregion

        public static int DetermineColor(LoadPattern lp)
        {
            // The code stays 0 when no tank or hold matches any rule below.
            int dmxvm = 0;
            var ship = ModelManager.GetProjectModel();

            // For a double-hull bulk carrier, only the cargo and ballast tanks are checked, and
            // the result is 1 if any of them is filled. The cargo holds are not examined on this
            // path.
            if (ship.ShipType.Value == ShipType.BulkCarrier && ship.HullType.Value == HullType.DoubleHull)
            {
                // Double Hull - Bulker
                foreach (LDCSCargoTanks ct in lp.LstCargoTanks)
                {
                    if (ct.IsFilled.Value)
                        dmxvm = 1;
                }

                foreach (LDCSBallastTanks bt in lp.LstBallastTanks)
                {
                    if (bt.IsFilled.Value)
                        dmxvm = 1;
                }
            }
            else
            {
                // Single Hull - Tanker n Bulker
                bool first = false;
                // For every other ship type, the first hold with a recognised content decides the
                // code, and later holds are ignored. For example, holds holding BALLAST and then
                // MH give 3.
                foreach (LDCSCargoHolds ch in lp.LstCargoHolds)
                {
                    // Holds whose content is "0", or whose content matches none of the groups,
                    // leave first unset, so a later hold can still decide.
                    if (ch.MassContent.Value != "0")
                    {
                        // BC_FORMULA2p counts toward code 1 only when the selected load condition
                        // is "ALTLoad Partial". Likewise, BC_FORMULA2f counts toward code 2 only
                        // under "ALTLoad Full".
                        if (ch.MassContent.Value == CargoMassHoldDD.MH ||
                            (ch.MassContent.Value == CargoMassHoldDD.BC_FORMULA2p &&
                            lp.SelLoadCondition.Value == "ALTLoad Partial") ||
                            ch.MassContent.Value == CargoMassHoldDD.BC_FORMULA1 ||
                            ch.MassContent.Value == CargoMassHoldDD.MHD)
                        {
                            //mh and altload partial
                            if (!first)
                            {
                                dmxvm = 1;
                                first = true;
                            }
                        }
                        else if (ch.MassContent.Value == CargoMassHoldDD.MFULL ||
                            (ch.MassContent.Value == CargoMassHoldDD.BC_FORMULA2f &&
                            lp.SelLoadCondition.Value == "ALTLoad Full") || ch.MassContent.Value == CargoMassHoldDD.HALF_MH)
                        {
                            if (!first)
                            {
                                dmxvm = 2;
                                first = true;
                            }
                        }
                        else if (ch.MassContent.Value == CargoMassHoldDD.BALLAST)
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

            // The load case is the first one in the active model's LDCS model with this id. If
            // none exists, the method returns 0.
            var lc = GetLDCSModel(GetActivatedFEModel()).LoadCases.Where(x => x.LoadCaseID.Value == LoadCaseId).FirstOrDefault();

            LoadPattern selectedLoadPattern = null;
            LoadPattern selectedLoadPattern1 = null;

            if (lc != null)
            {
                if (GetLDCSModel(GetActivatedFEModel()).LoadPatterns != null)
                {
                    // The case's pattern is looked up in the strength patterns and in the fatigue
                    // patterns; the two lists are searched separately.
                    selectedLoadPattern = GetLDCSModel(GetActivatedFEModel()).LoadPatterns.Where(x => x.LoadPatternID.Value == lc.LoadPatternID.Value).FirstOrDefault();
                }

                if (GetLDCSModel(GetActivatedFEModel()).FatigueLoadPatterns != null)
                {
                    selectedLoadPattern1 = GetLDCSModel(GetActivatedFEModel()).FatigueLoadPatterns.Where(x => x.LoadPatternID.Value == lc.LoadPatternID.Value).FirstOrDefault();
                }

                // When both lists hold a pattern with the case's LoadPatternID, the strength
                // pattern is used and the fatigue one is ignored.
                if (selectedLoadPattern != null)
                {
                    color = DetermineColor(selectedLoadPattern);
                }
                else if (selectedLoadPattern1 != null)
                {
                    color = DetermineColor(selectedLoadPattern1);
                }
            }
            // This is 0 when the load case is missing or neither pattern list holds its pattern.
            return color;
        }
    }
}
