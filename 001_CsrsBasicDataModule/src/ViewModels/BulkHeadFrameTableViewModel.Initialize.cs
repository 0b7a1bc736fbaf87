/*
 * Prepares the bulkhead frame-table view model for display. It loads the current bulkhead and
 * frame-table data from the model adapter and replaces null nested compartment and tank objects
 * with empty ones. It then wires collection-change and property-change handlers, loads labels and
 * sets visibility flags from the ship type and the bulkhead's frame type. It also builds a lookup
 * from frame-type names to the handlers for each radio choice. The null filling has to come first,
 * because later steps dereference those nested collections without checks. Each handler is removed
 * before it is added, so calling this again does not stack duplicate subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Csrs.Resources;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using System.Windows;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Constants;
using Microsoft.Practices.Prism.Commands;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;
using HullType = Csrs.Common.CommonEntities.Enumeration.HullType;
using BHDFrameType = Csrs.Common.CommonEntities.Enumeration.BHDFrameType;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// View model for the Frame Spacing Table part of BulkHead object.
    /// </summary>
    public partial class BulkHeadFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public void Initialize()
        {
            // IsMasterView starts false on every call and becomes true at the end only when the
            // compartment information model holds a bulkhead list.
            IsMasterView = false;
            CurrentView = ModelDataAdapter.CurrentBulkhead;
            // The adapter may have no current bulkhead, so an empty Bulkhead stands in and the
            // member accesses below do not throw.
            CurrentView = CurrentView ?? new Bulkhead();
            FrameTableData = ModelDataAdapter.CurrentFrameTableData;
            m_compartmentInformaationModel = CompartmentInformationViewModel.GetInstance();
            ResourceBaseName = "Csrs.Resources.BulkHeadFrameTable";
            HelpManager.Instance.LoadHelpFile(GetResourceString("Bulkhead_Frame_Table"));
            // FrameTableData was read from the adapter above and is defaulted here, together with
            // its Settings, before any later code touches it.
            FrameTableData = FrameTableData ?? new BulkheadFrameTableData();
            FrameTableData.Settings = FrameTableData.Settings ?? new FrameTableSettings();

            // Parents are filled before children: CargoCompartmentType must exist before its
            // CLCollection, ItemList and CompartmentInfo can be assigned. The same order holds for
            // CargoTanks and its side and centre tank entries.
            CurrentView.CargoCompartmentType = CurrentView.CargoCompartmentType ?? new CompartmentType();
            CurrentView.CargoCompartmentType.CLCollection = CurrentView.CargoCompartmentType.CLCollection ?? new CenterLineCollection();
            if (CurrentView.CargoCompartmentType.ItemList == null)
            {
                CurrentView.CargoCompartmentType.ItemList = new ObservableCollectionExtention<Bulkhead>();
            }
            CurrentView.CargoTanks = CurrentView.CargoTanks ?? new CargoTankType();
            CurrentView.CargoTanks.SideTanks = CurrentView.CargoTanks.SideTanks ?? new CompartmentType();
            CurrentView.CargoTanks.SideTanks.ItemList = CurrentView.CargoTanks.SideTanks.ItemList ?? new ObservableCollectionExtention<Bulkhead>();
            CurrentView.CargoTanks.SideTanks.CLCollection = CurrentView.CargoTanks.SideTanks.CLCollection ?? new CenterLineCollection();
            CurrentView.CargoTanks.CenterTanks = CurrentView.CargoTanks.CenterTanks ?? new CompartmentType();
            CurrentView.CargoTanks.CenterTanks.CLCollection = CurrentView.CargoTanks.CenterTanks.CLCollection ?? new CenterLineCollection();
            CurrentView.CargoTanks.CenterTanks.ItemList = CurrentView.CargoTanks.CenterTanks.ItemList ?? new ObservableCollectionExtention<Bulkhead>();
            CurrentView.CargoTanks.SideTanks.CompartmentInfo = CurrentView.CargoTanks.SideTanks.CompartmentInfo ?? new CompartmentInfo();
            CurrentView.CargoTanks.CenterTanks.CompartmentInfo = CurrentView.CargoTanks.CenterTanks.CompartmentInfo ?? new CompartmentInfo();
            CurrentView.CargoCompartmentType.CompartmentInfo = CurrentView.CargoCompartmentType.CompartmentInfo ?? new CompartmentInfo();

            // A DHOT ship whose bulkhead has no frame type yet gets the centre-line frame type as
            // its default selection.
            if (CurrentProject_ReadOnly.ShipType == ShipType.DHOT && CurrentView.FrameTableInfo.FrameType == BHDFrameType.None)
            {
                SelectedFrameType = BHDFrameType.DHOTCL;
            }

            // The tank item lists are watched here only when the bulkhead already uses the
            // DHOTTNIR frame type.
            if (CurrentView.FrameTableInfo.FrameType == BHDFrameType.DHOTTNIR)
            {
                if (CurrentView.CargoTanks.CenterTanks.ToString() != null)
                {
                    // Removing a delegate with the same target and method before adding it means a
                    // second Initialize leaves exactly one subscription, not two.
                    CurrentView.CargoTanks.CenterTanks.ItemList.CollectionChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadDHOTCTCollection_ItemChanged);
                    CurrentView.CargoTanks.CenterTanks.ItemList.CollectionChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadDHOTCTCollection_ItemChanged);
                }
                if (CurrentView.CargoTanks.SideTanks.ToString() != null)
                {
                    CurrentView.CargoTanks.SideTanks.ItemList.CollectionChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadDHOTCollection_ItemChanged);
                    CurrentView.CargoTanks.SideTanks.ItemList.CollectionChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadDHOTCollection_ItemChanged);
                }
            }

            m_SelectionChanged = new DelegateCommand<object>(TrigerSelectionChanged);
            m_SelectionChangedBHD = new DelegateCommand<object>(TrigerSelectionChangedBHD);
            InitializeCommands();
            IsSelectedCMMOption = new List<object>();
            IsSelectedAvgOption = new List<object>();
            IsSelectedFSpacing = new List<object>();
            IsSelectedRFSpacing = new List<object>();
            IsSelectedSideCargoTank = new List<object>();
            IsSelectedCenterCargoTank = new List<object>();
            m_frametablemodel = FrameTableModel.Instance;
            // The number of cargo holds comes from the compartment info. Convert.ToInt32 turns a
            // null value into 0.
            m_dummycargoholdcount = Convert.ToInt32(CurrentView.CargoCompartmentType.CompartmentInfo.CompartmentNumber);
            ObservableCollectionExtention<FrameSpacing> framespacing = new ObservableCollectionExtention<FrameSpacing>();
            framespacing = m_frametablemodel.FrameSpacingTable;
            // The frame range runs from the first spacing row's start to the last row's end. For
            // example, rows 0–10 and 10–25 give start "0" and end "25". A null or empty table
            // leaves both fields as they were.
            if (framespacing != null && framespacing.Count > 0)
            {
                m_startFrame = framespacing.First().FrameNumberFrom.ToString();
                m_endframe = framespacing.Last().FrameNumberTo.ToString();
            }
            // All four handlers are detached first and then attached again, which keeps Initialize
            // safe to repeat.
            CurrentView.CargoCompartmentType.ItemList.CollectionChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollection_ItemChanged);
            CurrentView.CargoCompartmentType.CLCollection.CollectionChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(CHCollection_ItemChanged);
            CurrentView.CargoTanks.CenterTanks.CLCollection.CollectionChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(CenterTankCHCollection_ItemChanged);
            CurrentView.CargoTanks.SideTanks.CLCollection.CollectionChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(SideTankCHCollection_ItemChanged);
            CurrentView.CargoCompartmentType.ItemList.CollectionChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollection_ItemChanged);
            CurrentView.CargoCompartmentType.CLCollection.CollectionChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CHCollection_ItemChanged);
            CurrentView.CargoTanks.CenterTanks.CLCollection.CollectionChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CenterTankCHCollection_ItemChanged);
            CurrentView.CargoTanks.SideTanks.CLCollection.CollectionChanged += new EventHandler<NotifyCollectionChangeEventArgs>(SideTankCHCollection_ItemChanged);

            string shiptypeaccess = this.CurrentProject_ReadOnly.ShipType.ToString();
            m_FrameNo = GetResourceString("Frame_No");
            m_warning = GetResourceString("warning");
            m_dialogforgrid = GetResourceString("dialogbox");
            m_dialogforRB = GetResourceString("radiodialog");
            #region this Bulkcarrier string should never be changed
            // The ordinal compare against the enum name picks bulk-carrier wording (cargo hold,
            // CH) for bulk carriers only. Every other ship type gets tank wording plus the
            // port/starboard, centre and aft-peak validation strings, which the bulk-carrier
            // branch leaves untouched.
            if (string.CompareOrdinal(shiptypeaccess, "BulkCarrier") == 0)
            {
                NameForDHOT = GetResourceString("CargoHold");
                m_NameforCargoType = GetResourceString("CH");
                FrameNumCargoHold = GetResourceString("NoofCargoHolds");
            }
            #endregion
            else
            {
                NameForDHOT = GetResourceString("CargoTank");
                m_NameforCargoType = GetResourceString("Tank");
                m_PandS = GetResourceString("PS");
                m_PSC = GetResourceString("PSC");
                m_CentreTank = GetResourceString("c");
                m_FNAftPeakBHD = GetResourceString("Frame_No_AftPeakBHD");
                m_ValidationDHOT = GetResourceString("BHD_Loc_Frame_No");
                FrameNumCargoHold = GetResourceString("NoofCargoTank");
            }

            // Visibility is chosen first by ship type and then by frame type. Bulk carriers show
            // the hold grid and bulk option. Ore carriers show the hold grid and centre-line
            // option. Other ships show the tank grid for the transverse frame types and the hold
            // grid with the centre-line option for DHOTCL. Any other frame type leaves every flag
            // unchanged.
            if (this.CurrentProject_ReadOnly.ShipType == ShipType.BulkCarrier)
            {
                IsFrameTypeSelectionEnabled = IsCargoTankGridVisible = IsCentreLineOptionVisible = false;
                IsBulkCarrierOptionVisible = IsCargoHoldGridVisible = true;
                // When compartments exist, each cargo-hold bulkhead has its IsDHOTCL flag cleared.
                if (CurrentView.HasCompartments)
                {
                    foreach (Bulkhead item in CurrentView.CargoCompartmentType.ItemList)
                        item.IsDHOTCL = false;
                }
            }
            else if (this.CurrentProject_ReadOnly.ShipType == ShipType.OreCarrier)
            {
                IsFrameTypeSelectionEnabled = IsCargoTankGridVisible = IsBulkCarrierOptionVisible = false;
                IsCentreLineOptionVisible = IsCargoHoldGridVisible = true;
                if (CurrentView.HasCompartments)
                {
                    foreach (Bulkhead item in CurrentView.CargoCompartmentType.ItemList)
                        item.IsDHOTCL = false;
                }
            }
            else if (CurrentView.FrameTableInfo.FrameType == BHDFrameType.DHOTTNIR || CurrentView.FrameTableInfo.FrameType == BHDFrameType.DHOTTIR)
            {
                IsCargoHoldGridVisible = IsBulkCarrierOptionVisible = IsCentreLineOptionVisible = false;
                IsFrameTypeSelectionEnabled = IsCargoTankGridVisible = true;
                if (CurrentView.HasCompartments)
                {
                    // In the transverse frame types both centre and side tank bulkheads are
                    // cleared, because the tank grid shows both lists.
                    foreach (Bulkhead item in CurrentView.CargoTanks.CenterTanks.ItemList)
                        item.IsDHOTCL = false;
                    foreach (Bulkhead item in CurrentView.CargoTanks.SideTanks.ItemList)
                        item.IsDHOTCL = false;
                }
            }
            else if (CurrentView.FrameTableInfo.FrameType == BHDFrameType.DHOTCL)
            {
                IsCargoTankGridVisible = IsBulkCarrierOptionVisible = false;
                IsFrameTypeSelectionEnabled = IsCentreLineOptionVisible = IsCargoHoldGridVisible = true;
                if (CurrentView.HasCompartments)
                {
                    foreach (Bulkhead item in CurrentView.CargoCompartmentType.ItemList)
                        item.IsDHOTCL = false;
                }
            }

            m_DHOTCLRButton = new PropChangDelegate(ProcessDHOTCL);
            m_DHOTTIRButton = new PropChangDelegate(ProcessDHOTTI);
            m_DHOTTNIRButton = new PropChangDelegate(ProcessDHOTTNI);

            // A new dictionary is built on each call, so the Add calls cannot fail on duplicate
            // keys. The keys are the enum names, which lets a frame-type string pick the matching
            // Process method.
            m_DecisionTable = new Dictionary<string, PropChangDelegate>();
            m_DecisionTable.Add(BHDFrameType.DHOTCL.ToString(), m_DHOTCLRButton);
            m_DecisionTable.Add(BHDFrameType.DHOTTIR.ToString(), m_DHOTTIRButton);
            m_DecisionTable.Add(BHDFrameType.DHOTTNIR.ToString(), m_DHOTTNIRButton);
            // The view model listens to its own property changes, and this listener is attached
            // only after the decision table exists.
            PropertyChanged -= new PropertyChangedEventHandler(BulkHeadFrameTableViewModel_PropertyChanged);
            this.PropertyChanged += new PropertyChangedEventHandler(BulkHeadFrameTableViewModel_PropertyChanged);

            ProjectModel projectModelData = CurrentProject_Writable;
            // The hull type sets the default frame type for DHOT ships. A centreline plane
            // bulkhead gives DHOTCL and a double hull gives DHOTTNIR. These assignments run after
            // the earlier DHOT default, so for these hull types they win.
            if (projectModelData.ShipInformation.ShipType == ShipType.DHOT && projectModelData.HullInformation.HullType == HullType.WithCenterlinePlaneBHD)
            {
                SelectedFrameType = BHDFrameType.DHOTCL;
            }
            else if (projectModelData.ShipInformation.ShipType == ShipType.DHOT && projectModelData.HullInformation.HullType == HullType.DoubleHull)
            {
                SelectedFrameType = BHDFrameType.DHOTTNIR;
            }
            // A non-null bulkhead list from the compartment information model turns on master
            // view. Otherwise the false value set at the start stays.
            if (m_compartmentInformaationModel.BulkheadsListForCI != null)
            {
                IsMasterView = true;
            }
        }
    }
}
