using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Commands;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members the set-up piece of the bulkhead frame table view model (Initialize) reads and sets, written from its
    /// calls: the tables the screen shows (CurrentView: the project's hold table, and the centre and side tank tables of a
    /// double hull oil tanker), the screen's texts, the grids' selection commands and lists, which grids and options show
    /// for the ship and frame type, and the steps of the three frame type layouts.
    /// </summary>
    public partial class BulkHeadFrameTableViewModel
    {
        /// <summary>The tables the screen shows, and the frame table data it keeps.</summary>
        private TableView CurrentView { get; set; }
        private BulkheadFrameTableData FrameTableData { get; set; }

        /// <summary>True while the compartment information screen's bulkhead list leads the screen.</summary>
        public bool IsMasterView { get; set; }

        /// <summary>The resource set of the screen's texts.</summary>
        private string ResourceBaseName { get; set; }

        private string GetResourceString(string key) => CsrsFrameworkHelper.GetLocalizedDescription(key, ResourceBaseName ?? "Csrs.Resources.BulkHeadFrameTable");

        /// <summary>The project (its ship and hull), read and written.</summary>
        private ProjectModel CurrentProject_Writable => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;
        private ProjectShipInformation CurrentProject_ReadOnly => CurrentProject_Writable.ShipInformation;

        /// <summary>The frame type of the table (its layout).</summary>
        public BHDFrameType SelectedFrameType
        {
            get { return FrameTable.BHDFrameType.Value; }
            set
            {
                FrameTable.BHDFrameType.Value = value;
                NotifyPropertyChanged("SelectedFrameType");
            }
        }

        /// <summary>The grids' selection commands, and the rows selected on the option and tank grids.</summary>
        private DelegateCommand<object> m_SelectionChanged, m_SelectionChangedBHD;
        public List<object> IsSelectedCMMOption { get; set; }
        public List<object> IsSelectedAvgOption { get; set; }
        public List<object> IsSelectedFSpacing { get; set; }
        public List<object> IsSelectedRFSpacing { get; set; }
        public List<object> IsSelectedSideCargoTank { get; set; }
        public List<object> IsSelectedCenterCargoTank { get; set; }

        /// <summary>The grids bound to the selection commands ask again whether they can run.</summary>
        private void InitializeCommands() => Csrs.BasicDataModule.Helpers.Common.EnableButtons(m_SelectionChanged, m_SelectionChangedBHD);

        /// <summary>The frame table, the hold count the set-up read, and the first and last frames of the frame table.</summary>
        private FrameTableModel m_frametablemodel;
        private int m_dummycargoholdcount;
        private string m_startFrame, m_endframe;

        /// <summary>The screen's texts: the frame number column, the hold (tank) names and counts, the aft peak bulkhead's
        /// frame and the bulkhead frame check.</summary>
        private string m_FrameNo, NameForDHOT, FrameNumCargoHold, m_FNAftPeakBHD, m_ValidationDHOT;

        /// <summary>Which grids and options show for the ship and frame type.</summary>
        public bool IsFrameTypeSelectionEnabled { get; set; }
        public bool IsCargoTankGridVisible { get; set; }
        public bool IsCentreLineOptionVisible { get; set; }
        public bool IsBulkCarrierOptionVisible { get; set; }
        public bool IsCargoHoldGridVisible { get; set; }

        /// <summary>The steps of the frame type layouts, by the frame type's name.</summary>
        private PropChangDelegate m_DHOTCLRButton, m_DHOTTIRButton, m_DHOTTNIRButton;
        private Dictionary<string, PropChangDelegate> m_DecisionTable;

        /// <summary>The centreline layout: one hold grid with the centreline option; the tank layouts (with or without the
        /// inner row): the centre and side tank grids.</summary>
        private void ProcessDHOTCL() => ShowTankGrids(false);
        private void ProcessDHOTTI() => ShowTankGrids(true);
        private void ProcessDHOTTNI() => ShowTankGrids(true);

        private void ShowTankGrids(bool tankGrids)
        {
            IsBulkCarrierOptionVisible = false;
            IsFrameTypeSelectionEnabled = true;
            IsCargoTankGridVisible = tankGrids;
            IsCentreLineOptionVisible = IsCargoHoldGridVisible = !tankGrids;
        }

        /// <summary>A hold row of a table was added, removed or changed.</summary>
        private void CHCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e) => m_collModification = true;
        private void CenterTankCHCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e) => m_collModificationDHOT = true;
        private void SideTankCHCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e) => m_collModificationDHOT = true;

        /// <summary>The screen's data as the model gives it: the project's bulkhead frame table, and its frame table data.</summary>
        private static class ModelDataAdapter
        {
            public static TableView CurrentBulkhead => new TableView(FrameTable);
            public static BulkheadFrameTableData CurrentFrameTableData => new BulkheadFrameTableData();
        }

        /// <summary>The screen's help: the help file it loaded last.</summary>
        private sealed class HelpManager
        {
            public static HelpManager Instance { get; } = new HelpManager();

            public string HelpFile { get; private set; }

            public void LoadHelpFile(string helpFile) => HelpFile = helpFile;
        }

        /// <summary>The frame table data the screen keeps, and its settings.</summary>
        private sealed class BulkheadFrameTableData
        {
            public FrameTableSettings Settings { get; set; }
        }

        private sealed class FrameTableSettings
        {
        }

        /// <summary>
        /// The tables of the screen: the hold table (CargoCompartmentType), the centre and side tank tables (CargoTanks), the
        /// table's frame type (FrameTableInfo), and whether the hold table has bulkheads. A bulkhead given for it stands for
        /// the project's table.
        /// </summary>
        private sealed class TableView
        {
            public TableView(BulkheadFrameTableModel table)
            {
                FrameTableInfo = table;
                CargoCompartmentType = new CompartmentType(table.BHDInfo);
                CargoTanks = new CargoTankType
                {
                    CenterTanks = new CompartmentType(table.BHDDHOTInfo?.CentreTank),
                    SideTanks = new CompartmentType(table.BHDDHOTInfo?.SideTank)
                };
            }

            public CompartmentType CargoCompartmentType { get; set; }
            public CargoTankType CargoTanks { get; set; }
            public BulkheadFrameTableModel FrameTableInfo { get; }
            public bool HasCompartments => CargoCompartmentType?.ItemList?.Count > 0;

            public static implicit operator TableView(Bulkhead bulkhead) => new TableView(FrameTable);
        }

        private sealed class CargoTankType
        {
            public CompartmentType SideTanks { get; set; }
            public CompartmentType CenterTanks { get; set; }
        }

        /// <summary>A table: its holds (CLCollection), its bulkheads (ItemList) and its hold count (CompartmentInfo).</summary>
        private sealed class CompartmentType
        {
            public CompartmentType()
            {
            }

            public CompartmentType(BHDFrameTable table)
            {
                if (table != null)
                {
                    CLCollection = new CenterLineCollection(table.CHCollection);
                    ItemList = table.BHCollection;
                    CompartmentInfo = new CompartmentInfo { CompartmentNumber = table.CargoHoldCount.Value };
                }
            }

            public CenterLineCollection CLCollection { get; set; }
            public RowList<Bulkhead> ItemList { get; set; }
            public CompartmentInfo CompartmentInfo { get; set; }
        }

        private sealed class CompartmentInfo
        {
            public int CompartmentNumber { get; set; }
        }

        /// <summary>The holds of a table.</summary>
        private sealed class CenterLineCollection : RowList<CargoHold>
        {
            public CenterLineCollection()
                : base(new ObservableCollectionExtention<CargoHold>())
            {
            }

            public CenterLineCollection(ObservableCollectionExtention<CargoHold> rows)
                : base(rows ?? new ObservableCollectionExtention<CargoHold>())
            {
            }
        }

        /// <summary>The rows of a table; CollectionChanged tells of a row added, removed or changed (the rows' ItemChanged).</summary>
        private class RowList<T> : IEnumerable<T> where T : class, System.ComponentModel.INotifyPropertyChanged
        {
            private readonly ObservableCollectionExtention<T> m_rows;

            public RowList(ObservableCollectionExtention<T> rows)
            {
                m_rows = rows;
            }

            public int Count => m_rows.Count;

            public event EventHandler<NotifyCollectionChangeEventArgs> CollectionChanged
            {
                add { m_rows.ItemChanged += value; }
                remove { m_rows.ItemChanged -= value; }
            }

            public IEnumerator<T> GetEnumerator() => m_rows.GetEnumerator();

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

            public static implicit operator RowList<T>(ObservableCollectionExtention<T> rows) => rows == null ? null : new RowList<T>(rows);
        }
    }

    public partial class CompartmentInformationViewModel
    {
        /// <summary>The compartments of the project, as the bulkhead frame table takes them from this screen.</summary>
        public static CompartmentInformationModel GetInstance() => CompartmentInformationModel.Instance;
    }
}
