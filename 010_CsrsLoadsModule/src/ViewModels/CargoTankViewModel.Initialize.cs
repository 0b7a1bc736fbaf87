/*
 * Initialize prepares the cargo tank view model. It fills unset model references from ProjectRoot,
 * makes sure the nested collections exist, and subscribes to item-changed events chosen by ship
 * type. It also builds string-keyed decision tables that map property names to handler delegates.
 * The two ItemChanged handlers look up the changed property name in the input-type table and call
 * the matching delegate with the row id, the property name and the source collection's name. They
 * then pass the row id through the shared HighLightSourceSideInEditMode list into a highlight
 * property. The handlers depend on the tables and collections that Initialize creates.
 */
namespace Csrs.LoadsModule.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Microsoft.Practices.Unity;
	using Csrs.Common.Base;
	using Csrs.Common.CommonEntities;
	using Csrs.Common.Command;
	using Csrs.Common.Logging;
	using Csrs.Common.StructuralObjects;
	using Csrs.DataModel.Entities;
	using Csrs.Common.CommonEntities.Enumeration;
	using Enumeration = Csrs.Common.CommonEntities.Enumeration;

	public partial class CargoTankViewModel : BaseViewModel, INotifyPropertyChanged
	{
		/// <summary>
		/// This method will initialize all the child property, collection
		/// and other object related to the program instance
		/// </summary>
		public void Initialize()
		{
			/// Set delete menu item command
			/// 
			m_deletingCommand = new BaseCommand(ExecuteDelete);

			// The ?? keeps any model already assigned, and only a null reference picks up the
			// matching ProjectRoot instance.
			CargoTankModel = CargoTankModel ?? ProjectRoot.CargoTankModel;
			BHFModel = BHFModel ?? ProjectRoot.BulkheadFrameTableModel;
			FrameTable = FrameTable ?? ProjectRoot.FrameTableModel;
			BHDInfoModel = BHDInfoModel ?? ProjectRoot.BulkheadInformationModel;
			CompInfoModel = CompInfoModel ?? ProjectRoot.CompartmentInformationModel;

			///These are for decision table
			///
			m_setMidHoldVisibilityDecisionTable = new Dictionary<string, RowIdDelegate>();
			// Both tables are created here, before the entries are added further down.
			m_setInputTypeColorDecisionTable = new Dictionary<string, RowIdPropertyNameDelegate>();

			AddResources("Csrs.Resources.BulkHeadFrameTable");
			AddResources("Csrs.Resources.CargoTankAndCargoHold");

			// The order matters: CTBCColl must exist before CHAdditional is read from it, and
			// CHAdditional before CHColl, because each line dereferences the object made by the
			// one before.
			CargoTankModel.CTDHOTColl = CargoTankModel.CTDHOTColl ?? new CargoTankDHOT();
			CargoTankModel.CTBCColl = CargoTankModel.CTBCColl ?? new CargoHoldBC();
			CargoTankModel.CTBCColl.CHAdditional = CargoTankModel.CTBCColl.CHAdditional ?? new CHAdditional();
			CargoTankModel.CTDHOTColl.TankInfoColl = CargoTankModel.CTDHOTColl.TankInfoColl ?? new ObservableCollectionExtention<TankInformation>();
			CargoTankModel.CTDHOTColl.CTPortSideColl = CargoTankModel.CTDHOTColl.CTPortSideColl ?? new ObservableCollectionExtention<CargoTank>();
			CargoTankModel.CTBCColl.CHRuleDefineColl = CargoTankModel.CTBCColl.CHRuleDefineColl ?? new ObservableCollectionExtention<CHRuleDefine>();
			CargoTankModel.CTBCColl.CHAdditional.CHColl = CargoTankModel.CTBCColl.CHAdditional.CHColl ?? new ObservableCollectionExtention<AdditionalHold>();

			// Only the two gas ship types fill m_midshipFrameNo and m_midshipOffset, which are
			// passed by ref.
			if (Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.ConventionalGas ||
				Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.ModenGas)
			{
				GetMidShipframeNumber(ref m_midshipFrameNo, ref m_midshipOffset);
			}

			InitializeCalculableCommandInfo();

			// Bulk carriers subscribe to the hold collections, and every other ship type
			// subscribes to the tank collections, so only one pair of handlers is attached.
			if (Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.BulkCarrier)
			{
				CargoTankModel.CTBCColl.CHRuleDefineColl.ItemChanged += CHRuleDefineColl_ItemChanged;
				InitializeCargoHoldRuleDefineColl();
				CargoTankModel.CTBCColl.CHAdditional.CHColl.ItemChanged += CHColl_ItemChanged;
			}
			else
			{
				CargoTankModel.CTDHOTColl.TankInfoColl.ItemChanged += TankInfoColl_ItemChanged;
				CargoTankModel.CTDHOTColl.CTPortSideColl.ItemChanged += CTPortSideColl_ItemChanged;
				InitializeCargoTankRules();
			}

			m_contextMenuCommand = new BaseCommand(ProcessMenuClick);
			_midHoldInfotmation = new RowIdDelegate(SetMidHoldVisibility);
			_inputTypeColorRow = new RowIdPropertyNameDelegate(SetMidHoldInputType);
			// One delegate instance is registered under four keys. Dictionary.Add throws if a key
			// is already present.
			m_setInputTypeColorDecisionTable.Add("VTS", _inputTypeColorRow);
			m_setInputTypeColorDecisionTable.Add("BH", _inputTypeColorRow);
			m_setInputTypeColorDecisionTable.Add("BIB", _inputTypeColorRow);
			m_setInputTypeColorDecisionTable.Add("HHPL", _inputTypeColorRow);
			// Reassigning _inputTypeColorRow leaves the earlier entries pointing at
			// SetMidHoldInputType. For example, a "B80" change calls SetCargoTankInputType, while
			// a "BH" change calls SetMidHoldInputType.
			_inputTypeColorRow = new RowIdPropertyNameDelegate(SetCargoTankInputType);
			m_setInputTypeColorDecisionTable.Add("Breadth", _inputTypeColorRow);
			m_setInputTypeColorDecisionTable.Add("B80", _inputTypeColorRow);
			m_setInputTypeColorDecisionTable.Add("Lfs", _inputTypeColorRow);
			m_setInputTypeColorDecisionTable.Add("Btop", _inputTypeColorRow);
			m_setMidHoldVisibilityDecisionTable.Add("NonPrismatic", _midHoldInfotmation);

			m_selectionChangedCT = new BaseCommand(TrigerSelectionChangedCT);

			// The two-row layout needs both a ModenGas ship and a ThreeBHD frame type. Otherwise
			// it is hidden and a different resource string is shown.
			if (Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.ModenGas &&
				BHFModel.BHDFrameType.Value == BHDFrameType.ThreeBHD)
			{
				IsTwoRowVisible = true;
				BHDVisibility = GetResourceString("Side_Tank");
			}
			else
			{
				IsTwoRowVisible = false;
				BHDVisibility = GetResourceString("Side_Tank_Label");
			}

			// The highlight and related-section lists start out empty.
			RelatedZones = new List<object>();
			HighLightTankInEditMode = new List<object>();
			HighLightRowIdColl = new List<object>();
			RelatedAFTWTBFrameSections = new List<object>();
			RelatedFOREWTBFrameSections = new List<object>();

			// All three calculated flags are reset, so each tank group is treated as not yet
			// calculated.
			m_isSideTankCalculated = false;
			m_isCenterTankCalculated = false;
			m_isVTSCalculated = false;
		}

		private void CTPortSideColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
		{
			// The ContainsKey check skips properties with no table entry, which avoids a
			// KeyNotFoundException. The third argument tells a shared delegate which collection
			// the row belongs to.
			if (m_setInputTypeColorDecisionTable.ContainsKey(e.PropertyName))
			{
				this.m_setInputTypeColorDecisionTable[e.PropertyName](e.RowID, e.PropertyName, "CTPortSideColl");
			}

			// The row id is put in the shared list, and the list is assigned to
			// HighLightRowIdColl. The list is then emptied and the property set to null, so its
			// setter sees a one-item list only at the moment of assignment.
			if (String.CompareOrdinal(e.PropertyName, "NonPrismatic") == 0)
			{
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightSourceSideInEditMode.Add(e.RowID);
				this.HighLightRowIdColl = HighLightSourceSideInEditMode;
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightRowIdColl = null;
			}

			// e.RowID is used as an index into CTPortSideColl. Selecting a row highlights it, and
			// deselecting it only clears the highlight.
			if (e.PropertyName == "IsSelected" && CargoTankModel.CTDHOTColl.CTPortSideColl[e.RowID].IsSelected)
			{
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightSourceSideInEditMode.Add(e.RowID);
				this.HighLightRowIdColl = HighLightSourceSideInEditMode;
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightRowIdColl = null;
			}
			else if (e.PropertyName == "IsSelected" && !CargoTankModel.CTDHOTColl.CTPortSideColl[e.RowID].IsSelected)
			{
				this.HighLightRowIdColl = null;
			}
		}

		/// <summary>
		/// This mirrors the port-side handler, but it writes to HighLightTankInEditMode and passes
		/// "TankInfoColl" to the table delegates.
		/// </summary>
		private void TankInfoColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
		{
			if (m_setInputTypeColorDecisionTable.ContainsKey(e.PropertyName))
			{
				this.m_setInputTypeColorDecisionTable[e.PropertyName](e.RowID, e.PropertyName, "TankInfoColl");
			}

			if (String.CompareOrdinal(e.PropertyName, "NonPrismatic") == 0)
			{
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightSourceSideInEditMode.Add(e.RowID);
				this.HighLightTankInEditMode = HighLightSourceSideInEditMode;
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightTankInEditMode = null;
			}

			if (e.PropertyName == "IsSelected" && CargoTankModel.CTDHOTColl.TankInfoColl[e.RowID].IsSelected)
			{
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightSourceSideInEditMode.Add(e.RowID);
				this.HighLightTankInEditMode = HighLightSourceSideInEditMode;
				this.HighLightSourceSideInEditMode.Clear();
				this.HighLightTankInEditMode = null;
			}
			else if (e.PropertyName == "IsSelected" && !CargoTankModel.CTDHOTColl.TankInfoColl[e.RowID].IsSelected)
			{
				this.HighLightTankInEditMode = null;
			}
		}
	}
}
