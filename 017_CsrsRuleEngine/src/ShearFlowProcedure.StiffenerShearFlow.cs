/*
 * Computes three shear flow values for every stiffener on each shear element and stores them on
 * the stiffener's local scantling record. Shared state supplies the inputs: the elements in
 * m_shearElements, stiffener positions and section properties from m_sectionModel, the target
 * records in m_localScantling, and the formulas in m_shearFlowFormula. For each stiffener,
 * StiffenersDeterminateSF sums the contribution of the stiffeners nearer the element's start node.
 * That sum then feeds three CalcTotalShearFlow calls, which give the values excluding the
 * stiffener, the mean, and including it.
 */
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

			foreach (var element in this.m_shearElements)
			{
				// A centreline element uses half its thickness as the initial value, so a
				// thickness of 20 gives 10.
				var initShearFlow = element.IsCLElement ? element.Thickness.Value / 2 : element.Thickness.Value;
				var idList = element.StiffenerList;
				if (idList == null || idList.Count == 0)
				{
					continue;
				}

				// Stiffeners listed on the element but absent from the section model are dropped
				// here.
				var stiffs = this.m_sectionModel.StiffenersList.FindAll(i => element.StiffenerList.Contains(i.StiffenerID.Value));
				foreach (var stiffener in stiffs)
				{
					// A stiffener with no matching local scantling record gets no values and no
					// log line.
					LSStiffener local = this.m_localScantling.LSStiffeners.FirstOrDefault(i => i.StiffenerID.Value == stiffener.StiffenerID.Value);
					if (local != null)
					{
						var total = 0.0;
						// sJ is the straight distance from the element's start node to this
						// stiffener, used as the integration length.
						var sJ = this.m_shearFlowFormula.CalcLengthofElement(element.StartNode.NodeY.Value, element.StartNode.NodeZ.Value, stiffener.StiffenerY.Value, stiffener.StiffenerZ.Value);
						// The comparison is strictly less than, so the current stiffener and any
						// stiffener at the same distance are left out of the running total.
						var localStiffener = stiffs.FindAll(i => this.m_shearFlowFormula.CalcLengthofElement(element.StartNode.NodeY.Value, element.StartNode.NodeZ.Value, i.StiffenerY.Value, i.StiffenerZ.Value) < sJ);
						if (localStiffener != null)
						{
							total = this.StiffenersDeterminateSF(localStiffener);
						}

						// Coordinates and lengths are divided by 1000 before the formula; this
						// first value leaves out the current stiffener's own determinate flow.
						local.SetDeckShearFlowWithoutStiffener(this.m_shearFlowFormula.CalcTotalShearFlow(element.StartNode.NodeZ.Value / 1000, element.EndNode.NodeZ.Value / 1000, element.Length.Value / 1000, this.m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value, this.m_sectionModel.LongShearFlowModel.SectionMI.Value, initShearFlow / 1000, sJ / 1000, element.StartNodeDSF.Value, total));
						// Half the stiffener's flow is added for the mean and the other half for
						// the full value. For example, a nearer total of 5 and a flow of 8 give 5,
						// 9 and 13.
						total = total + (local.DeterminateShearFlow / 2);
						// Only the mean adds the element's indeterminate shear flow to the
						// start-node value.
						local.SetMeanShearFlow(this.m_shearFlowFormula.CalcTotalShearFlow(element.StartNode.NodeZ.Value / 1000, element.EndNode.NodeZ.Value / 1000, element.Length.Value / 1000, this.m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value, this.m_sectionModel.LongShearFlowModel.SectionMI.Value, initShearFlow / 1000, sJ / 1000, element.StartNodeDSF.Value + element.IndeterminateShearFlow.Value, total));
						total = total + (local.DeterminateShearFlow / 2);
						local.SetDeckShearFlowWithStiffener(this.m_shearFlowFormula.CalcTotalShearFlow(element.StartNode.NodeZ.Value / 1000, element.EndNode.NodeZ.Value / 1000, element.Length.Value / 1000, this.m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value, this.m_sectionModel.LongShearFlowModel.SectionMI.Value, initShearFlow / 1000, sJ / 1000, element.StartNodeDSF.Value, total));

						// A stiffener at Y equal to zero has all three stored values doubled after
						// they are computed.
						if (stiffener.StiffenerY.Value == 0)
						{
							local.SetDeckShearFlowWithoutStiffener(2 * local.DSFExcludingStfnr);
							local.SetMeanShearFlow(2 * local.MeanShearFlow);
							local.SetDeckShearFlowWithStiffener(2 * local.DSFWithStfnr);
						}

						// The logged totals add the element's indeterminate shear flow, and every
						// logged value is divided by 1000.
						new Debugger.Debugger().ModelerLog(string.Format("StiffenerId :{0},StiffenerY : {1},StiffenerZ : {2},DSFWithoutCurrentStfnr : {3} ,DSFWithCurrentStfnr : {4},MeanSf : {5}, TotalWithoutCurrentStfnr : {6} , TotalWithCurrentStfnr : {7}", stiffener.StiffenerID.Value, stiffener.StiffenerY.Value, stiffener.StiffenerZ.Value, local.DSFExcludingStfnr / 1000, local.DSFWithStfnr / 1000, local.MeanShearFlow / 1000, (local.DSFExcludingStfnr + element.IndeterminateShearFlow.Value) / 1000, (local.DSFWithStfnr + element.IndeterminateShearFlow.Value) / 1000), EnumCategory.Info, EnumPriority.Failures);
					}
				}
			}
		}
		#endregion
	}
}
