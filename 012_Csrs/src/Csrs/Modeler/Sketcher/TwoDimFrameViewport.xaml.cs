/*
 * Hosts a two-dimensional Eyeshot view inside a WPF user control and sets it up for sketching
 * frames, web frames and bulkheads. The constructor configures the view as a flat top-down
 * drawing, hooks its mouse-move, size and selection events, and subscribes to the shared
 * MouseActionEvent so that toolbar actions reach SetMode. It also creates the named layers and
 * label lists that later drawing code fills. The drawn-state flags are static, so every instance
 * shares them and each construction resets them. PopulateWebDic builds the web-frame range and
 * region dictionaries keyed by FrameType and runs the ship-type routine chosen from
 * m_ShipTypeChangedDecisions.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Csrs.CustomControls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Helpers;
using Csrs.Common.CommonEntities;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;


namespace Csrs.Modeler.Sketcher
{
	/// <summary>
	/// Two-dimensional viewport that draws frames, web frames and bulkheads.
	/// </summary>
	public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
	{
		#region Constructor
		/// <summary>
		/// TwoDimFrameViewport constructor.
		/// </summary>
		public TwoDimFrameViewport()
		{
			// InitializeComponent has to run first because it creates longFrame2DView;
			// m_frame2dView is only an alias, so all of the setup below acts on that same view.
			InitializeComponent();
			m_frame2dView = longFrame2DView;
			this.Loaded += new RoutedEventHandler(TwoDimFrameViewport_Loaded);

			// Hiding the grid, coordinate icon and origin symbol and fixing a top view makes the
			// scene read as a plain 2D drawing on a white background, while zoom and pan stay
			// available.
			m_frame2dView.Grid.Visible = false;
			m_frame2dView.CoordinateSystemIcon.Visible = false;
			m_frame2dView.OriginSymbol.Visible = false;
			m_frame2dView.SetView(viewType.Top);
			m_frame2dView.Background.TopColor = System.Drawing.Color.White;
			m_frame2dView.Zoom.Enabled = true;
			m_frame2dView.Pan.Enabled = true;
			winFormHostcheckbox.Visibility = System.Windows.Visibility.Collapsed;
			m_frame2dView.SelectionColor = System.Drawing.Color.Red;

			m_frame2dView.DisplayMode = displayType.Shaded;
			// SizeChanged and every SetMode call both end in NearestFrameForRulers, because
			// resizing or zooming changes which frames sit under the ruler ends.
			m_frame2dView.MouseMove += new System.Windows.Forms.MouseEventHandler(m_frame2dView_MouseMove);
			m_frame2dView.SizeChanged += new EventHandler(m_frame2dView_SizeChanged);
			m_frame2dView.SelectionChanged += m_Mdlr_SelectionChanged;

			m_frame2dView.Shaded.ShowEdges = false;
			m_frame2dView.Shaded.EdgeColor = System.Drawing.Color.Black;

			// The aggregator comes from the service locator, so the locator must be configured
			// before this control is built. UIThread delivery lets MouseActionEventHandler change
			// the view directly, even when the event is published from another thread.
			eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
			eventAggregator.GetEvent<MouseActionEvent>().Subscribe(MouseActionEventHandler, ThreadOption.UIThread);

            // Only these three ship types have an entry. PopulateWebDic indexes this dictionary
            // with CurrentShipType(), so any other ship type makes that lookup throw
            // KeyNotFoundException.
            m_ShipTypeChangedDecisions.Add(ShipType.BulkCarrier, new PropChngDelagte(PopulateBCDict));
            m_ShipTypeChangedDecisions.Add(ShipType.DHOT, new PropChngDelagte(PopulateDhotWithDict));
            m_ShipTypeChangedDecisions.Add(ShipType.DHOTWithoutCorr, new PropChngDelagte(PopulateDhotWithoutDict));

			// These flags are static, so assigning them here also resets the drawn state seen by
			// every other instance of this control.
			_isProfileViewDrawn = false;
			_isBulkheadBCDrawn = false;
			_isBulkheadPlaneDrawn = false;
			_isBulkheadCTDrawn = false;
			_isPlaneViewDrawn = false;
			_rulerLoaded = false;

			// Each layer gets a distinct name, so these strings must stay unique if the layers are
			// later registered with the view.
			representationLayer = new Layer("RepresentText");
			midSectionSymbol = new Layer("MidSectionSymbol");
			profileviewLayer = new Layer("ProfileViewLayer");
			rulerLayer = new Layer("RulerLayer");
			frameLocationLayer = new Layer("FrameLocationLayer");
			zoomFitLayer = new Layer("ZoomFitLayer");
			bhdLayerProfile = new Layer("BhdLayerProfile");
			cargoLayerProfile = new Layer("CargoLayerProfile");
			bhdLayerPlane = new Layer("BhdLayerPlane");
			bhdLayerDotted = new Layer("BhdLayerDotted");
			cargoLayerPlane = new Layer("CargoLayerPlane");
			planeViewLayer = new Layer("PlaneViewLayer");
			bhdLayerRuler = new Layer("BhdLayerRuler");

			// Each web-frame region layer has its own colour so that the regions can be told
			// apart. The highlight layer's red matches the view's SelectionColor.
			bhdInfoLayer = new Layer("BhdInfoLayer");            
            floorLayer = new Layer("FloorLayer");
			floorLayer.Color = System.Drawing.Color.Blue;
			hopperLayer = new Layer("HopperLayer");
			hopperLayer.Color = System.Drawing.Color.DarkGreen;
			sideShellLayer = new Layer("SideShellLayer");
			sideShellLayer.Color = System.Drawing.Color.Violet;
			topsideLayer = new Layer("Topside");
			topsideLayer.Color = System.Drawing.Color.Gold;
			ductKeelLayer = new Layer("DuctKeelLayer");
			ductKeelLayer.Color = System.Drawing.Color.SpringGreen;
			aftForeDeckLayer = new Layer("AftForeDeckLayer");
			aftForeDeckLayer.Color = System.Drawing.Color.SkyBlue;
			aftForeSideLayer = new Layer("AftForeSideLayer");
			aftForeSideLayer.Color = System.Drawing.Color.Brown;
			lowerStoolLayer = new Layer("LowerStoolLayer");
			lowerStoolLayer.Color = System.Drawing.Color.DarkSlateGray;
			upperStoolLayer = new Layer("UpperStoolLayer");
			upperStoolLayer.Color = System.Drawing.Color.DarkCyan;
			highlightLineLayer = new Layer("HighlightLineLayer");
			highlightLineLayer.Color = System.Drawing.Color.Red;
			// Every label list is tied to the view's first viewport, so labels are only drawn
			// there.
			_bcBulkHeadLabels = new LabelList(m_frame2dView.Viewports[0]);
			_dhotBulkHeadLabels = new LabelList(m_frame2dView.Viewports[0]);
			_profileViewLabels = new LabelList(m_frame2dView.Viewports[0]);
			_textonlyFont = new Font("Tahoma", 8);
			_rulerLabels = new LabelList(m_frame2dView.Viewports[0]);
			_repLabels = new LabelList(m_frame2dView.Viewports[0]);
			_frameLocationLabels = new LabelList(m_frame2dView.Viewports[0]);
			_planeViewLabel = new LabelList(m_frame2dView.Viewports[0]);
			_bhdRulerLabels = new LabelList(m_frame2dView.Viewports[0]);
			_lstFL1 = new ObservableCollection<object>();
			_lstFL2 = new ObservableCollection<object>();
			_lstFL3 = new ObservableCollection<object>();

			// An alpha of 255 makes the bulkhead plane colour fully opaque, while the back colour
			// stays transparent.
			_bhdPlaneColor = System.Drawing.Color.FromArgb(255, 255, 169, 27);
			_bhdBackColor = System.Drawing.Color.Transparent;

			// The control hands itself to RoughDesignSketcher as an IFrameSketcher, so by this
			// point its layers and label lists must already exist.
			RoughDesignSketcher.InitializeSketcher(this);
			// This copies the dependency property's current value once; later changes to
			// DataSourceShowAllChecked are not pushed to the checkbox by this line.
			_showAllCheckbox.Checked = DataSourceShowAllChecked;

			
			BulkheadInfoCollection = new ObservableCollectionExtention<BulkheadInformation>();
            BulkheadDHOTInfoCollection = new ObservableCollectionExtention<BHDInformationDHOT>();
		}
        #endregion

        #region Layout

		/// <summary>
		/// These fields refer to elements declared in the control's markup and are filled by
		/// InitializeComponent.
		/// </summary>
		internal WindowsFormsHost winFormHost;
		internal LongFrame2DView longFrame2DView;
		internal WindowsFormsHost winFormHostcheckbox;
		internal System.Windows.Forms.CheckBox _showAllCheckbox;

        #endregion

        #region "Declaration"

        /// <summary>
        /// Static flags record which views have been drawn; they are shared by all instances and
        /// reset in every constructor.
        /// </summary>
        private static bool _isProfileViewDrawn = false;
		private static bool _isBulkheadBCDrawn = false;
		private static bool _isBulkheadPlaneDrawn = false;
		private static bool _isBulkheadCTDrawn = false;
		private static bool _isPlaneViewDrawn = false;
		private static bool _rulerLoaded = false;
		Layer floorLayer, hopperLayer, sideShellLayer, topsideLayer, ductKeelLayer, aftForeDeckLayer, aftForeSideLayer,
			lowerStoolLayer, upperStoolLayer, highlightLineLayer, bhdInfoLayer, representationLayer, midSectionSymbol,
			profileviewLayer, planeViewLayer, rulerLayer, frameLocationLayer, zoomFitLayer,
			cargoLayerProfile, cargoLayerPlane, bhdLayerProfile, bhdLayerPlane, bhdLayerDotted, bhdLayerRuler;

		/// <summary>
		/// Bulkhead lines and their surfaces are keyed by an int, with separate profile, plane and
		/// DHOT tank sets so that each view keeps its own entities.
		/// </summary>
		Dictionary<int, Line> _dictBHlinesProfile = new Dictionary<int, Line>();
		Dictionary<int, PlanarSurface> _dictPlanarsProfile = new Dictionary<int, PlanarSurface>();

		Dictionary<int, Line> _dictBHlinesPlane = new Dictionary<int, Line>();
		Dictionary<int, PlanarSurface> _dictPlanarsPlane = new Dictionary<int, PlanarSurface>();

		Dictionary<int, Line> _dictBHlinesDHOT = new Dictionary<int, Line>();
		Dictionary<int, Line> _dictBHlinesDHOTSidePTank = new Dictionary<int, Line>();
		Dictionary<int, Line> _dictBHlinesDHOTSideSTank = new Dictionary<int, Line>();
		Dictionary<int, PlanarSurface> _dictPlanarsDHOTCenterTank = new Dictionary<int, PlanarSurface>();
		Dictionary<int, PlanarSurface> _dictPlanarsDHOTSidePTank = new Dictionary<int, PlanarSurface>();
		Dictionary<int, PlanarSurface> _dictPlanarsDHOTSideSTank = new Dictionary<int, PlanarSurface>();


		double _LPP, _depth, _mouldedD, _bhdmouldedD, _breadth;
		float[] m_dottedLine;
		Point3D SternSplineMidPt, ProVDecKLineStPt, ProVDecKLineEndPt;
		double rulerSP;
		double rulerEP;
		Curve sternbilgeCurve;
		Curve sternbilgeBtmCurve;
		Curve BowCurveInterpolation;
		double _fpxPoint;
		double _APtoAE, _bhdApToAe, _RL, _bhdRefLevel, _FPtoFE, _bhdFpToFe;
		WebFrameRange _webFrameRange = new WebFrameRange();

		/// <summary>
		/// These constant strings act as fixed keys and must match wherever the same names are
		/// read.
		/// </summary>
		private const string m_strAfterFN = "AfterFN";

		private const string m_strForwardFN = "ForwardFN";

		private const string m_strCorrDirection = "CorrDirection";

		CompositeCurve _topLineDblBtm, _btmLineDblBtm, _planVTop, _planVBtm;
		double _oneThird, _twoThird;
		Point3D _planeViewStartTip, _planeViewEndTip, _profileViewStartTip, _profileViewEndTip;

		bool m_Isloaded;

		private Frame2DViews m_frame2dView;

		private IEventAggregator eventAggregator;

		int _offset = 0;

		LabelList _bcBulkHeadLabels, _dhotBulkHeadLabels, _profileViewLabels, _planeViewLabel, _bhdRulerLabels;

		Font _textonlyFont;

		LabelList _rulerLabels, _repLabels, _frameLocationLabels;

		Line _proVAPLine, _proVFPLine, _proVMiDSectionLine;

		/// <summary>
		/// A null value means no nearest frame has been found yet for that end of the ruler.
		/// </summary>
		double? _nearestFrameNumberAP = null;
		double? _nearestFrameNumberFP = null;
		double? _nearestFrameNumberAE = null;
		ObservableCollection<object> _lstFL1;
		ObservableCollection<object> _lstFL2;
		ObservableCollection<object> _lstFL3;
		bool _beVisible;

		Line _proVAPBhdLine, _proVFPBhdLine;
		double? _nearestBhdFrameNumberAP = null;
		double? _nearestBhdFrameNumberFP = null;
		double? _nearestBhdFrameNumberAE = null;

		/// <summary>
		/// These hold the two ruler lines currently picked; both stay null until a ruler is
		/// selected.
		/// </summary>
		Line _selectedRuler1 = null;
		Line _selectedRuler2 = null;

		System.Drawing.Color _bhdPlaneColor, _bhdBackColor;

		ObservableCollectionExtention<BulkheadInformation> BulkheadInfoCollection;
		ObservableCollectionExtention<BHDInformationDHOT> BulkheadDHOTInfoCollection;

		double ReferenceX = 60d;
		double ReferenceY = 20d;

		/// <summary>
		/// Maps a ship type to the routine that fills its dictionaries; PopulateWebDic invokes the
		/// entry for the current ship type.
		/// </summary>
		Dictionary<ShipType, PropChngDelagte> m_ShipTypeChangedDecisions = new Dictionary<ShipType, PropChngDelagte>();
		/// <summary>
		/// The range dictionary stores a Start, End and Layer per FrameType, and the region
		/// dictionary stores the spacing collection for that FrameType.
		/// </summary>
		Dictionary<FrameType, WebFrameRange> _WFrameRangeDict = new Dictionary<FrameType, WebFrameRange>();
		Dictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> _WFrameRegionDict = new Dictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>>();
		bool _canDraw = true;
		FrameType _frametype;

		#region Dependency Properties
		/// <summary>
		/// These properties are registered without metadata, so each defaults to its type's default
		/// (null, 0 or false) and has no change callback. Nothing here redraws when they change.
		/// </summary>
		public static readonly DependencyProperty DataSourceFSProperty = DependencyProperty.Register
			("DataSourceFS", typeof(ObservableCollectionExtention<FrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceAPtoFR0Property = DependencyProperty.Register
			("DataSourceAPtoFR0", typeof(double), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceFLProperty = DependencyProperty.Register
			("DataSourceFL", typeof(ObservableCollectionExtention<FrameLocation>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSProperty = DependencyProperty.Register
			("DataSourceWFS", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));
		
		public static readonly DependencyProperty DataSourceWFSHopperProperty = DependencyProperty.Register
			("DataSourceWFSHopper", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSSideShellProperty = DependencyProperty.Register
			("DataSourceWFSSideShell", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSTopSideProperty = DependencyProperty.Register
			("DataSourceWFSTopSide", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSDuctKeelProperty = DependencyProperty.Register
			("DataSourceWFSDuctKeel", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSAftForeDeckProperty = DependencyProperty.Register
			("DataSourceWFSAftForeDeck", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSAftForeSideProperty = DependencyProperty.Register
			("DataSourceWFSAftForeSide", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSLowerStoolProperty = DependencyProperty.Register
			("DataSourceWFSLowerStool", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceWFSUpperStoolProperty = DependencyProperty.Register
			("DataSourceWFSUpperStool", typeof(ObservableCollectionExtention<WebFrameSpacing>), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceShowAllCheckedProperty = DependencyProperty.Register
			("DataSourceShowAllChecked", typeof(bool), typeof(TwoDimFrameViewport));

		public static readonly DependencyProperty DataSourceScreenSelectedProperty
			= DependencyProperty.Register("DataSourceScreenSelected", typeof(string), typeof(TwoDimFrameViewport));
		#endregion
        bool _retainUSFlag = false;
        Curve _sternSideBtmSpline;
        Curve _sternSideTopSpline;

        Curve _bowSideTopSpline;
        Curve _bowSideBtmSpline;
        #endregion
		

		#region "Events"

		/// <summary>
		/// Gets or sets whether the control has been loaded.
		/// </summary>
		public bool IsLoaded
		{
			// This is a plain flag that returns whatever was last assigned to it; it is separate
			// from WPF's own loaded state.
			get
			{
				return m_Isloaded;
			}

			set
			{
				m_Isloaded = value;
			}

		}

		void m_frame2dView_SizeChanged(object sender, EventArgs e)
		{
			// The null check keeps this handler from touching rulers when there is no view.
			if (m_frame2dView != null)
			{
				NearestFrameForRulers();
			}
		}

		#region MouseActionEventHandler
		/// <summary>
		/// Handles MouseActionEventHandler event.
		/// </summary>
		/// <param name="args">action string.</param>
		private void MouseActionEventHandler(string args)
		{
			// The published string is passed straight to SetMode, which matches it against fixed
			// action names.
			SetMode(args);
		}
        #endregion

        #endregion

        #region "Methods"

        /// <summary>
        /// Set mode for the bulkhead display
        /// </summary>
        /// <param name="eMode">Mouse action name.</param>
        private void SetMode(string eMode)
		{
			// A string that matches no case leaves ActionMode unchanged, but the rulers are still
			// refreshed below.
			switch (eMode)
			{
				case "Zoom":
					m_frame2dView.ActionMode = actionType.Zoom;
					break;
				case "ZoomByArea":
					m_frame2dView.ActionMode = actionType.ZoomWindow;
					break;
				// FitAll is a one-shot action: it zooms to the extents and then clears the action
				// mode, so no mouse tool stays active afterwards.
				case "FitAll":
					m_frame2dView.ZoomFit();
					m_frame2dView.ActionMode = actionType.None;
					break;
				case "Select":
					m_frame2dView.ActionMode = actionType.SelectByPick;
					break;
				case "Pan":
					m_frame2dView.ActionMode = actionType.Pan;
					break;

			}
			// Runs after every request, because each mode change can follow a zoom that shifts
			// which frames the rulers show.
			NearestFrameForRulers();
		}
        #endregion

        #region PopulateWebDic populate Web dictionary
        void PopulateWebDic()
        {
            // Floor and DuctKeel share the range Start 0 to End 0.1 but draw on different layers,
            // while AftForeSide runs from 0.1 to 0.8. Because Add throws ArgumentException on a
            // duplicate key, this method can run only once per instance.
            _WFrameRangeDict.Add(FrameType.Floor, new WebFrameRange()
            {
                Start = 0,
                End = .1,
                Layer = floorLayer
            });

            _WFrameRangeDict.Add(FrameType.DuctKeel, new WebFrameRange()
            {
                Start = 0,
                End = .1,
                Layer = ductKeelLayer
            });

            _WFrameRangeDict.Add(FrameType.AftForeSide, new WebFrameRange()
            {
                Start = .1,
                End = .8,
                Layer = aftForeSideLayer
            });

            // The ship-type routine runs after the three fixed ranges and before the regions are
            // added. Any ship type other than the three registered in the constructor makes this
            // lookup throw KeyNotFoundException.
            m_ShipTypeChangedDecisions[CurrentShipType()].Invoke();

            // The region collections are stored by reference as they are at this moment. If a
            // DataSource property is later given a new collection, the dictionary still holds the
            // old one.
            _WFrameRegionDict.Add(FrameType.Floor, DataSourceWFS);
            _WFrameRegionDict.Add(FrameType.Hopper, DataSourceWFSHopper);
            _WFrameRegionDict.Add(FrameType.SideShell, DataSourceWFSSideShell);
            _WFrameRegionDict.Add(FrameType.TopSide, DataSourceWFSTopSide);
            _WFrameRegionDict.Add(FrameType.DuctKeel, DataSourceWFSDuctKeel);
            _WFrameRegionDict.Add(FrameType.AftForeDeck, DataSourceWFSAftForeDeck);
            _WFrameRegionDict.Add(FrameType.AftForeSide, DataSourceWFSAftForeSide);
            _WFrameRegionDict.Add(FrameType.LowerStool, DataSourceWFSLowerStool);
            _WFrameRegionDict.Add(FrameType.UpperStool, DataSourceWFSUpperStool);
        }
        #endregion

    }



}
