/*
 * Draws a 2D side profile of a hull into an Eyeshot viewport and keeps the sketcher's tab and
 * ruler state in step with it. DrawProfileView stores the principal dimensions in fields. It then
 * either rebuilds the outline (base line, stern splines, bow arc and spline, deck line, top ruler
 * line) on the profile layer, or, when the profile is already drawn and nothing is dirty, only
 * redraws the ruler and re-attaches labels. Both paths end in UpdateProfileView. ZoomFitHelp reads
 * _LPP, _depth, _breadth, _offset and the AP/FP lines, so those fields must hold current values
 * before it runs.
 */
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region Methods
        /// <summary>
        /// Entry point for drawing the profile. The outline is rebuilt from LPP and mouldedDepth.
        /// DLL, RL and APtoAE are passed on to DrawFrameRuler. mouldedBreadth only replaces the
        /// stored breadth when it is positive.
        /// </summary>
        public void DrawProfileView(double LPP, double mouldedDepth, double DLL, double RL, double APtoAE, double FPtoFE, bool principleParticularsDirty = false, double mouldedBreadth = 0)
        {
            // Both layers are added only when absent, so repeated calls never register a layer
            // twice.
            if (!m_frame2dView.Layers.Contains(profileviewLayer))
                m_frame2dView.Layers.Add(profileviewLayer);
            if (!m_frame2dView.Layers.Contains(frameLocationLayer))
                m_frame2dView.Layers.Add(frameLocationLayer);
            // Each remaining tab setter receives the value read back from its own getter, while
            // the frame spacing and web frame tabs are forced to fixed names.
            SetFrameSpacingTabSelected("Frame Spacing (Input)");
            SetWebFrameTabSelected("Floor");
            SetSelectedTab(GetSelectedTabName());
            SetDeckTab(GetDeckName());
            SetFrameWpWfTab(GetFrameWpWfName());
            SetSideShellTab(GetSideShellName());
            SetPlatformAndHopperTanksTab(GetPlatformAndhopperTanksName());
            SetSteelCoilSideShellPlatformsTab(GetSteelCoilSideShellPlatforms());
            SetLongitudinalBulkheadTab(GetLongitudinalBulkhead());
            SetLongitudinalMultiTankTab(GetLongitudinalMultiTank());
            SetTankNersTopTankTab(GetTankNersTopTank());
            SetHopperTankViewTab(GetHopperTankView());
            SetProfileViewRulerTab(GetProfileViewRulerEditSaved());
            // These fields must be set before ZoomFitHelp runs, because it reads _LPP and _depth
            // rather than the parameters.
            _APtoAE = APtoAE; _FPtoFE = FPtoFE; _RL = RL;
            _mouldedD = mouldedDepth; _LPP = LPP;
            _depth = mouldedDepth;
            if (mouldedBreadth > 0) //initialize breadth if it's greater than zero i.e not initiated default value
            {
                _breadth = mouldedBreadth;
            }
            // Set before the branch so the light path also has a deck start point. For example,
            // LPP 200 and depth 20 give (ReferenceX - 4, ReferenceY + 20).
            ProVDecKLineStPt = new Point3D((ReferenceX - LPP * 0.02), ReferenceY + mouldedDepth);
            // A full rebuild happens on the first draw, when principal particulars changed, or
            // whenever the section is one of these four views, which therefore rebuild on every
            // call.
            if ((!_isProfileViewDrawn) || (principleParticularsDirty) || LoadSection().Trim() == "CargoHoldView" || LoadSection().Trim() == "CargoTankView" || LoadSection().Trim() == "SteelCoilView" || LoadSection().Trim() == "DraughtView") //We are adding dirty to addres changes geometry of frames
            {
                _isBulkheadCTDrawn = false;
                _isBulkheadBCDrawn = false;
                _isBulkheadPlaneDrawn = false;
                // Ships of 250 or more get a one-unit extra margin on every stub ZoomFitHelp
                // places. The light path reuses whatever _offset was last set.
                if (LPP >= 250)
                {
                    _offset = 1;
                }
                else
                {
                    _offset = 0;
                }

                // The old profile entities and labels are cleared first so the rebuilt outline is
                // not drawn on top of the previous one.
                CheckAndRemoveLayerEntites(m_frame2dView.Layers.IndexOf(profileviewLayer));
                ClearLabels(_profileViewLabels);

                DrawFrameRuler(LPP, DLL, mouldedDepth, RL, APtoAE, "Profile");
                // Stem X at 99.5% of LPP. With LPP 200 this is 199, one unit aft of the bow points
                // h7 and h13 at 200, so the bow spline bows slightly aft at mid-depth.
                var stempointx = LPP - (LPP) * (0.005);

                //Profileview line at base level
                //H1
                var h1 = new Point3D((ReferenceX + LPP * 0.03), ReferenceY);
                //H2
                var h2 = new Point3D((ReferenceX + LPP), ReferenceY);
                // Base line from 3% of LPP to LPP at the reference height. With LPP 200 it runs
                // from ReferenceX + 6 to ReferenceX + 200.
                var Hline = new Line(h1, h2);
                m_frame2dView.Entities.Add(Hline, m_frame2dView.Layers.IndexOf(profileviewLayer));
                Hline.Selectable = false; //making the entity unselectable

                ZoomFitHelp(profileviewLayer, "ProfileView");

                //Profileview -sternbilgeCurve
                //H12
                var h12 = new Point3D(ReferenceX + LPP * 0.02, ReferenceY + mouldedDepth * 0.25);
                // Three points: h12 at 2% LPP and 25% depth, the mid point at 1.5% LPP and 10%
                // depth, and h1. The spline joins the stern's vertical segment down to the start
                // of the base line.
                List<Point3D> sternterminationcrvcollect = new List<Point3D>();
                //H13
                SternSplineMidPt = new Point3D(ReferenceX + (LPP * 0.015), ReferenceY + mouldedDepth * 0.10);
                sternterminationcrvcollect.Add(h12);
                sternterminationcrvcollect.Add(SternSplineMidPt);
                sternterminationcrvcollect.Add(h1);

                sternbilgeBtmCurve = Curve.CubicSplineInterpolation(sternterminationcrvcollect);
                m_frame2dView.Entities.Add(sternbilgeBtmCurve, m_frame2dView.Layers.IndexOf(profileviewLayer));
                sternbilgeBtmCurve.Selectable = false; //making the entity unselectable

                //Profileview line at 1- 2 curve end points
                //H10
                var h10 = new Point3D((ReferenceX + LPP * 0.02), ReferenceY + mouldedDepth * 0.41);
                // Vertical stern segment at 2% LPP from 25% to 41% depth. Its end point seeds the
                // next spline.
                var Vline = new Line(h12, h10);
                m_frame2dView.Entities.Add(Vline, m_frame2dView.Layers.IndexOf(profileviewLayer));
                Vline.Selectable = false; //making the entity unselectable
                //Profileview considerring  basin tank
                //H11
                var h11 = new Point3D(ReferenceX, ReferenceY + mouldedDepth * 0.6);
                //H14
                var h14 = new Point3D((ReferenceX - LPP * 0.02), ReferenceY + mouldedDepth * 0.65);
                //H6
                ProVDecKLineStPt = new Point3D((ReferenceX - LPP * 0.02), ReferenceY + mouldedDepth);
                // Transom line at -2% LPP from 65% depth up to the deck start point.
                var Dvline = new Line(h14, ProVDecKLineStPt);
                m_frame2dView.Entities.Add(Dvline, m_frame2dView.Layers.IndexOf(profileviewLayer));
                Dvline.Selectable = false; //making the entity unselectable
                // Spline from the top of the vertical segment, through (1% LPP, 54% depth) and h11
                // (0, 60% depth), to the transom start, forming the stern overhang.
                var sternbilgecrvcollect = new List<Point3D>();
                sternbilgecrvcollect.Add(Vline.EndPoint);
                sternbilgecrvcollect.Add(new Point3D(ReferenceX + LPP * 0.01, ReferenceY + mouldedDepth * 0.54));
                sternbilgecrvcollect.Add(h11);
                sternbilgecrvcollect.Add(Dvline.StartPoint);
                sternbilgeCurve = Curve.CubicSplineInterpolation(sternbilgecrvcollect);
                m_frame2dView.Entities.Add(sternbilgeCurve, m_frame2dView.Layers.IndexOf(profileviewLayer));
                sternbilgeCurve.Selectable = false; //making the entity unselectable

                //Profileview-Bowcurve
                //H7
                var h7 = new Point3D((ReferenceX + LPP), ReferenceY + mouldedDepth * 0.4);
                //H8
                var h8 = new Point3D((ReferenceX + LPP), ReferenceY + mouldedDepth * 0.2);
                // h8, h2 and h7 all lie at X = ReferenceX + LPP, at 20%, 0% and 40% depth, and the
                // arc is built from them on the XY plane.
                var pvArc = new Arc(devDept.Geometry.Plane.XY, h8, h2, h7);
                m_frame2dView.Entities.Add(pvArc, m_frame2dView.Layers.IndexOf(profileviewLayer));
                pvArc.Selectable = false; //making the entity unselectable
                var bowcrvcollect = new List<Point3D>();
                //H9
                var h9 = new Point3D(ReferenceX + stempointx, ReferenceY + mouldedDepth * 0.5);
                //H13
                var h13 = new Point3D((ReferenceX + LPP), ReferenceY + mouldedDepth * 0.6);
                bowcrvcollect.Add(h7);
                bowcrvcollect.Add(h9);
                bowcrvcollect.Add(h13);
                // Bow spline from h7 through the stem point h9 up to h13 at 60% depth.
                BowCurveInterpolation = Curve.CubicSplineInterpolation(bowcrvcollect);
                m_frame2dView.Entities.Add(BowCurveInterpolation, m_frame2dView.Layers.IndexOf(profileviewLayer));
                BowCurveInterpolation.Selectable = false;

                // The deck end reaches 3% beyond LPP. With LPP 200 this is ReferenceX + 206.
                ProVDecKLineEndPt = new Point3D(ReferenceX + (LPP + (LPP * 0.03)), ReferenceY + mouldedDepth);

                // The stern and stem tips are kept in fields after the outline is built.
                _profileViewStartTip = Vline.StartPoint;
                _profileViewEndTip = h9;

                // Uses absolute coordinates, not ReferenceX/ReferenceY. With LPP 200 the line
                // starts at (50, 10) and ends 10 units past the deck end's X.
                var z = new Point3D(60 - LPP * 0.05, 10);
                var TopHline = new Line(z.X, z.Y, ProVDecKLineEndPt.X + 10, z.Y);

                m_frame2dView.Entities.Add(TopHline, m_frame2dView.Layers.IndexOf(profileviewLayer));
                TopHline.Selectable = false; //making the entity unselectable

                // The top line's X extents are recorded as the ruler start and end.
                rulerSP = TopHline.StartPoint.X;
                rulerEP = TopHline.EndPoint.X;

                DrawFF();
                // The bow top line closes the gap from h13 up to the deck end point.
                var BowTopLine = new Line(h13, ProVDecKLineEndPt);
                m_frame2dView.Entities.Add(BowTopLine, m_frame2dView.Layers.IndexOf(profileviewLayer));
                BowTopLine.Selectable = false; //making the entity unselectable
                var HpointLeft = ProVDecKLineStPt;
                var Hpointright = ProVDecKLineEndPt;
                // Deck line across the full length at moulded depth.
                var DvLine = new Line(HpointLeft, Hpointright);
                m_frame2dView.Entities.Add(DvLine, m_frame2dView.Layers.IndexOf(profileviewLayer));
                DvLine.Selectable = false; //making the entity unselectable
                // The drawn flag is set only for these four table sections, so later calls in them
                // take the light path unless particulars are dirty.
                if (LoadSection() != null)
                {
                    if (LoadSection().Trim() == "FrameTableView" || LoadSection().Trim() == "BulkHeadFrameTableView" || LoadSection().Trim() == "WebFrameTableView" || LoadSection().Trim() == "BulkheadInformation")
                        _isProfileViewDrawn = true;
                }
                m_frame2dView.Labels.AddRange(_profileViewLabels);
                // Compared without trimming, unlike the checks above, so only an exact
                // "FrameTableView" triggers the refresh.
                if (LoadSection() == "FrameTableView")
                    RefreshFrameTableView();
            }
            else
            {
                // Light path: the ruler is always redrawn, but the outline is left as is.
                DrawFrameRuler(LPP, DLL, mouldedDepth, RL, APtoAE, "Profile");

                if (_profileViewLabels.Count > 0)
                {
                    // Labels are removed before being re-added so they are not duplicated in the
                    // viewport.
                    RemoveLabelsFromViewport(_profileViewLabels);
                    m_frame2dView.Labels.AddRange(_profileViewLabels);
                }
                ZoomFitHelp(profileviewLayer, "ProfileView");
                if (LoadSection() == "FrameTableView")
                    RefreshFrameTableView();
            }
            // Runs after both branches.
            UpdateProfileView();
        }

        /// <summary>
        /// Places four tiny transparent, unselectable line stubs on the given layer around the
        /// drawing's extents. Each stub's entity data carries textInfo. Worked example with depth
        /// 20, breadth 32, LPP 200 and _offset 0: top Y is ReferenceY + 44. Stubs go 28 below the
        /// base, 5 above the top, 20 right of the FP line end and 25 left of the AP line end.
        /// </summary>
        private void ZoomFitHelp(Layer layer, string textInfo)
        {

            ShowLayerLabel(layer, textInfo);

            // Only ProVLine's start point is used, which is the X at LPP, one unit left of the
            // bottom stub's end.
            var EndCutOff = new Point3D((ReferenceX + _LPP * 0.03), ReferenceY);
            var StartCutOff = new Point3D((ReferenceX + (_LPP)), ReferenceY);
            var ProVLine = new Line(EndCutOff, StartCutOff);

            var maxDepth = _depth;
            // The top bound uses breadth when it exceeds depth, except for MPSV ships, which
            // always use depth.
            if (_breadth > _depth && CurrentShipType() != ShipType.MPSV) //If Breadth value not exceeds depth always maxdepth remains equalzs to depth
            {
                maxDepth = _breadth;
            }

            // The AP and FP lines must already exist here, and their end X values set the
            // horizontal extents.
            var _CutOffVertEndX = _proVAPLine.EndPoint.X;
            var _CutOffBowEndX = _proVFPLine.EndPoint.X;

            var _CutOffTopVertEndY = ReferenceY + maxDepth + 12;
            var _CutOffHorizonStartY = ReferenceY;



            // Bottom stub, 28 units plus _offset below the base line, one unit long along X.
            var _cutOfHBstartPoint = new Point3D(ProVLine.StartPoint.X, _CutOffHorizonStartY - 28 - _offset);
            var _cutOfHBendPoint = new Point3D((ProVLine.StartPoint.X + 1), _CutOffHorizonStartY - 28 - _offset);
            var _CutOffHBLine = new Line(_cutOfHBstartPoint, _cutOfHBendPoint);

            // Transparent color keeps the stub invisible while it still counts as a layer entity.
            m_frame2dView.Entities.Add(_CutOffHBLine, m_frame2dView.Layers.IndexOf(layer), System.Drawing.Color.Transparent);
            var hbLineData = CreateEntityData();
            SetEntityLabel(hbLineData, textInfo);
            _CutOffHBLine.EntityData = hbLineData;
            _CutOffHBLine.Selectable = false;


            // Reused variable: from here it holds the top Y, not the base Y.
            _CutOffHorizonStartY = (_CutOffTopVertEndY);

            // Top stub, 5 units plus _offset above the top bound at the AP line end X.
            var _CutOffVLstartPoint = new Point3D(_CutOffVertEndX, _CutOffHorizonStartY + 5 + _offset);
            var _CutOffVLendPoint = new Point3D((_CutOffVertEndX + 1), _CutOffHorizonStartY + 5 + _offset);
            var _CutOffVLine = new Line(_CutOffVLstartPoint, _CutOffVLendPoint);

            m_frame2dView.Entities.Add(_CutOffVLine, m_frame2dView.Layers.IndexOf(layer), System.Drawing.Color.Transparent);

            var vLineData = CreateEntityData();
            SetEntityLabel(vLineData, textInfo);
            _CutOffVLine.EntityData = vLineData;
            _CutOffVLine.Selectable = false;

            // Bow-side stub, 20 units plus _offset right of the FP line end, spanning Y from top -
            // 4 to top - 5.
            var _CutOffBowLstartPoint = new Point3D(_CutOffBowEndX + 20 + _offset, _CutOffTopVertEndY - 4);
            var _CutOffBowLendPoint = new Point3D(_CutOffBowEndX + 20 + _offset, _CutOffTopVertEndY - 5);
            var _CutOffBowLine = new Line(_CutOffBowLstartPoint, _CutOffBowLendPoint);

            m_frame2dView.Entities.Add(_CutOffBowLine, m_frame2dView.Layers.IndexOf(layer), System.Drawing.Color.Transparent);
            var bowLineData = CreateEntityData();
            SetEntityLabel(bowLineData, textInfo);
            _CutOffBowLine.EntityData = bowLineData;
            _CutOffBowLine.Selectable = false;





            // Aft-side stub, 25 units plus _offset left of the AP line end, spanning the same Y as
            // the bow-side stub.
            var _CutOffBowAstartPoint = new Point3D(_CutOffVertEndX - 25 - _offset, _CutOffTopVertEndY - 4);
            var _CutOffBowAendPoint = new Point3D(_CutOffVertEndX - 25 - _offset, _CutOffTopVertEndY - 5);
            var _CutOffBowALine = new Line(_CutOffBowAstartPoint, _CutOffBowAendPoint);

            m_frame2dView.Entities.Add(_CutOffBowALine, m_frame2dView.Layers.IndexOf(layer), System.Drawing.Color.Transparent);
            var bowALineData = CreateEntityData();
            SetEntityLabel(bowALineData, textInfo);
            _CutOffBowALine.EntityData = bowALineData;
            _CutOffBowALine.Selectable = false;

        }

        /// <summary>
        /// Fits the view to all entities before resetting the sketcher state.
        /// </summary>
        public void ReSet()
        {
            m_frame2dView.ZoomFit();
            Frame_SketcherReset();
        }

        public void UpdateAPtoFR0(double p_APtoFR0)
        {
            SetAPtoFR0(p_APtoFR0);
        }

        /// <summary>
        /// Switches the web frame tab and clears highlights. It then deselects every entity and
        /// refreshes the view.
        /// </summary>
        public void UpdateWebFrametabSelected(string p_webframetabSelected)
        {
            SetWebFrameTabSelected(p_webframetabSelected);

            // Highlight entities are removed before deselection, so no highlight line survives the
            // tab change.
            CheckAndRemoveLayerEntites(m_frame2dView.Layers.IndexOf(highlightLineLayer));

            m_frame2dView.Entities.ToList().ForEach(p => p.Selected = false);
            ForceRefresh();
            // When _beVisible is set, ruler-layer entities are deselected once more, after the
            // refresh.
            if (_beVisible)
            {
                foreach (Entity item in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)))
                {
                    m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(item)].Selected = false;
                }
            }
        }
        #endregion
    }
}
