/*
 * Hosts two modeler viewports and hands each to its view model for drawing when it loads: the
 * section viewport gets 3D rendering plus unit drawings, and the basic-data viewport gets 2D
 * rendering. The view's own Loaded handler gives the section viewport a 3D modeler factory and
 * then notifies the view model. The sketcher fields are static, so every Graphics instance reads
 * and writes the same pair.
 */
using System.Windows;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Sketcher;
using Csrs.ReportUIModule.ViewModel;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for Graphics.xaml
    /// </summary>
    public partial class Graphics : Common.Base.BaseView
    {
        #region VARIABLE DEFINITION
        /// <summary>
        /// The field initializer resolves this once per instance, before the constructor body runs.
        /// </summary>
        private Microsoft.Practices.Prism.Events.IEventAggregator m_eventAggregator =
                    ServiceLocator.Current.GetInstance<Microsoft.Practices.Prism.Events.IEventAggregator>();

        TwoDimModelerViewport m_viewport;

        /// <summary>
        /// Static, so it is shared across instances; it stays null until something assigns it
        /// through the Sketcher property.
        /// </summary>
        static ISketcher m_sketcher;
        static IFrameSketcher m_frameSketcher;
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public Graphics()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Get or set view model
        /// </summary>
        [Unity.Dependency("GraphicsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Return sketcher
        /// </summary>
        public static ISketcher Sketcher
        {
            get { return Graphics.m_sketcher; }
            set { Graphics.m_sketcher = value; }
        }
        
        /// <summary>
        /// Return frame sketcher
        /// </summary>
        public static IFrameSketcher FrameSketcher
        {
            get { return Graphics.m_frameSketcher; }
            set { Graphics.m_frameSketcher = value; }
        }

        /// <summary>
        /// Viewport for cross-section
        /// </summary>
        private void viewerSection_Loaded(object sender, RoutedEventArgs e)
        {
            // A collapsed viewer gets no rendering and no unit drawings.
            if (viewerSection.Visibility == Visibility.Collapsed)
            {
                return;
            }

            m_viewport = viewerSection;

            // set default views
            m_viewport.SetDefaultViews();

            // render 3D
            GraphicsViewModel VM = (GraphicsViewModel)DataContext;
            VM.Render3D(m_viewport);

            // create unit drawings
            if (Sketcher != null)
            {
                // Depth and breadth come from the principal particulars, converted to millimetres.
                double depth, breadth;
                PrincipleParticularsModel PPModel = ReportHelper.GetPrincipleParticularsModel();
                // If conversion fails, fixed defaults are used: 30000 for depth and 33000 for
                // breadth.
                if (!ReportConversionFunctions.ConvertToMM(PPModel.Depth, "mm", out depth)) depth = 30000;
                if (!ReportConversionFunctions.ConvertToMM(PPModel.Breadth, "mm", out breadth)) breadth = 33000;

                // A conversion that succeeds but gives zero or a negative number also falls back;
                // for example, a depth of 0 becomes 30000.
                depth = depth > 0 ? depth : 30000;
                breadth = breadth > 0 ? breadth : 33000;
                    
                // create contact unit drawing
                Sketcher.CreateContactUnitDrawing(depth, breadth);                                

                // build unit drawings
                Sketcher.BuildUnitDrawing(true);
            }
        }

        /// <summary>
        /// Viewport for frame
        /// </summary>
        private void viewerBasicData_Loaded(object sender, RoutedEventArgs e)
        {
            // Same rule as the section viewer: a collapsed viewer skips 2D rendering.
            if (viewerBasicData.Visibility == Visibility.Collapsed)
            {
                return;
            }

            GraphicsViewModel VM = (GraphicsViewModel)DataContext;
            // Rendering happens before the default views are set, which is the reverse of the
            // section viewer's order.
            VM.Render2D(viewerBasicData);
            viewerBasicData.SetDefaultViews();
        }

        /// <summary>
        /// Load 3D Graphics
        /// </summary>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // The section viewer gets the 3D factory in ContactDiagram view, sized to this view's
            // width and a fixed height of 410.
            AbsractModelerFactory factory = ModelerFactory3D.Instance();
            viewerSection.LoadModelerFactory(factory, EViews.ContactDiagram);
            viewerSection.RenderSize = new Size(this.Width, 410);

            GraphicsViewModel VM = ((GraphicsViewModel)DataContext);
            // The view model is notified only after the factory has been loaded into the viewer.
            VM.ContentRendered();
        }
    }
}
