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
		public static void B2B80ForCargoTank(int iTankID, out double? db2orbTop, out double? db80, bool IsLoads = false)
		{
			// Both outputs stay null on every early return, so callers can tell that nothing was
			// derived from a zero result.
			db2orbTop = null;
			db80 = null;
			var lst_strakeDBTank = (DBOperations_DM.GetLongitudinalbydesigncondition());
			var lst_xxbulkDB = (DBOperations_DM.GetBulkheadFrameData());
			// Any exception is swallowed, and outputs assigned before the failure keep their
			// values.
			try
			{
				var sec = lst_strakeDBTank.Sections.Where(tmpSection => tmpSection.SectionInfo.IsCurrent).FirstOrDefault();

				if (sec == null)
					return;
				SectionModel lstSec = null;
				// Only the load-work path goes on; when IsLoads is false, lstSec stays null and
				// the method returns with both outputs null.
				if (IsLoads)
					lstSec = sec;

				if (lstSec == null)
					return;

				var BWT = lstSec.Strakes.Any(p => p.StrakeInfo.eStrakePosition == StrakeTypes.BWTP || p.StrakeInfo.eStrakePosition == StrakeTypes.BWBTM);
				var HC = lstSec.Strakes.Any(p => p.StrakeInfo.eStrakePosition == StrakeTypes.HC);
				var DB = lstSec.Strakes.Any(p => p.StrakeInfo.eStrakePosition == StrakeTypes.DBC);
				if (BWT)
				{
					var strakeid1 = new
					{
						iInrHullgeomID = lstSec.Strakes.Any(p => p.StrakeInfo.eStrakePosition == StrakeTypes.BTC) ? lstSec.Strakes.FirstOrDefault(p => p.StrakeInfo.eStrakePosition == StrakeTypes.BTC).GeometryModel.iGeomDataID : 0,
						iLBHgeomID = lstSec.Strakes.FirstOrDefault(p => p.StrakeInfo.eStrakePosition == StrakeTypes.BWTP || p.StrakeInfo.eStrakePosition == StrakeTypes.BWBTM).GeometryModel.iGeomDataID
					};
					if (strakeid1.iLBHgeomID == 0)
						return;
					if (strakeid1.iInrHullgeomID == 0)
						return;
					if (CurrentShip.ShipType == ShipType.DOUBLE_SIDE && lst_xxbulkDB.BulkheadFrame.eFrameTypeDB == BHDFrameType.TYPE_1)
					{
						// Worked example: an inner-hull top at Y 3000 and a bulkhead top at Y 1500
						// give 2 * 1500 = 3000 mm, stored as 3.0 m.
						db2orbTop = 2 * (lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeid1.iInrHullgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)) - lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeid1.iLBHgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)));
						// Node Y values are taken as millimetres, and dividing by 1000 turns them
						// into metres.
						if (db2orbTop != 0)
							db2orbTop = db2orbTop / 1000;
					}

					// With a TYPE_3 frame, only the bulkhead top counts. A bulkhead top at Y 1500
					// gives 2 * 1500 = 3000 mm, or 3.0 m.
					if (CurrentShip.ShipType == ShipType.DOUBLE_SIDE && lst_xxbulkDB.BulkheadFrame.eFrameTypeDB == BHDFrameType.TYPE_3)
					{
						db2orbTop = 2 * (lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeid1.iLBHgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)));
						if (db2orbTop != 0)
							db2orbTop = db2orbTop / 1000;
					}
					// db80 is set whatever the ship type or frame type is. With the heights above,
					// 0.8 * 1500 = 1200 mm, or 1.2 m.
					db80 = 0.8 * (lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeid1.iInrHullgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)) - lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeid1.iLBHgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)));
						
					if (db80 != 0)
					db80 = db80 / 1000;

				}
				// A hatch-coaming strake replaces the db2orbTop from the block above with twice
				// the coaming's top height, but leaves db80 as it was.
				if (HC)
				{
					var strakeidBECCHULL = new
					{
						iHCgeomID = lstSec.Strakes.Any(p => p.StrakeInfo.eStrakePosition == StrakeTypes.HC) ? lstSec.Strakes.FirstOrDefault(p => p.StrakeInfo.eStrakePosition == StrakeTypes.HC).GeometryModel.iGeomDataID : 0

					};
					if (strakeidBECCHULL.iHCgeomID == 0)
						return;
					db2orbTop = 2 * (lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeidBECCHULL.iHCgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)));
					if (db2orbTop != 0)
						db2orbTop = db2orbTop / 1000;
				}

				// When a double-bottom strake is present, this block runs last, so its results
				// replace any db2orbTop or db80 set by the earlier blocks.
				if (DB)
				{
					var strakeidDoubleBottom = new
					{
						iInrHullgeomID = lstSec.Strakes.Any(p => p.StrakeInfo.eStrakePosition == StrakeTypes.BTC) ? lstSec.Strakes.FirstOrDefault(p => p.StrakeInfo.eStrakePosition == StrakeTypes.BTC).GeometryModel.iGeomDataID : 0,
						iLBHgeomID = lstSec.Strakes.FirstOrDefault(p => p.StrakeInfo.eStrakePosition == StrakeTypes.DBC).GeometryModel.iGeomDataID
					};
					if (strakeidDoubleBottom.iInrHullgeomID == 0)
						return;
					db80 = 0.8 * (lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeidDoubleBottom.iInrHullgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)) + lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeidDoubleBottom.iLBHgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)));
					
					if (db80 != 0)
					db80 = db80 / 1000;
					db2orbTop = 2 * (lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeidDoubleBottom.iInrHullgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)) - lstSec.Geometries.SingleOrDefault(g => g.iGeomDataID == strakeidDoubleBottom.iLBHgeomID).NodesDisplay.Max(p => Convert.ToDouble(p.Node.dNodeY)));
					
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
