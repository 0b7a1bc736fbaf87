/*
 * Computes average plate thickness and yield stress values for the hull-girder ultimate-strength
 * elements (stiffeners, stiffened plates and hard corners) and writes them back onto the element
 * models. Each path copies the distance, width and thickness of the element's plate details into
 * parallel lists and passes them to HelperEll, first for the average thickness and then for the
 * yield value, which needs that average. Yield results are rounded to two decimals and reported on
 * the status bar. A net-thickness lookup from local scantling results and a Y-Z distance helper
 * are also included.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength 
    {
		/// <summary>
		/// The section model must hold exactly one stiffener property with this element's
		/// StiffenerPropertyId, because its material supplies the steel yield stress.
		/// </summary>
		private void ThicknessAndRehAforStiffener(OrdStiffElementModel _stiffEle)
        {
			List<double> aList = new List<double>();
			List<double> bList = new List<double>();
			List<double> tfList = new List<double>();
			// Equals the length of each list; the HelperEll routines take it as a separate
			// argument.
			int totalCOunt = 0;
			foreach ( PlateDetails p in _stiffEle.PlateDetails )
			{
				aList.Add(p.Distance);
				bList.Add(p.PlateWidth );
				tfList.Add((double)p.Thickness);
				totalCOunt++;
			}

			// Must run before the RehA line, which reads AvgThicknessValue back as its thickness
			// input.
			_stiffEle.AvgThicknessValue = HelperEll.GetStiffenedPlateAverageThickness(aList,bList,totalCOunt);
			_stiffEle.RehAValue = Math.Round(HelperEll.GetRehA(tfList, aList, bList, (double)_stiffEle.AvgThicknessValue, totalCOunt),2);

			var opSteelProperty = m_sectionModel.StiffenerProperty.SingleOrDefault( o => o.StiffenerPropertyId == _stiffEle.StiffenerPropertyId );
			double steelYieldStressValue = (double)HelperEll.GetMaterialProperty((int)opSteelProperty.MaterialId).YieldStress;
			// Combines the rounded plate RehA with the stiffener steel yield stress, using the
			// stiffener and plate areas.
			_stiffEle.ReHc = Math.Round( HelperEll.GetReHc_Stiffener((double)_stiffEle.RehAValue, steelYieldStressValue, (double)_stiffEle.StiffenerArea, (double)_stiffEle.PlateArea), 2);

			HelperEll.ShowStatusBarMessage(string.Format("AverageThickness :{0}, Rehp: {1}, RehA: {2}", _stiffEle.AvgThicknessValue, _stiffEle.RehAValue, _stiffEle.ReHc), EnumCategory.Calculation, EnumPriority.Normal);
		}


		private void ThicknessAndRehAforStiffPlate(StiffPlateElementModel stiffPl)
		{
			List<double> aList = new List<double>();
			List<double> bList = new List<double>();
			List<double> tfList = new List<double>();
			int totalCOunt = 0;
			foreach (PlateDetails p in stiffPl.PlateDetails)
			{
				aList.Add(p.Distance);
				bList.Add(p.PlateWidth);
				tfList.Add((double)p.Thickness);
				totalCOunt++;
			}

			stiffPl.AvgThicknessValue = HelperEll.GetStiffenedPlateAverageThickness(aList, bList, totalCOunt);
			stiffPl.RehAValue = Math.Round(HelperEll.GetRehA(tfList, aList, bList, (double)stiffPl.AvgThicknessValue, totalCOunt), 2);
			// A stiffened plate has no separate stiffener material, so its ReHc is just the plate
			// RehA.
			stiffPl.ReHc = (double)stiffPl.RehAValue;

			HelperEll.ShowStatusBarMessage(string.Format("AverageThickness :{0}, Rehp: {1}, RehA: {2}", stiffPl.AvgThicknessValue, stiffPl.RehAValue, stiffPl.ReHc), EnumCategory.Calculation, EnumPriority.Normal);
		}

		/// <summary>
		/// The number of plate-region keys decides how many of the three plate groups are
		/// evaluated; for example, with two keys only groups 1 and 2 are computed.
		/// </summary>
		private void ThicknessAndRehAforHardCorner(HardCornerElement _hc)
        {
			List<string> assosiatedStrakeID = _hc.PlateRegionPlates.Keys.ToList();


			double _averageThicknessValue = 0, _RehpValue = 0;
			if ( assosiatedStrakeID.Count > 0)
            {
				ThicknessAndRehAForHc( _hc.PlateDetails1, out _averageThicknessValue, out _RehpValue);
				_hc.t1 = _averageThicknessValue;
				_hc.Rehp1 = _RehpValue;
				HelperEll.ShowStatusBarMessage(string.Format("AverageThickness :{0}, Rehp: {1}", _hc.t1, _hc.Rehp1), EnumCategory.Calculation, EnumPriority.Normal);
			}

			// Group 2 is also computed when there is a single region whose only plate list has
			// exactly six entries.
			if (assosiatedStrakeID.Count > 1 ||( _hc.PlateRegionPlates.Keys.Count == 1 && _hc.PlateRegionPlates.Values.Count == 1 && _hc.PlateRegionPlates.Values.ElementAt(0).Count == 6 ))
			{
				_averageThicknessValue = 0;
				_RehpValue = 0;
				ThicknessAndRehAForHc( _hc.PlateDetails2, out _averageThicknessValue, out _RehpValue);
				_hc.t2 = _averageThicknessValue;
				_hc.Rehp2 = _RehpValue;
				HelperEll.ShowStatusBarMessage(string.Format("AverageThickness2 :{0}, Rehp2: {1}", _hc.t2, _hc.Rehp2), EnumCategory.Calculation, EnumPriority.Normal);
			}

			if (assosiatedStrakeID.Count > 2)
			{
				_averageThicknessValue = 0;
				_RehpValue = 0;
				ThicknessAndRehAForHc(_hc.PlateDetails3, out _averageThicknessValue, out _RehpValue);
				_hc.t3 = _averageThicknessValue;
				_hc.Rehp3 = _RehpValue;
				HelperEll.ShowStatusBarMessage(string.Format("AverageThickness3 :{0}, Rehp3: {1}", _hc.t3, _hc.Rehp3), EnumCategory.Calculation, EnumPriority.Normal);
			}

			// All three Rehp and Area values are used here; any group skipped above keeps whatever
			// t and Rehp values the element already held.
			double rehA_average = Math.Round( HelperEll.GetRehA_HardCorner((double)_hc.Rehp1, (double)_hc.Rehp2, (double)_hc.Rehp3, (double)_hc.Area1, (double)_hc.Area2, (double)_hc.Area3) , 2);
			_hc.RehA.Value = rehA_average;
			HelperEll.ShowStatusBarMessage(string.Format("RehA :{0}", _hc.RehA), EnumCategory.Calculation, EnumPriority.Normal);

		}



		/// <summary>
		/// The out values are zeroed first, so they always have a value when the method returns.
		/// </summary>
		private void ThicknessAndRehAForHc(List<PlateDetails> plateDetailsList, out double thickness, out double rehp)
		{

			List<double> aList = new List<double>();
			List<double> bList = new List<double>();
			List<double> tfList = new List<double>();
			int totalCOunt = 0;
			thickness = 0;
			rehp = 0;
			foreach (PlateDetails p in plateDetailsList)
			{
				aList.Add(p.Distance);
				bList.Add(p.PlateWidth);
				tfList.Add((double)p.Thickness);
				totalCOunt++;
			}

			thickness = HelperEll.GetStiffenedPlateAverageThickness(aList, bList, totalCOunt);
			rehp = Math.Round(HelperEll.GetRehA(tfList, aList, bList, thickness, totalCOunt), 2);
		}


		/// <summary>
		/// Only the first attached strake is used; the method returns 0 after a status message when
		/// no strake or output model is found.
		/// </summary>
		private double Thickness_tn50(int eppid)
		{
			List<int> attachedStrakeID = HGUltimateHelper.GetStrakeIDForHCStiffPlComb(m_queryAPI, (int)(m_sectionModel.SectionID), eppid);

			double tnet_n50 = 0;
			if (attachedStrakeID.Count > 0)
			{
				LSStrake lSstrake1 = m_localScantlingResults.LSStrake.SingleOrDefault(p => p.StrakeId == attachedStrakeID[0]);
				if (lSstrake1 == null)
				{
					HelperEll.ShowStatusBarMessage("HG Ultimate Exception - Output Strake model missing", EnumCategory.Exception, EnumPriority.High);
				}
				else
				{
					// Net thickness less half the first corrosion addition; for example, tnet 12
					// and tCorr1 3 give 10.5.
					tnet_n50 = (double)lSstrake1.tnet - 0.5 * (double)lSstrake1.tCorr1;
				}
			}
			else
			{
				HelperEll.ShowStatusBarMessage("Exception - Strake not found", EnumCategory.Exception, EnumPriority.High);
			}

			return tnet_n50;
		}

		/// <summary>
		/// Straight-line distance in the Y-Z plane; for example, (0,0) to (3,4) gives sqrt(16+9) =
		/// 5.
		/// </summary>
		private double FindDistance(double startY, double startZ, double endY, double endZ)
        {
			double distance = 0;
			List<double> distancePow = new List<double>();
			distancePow.Add(Math.Pow(endZ - startZ, 2));
			distancePow.Add(Math.Pow(endY - startY, 2));

			distance = Math.Sqrt(distancePow.Sum());
			return distance;
		}
		

	}
}
