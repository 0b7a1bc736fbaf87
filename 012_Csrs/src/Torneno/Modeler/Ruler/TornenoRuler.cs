/*
 * Draws a WPF ruler strip that labels a model-coordinate range beside a view, either along its
 * width (Flipped) or along its height. SetParams or SetMinAndMaxValues must run before rendering,
 * because OnRender passes RulerRange to DrawLines, which reads its Magnitude. OnRender paints a
 * white background and a red cursor line at CurrentLocation, then DrawLines walks the range in
 * Step-sized increments. For each step it builds one labelled tick plus four subdivision ticks
 * into a shared ten-point buffer through CalculateMinorLines, and DrawRulerLines strokes them.
 * Step is shared state: SetParams sets it, and DrawLines recomputes it only when it is zero or
 * less.
 */
using Csrs.Modeler.Structures;
using devDept.Geometry;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Csrs.Modeler.Ruler
{
    class TornenoRuler : FrameworkElement
    {
        #region Properties

        /// <summary>
        /// Model-coordinate range the ticks cover; it stays null until SetParams runs.
        /// </summary>
        public CsrsRange RulerRange { get; protected set; }

        /// <summary>
        /// Its X (Flipped) or Y (not flipped) is added to every tick's screen position; null gives
        /// an offset of 0.
        /// </summary>
        public Point2D Origin { get; protected set; }

        public Size RulerSize { get; set; }

        public double DesiredLength { get; set; }

        /// <summary>
        /// True makes ticks advance along X over RenderSize.Width and span the height; false makes
        /// them advance along Y over the height, with values rising upward.
        /// </summary>
        public bool Flipped { get; set; } = false;

        /// <summary>
        /// Only X is read when Flipped and only Y otherwise; the red cursor line crosses the full
        /// thickness of the ruler there.
        /// </summary>
        public System.Windows.Point CurrentLocation { get; set; }

        /// <summary>
        /// Model distance between labelled ticks; zero or less makes DrawLines derive one from the
        /// range on the next render.
        /// </summary>
        public double Step { get; set; }

        /// <summary>Screen units per model unit (set equal on both rulers of a view).</summary>
        public double Zoom { get; set; }

        /// <summary>The length of the view the ruler runs beside.</summary>
        public double ViewSize { get; set; }

        #endregion

        #region Private fields

        private System.Windows.Media.Pen m_minorScale = new System.Windows.Media.Pen(Brushes.Blue, 0.2);

        private System.Windows.Media.Pen m_majorScale = new System.Windows.Media.Pen(Brushes.Blue, 0.2);

        /// <summary>
        /// Red cursor pen, drawn under the ticks at CurrentLocation.
        /// </summary>
        private System.Windows.Media.Pen m_currentLoc = new System.Windows.Media.Pen(Brushes.Red, 0.5);

        #endregion

        #region Constructor

        public TornenoRuler()
        {
            Flipped = false;
            Step = 0.0;
            // A null Origin keeps the tick offset at 0 until an origin is supplied.
            Origin = null;
        }

        #endregion

        public void SetDrawingPlane(Plane plane)
        { }

        /// <summary>
        /// Sets the ruler range i.e. real coordinates to be represented by the ruler,
        /// and the origin when one is given
        /// </summary>
        public void SetParams(CsrsRange range, ref Point2D origin)
        {
            RulerRange = range;
            // Recomputed on every call, so a Step assigned directly is replaced here.
            Step = range.FindSuitableStep(4, 5, 5, 10);

            // A null origin leaves any earlier Origin in place.
            if (origin != null)
            {
                Origin = origin;
            }
        }

        /// <summary>Sets the range and origin, and the zoom they give over the ruler's length.</summary>
        public void SetMinAndMaxValues(CsrsRange range, ref Point2D origin)
        {
            SetParams(range, ref origin);
            // Length along the ruler; e.g. height 400 over magnitude 200 gives Zoom 2, and a zero
            // magnitude gives 0 instead of dividing by zero.
            double length = Flipped ? RenderSize.Width : RenderSize.Height;
            Zoom = range.Magnitude > 0 ? length / range.Magnitude : 0;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Background goes first so the cursor line and ticks paint over it.
            drawingContext.DrawRectangle(Brushes.White, null, new Rect(RenderSize));
            base.OnRender(drawingContext);

            System.Windows.Point curstart = Flipped ? new System.Windows.Point(CurrentLocation.X, 0) : new System.Windows.Point(0, CurrentLocation.Y);
            System.Windows.Point curend = Flipped ? new System.Windows.Point(CurrentLocation.X, ActualHeight) : new System.Windows.Point(ActualWidth, CurrentLocation.Y);

            drawingContext.DrawLine(m_currentLoc, curstart, curend);

            double origCoord = GetOrigCoord();

            DrawLines(drawingContext, RulerRange, origCoord, Flipped);
        }

        private double GetOrigCoord()
        {
            if (Origin == null)
            {
                return 0.0;
            }

            if (Flipped)
            {
                return Origin.X;
            }
            else
            {
                return Origin.Y;
            }
        }

        private void DrawLines(DrawingContext graphics, CsrsRange range, double origCoord, bool flipped = false)
        {
            // rulerSize is the extent along which values advance; totalLength is the thickness
            // across, which the tick start fractions scale.
            double rulerSize = flipped ? RenderSize.Width : RenderSize.Height;
            double totalLength = flipped ? RenderSize.Height : RenderSize.Width;
            double modelLength = range.Magnitude;
            // Compared as float so near-zero magnitudes also count as empty; then only background
            // and cursor are drawn.
            if (0.0f == (float)modelLength)
            {
                return;
            }

            double screenConversionFactor = rulerSize / modelLength;

            double endVal = range.Maximum;
            double startVal = range.Minimum;

            int divIfFive = 1;
            int divIfTwo = 2;
            int subDiv = 5;
            int smallerDevFreq = divIfFive * divIfTwo;

            // coef is -1 for a descending range; it flips the screen direction and keeps labels
            // correct.
            int coef = endVal >= startVal ? 1 : -1;
            if (Step <= 0.0)
            {
                Step = range.FindSuitableStep(4, 5, 5, 10);
            }

            double divFix = Step;
            // Snaps both ends down to multiples of Step; e.g. range 3..27 with Step 5 gives 0 and
            // 25, and the next line extends the end to 30, so seven ticks (0, 5, …, 30) cover the
            // range.
            startVal = divFix * Math.Floor(startVal / divFix);
            endVal = divFix * Math.Floor(endVal / divFix);

            endVal = endVal + (divFix * coef);

            // For a descending range the extension can push endVal below startVal, so they are
            // swapped to keep the loop ascending.
            if (endVal < startVal)
            {
                double tmp = endVal;
                endVal = startVal;
                startVal = tmp;
            }

            // Signed screen pixels per Step; the label formula later divides coef back out.
            double gridstepModelSmall = coef * (divFix * screenConversionFactor);

            double curvalSsmallDevScreen = origCoord + coef * (startVal * screenConversionFactor);

            // This equals coef·startVal/Step rounded, taken modulo 2, so it is the parity of the
            // first tick's index; with startVal 10 and Step 5 it is 0.
            int startIndexCheck = (int)Math.Round((startVal * screenConversionFactor) / gridstepModelSmall) % smallerDevFreq;
            startIndexCheck = Math.Abs(startIndexCheck);


            double existingVal = startVal;
            double gridstepScreenSmall = gridstepModelSmall;
            double decStep = divFix;
            double curval = curvalSsmallDevScreen;
            // Every tick runs from its start fraction to the far edge, so the 0.4 start gives the
            // longest tick and 0.8 the shortest.
            double dividerSmallEnd = totalLength * 0.8;
            double dividerBigEnd = totalLength * 0.4;
            double dividerMiddleEnd = totalLength * 0.6;
            double divEnd = dividerSmallEnd;
            double realEnd = totalLength;
            Pen currentPen = m_minorScale;
            Pen majorScale = m_majorScale;

            Point start;
            Point end;
            Point stringPos = new Point();
            int sizeOfMinorLines = subDiv * 2;
            Point[] minorLines = new Point[sizeOfMinorLines];
            System.Drawing.SizeF fiveSize = new System.Drawing.SizeF(12, 10);
            System.Drawing.SizeF tenSize = new System.Drawing.SizeF(14, 12);
            while (existingVal <= endVal)
            {
                Pen toRender;
                // With smallerDevFreq 2 and divIfFive 1, even-index ticks are major and start at
                // 40% across, while every odd one starts at 60%.
                if (startIndexCheck % smallerDevFreq == 0)
                {
                    toRender = majorScale;
                    divEnd = dividerBigEnd;
                }
                else
                {
                    if (startIndexCheck % divIfFive == 0)
                    {
                        toRender = currentPen;
                        divEnd = dividerMiddleEnd;

                    }
                    else
                    {
                        toRender = currentPen;
                        divEnd = dividerSmallEnd;
                    }
                }

                if (flipped)
                {
                    start = new Point(curval, divEnd);
                    end = new Point(curval, realEnd);

                    // Offsets the label up and left from the tick's inner end so the text sits
                    // beside it.
                    stringPos.X = start.X - fiveSize.Width;
                    stringPos.Y = start.Y - fiveSize.Height;

                    CalculateMinorLines(subDiv, curval, dividerSmallEnd, realEnd, gridstepScreenSmall, start, end, minorLines, true);
                }
                else
                {
                    // Screen Y grows downward, so the position is mirrored to put larger values
                    // nearer the top.
                    double combined = rulerSize - curval;
                    start = new Point(divEnd, combined);
                    end = new Point(realEnd, combined);

                    stringPos.X = start.X - tenSize.Width;
                    stringPos.Y = start.Y - tenSize.Height;

                    CalculateMinorLines(subDiv, combined, dividerSmallEnd, realEnd, gridstepScreenSmall, start, end, minorLines);

                }

                DrawRulerLines(graphics, toRender, minorLines);

                // Reverses the position formula: with origCoord 0, factor 2 and curval 50, the
                // label reads 25. The en-us culture keeps the decimal point as '.'.
                System.Windows.Media.FormattedText txt = new System.Windows.Media.FormattedText(
                        Math.Round(coef * (curval - origCoord) / screenConversionFactor, 2).ToString(),
                        System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                        FlowDirection.LeftToRight,
                        new Typeface("Arial"),
                        9,
                        Brushes.Black
                    );
                graphics.DrawText(txt, stringPos);

                // Keeps the counter at 0 or 1 before incrementing, so tick sizes alternate.
                startIndexCheck %= smallerDevFreq;
                existingVal += decStep;
                curval += gridstepScreenSmall;
                startIndexCheck++;
            }



        }

        /// <summary>
        /// Strokes consecutive point pairs as lines, so the array length must be even; the main
        /// tick and its subdivisions share one pen.
        /// </summary>
        private void DrawRulerLines(DrawingContext graphics, Pen currentPen, System.Windows.Point[] minorLines)
        {
            for (int gtemp = 0;
    gtemp < minorLines.Length; gtemp += 2)
            {
                graphics.DrawLine(currentPen, minorLines[gtemp], minorLines[gtemp + 1]);
            }
        }

        private void CalculateMinorLines(int nsubDivisions, double curval, double divMinorRange, double endVal, double gridstepScreen, Point start, Point end, Point[] minorLines, bool flipped = false)
        {

            // Places nsubDivisions-1 extra ticks at fractions of a step past curval; a 50-pixel
            // step with 5 subdivisions puts them at +10, +20, +30 and +40. Slots 0 and 1 keep the
            // main tick, and the whole buffer is overwritten on each call.
            var newGridStep = gridstepScreen / nsubDivisions;
            curval += (newGridStep);
            minorLines[0] = start;
            minorLines[1] = end;

            for (int i = 2;
                i < nsubDivisions * 2; i += 2)
            {
                if (flipped)
                {
                    minorLines[i] = new Point(curval, divMinorRange);
                    minorLines[i + 1] = new Point(curval, endVal);
                }
                else
                {
                    minorLines[i] = new Point(divMinorRange, curval);
                    minorLines[i + 1] = new Point(endVal, curval);
                }
                curval += newGridStep;
            }
        }
    }
}
