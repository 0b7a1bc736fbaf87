/*
 * Validates a table of per-frame property rows against the frame table, the activated FE model's
 * watertight frames and the ship's bulkhead frames. IsValid first calls DetermineBHDFrames to fill
 * BHDFrames, and then gathers the bounds into a FrameNumberRangeFilter. Its checks run in order
 * and stop at the first failure: the table range, rows at each end, and a complete activated FE
 * model. Each failure is logged under the type name plus UniqueID, and success or RemoveError
 * clears that key. GetDependentModel returns the root's FEModel.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class FramePropertyModel : BaseItem
    {
        /// <summary>
        /// The setter passes each new collection to SetParent before it is used.
        /// </summary>
        private ObservableCollection<FramePropertyDataModel> m_FramePropertyDataModels;
        private DateTime _lastUpdateTS;        

        public FramePropertyModel()
        {
        }

        /// <summary>
        /// The clamp works the same way as on FEModel: a past time becomes now, a later time is
        /// kept.
        /// </summary>
        public override DateTime LastUpdateTS
        {
            set
            {
                this._lastUpdateTS = value;
                
                if ((DateTime.Compare(this._lastUpdateTS, DateTime.Now) < 0) && !CsrsFrameworkHelper.DisableTSDateCheck())
                    this._lastUpdateTS = DateTime.Now;
            }
            get
            {
                return this._lastUpdateTS;
            }
        }
        public ObservableCollection<FramePropertyDataModel> FramePropertyDataModels
        {
            get { return this.m_FramePropertyDataModels; }
            set
            {
                this.m_FramePropertyDataModels = value;
                SetParent(value);
            }
        }
        public bool IncludeFreeEnds{ get; set; }

        /// <summary>
        /// Null until DetermineBHDFrames runs, and that method stores a deferred Where query, so
        /// each Any, Min or Max call filters the bulkhead list again.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<int> BHDFrames { get;private set; }

        public override bool IsValid()
        {
            if (base.IsValid())
            {
                var bHDFramesRange = new FrameNumberRangeFilter();
                var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

                var feDataModel = ValidationSupportAPI.GetActivatedFEModel();

                // Appending UniqueID to the type name gives each instance its own error key.
                var fullName = UniqueID;

                var IsFrameInTable = false;
                var IsAPFrmInTable = false;

                this.DetermineBHDFrames();

                // With no bulkhead inside the watertight range, both bulkhead bounds become 0.
                bHDFramesRange.MaxBHDFrame = this.BHDFrames.Any() ? this.BHDFrames.Max() : 0;
                bHDFramesRange.MinBHDFrame = this.BHDFrames.Any() ? this.BHDFrames.Min() : 0;
                // The first and last watertight frames serve as the lower and upper limits.
                // Without an activated model or any watertight frames, both limits are 0.
                bHDFramesRange.MinFrameNumber = feDataModel != null && feDataModel.FEFrameNumbersWatertight.Any() ? feDataModel.FEFrameNumbersWatertight.First() : 0;
                bHDFramesRange.MaxFrameNumber = feDataModel != null && feDataModel.FEFrameNumbersWatertight.Any() ? feDataModel.FEFrameNumbersWatertight.Last() : 0;

                List<FramePropertyDataModel> CSRSFrameNumbersPresentInTable = new List<FramePropertyDataModel>();
                // An empty table skips this lookup, and the Count > 0 test below lets it pass the
                // range check. It then fails the end-frame check, because no row can match there.
                if (this.FramePropertyDataModels.Count > 0)
                {
                    var activeFramePropertyDataModelMinDistanceFromAP = this.FramePropertyDataModels.Min(p => p.FrameDistance);
                    var activeFramePropertyDataModelMaxDistanceFromAP = this.FramePropertyDataModels.Max(p => p.FrameDistance);
                    // The row with the smallest FrameDistance must exactly equal some frame's
                    // DistanceFromAP, and the next lookup does the same for the largest.
                    IsFrameInTable = root.FrameTableModel.FLCollection.ToList().Any(x =>
                    x.DistanceFromAP == activeFramePropertyDataModelMinDistanceFromAP);
                    IsAPFrmInTable = root.FrameTableModel.FLCollection.ToList().Any(x =>
                    x.DistanceFromAP == activeFramePropertyDataModelMaxDistanceFromAP);
                }
                // One matching end is enough; the error is raised only when neither the nearest
                // nor the farthest distance is in the frame table.
                if (!IsFrameInTable && !IsAPFrmInTable && this.FramePropertyDataModels.Count>0)
                {
                    var msg = "Default Frame Numbers are not within the Frame Table range";
                    var cpavError = new CsrsValidationError(this.GetType().Name + fullName, null, msg, (this).GetType().Name, false);

                    LogError(cpavError);
                    return false;
                }

                // Example: with watertight frames 10 to 200 and bulkheads at 30 and 180, an aft
                // row must lie in 10..30 and a fore row in 180..200, and both must be on the FE
                // model. With no bulkheads the ranges become 10..0, which is empty, and 0..200.
                var aftEndFrames = (from p in this.FramePropertyDataModels where p.FrameNumber >= bHDFramesRange.MinFrameNumber && p.FrameNumber <= bHDFramesRange.MinBHDFrame && p.IsFrameOnFEModel == true select p);
                var foreEndFrames = (from p in this.FramePropertyDataModels where p.FrameNumber <= bHDFramesRange.MaxFrameNumber && p.FrameNumber >= bHDFramesRange.MaxBHDFrame && p.IsFrameOnFEModel == true select p);
                if (!aftEndFrames.Any() || !foreEndFrames.Any())
                {
                    var msg = "Frame Properties needs to be calculated for atleast 2 Frames which are on or outside bulkhead frames";
                    var cpavError = new CsrsValidationError(this.GetType().Name + fullName, null, msg, (this).GetType().Name, false);

                    LogError(cpavError);
                    return false;
                }

                // feDataModel was already read above (as no watertight frames when it is null),
                // so this null check comes after its first use.
                if (feDataModel == null || feDataModel.ModelState != FEDataModelState.Complete)
                {
                    var msg = "Please provide " + this.GetType().Name + " details in " + this.GetType().Name + " before proceeding further";
                    var cpavError = new CsrsValidationError(this.GetType().Name + fullName, null, msg, (this).GetType().Name, false);

                    LogError(cpavError);
                    return false;
                }

                // All checks passed, so any earlier error for this instance is cleared.
                ClearSharedError(this.GetType().Name + fullName);
                return true;
            }
            return false;
        }

        public override BaseItem GetDependentModel()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.FEModel;
        }

        /// <summary>
        /// Clears the same instance-specific key that IsValid logs under.
        /// </summary>
        public void RemoveError()
        {
            var fullName = UniqueID;
            ClearSharedError(this.GetType().Name + fullName);
        }

        /// <summary>
        /// Picks the bulkhead list by ship type and keeps only the frames inside the activated
        /// model's watertight range.
        /// </summary>
        public void DetermineBHDFrames()
        {
            var bHDFramesRange = new FrameRangeFilter();
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var projectModel = root.ProjectModel;
            var bulkHeadInformation = root.BulkheadInformationModel;

            var bHDFrames = new List<int>();

            // Bulk carriers, oil tankers, and car ferries whose hull is neither DoubleHull nor
            // HybridHull read BHDInfoColl. Every other case reads BhdDHOTInfoColl.
            if (
                projectModel.GetShipType() == ShipType.BulkCarrier ||
                projectModel.GetShipType() == ShipType.OilTanker ||
                (projectModel.GetShipType() == ShipType.CarFerry 
                && projectModel.GetHullType() != HullType.DoubleHull 
                && projectModel.GetHullType() != HullType.HybridHull))
                bHDFrames = bulkHeadInformation.BHDInfoColl.Select(bhdInfo => bhdInfo.FrameNumber.Value).ToList();
            else
            {
                bHDFrames = bulkHeadInformation.BhdDHOTInfoColl.Select(bhdInfo => bhdInfo.FrameNumber.Value).ToList();
            }

            // With no activated model or no watertight frames both limits are -1, so only a
            // bulkhead at frame -1 would pass the filter.
            bHDFramesRange.MinFrameNumber = ValidationSupportAPI.GetActivatedFEModel()?.FEFrameNumbersWatertight.Any() == true ? ValidationSupportAPI.GetActivatedFEModel().FEFrameNumbersWatertight.First() : -1;
            bHDFramesRange.MaxFrameNumber = ValidationSupportAPI.GetActivatedFEModel()?.FEFrameNumbersWatertight.Any() == true ? ValidationSupportAPI.GetActivatedFEModel().FEFrameNumbersWatertight.Last() : -1;
            // Both bounds are inclusive, so a bulkhead exactly on the first or last watertight
            // frame is kept.
            this.BHDFrames = bHDFrames.Where(frm => frm >= bHDFramesRange.MinFrameNumber && frm <= bHDFramesRange.MaxFrameNumber);
        }

        /// <summary>
        /// Carries the four bounds that IsValid uses to pick the aft-end and fore-end rows.
        /// </summary>
        internal sealed class FrameNumberRangeFilter
        {
            public int MinFrameNumber;
            public int MinBHDFrame;
            public int MaxFrameNumber;
            public int MaxBHDFrame;
        }

        /// <summary>
        /// Carries the watertight frame limits used to filter bulkhead frames in
        /// DetermineBHDFrames.
        /// </summary>
        internal sealed class FrameRangeFilter
        {
            public int MinFrameNumber;
            public int MaxFrameNumber;
        }
    }
}
