/*
 * Validates the hull girder loads input in a fixed order and returns the message for the first
 * check that fails. It also ensures there is a hull girder load item for the active loading
 * condition. ValidateEverything checks, in turn, the model boundary and analysis settings, the
 * load items, tank selection, usage data for the ship type, loading combinations, damage settings
 * and boundary condition coordinates, and finally each loading combination. An empty result means
 * every check passed. InitializeActiveHullGirderLoadItem reuses the item whose Id matches the
 * active loading condition's Id, or creates one, so the collection gains at most one item per
 * call.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Csrs.LoadsModule;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.ViewModels;
using Csrs.DataModel;
using Csrs.LDCSDataAccessWrapper;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// View Model for Hull Girder Loads
    /// </summary>
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        /// <summary>
        /// The branches form one chain, so a later check runs only if every earlier one passed; an
        /// empty selected tank list returns GHL0003 without reaching the loading combination
        /// checks.
        /// </summary>
        private string ValidateEverything()
        {
            // This stays empty unless the final per-combination check writes into it through the
            // ref parameter, and its value is the result when everything passes.
            string hullGirderLoadsValidationMessage = string.Empty;

            if (!GetModellerInputXML().HasBoundary())
            {
                return Resources.GetMessage("GHT0002");
            }
            else if (GetModellerInputXML().GetLDCSAnalysisType() == LDCSAnalysisType.PrimaryMemberOptions || GetModellerInputXML().GetModellerGeometry().GetFrameUnitsOfMeasurement().Count <= 0)
            {
                // Reached when the analysis type is PrimaryMemberOptions or the modeller geometry
                // has no frame units of measurement.
                return Resources.GetMessage("GHT0001");
            }
            else if (!CheckIfHullGirderLoadItemsAreValid())
            {
                return Resources.GetMessage("GHL0001");
            }
            else if (!CheckIfAllHullGirderLoadItemsHaveBoundaryConditions())
            {
                return Resources.GetMessage("GHL0002");
            }
            else if (GetSelectedTanksList() == null || GetSelectedTanksList().Count <= 0)
            {
                return Resources.GetMessage("GHL0003");
            }
            else if (GetAllSelectedTanks().Where(x => x.IsSelected).ToList().Count <= 0)
            {
                return Resources.GetMessage("GHL0004");
            }
            else if (((GetDesignTypes().selectedDesignType.ToShipType() == ShipType.Tanker))
                && (GetDHOTUsageInfo() == null || GetDHOTUsageInfo().Count <= 0))
            {
                // A tanker design needs DHOT usage info.
                return Resources.GetMessage("GHT0006");
            }
            else if (((GetDesignTypes().selectedDesignType == ShipType.Single_Side)
                || (GetDesignTypes().selectedDesignType == ShipType.Double_Side))
                && (GetBulkheadUsageInfo() == null || GetBulkheadUsageInfo().Count <= 0))
            {
                // Single and double side designs need bulkhead usage info; this shares the GHT0006
                // message with the tanker case.
                return Resources.GetMessage("GHT0006");
            }
            else if (!GetLoadingCombination().IsLoadingCombinationCalculated())
            {
                return Resources.GetMessage("GHL0008");
            }
            else if (GetHullGirderDesignDamageSetting() == null)
            {
                return Resources.GetMessage("GHL0006");
            }
            else if (GetBoundaryConditionDataModel() == null || GetAllBoundaryConditions(GetBoundaryConditionDataModel()) == null || GetAllBoundaryConditions(GetBoundaryConditionDataModel()).Count <= 0)
            {

                return Resources.GetMessage("GHT0010");
            }
            else if (GetAllBoundaryConditions(GetBoundaryConditionDataModel()).Where(x => x.BoundaryConditionData_Y_Mm == null).ToList().Count > 0 || GetAllBoundaryConditions(GetBoundaryConditionDataModel()).Where(x => x.BoundaryConditionData_Z_Mm == null).ToList().Count > 0)
            {
                // Fails if any boundary condition lacks a Y or a Z value in mm.
                return Resources.GetMessage("GHT0011");
            }
            else
            {
                // The text filled in by the combination check is inserted into the GHL0005
                // message.
                if (!CheckEachLoadingCombinationValid(this, ref hullGirderLoadsValidationMessage))
                    return string.Format(Resources.GetMessage("GHL0005"), hullGirderLoadsValidationMessage);
            }

            return hullGirderLoadsValidationMessage;

        }

        private void InitializeActiveHullGirderLoadItem()
        {
            // FirstOrDefault gives null when no item matches, and the block below then creates
            // one.
            ActiveHullGirderLoadItem = GetHullGirderLoadItemCollectionList().Where(item => item.Id == GetActiveLoadingCondition().Id).FirstOrDefault();
            //If there is no HullGirderLoadItem for the ActiveLoadingCondition
            if (ActiveHullGirderLoadItem == null)
            {
                ActiveHullGirderLoadItem = new HullGirderLoadItem();

                ActiveHullGirderLoadItem.Id = GetActiveLoadingCondition().Id;
                // The new item goes into the same collection the lookup above searches.
                GetHullGirderLoadItemCollectionList().Add(ActiveHullGirderLoadItem);
            }


        }

    }
}
