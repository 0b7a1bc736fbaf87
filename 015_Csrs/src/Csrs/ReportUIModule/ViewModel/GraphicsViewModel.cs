using System.IO;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.Modeler.Sketcher;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "GraphicsViewModel", the Graphics view
    /// takes it): the report's graphics of the project, its cross-section drawn into the section
    /// viewport and its frame table into the frame viewport, saved as images for the report once
    /// the view is shown, as the report charts save theirs.
    /// </summary>
    public class GraphicsViewModel : BaseViewModel
    {
        private ISketcher m_sectionSketcher;
        private IFrameSketcher m_frameSketcher;

        public GraphicsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        /// <summary>
        /// Draws the project's midship section (its first section when none is marked) into the
        /// section viewport, sized to the ship in mm, and makes the viewport the sketcher the view
        /// builds the unit drawings on.
        /// </summary>
        public void Render3D(TwoDimModelerViewport viewport)
        {
            m_sectionSketcher = viewport;
            View.Graphics.Sketcher = viewport;
            PrincipleParticularsModel particulars = ReportHelper.GetPrincipleParticularsModel();
            double breadth, depth;
            if (particulars != null && ReportConversionFunctions.ConvertToMM(particulars.Breadth, "mm", out breadth)
                && ReportConversionFunctions.ConvertToMM(particulars.Depth, "mm", out depth))
                m_sectionSketcher.InitSketcher(breadth, depth);
            var sections = ReportHelper.GetLongModelingModel()?.SectionList;
            SectionModel section = sections?.FirstOrDefault(s => s.IsMidShipSection.Value) ?? sections?.FirstOrDefault();
            if (section != null && m_sectionSketcher.LoadSection(section))
                m_sectionSketcher.ZoomToFit();
        }

        /// <summary>Draws the project's frame table (its frames on the ruler) into the frame viewport.</summary>
        public void Render2D(TwoDimFrameViewport viewport)
        {
            m_frameSketcher = viewport;
            FrameTableModel frames = ReportHelper.GetFrameTableModel();
            if (frames?.FSCollection != null)
                m_frameSketcher.CreateRuler(frames.FSCollection);
        }

        /// <summary>
        /// The view is shown: the drawn section and frames are saved for the report as
        /// Reports\Graphics\Section.jpeg and Frames.jpeg beside the model file.
        /// </summary>
        public void ContentRendered()
        {
            ProjectModel project = ReportHelper.GetCurrentActiveProject();
            if (project == null || (m_sectionSketcher == null && m_frameSketcher == null))
                return;
            string folder = Path.Combine(Path.GetDirectoryName(project.ModelPath), "Reports", "Graphics");
            Directory.CreateDirectory(folder);
            m_sectionSketcher?.SaveGraphicsImage(Path.Combine(folder, "Section.jpeg"));
            m_frameSketcher?.SaveGraphicsImage(Path.Combine(folder, "Frames.jpeg"));
        }
    }
}
