using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Csrs.CustomControls
{
  /// <summary>
  /// A frame ruler along the ship: the frame ranges (Frames, each with its own frame spacing) laid
  /// end to end over the width, a tick per frame between MinRuleValue and MaxRuleValue, a frame
  /// number at least every MajorTickInterval pixels, and the aft and fore perpendiculars (lengths
  /// from the ruler's start) marked AP and FP.
  /// </summary>
  public class CsrsMultiRuler : FrameworkElement
  {
    public static readonly DependencyProperty MajorTickIntervalProperty = DependencyProperty.RegisterAttached("MajorTickInterval", typeof(double), typeof(CsrsMultiRuler), new FrameworkPropertyMetadata(80.0, FrameworkPropertyMetadataOptions.AffectsRender));
    public static readonly DependencyProperty MinRuleValueProperty = DependencyProperty.RegisterAttached("MinRuleValue", typeof(int), typeof(CsrsMultiRuler), new FrameworkPropertyMetadata(int.MinValue, FrameworkPropertyMetadataOptions.AffectsRender));
    public static readonly DependencyProperty MaxRuleValueProperty = DependencyProperty.RegisterAttached("MaxRuleValue", typeof(int), typeof(CsrsMultiRuler), new FrameworkPropertyMetadata(int.MaxValue, FrameworkPropertyMetadataOptions.AffectsRender));
    public static readonly DependencyProperty FramesProperty = DependencyProperty.RegisterAttached("Frames", typeof(List<Frames>), typeof(CsrsMultiRuler), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
    public static readonly DependencyProperty AftPerpendicularProperty = DependencyProperty.RegisterAttached("AftPerpendicular", typeof(double), typeof(CsrsMultiRuler), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));
    public static readonly DependencyProperty ForePerpendicularProperty = DependencyProperty.RegisterAttached("ForePerpendicular", typeof(double), typeof(CsrsMultiRuler), new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender));

    public static void SetMajorTickInterval(DependencyObject obj, double value) { obj.SetValue(MajorTickIntervalProperty, value); }

    public static void SetMinRuleValue(DependencyObject obj, int value) { obj.SetValue(MinRuleValueProperty, value); }

    public static void SetMaxRuleValue(DependencyObject obj, int value) { obj.SetValue(MaxRuleValueProperty, value); }

    public static List<Frames> GetFrames(DependencyObject obj) { return (List<Frames>)obj.GetValue(FramesProperty); }

    public static void SetFrames(DependencyObject obj, List<Frames> value) { obj.SetValue(FramesProperty, value); }

    public static void SetAftPerpendicular(DependencyObject obj, double value) { obj.SetValue(AftPerpendicularProperty, value); }

    public static void SetForePerpendicular(DependencyObject obj, double value) { obj.SetValue(ForePerpendicularProperty, value); }

    // The forms the hull girder loads screen sets: the first and last frame (MinRuleValue,
    // MaxRuleValue), the frame ranges drawn (Frames) and the AP and FP stations.
    public int xMin { get => (int)GetValue(MinRuleValueProperty); set => SetMinRuleValue(this, value); }
    public int xMax { get => (int)GetValue(MaxRuleValueProperty); set => SetMaxRuleValue(this, value); }
    public List<Frames> listFramesToBePainted { get => GetFrames(this); set => SetFrames(this, value); }
    public double PlotMinStation { get => (double)GetValue(AftPerpendicularProperty); set => SetAftPerpendicular(this, value); }
    public double PlotMaxStation { get => (double)GetValue(ForePerpendicularProperty); set => SetForePerpendicular(this, value); }

    // The forms the report charts set: the label spacing (MajorTickInterval), the first and last
    // frame, the frame ranges, and the ship's length and rule length.
    public double Scale1Interval { get => (double)GetValue(MajorTickIntervalProperty); set => SetMajorTickInterval(this, value); }
    public int LengthInterval1 { get => xMin; set => xMin = value; }
    public int LengthInterval2 { get => xMax; set => xMax = value; }
    public List<Frames> Frames1 { get => listFramesToBePainted; set => listFramesToBePainted = value; }
    public double Scale2Interval { get; set; }
    public double LengthInterval3 { get; set; }

    protected override void OnRender(DrawingContext dc)
    {
      List<Frames> frames = GetFrames(this);
      double total = frames == null ? 0 : frames.Where(f => f.IsValid()).Sum(f => f.GetLength());
      if (total <= 0 || ActualWidth <= 0)
      {
        return;
      }

      double scale = ActualWidth / total;
      double height = ActualHeight > 0 ? ActualHeight : 30;
      var pen = new Pen(Brushes.Black, 1);
      int min = (int)GetValue(MinRuleValueProperty);
      int max = (int)GetValue(MaxRuleValueProperty);
      double majorInterval = (double)GetValue(MajorTickIntervalProperty);
      double lastLabelX = double.NegativeInfinity;
      double offset = 0;

      dc.DrawLine(pen, new Point(0, height), new Point(ActualWidth, height));
      foreach (Frames range in frames.Where(f => f.IsValid()))
      {
        // A range starts where the previous one ended, so its first frame is already drawn.
        for (int frame = Math.Max(range.StartFrame + (offset > 0 ? 1 : 0), min); frame <= Math.Min(range.EndFrame, max); frame++)
        {
          double x = (offset + (frame - range.StartFrame) * range.Step) * scale;
          bool major = x - lastLabelX >= majorInterval;
          dc.DrawLine(pen, new Point(x, height), new Point(x, height - (major ? height / 2 : height / 4)));
          if (major)
          {
            dc.DrawText(Text(frame.ToString(CultureInfo.CurrentCulture)), new Point(x + 2, 0));
            lastLabelX = x;
          }
        }

        offset += range.GetLength();
      }

      DrawMark(dc, (double)GetValue(AftPerpendicularProperty) * scale, height, "AP");
      DrawMark(dc, (double)GetValue(ForePerpendicularProperty) * scale, height, "FP");
    }

    /// <summary>A red line across the ruler at x with its name beside it (nothing for an unset position).</summary>
    private void DrawMark(DrawingContext dc, double x, double height, string name)
    {
      if (double.IsNaN(x))
      {
        return;
      }

      dc.DrawLine(new Pen(Brushes.Red, 1.5), new Point(x, 0), new Point(x, height));
      dc.DrawText(Text(name, Brushes.Red), new Point(x + 2, height / 2));
    }

    private FormattedText Text(string text, Brush brush = null)
    {
      return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 9, brush ?? Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
    }
  }
}
