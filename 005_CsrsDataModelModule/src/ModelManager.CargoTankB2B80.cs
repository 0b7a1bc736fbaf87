/*
 * Reads the active section's strakes and geometry and derives two heights for a cargo tank,
 * returned through out parameters. Which formula applies depends on the strake types present, the
 * ship type in the application context and the bulkhead frame type. Each height comes from the
 * largest Z among a geometry's display points. Results are scaled by 1/1000. Later branches
 * overwrite values set by earlier ones.
 */
using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;

namespace Csrs.DataModelModule
{
	public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
	{
		/// <summary>
		/// Both outputs start as null and are only assigned along the branches below; any exception
		/// is swallowed, leaving whatever had already been assigned.
		/// </summary>
		public static void B2B80ForCargoTank(int iTankID, out double? db2orbTop, out double? db80, bool IsLoads = false)
		{
			db2orbTop = null;
			db80 = null;
			var lst_strakeDBTank = (GetLongModelingModel());
			var lst_xxbulkDB = (GetBulkheadInformation());
			try
			{
				// Matches the active section by reference equality with ActiveSectionModel; if
				// none matches, both outputs stay null.
				var sec = lst_strakeDBTank.SectionList.Where(tmpSection => tmpSection == lst_strakeDBTank.ActiveSectionModel).FirstOrDefault();

				if (sec == null)
					return;
				SectionModel lstSec = null;
				// When IsLoads is false, lstSec stays null and the method returns with both
				// outputs null.
				if (IsLoads)
					lstSec = sec;

				if (lstSec == null)
					return;

				// The branches run in the order BWT, HC, DB, so a later matching branch replaces
				// outputs written by an earlier one.
				var BWT = lstSec.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.BWTP || p.MemberType.Value == StrakeTypes.BWBTM);
				var HC = lstSec.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.HatchCoaming);
				var DB = lstSec.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.DBC);
				if (BWT)
				{
					// An inner-hull geometry ID of 0 means no BTC strake exists; either ID being 0
					// returns early before any output is set.
					var strakeid1 = new
					{
						iInrHullgeomID = lstSec.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.BTC) ? lstSec.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.BTC).GeometryID.Value : 0,
						iLBHgeomID = lstSec.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.BWTP || p.MemberType.Value == StrakeTypes.BWBTM).GeometryID.Value
					};
					if (strakeid1.iLBHgeomID == 0)
						return;
					if (strakeid1.iInrHullgeomID == 0)
						return;
					// For example, an inner-hull top Z of 1800 and a bulkhead top Z of 1200 give 2
					// × 600 = 1200, stored as 1.2.
					if (Csrs.Common.AppContext.Current.ShipType == ShipType.DOUBLE_SIDE && lst_xxbulkDB.BHDFrameType.Value == BHDFrameType.TYPE_1)
					{
						db2orbTop = 2 * (lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeid1.iInrHullgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)) - lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeid1.iLBHgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)));
						if (db2orbTop != 0)
							db2orbTop = db2orbTop / 1000;
					}

					// TYPE_3 doubles the bulkhead geometry's top Z alone, without subtracting the
					// inner-hull height.
					if (Csrs.Common.AppContext.Current.ShipType == ShipType.DOUBLE_SIDE && lst_xxbulkDB.BHDFrameType.Value == BHDFrameType.TYPE_3)
					{
						db2orbTop = 2 * (lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeid1.iLBHgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)));
						if (db2orbTop != 0)
							db2orbTop = db2orbTop / 1000;
					}
					// This is assigned whatever the ship or frame type; the earlier example gives
					// 0.8 × 600 = 480, stored as 0.48.
					db80 = 0.8 * (lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeid1.iInrHullgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)) - lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeid1.iLBHgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)));
						
					if (db80 != 0)
					db80 = db80 / 1000;

				}
				if (HC)
				{
					var strakeidBECCHULL = new
					{
						iHCgeomID = lstSec.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.HatchCoaming) ? lstSec.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.HatchCoaming).GeometryID.Value : 0

					};
					if (strakeidBECCHULL.iHCgeomID == 0)
						return;
					// Replaces any db2orbTop from the BWT branch with twice the hatch coaming top
					// Z; db80 is left as it was.
					db2orbTop = 2 * (lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeidBECCHULL.iHCgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)));
					if (db2orbTop != 0)
						db2orbTop = db2orbTop / 1000;
				}

				if (DB)
				{
					var strakeidDoubleBottom = new
					{
						iInrHullgeomID = lstSec.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.BTC) ? lstSec.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.BTC).GeometryID.Value : 0,
						iLBHgeomID = lstSec.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.DBC).GeometryID.Value
					};
					if (strakeidDoubleBottom.iInrHullgeomID == 0)
						return;
					// Unlike the BWT branch, this adds the two heights: 1800 and 1200 give 0.8 ×
					// 3000 = 2400, stored as 2.4.
					db80 = 0.8 * (lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeidDoubleBottom.iInrHullgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)) + lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeidDoubleBottom.iLBHgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)));
					
					if (db80 != 0)
					db80 = db80 / 1000;
					// The difference form matches the BWT TYPE_1 formula, but here the lower
					// height comes from the DBC strake's geometry.
					db2orbTop = 2 * (lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeidDoubleBottom.iInrHullgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)) - lstSec.GeometryList.SingleOrDefault(g => g.GeometryID.Value == strakeidDoubleBottom.iLBHgeomID).GeometryDisplayList.Max(p => Convert.ToDouble(p.Z.Value)));
					
					if (db2orbTop != 0)
					db2orbTop = db2orbTop / 1000;
				}
			}
			catch
			{
			}
		}
	}
}
