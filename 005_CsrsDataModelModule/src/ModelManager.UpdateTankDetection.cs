/*
 * Recomputes the draft window of one tank detection entry, found in the shared TankDetectionModel
 * singleton by model and compartment. The entry's detected lower and upper ship drafts become its
 * min, max and average, and it gets its search group. The detected range is then compared with the
 * FE model's min and max drafts, which clears it, clamps it or flags the entry abnormal.
 * Compartments of Tank type end unflagged, and missing draft values make the entry editable.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows.Media.Media3D;

namespace Csrs.DataModelModule
{
	public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
	{
		public static void UpdateTankDetection(int iModelID, int iCompID)
		{
			var aIDInfo = new TankDetectionState();
			aIDInfo.iModelID = iModelID;
			aIDInfo.iCompID = iCompID;
			var tankDetectionModel = TankDetectionModel.Instance;
			var foeDataModel = GetFEDataModel(aIDInfo.iModelID);
			// With no FE data model both bounds are 0, so an entry with positive drafts falls into
			// the no-overlap branch and is cleared.
			var lowerTank = foeDataModel != null ? foeDataModel.MinDraft.Value : 0f;
			var upperTank = foeDataModel != null ? foeDataModel.MaxDraft.Value : 0f;
			if (tankDetectionModel == null || tankDetectionModel.TankDefinitions == null) return;

			aIDInfo._tank = tankDetectionModel.TankDefinitions.FirstOrDefault(aIDInfo.MatchesModelAndCompartment);
   
			if (aIDInfo._tank != null)
			{
				// Midpoint of the detected drafts, e.g. 4 and 8 give 6; the branches below may
				// overwrite it.
				aIDInfo._tank.AverageDraft.Value = (aIDInfo._tank.LowerTankDetectShipDraft.Value + aIDInfo._tank.UpperTankDetectShipDraft.Value) / 2;
      
				aIDInfo._tank.MinDraft.Value = aIDInfo._tank.LowerTankDetectShipDraft.Value;

				aIDInfo._tank.MaxDraft.Value = aIDInfo._tank.UpperTankDetectShipDraft.Value;

				// The model ID must be a key in SearchGroups and a matching group must exist,
				// since First throws on an empty sequence.
				aIDInfo._tank.SearchGroup = tankDetectionModel.SearchGroups[aIDInfo.iModelID].Where(aIDInfo.MatchesSearchGroup).First();

				aIDInfo._tank.DraftPoints.Value = aIDInfo._tank.SearchGroup.SearchGroup_Detail.Count;

				aIDInfo._tank.TankType.Value = aIDInfo._tank.SearchGroup.TankType;
     
				// The whole detected range lies below the FE minimum or above the FE maximum, so
				// there is no overlap and the window is cleared.
				if (aIDInfo._tank.UpperTankDetectShipDraft.Value < lowerTank && aIDInfo._tank.LowerTankDetectShipDraft.Value < lowerTank || aIDInfo._tank.LowerTankDetectShipDraft.Value > upperTank && aIDInfo._tank.UpperTankDetectShipDraft.Value > upperTank)
				{
					aIDInfo._tank.Lower2LowerTank = false;
					aIDInfo._tank.Upper2UpperTank = false;
					aIDInfo._tank.AbnormalPoint = false;
					aIDInfo._tank.IsAbnormal = true;
					aIDInfo._tank.NormalPoint = false;
					aIDInfo._tank.MinDraft.Value = null;
					aIDInfo._tank.MaxDraft.Value = null;
					aIDInfo._tank.AverageDraft.Value = null;

				}
				else if (aIDInfo._tank.LowerTankDetectShipDraft.Value < lowerTank && lowerTank < aIDInfo._tank.UpperTankDetectShipDraft.Value && aIDInfo._tank.UpperTankDetectShipDraft.Value < upperTank)
				{
					// The gap is measured in thousandths: with a minimum of 5.0 and a detected
					// lower of 4.98 it is 20, above the tolerance of 10, so the minimum is clamped
					// to 5.0.
					var description = Math.Abs(lowerTank - aIDInfo._tank.LowerTankDetectShipDraft.Value.Value) * 1000;

					if (description > 10)
					{
						aIDInfo._tank.IsAbnormal = true;
						aIDInfo._tank.MinDraft.Value = lowerTank;
						aIDInfo._tank.AverageDraft.Value = (aIDInfo._tank.MinDraft.Value + aIDInfo._tank.MaxDraft.Value) / 2;


					}


				}
				else if (aIDInfo._tank.UpperTankDetectShipDraft.Value > upperTank && aIDInfo._tank.LowerTankDetectShipDraft.Value < upperTank && aIDInfo._tank.LowerTankDetectShipDraft.Value > lowerTank)
				{
					// Mirrors the lower case: only a gap above 10 thousandths clamps the maximum
					// to the FE bound.
					var extra = Math.Abs(upperTank - aIDInfo._tank.UpperTankDetectShipDraft.Value.Value) * 1000;

					if (extra > 10)
					{
						aIDInfo._tank.IsAbnormal = true;
						aIDInfo._tank.MaxDraft.Value = upperTank;
						aIDInfo._tank.AverageDraft.Value = (aIDInfo._tank.MinDraft.Value + aIDInfo._tank.MaxDraft.Value) / 2;

					}
				}
				else if (aIDInfo._tank.LowerTankDetectShipDraft.Value < lowerTank && aIDInfo._tank.UpperTankDetectShipDraft.Value > upperTank)
				{
					// The detected range spans both FE bounds, so both ends are clamped with no
					// tolerance check.
					aIDInfo._tank.MinDraft.Value = (double?)lowerTank;
    
					aIDInfo._tank.MaxDraft.Value = (double?)upperTank;

					aIDInfo._tank.AverageDraft.Value = (aIDInfo._tank.MinDraft.Value + aIDInfo._tank.MaxDraft.Value) / 2;

					aIDInfo._tank.IsAbnormal = true;

				}
				else
				{
					// Covers every other case, including ranges inside the bounds or touching them
					// exactly.
					aIDInfo._tank.IsAbnormal = false;
				}


				if (aIDInfo._tank.CompartmentTankType == CompartmentTankType.Tank)
				{
					aIDInfo._tank.IsAbnormal = false;//If tank ,the isAbnormal==false;
				}

				// AllowEdit is only ever set to true here, never back to false.
				if (!aIDInfo._tank.LowerTankDetectShipDraft.Value.HasValue
					|| !aIDInfo._tank.UpperTankDetectShipDraft.Value.HasValue
					|| !aIDInfo._tank.MeasuredMinDraft.Value.HasValue
					|| !aIDInfo._tank.MeasuredMaxDraft.Value.HasValue)
				{
					aIDInfo._tank.AllowEdit = true;
				}

			}

		}



	}
}
