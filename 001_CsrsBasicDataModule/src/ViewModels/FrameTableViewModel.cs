using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// View model of the frame table screen (FrameTableView): the distance from AP to frame 0 and
    /// the frame spacing ranges the user enters, and the frame locations worked out from them
    /// (FrameSpaceCalculationInfo) each time the table is complete and valid.
    /// </summary>
    public class FrameTableViewModel : BaseViewModel
    {
        private FrameTableModel m_frameTableModel;

        /// <summary>
        /// True while the locations are worked out: checking the table shows its errors again,
        /// which notifies the very values listened to.
        /// </summary>
        private bool m_calculating;

        public FrameTableViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer container)
            : base(regionManager, eventAggregator, container)
        {
        }

        /// <summary>
        /// The frame table of the project.
        /// </summary>
        public FrameTableModel FrameTableModel
        {
            get { return m_frameTableModel ?? FrameTableModel.Instance; }
        }

        public DataAttribute<double> APToFR0Dist
        {
            get { return FrameTableModel.APToFR0Dist; }
        }

        public ObservableCollectionExtention<FrameSpacing> FrameSpacingCollection
        {
            get { return FrameTableModel.FSCollection; }
        }

        public ObservableCollectionExtention<FrameLocation> FrameLocationCollection
        {
            get { return FrameTableModel.FLCollection; }
        }

        /// <summary>
        /// The frame locations in three parts, one for each of the output tab's tables.
        /// </summary>
        public IEnumerable<FrameLocation> FrameLocations1
        {
            get { return FrameLocationPart(0); }
        }

        public IEnumerable<FrameLocation> FrameLocations2
        {
            get { return FrameLocationPart(1); }
        }

        public IEnumerable<FrameLocation> FrameLocations3
        {
            get { return FrameLocationPart(2); }
        }

        /// <summary>
        /// True while Ctrl is held on a frame location table (several locations are selected).
        /// </summary>
        public bool IsCntrlKeyPressed { get; set; }

        /// <summary>
        /// Header of the tab shown (Input or Output).
        /// </summary>
        public string SelectedTab { get; private set; }

        /// <summary>
        /// Takes the frame table of the project, listens to its spacing rows and the AP to frame 0
        /// distance, and works out the frame locations.
        /// </summary>
        public override void LoadView()
        {
            m_frameTableModel = FrameTableModel.Instance;
            if (m_frameTableModel.FSCollection == null)
            {
                m_frameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing>();
            }
            m_frameTableModel.FSCollection.ItemChanged += (sender, e) => CalculateFrameLocations();
            m_frameTableModel.FSCollection.CollectionChanged += (sender, e) =>
            {
                // A row added on the grid belongs to the frame table, whose checks it runs.
                if (e.NewItems != null)
                {
                    m_frameTableModel.SetParent(e.NewItems);
                }
                CalculateFrameLocations();
            };
            m_frameTableModel.APToFR0Dist.PropertyChanged += (sender, e) => CalculateFrameLocations();
            CalculateFrameLocations();
            RaisePropertyChanged("FrameSpacingCollection");
            base.LoadView();
        }

        /// <summary>
        /// Works out the frame locations from the spacing rows once the table is valid (every row
        /// complete) and each row is (ending after it starts, its spacing differing from its
        /// neighbour's).
        /// </summary>
        public void CalculateFrameLocations()
        {
            if (m_calculating || FrameSpacingCollection == null || FrameSpacingCollection.Count == 0)
            {
                return;
            }
            m_calculating = true;
            try
            {
                if (!FrameTableModel.IsValid() || FrameSpacingCollection.Any(row => !row.IsValid()))
                {
                    return;
                }
                new FrameSpaceCalculationInfo().CalculateFrameLocations();
            }
            finally
            {
                m_calculating = false;
            }
            RaisePropertyChanged("FrameLocationCollection");
            RaisePropertyChanged("FrameLocations1");
            RaisePropertyChanged("FrameLocations2");
            RaisePropertyChanged("FrameLocations3");
        }

        /// <summary>
        /// True when the table has no spacing row or its last row is not filled in yet.
        /// </summary>
        public bool IsFrameSpacingRowEmpty()
        {
            FrameSpacing last = FrameSpacingCollection == null ? null : FrameSpacingCollection.LastOrDefault();
            return last == null || last.StartFrame.Nvalue == null || last.EndFrame.Nvalue == null || last.Spacing.Nvalue == null;
        }

        /// <summary>
        /// Keeps the tab shown and hands it to the frame ruler of the graphics, which highlights
        /// the spacing rows or the frame locations selected on it.
        /// </summary>
        public void UpdateStatusBarForSelectedTab(string tabHeader)
        {
            SelectedTab = tabHeader;
            if (GraphicsRegionViewModel.FrameSketcher != null)
            {
                GraphicsRegionViewModel.FrameSketcher.UpdatetabSelected(tabHeader);
            }
        }

        private IEnumerable<FrameLocation> FrameLocationPart(int part)
        {
            if (FrameLocationCollection == null)
            {
                return Enumerable.Empty<FrameLocation>();
            }
            int size = (FrameLocationCollection.Count + 2) / 3;
            return FrameLocationCollection.Skip(part * size).Take(size).ToList();
        }

        /// <summary>The task opens the screen: the weight and buoyancy check of its table (false: no load screen).</summary>
        public void CheckIfWeightBuoyancySaveIsRequired(bool isLoadScreen)
        {
            CheckIfWeightBuoyancySaveIsRequired(isLoadScreen, "FrameTableModel");
        }
    }
}
