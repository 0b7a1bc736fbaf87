/*
 * Marks frame positions on the 2-D frame sketch in an Eyeshot viewport and labels them.
 * Highlighting selects the frame lines tied to the chosen frame locations and draws marker lines
 * on a separate highlight layer. The frame-number display reads the X positions of the AP, FP and
 * mid-section lines and finds the frame number at each one. It takes the number from a frame line
 * that starts exactly there, or interpolates between the lines on either side, and adds "Fr" text
 * labels. It then draws AE and FE lines offset from AP and FP, labels their frame numbers, and
 * draws a length dimension between them; the AP, FP and AE results stay in fields so
 * GetFrameNumbers can return them after DisplayFrameNumbers has run.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// Highlights every frame line whose FrameEntityData carries the FrameLocationID of an item
        /// in the list; the items are used as FrameLocation objects.
        /// </summary>
        private void HighLightLocation(ObservableCollection<object> _lstFrameSpacing)
        {
            // Deselects everything first, so only the lines of the locations passed in this call
            // end up selected.
            this.m_frame2dView.Entities.ToList().ForEach(p => p.Selected = false);
            // Removes the highlight lines from the previous call before new ones are drawn.
            this.ClearFrameHighlights(((ViewportLayout)this.m_frame2dView).Layers.IndexOf(highlightLineLayer));
            foreach (object o in _lstFrameSpacing)
            {
                var splGroup = o as FrameLocation;
                var selectedEntities = this.m_frame2dView.Entities.Where(p => p.EntityData is FrameEntityData && (p.EntityData as FrameEntityData).FrameLocationID == splGroup.FrameLocationID);
                selectedEntities.ToList().ForEach(p => { p.Selected = true; });
                // The highlight layer is created on first use, because new lines are added to it
                // by its layer index.
                if (!this.m_frame2dView.Layers.Contains(highlightLineLayer))
                {
                    ((ViewportLayout)this.m_frame2dView).Layers.Add(highlightLineLayer);
                }
                // ToList takes a snapshot of the matches before the loop adds lines to the same
                // Entities collection, so the lazy query is not enumerated while that collection
                // changes; each match is cast to Line.
                foreach (Line entity in selectedEntities.ToList())
                {

                    // Draws a vertical marker at the frame line's start X, running from the frame
                    // line's start Y to the Y of ProVDecKLineStPt.
                    Line highlightLine = new Line(entity.StartPoint.X, entity.StartPoint.Y, entity.StartPoint.X, ProVDecKLineStPt.Y);
                    ((ViewportLayout)this.m_frame2dView).Entities.Add(highlightLine, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(highlightLineLayer));
                }
                // Only a location that matched at least one line triggers a redraw and turns the
                // last TextOnly label red.
                if (selectedEntities.FirstOrDefault() != null)
                {
                    ((ViewportLayout)this.m_frame2dView).Refresh();
                    var previouslyShownLabel = m_frame2dView.Labels.LastOrDefault(p => p is TextOnly);
                    if (previouslyShownLabel != null)
                    {
                        (previouslyShownLabel as TextOnly).Color = Color.Red;
                    }
                }
            }
            this.RefreshView();
        }
        /// <summary>
        /// Removes the ruler layer's entities and the labels in _rulerLabels, then redraws the
        /// viewport.
        /// </summary>
        public void ClearFrameRuler()
        {
            this.ClearFrameHighlights(((ViewportLayout)this.m_frame2dView).Layers.IndexOf(rulerLayer));
            this.RemoveLabels(_rulerLabels);
            ((ViewportLayout)this.m_frame2dView).Refresh();
        }
        /// <summary>
        /// Draws nothing unless the AP line exists and GetRulerEntities returns a non-null result;
        /// the FP and mid-section lines are cast without checks, so they must also be set.
        /// </summary>
        public void DisplayFrameNumbers()
        {
            if (_proVAPLine != null)
            {
                if (this.GetRulerEntities() != null)
                {
                    ((ViewportLayout)this.m_frame2dView).Refresh();
                    double APx = ((Line)_proVAPLine).EndPoint.X;
                    double FPx = ((Line)_proVFPLine).EndPoint.X;
                    double midx = ((Line)_proVMiDSectionLine).EndPoint.X;
                    // Label anchors sit 6 units past the AP and FP line ends and 10 units past the
                    // mid-section line end; the labels below shift them further.
                    double APy = ((Line)_proVAPLine).EndPoint.Y + 6;
                    double FPy = ((Line)_proVFPLine).EndPoint.Y + 6;
                    double midy = ((Line)_proVMiDSectionLine).EndPoint.Y + 10;
                    double Yoffsetbehindair = 0d;
                    // When _LPP is 250 or more, the mid-section label is moved one more unit.
                    if (_LPP >= 250d)
                    {
                        Yoffsetbehindair = 1d;
                    }
                    else
                    {
                        Yoffsetbehindair = 0d;
                    }

                    // Reset before the lookup, so that a failed lookup leaves null instead of the
                    // previous call's value, and no AP label is drawn.
                    _nearestFrameNumberAP = null;
                    // Exact double equality: only a line whose start X is exactly APx counts as a
                    // direct hit.
                    var EntityAfterAP = m_frame2dView.Entities.FirstOrDefault(p => p is Line entity && entity.StartPoint.X == APx);
                    if (EntityAfterAP != null)
                    {
                        _nearestFrameNumberAP = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)EntityAfterAP.EntityData).FrameNumber;
                    }
                    else
                    {
                        // Lines on each side of APx are sorted by start X, so Last gives the
                        // nearest line below and First the nearest line above.
                        var AP = m_frame2dView.Entities.Where(p => p is Line && ((Line)p).StartPoint.X < APx).OrderBy(p => (p as Line).StartPoint.X);
                        var AE = m_frame2dView.Entities.Where(p => p is Line && ((Line)p).StartPoint.X > APx).OrderBy(p => (p as Line).StartPoint.X);

                        // Both neighbours must exist; if APx lies outside the span of the lines,
                        // the AP number stays null.
                        if (AP != null && AP.Count() > 0 && AE != null && AE.Count() > 0)
                        {
                            var Ap_Entity = AP.Last();
                            var AE_Entity = AE.First();

                            double Yap = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)Ap_Entity.EntityData).FrameNumber;
                            double Yae = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)AE_Entity.EntityData).FrameNumber;

                            double Xae = ((Line)AE_Entity).StartPoint.X - ((Line)Ap_Entity).StartPoint.X;
                            // Xap is the position of APx across the gap, as a percentage, and that
                            // fraction is added to the lower line's frame number. Example: lower
                            // line at x=10, frame 5; upper line at x=14; APx=11 gives Xae=4,
                            // Xap=25, result 5.25.
                            double Xap = ((APx - ((Line)Ap_Entity).StartPoint.X) * 100) / Xae;
                            _nearestFrameNumberAP = (Xap / 100) + Yap;
                        }
                    }
                    TextOnly tOnlyAPNumber;
                    if (_nearestFrameNumberAP != null)
                    {
                        // The number is formatted with three decimals, so 5.25 shows as "Fr
                        // 5.250", placed 1 + _offset past the AP anchor.
                        tOnlyAPNumber = new TextOnly(APx, APy + 1 + _offset, 0, "Fr " + string.Format("{0:N3}", _nearestFrameNumberAP), this._textonlyFont, Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                        tOnlyAPNumber.Selectable = false;
                        this._frameLocationLabels.Add(tOnlyAPNumber);
                    }
                    _nearestFrameNumberFP = null;
                    var EntityAfterFP = m_frame2dView.Entities.FirstOrDefault(p => p is Line entity && entity.StartPoint.X == FPx);
                    if (EntityAfterFP != null)
                    {
                        _nearestFrameNumberFP = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)EntityAfterFP.EntityData).FrameNumber;
                    }
                    else
                    {
                        // Unlike the AP case, the neighbours here are the last and first matching
                        // lines in collection order, not sorted by X. They are the nearest lines
                        // only when lines are stored in ascending X.
                        var AP = m_frame2dView.Entities.LastOrDefault(p => p is Line && ((Line)p).StartPoint.X < FPx);
                        var AE = m_frame2dView.Entities.FirstOrDefault(p => p is Line && ((Line)p).StartPoint.X > FPx);

                        if (AP != null && AE != null)
                        {
                            var Ap_Entity = AP;
                            var AE_Entity = AE;

                            double Yap = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)Ap_Entity.EntityData).FrameNumber;
                            double Yae = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)AE_Entity.EntityData).FrameNumber;

                            double Xae = ((Line)AE_Entity).StartPoint.X - ((Line)Ap_Entity).StartPoint.X;
                            double Xap = ((FPx - ((Line)Ap_Entity).StartPoint.X) * 100) / Xae;
                            _nearestFrameNumberFP = (Xap / 100) + Yap;
                        }
                    }
                    TextOnly tOnlyFPNumber;
                    if (_nearestFrameNumberFP != null)
                    {
                        tOnlyFPNumber = new TextOnly(FPx, FPy + 1 + _offset, 0, "Fr " + string.Format("{0:N3}", _nearestFrameNumberFP), this._textonlyFont, Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                        tOnlyFPNumber.Selectable = false;
                        this._frameLocationLabels.Add(tOnlyFPNumber);
                    }

                    // The mid-section frame number is kept local; it is only shown as a label.
                    double? FrameNumAtMidx = null;
                    var EntityAfterMiddleX = m_frame2dView.Entities.FirstOrDefault(p => p is Line entity && entity.StartPoint.X == midx);
                    if (EntityAfterMiddleX != null)
                    {
                        FrameNumAtMidx = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)EntityAfterMiddleX.EntityData).FrameNumber;
                    }
                    else
                    {
                        var AP = m_frame2dView.Entities.LastOrDefault(p => p is Line && ((Line)p).StartPoint.X < midx);
                        var AE = m_frame2dView.Entities.FirstOrDefault(p => p is Line && ((Line)p).StartPoint.X > midx);

                        if (AP != null && AE != null)
                        {
                            var Ap_Entity = AP;
                            var AE_Entity = AE;

                            double Yap = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)Ap_Entity.EntityData).FrameNumber;
                            double Yae = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)AE_Entity.EntityData).FrameNumber;

                            double Xae = ((Line)AE_Entity).StartPoint.X - ((Line)Ap_Entity).StartPoint.X;
                            double Xap = ((midx - ((Line)Ap_Entity).StartPoint.X) * 100) / Xae;
                            FrameNumAtMidx = (Xap / 100) + Yap;
                        }
                    }
                    TextOnly tOnlyMidx;
                    if (FrameNumAtMidx != null)
                    {
                        // The label sits at the line end + 8 + _offset, plus one more unit when
                        // _LPP is 250 or more.
                        tOnlyMidx = new TextOnly(midx, midy - 2 + _offset + Yoffsetbehindair, 0, "Fr " + string.Format("{0:N3}", FrameNumAtMidx), this._textonlyFont, Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                        tOnlyMidx.Selectable = false;
                        this._frameLocationLabels.Add(tOnlyMidx);
                    }

                    // The full-height AE line is always built, because its start point sets the AE
                    // label coordinates below. It is added to the view only when _APtoAE is
                    // non-zero.
                    Line AELine = new Line(APx + _APtoAE, ReferenceY - 17, APx + _APtoAE, (ReferenceY + _mouldedD) - 7);
                    if (this._APtoAE != 0)
                    {
                        this.m_frame2dView.Entities.Add(AELine, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                        AELine.Selectable = false;
                    }
                    else
                    {
                        // With no AP-to-AE offset, a short tick from ReferenceY - 10 to ReferenceY
                        // - 2 is drawn at APx instead.
                        var AELine2 = new Line(APx + _APtoAE, ReferenceY - 10, APx + _APtoAE, (ReferenceY-2));
                        this.m_frame2dView.Entities.Add(AELine2, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                        AELine2.Selectable = false;
                    }

                    // From here APx holds the AE position (APx + _APtoAE), and APy_value is
                    // ReferenceY - 17 in both branches.
                    APx = ((Point2D)AELine.StartPoint).X;
                    var APy_value = ((Point2D)AELine.StartPoint).Y;

                    _nearestFrameNumberAE = null;
                    // The EntityData type check skips the AE line just added at this same X, which
                    // has no frame data set.
                    var EntityAfterAE = m_frame2dView.Entities.FirstOrDefault(p => p is Line entity && entity.EntityData is Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData && entity.StartPoint.X == APx);
                    if (EntityAfterAE != null)
                    {
                        _nearestFrameNumberAE = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)EntityAfterAE.EntityData).FrameNumber;
                    }
                    else
                    {
                        var AP = m_frame2dView.Entities.LastOrDefault(p => p is Line && ((Line)p).StartPoint.X < APx);
                        var AE = m_frame2dView.Entities.FirstOrDefault(p => p is Line && ((Line)p).StartPoint.X > APx);

                        if (AP != null && AE != null)
                        {
                            var Ap_Entity = AP;
                            var AE_Entity = AE;

                            double Yap = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)Ap_Entity.EntityData).FrameNumber;
                            double Yae = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)AE_Entity.EntityData).FrameNumber;

                            double Xae = ((Line)AE_Entity).StartPoint.X - ((Line)Ap_Entity).StartPoint.X;
                            double Xap = ((APx - ((Line)Ap_Entity).StartPoint.X) * 100) / Xae;
                            _nearestFrameNumberAE = (Xap / 100) + Yap;
                        }
                    }
                    TextOnly tOnly;
                    if (_nearestFrameNumberAE != null)
                    {
                        // The AE frame number goes at ReferenceY - 23.5 - _offset, above the "AE"
                        // text at ReferenceY - 20.
                        tOnly = new TextOnly(APx, APy_value - 6.5 - _offset, 0, "Fr " + string.Format("{0:N3}", this._nearestFrameNumberAE), this._textonlyFont, Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                        tOnly.Selectable = false;
                        this._frameLocationLabels.Add(tOnly);
                    }
                    TextOnly tOnly1 = new TextOnly(APx, APy_value - 3, 0, "AE", this._textonlyFont, Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                    tOnly1.Selectable = false;
                    this._frameLocationLabels.Add(tOnly1);

                    // Same pattern as AE: the full FE line is drawn only for a non-zero _FPtoFE,
                    // but it always supplies the label coordinates.
                    Line FELine = new Line(FPx + _FPtoFE, ReferenceY - 17, FPx + _FPtoFE, (ReferenceY + _mouldedD) - 7);
                    if (this._FPtoFE != 0)
                    {
                        this.m_frame2dView.Entities.Add(FELine, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                        FELine.Selectable = false;
                    }
                    else
                    {
                        var FELine3 = new Line(FPx + _FPtoFE, ReferenceY - 10, FPx + _FPtoFE, (ReferenceY - 2));
                        this.m_frame2dView.Entities.Add(FELine3, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                        FELine3.Selectable = false;
                    }
                    // FPx now holds the FE position (FPx + _FPtoFE) for the lookup and the
                    // dimension.
                    FPx = ((Point2D)FELine.StartPoint).X;
                    double FPY_Value = ((Point2D)FELine.StartPoint).Y;

                    // The FE frame number is kept local and is not stored, so GetFrameNumbers
                    // cannot return it.
                    double? ATend_Value = null;
                    var ATend = m_frame2dView.Entities.FirstOrDefault(p => p is Line entity && entity.EntityData is Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData && entity.StartPoint.X == FPx);
                    if (ATend != null)
                    {
                        ATend_Value = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)ATend.EntityData).FrameNumber;
                    }
                    else
                    {
                        var AP = m_frame2dView.Entities.LastOrDefault(p => p is Line && ((Line)p).StartPoint.X < FPx);
                        var AE = m_frame2dView.Entities.FirstOrDefault(p => p is Line && ((Line)p).StartPoint.X > FPx);

                        if (AP != null && AE != null)
                        {
                            var Ap_Entity = AP;
                            var AE_Entity = AE;

                            double Yap = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)Ap_Entity.EntityData).FrameNumber;
                            double Yae = ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)AE_Entity.EntityData).FrameNumber;

                            double Xae = ((Line)AE_Entity).StartPoint.X - ((Line)Ap_Entity).StartPoint.X;
                            double Xap = ((FPx - ((Line)Ap_Entity).StartPoint.X) * 100) / Xae;
                            ATend_Value = (Xap / 100) + Yap;
                        }
                    }
                    TextOnly tOnlyFp;
                    if (ATend_Value != null)
                    {
                        tOnlyFp = new TextOnly(FPx, FPY_Value - 6.5 - _offset, 0, "Fr " + string.Format("{0:N3}", ATend_Value), this._textonlyFont, Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                        tOnlyFp.Selectable = false;
                        this._frameLocationLabels.Add(tOnlyFp);
                    }

                    TextOnly tOnly3 = new TextOnly(FPx, FPY_Value - 3, 0, "FE", this._textonlyFont, Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                    tOnly3.Selectable = false;
                    this._frameLocationLabels.Add(tOnly3);
                    // Both dimension ends lie 13.5 past the AE/FE line start, at ReferenceY - 3.5.
                    Point3D point4 = new Point3D(APx, APy_value + 13.5);
                    Point3D point5 = new Point3D(FPx, FPY_Value + 13.5);

                    Line line = new Line(point4, point5);
                    this.m_frame2dView.Entities.Add(line, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                    line.Selectable = false;
                    // Each end gets two 2-unit strokes, 1.5 either side in Y, running from the end
                    // point toward the other end. They form arrowheads whose tips sit on AE and
                    // FE.
                    Line line2 = new Line(point4.X, point4.Y, point4.X + 2, point4.Y + 1.5);
                    this.m_frame2dView.Entities.Add(line2, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                    line2.Selectable = false;
                    Line line3 = new Line(point4.X, point4.Y, point4.X + 2, point4.Y - 1.5);
                    this.m_frame2dView.Entities.Add(line3, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                    line3.Selectable = false;
                    Line line4 = new Line(point5.X, point5.Y, point5.X - 2, point5.Y + 1.5);
                    this.m_frame2dView.Entities.Add(line4, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                    line4.Selectable = false;
                    Line line5 = new Line(point5.X, point5.Y, point5.X - 2.0, point5.Y - 1.5);
                    this.m_frame2dView.Entities.Add(line5, ((ViewportLayout)this.m_frame2dView).Layers.IndexOf(frameLocationLayer));
                    line5.Selectable = false;
                    // The text shows _RL at the X midpoint between AE and FE; it is not the
                    // measured distance between the two lines.
                    TextOnly tOnly4 = new TextOnly((APx + FPx) / 2.0, point4.Y - 2.0, 0.0, "L=" + string.Format("{0:N3}", this._RL), this._textonlyFont, System.Drawing.Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                    tOnly4.Selectable = false;
                    this._frameLocationLabels.Add(tOnly4);

                    ((ViewportLayout)this.m_frame2dView).Labels.AddRange(_frameLocationLabels);
                    this.RefreshView();
                }
            }
        }
        /// <summary>
        /// Returns the AP, FP and AE frame numbers from the last DisplayFrameNumbers call. Each one
        /// is null if that call found neither an exact line nor two neighbours, or if
        /// DisplayFrameNumbers has not run.
        /// </summary>
        public void GetFrameNumbers(out double? frameNumberAP, out double? frameNumberFP, out double? frameNumberAE)
        {
            frameNumberAP = _nearestFrameNumberAP;
            frameNumberFP = _nearestFrameNumberFP;
            frameNumberAE = _nearestFrameNumberAE;
        }
    }
}
