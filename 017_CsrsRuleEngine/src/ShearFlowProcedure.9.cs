namespace Csrs.RuleEngine
{
	using System.Linq;
	using Csrs.Common;
	using Csrs.Common.CommonEntities.Enumeration;
	using Csrs.DataModel;
	using Csrs.DataModel.Entities;

	/// <summary>
	/// Class which stores various Calculation of Shear flow
	/// </summary>
	public partial class ShearFlowProcedure
	{
		#region CalcShearFlowAtStiffener
		/// <summary>
		/// Calculate Shear Flow at Stiffener
		/// </summary>
		private void CalcShearFlowAtStiffener()
		{
			new Debugger.Debugger().ModelerLog("************Stiffener Shear Flow calculation**********", EnumCategory.Info, EnumPriority.Failures);

			// Elements with no stiffener ids are skipped; for the rest, every stiffener present
			// both in the section model and in the local scantling gets three flows set.
			foreach (var element in this.m_shearElements)
			{
				// Half elements carry only half of their stored shear flow into the stiffener
				// formulas.
				var initShearFlow = ElementPropertyManager.IsHalfElement(element) ? element.ShearFlow.Value / 2 : element.ShearFlow.Value;
				var idList = element.StiffenerList;
				if (idList == null || idList.Count == 0)
				{
					continue;
				}

				var stiffs = this.m_sectionModel.StiffenerPropertyList.FindAll(i => element.StiffenerList.Contains(i.StiffenerId));
				foreach (var stiffener in stiffs)
				{
					LSStiffener local = this.m_localScantling.Stiffeners.FirstOrDefault(i => i.StiffenerId == stiffener.StiffenerId);
					if (local != null)
					{
						var total = 0.0;
						var sJ = this.m_shearFlowFormula.CalculateForStiffener(element.Thickness.WithBuild.Value, element.Thickness.Average.Value, stiffener.Y.Value, stiffener.Z.Value);
						// Stiffeners whose position value is below this one's sJ count as
						// preceding it; their accumulated flow seeds the running total.
						var localStiffener = stiffs.FindAll(i => this.m_shearFlowFormula.CalculateForStiffener(element.Thickness.WithBuild.Value, element.Thickness.Average.Value, i.Y.Value, i.Z.Value) < sJ);
						if (localStiffener != null)
						{
							total = this.GetSumFSPrevious(localStiffener);
						}

						// The order of the three setters matters: each one adds half of
						// CurrentShearFlow to the total before the next call, so the flow without
						// the stiffener uses the bare total, the mean flow uses total plus one
						// half, and the flow with the stiffener uses total plus two halves.
						local.SetDeckShearFlowWithoutStiffener(this.m_shearFlowFormula.CalculateForStiffener(element.Thickness.Average.Value / 1000, element.CorrosionAddition.Average.Value / 1000, element.Length.Value / 1000, this.m_sectionModel.Spacings.MeanFrameSpacing.Value, this.m_sectionModel.Spacings.MeanDeckTransverseSpacing.Value, initShearFlow / 1000, sJ / 1000, element.Area.Value, total));
						total = total + (local.CurrentShearFlow / 2);
						// Only the mean flow includes the element's AdditionalArea.
						local.SetMeanShearFlow(this.m_shearFlowFormula.CalculateForStiffener(element.Thickness.Average.Value / 1000, element.CorrosionAddition.Average.Value / 1000, element.Length.Value / 1000, this.m_sectionModel.Spacings.MeanFrameSpacing.Value, this.m_sectionModel.Spacings.MeanDeckTransverseSpacing.Value, initShearFlow / 1000, sJ / 1000, element.Area.Value + element.AdditionalArea.Value, total));
						total = total + (local.CurrentShearFlow / 2);
						local.SetDeckShearFlowWithStiffener(this.m_shearFlowFormula.CalculateForStiffener(element.Thickness.Average.Value / 1000, element.CorrosionAddition.Average.Value / 1000, element.Length.Value / 1000, this.m_sectionModel.Spacings.MeanFrameSpacing.Value, this.m_sectionModel.Spacings.MeanDeckTransverseSpacing.Value, initShearFlow / 1000, sJ / 1000, element.Area.Value, total));

						// A stiffener at Y = 0 sits on the centreline, so all three of its flows
						// are doubled after the running total has been built.
						if (stiffener.Y.Value == 0)
						{
							local.SetDeckShearFlowWithoutStiffener(2 * local.DeckShearFlowWithoutStiffener);
							local.SetMeanShearFlow(2 * local.MeanShearFlow);
							local.SetDeckShearFlowWithStiffener(2 * local.DeckShearFlowWithStiffener);
						}

						new Debugger.Debugger().ModelerLog(string.Format("StiffenerId :{0},StiffenerY : {1},StiffenerZ : {2},DSFWithoutCurrentStfnr : {3} ,DSFWithCurrentStfnr : {4},MeanSf : {5}, TotalWithoutCurrentStfnr : {6} , TotalWithCurrentStfnr : {7}", stiffener.StiffenerId, stiffener.Y.Value, stiffener.Z.Value, local.DeckShearFlowWithoutStiffener / 1000, local.DeckShearFlowWithStiffener / 1000, local.MeanShearFlow / 1000, (local.DeckShearFlowWithoutStiffener + element.AdditionalArea.Value) / 1000, (local.DeckShearFlowWithStiffener + element.AdditionalArea.Value) / 1000), EnumCategory.Info, EnumPriority.Failures);
					}
				}
			}
		}
		#endregion
	}
}
