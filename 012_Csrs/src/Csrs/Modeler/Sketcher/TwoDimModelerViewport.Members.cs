using System.Collections.Generic;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Ruler;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Members of the cross-section viewport its pieces use that none of them declares (written
    /// from those callers): the elements InitializeComponent (.12) builds, the model collections
    /// the hosting views hand in, and a few short steps.
    /// </summary>
    public partial class TwoDimModelerViewport
    {
        // The layout InitializeComponent builds (the view has no markup).
        private bool _contentLoaded;
        private TornenoRuler hruler;
        private TornenoRuler vruler;
        private System.Windows.Controls.Grid grd;
        private System.Windows.Forms.Integration.WindowsFormsHost winFormHost;
        private System.Windows.Forms.Integration.WindowsFormsHost winForm_trackbar;
        private System.Windows.Forms.TrackBar trackbar_ZoomAllEpp;

        // The model the hosting view shows: the section's nodes, strakes, stiffener groups and
        // properties, end-point positions and compartments, and the open project.
        public ObservableCollectionExtention<NodeDisplay> Node { get; set; }
        public ObservableCollectionExtention<StrakeModel> Strake { get; set; }
        public ObservableCollectionExtention<StiffenerModel> Stiffener { get; set; }
        public ObservableCollectionExtention<StiffenerProperty> StiffenerProperty { get; set; }
        public ObservableCollectionExtention<EPPModel> EPP { get; set; }
        public ObservableCollectionExtention<CompartmentModel> Compartment { get; set; }
        public ProjectModel Project { get; set; }
        public object CompartmentView { get; set; }
        public SectionModel SelectedSection { get; set; }

        /// <summary>Selection by pick is on (the assessment view starts in it).</summary>
        public bool IsSelectModeEnabled { get; set; }

        /// <summary>The collections whose item changes the view follows.</summary>
        private readonly List<object> m_notifiedCollections = new List<object>();

        /// <summary>Follows the collection's item changes (the handlers are attached by the caller); a null collection is left out.</summary>
        private void RegisterCollectionForNotification(object collection)
        {
            if (collection != null && !m_notifiedCollections.Contains(collection))
                m_notifiedCollections.Add(collection);
        }

        /// <summary>Puts the mouse into the given mode (the string modes of SetMode).</summary>
        private void SetViewMode(EMode mode) => SetMode(mode.ToString());

        /// <summary>Redraws the viewport so the action mode just set takes effect.</summary>
        private void ExecuteCommand() => m_modeler2dView.Invalidate();

        /// <summary>Redraws the viewport with the colours of the new selection.</summary>
        private void UpdateSelectionColours() => m_modeler2dView.Invalidate();

        /// <summary>The pick mode (node, geometry, strake ...): setting it goes through the sketcher's SetSelectionMode.</summary>
        private SelectionModeType SelectionModeType
        {
            get => m_modeler2dView.GetSelectionMode();
            set => ((ISketcher)this).SetSelectionMode(value);
        }
    }
}
