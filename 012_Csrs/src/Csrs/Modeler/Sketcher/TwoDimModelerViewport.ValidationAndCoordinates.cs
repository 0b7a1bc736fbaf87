/*
 * Draws the colour legend for an input-validation result in the 2D sketcher, removes validation,
 * dimension and stiffener entities from the viewport, answers geometry queries for the kernel, and
 * keeps the two rulers in step with the cursor. InputValidationCall flattens the nested value
 * dictionary through the typed GetLegend overload into a distinct list, builds a gradient legend
 * entity, adds it to m_modeler2dView and keeps its display in _ColorLengend, which
 * ViewPortSizeChanged later repositions. Most IKernel members pass their arguments straight to
 * m_section and return its answer unchanged. The ruler members share m_location with hruler and
 * vruler, and every change ends in UpdateVisuals, which repaints both rulers.
 */
using Csrs.Modeler.Legend;
using Csrs.Modeler.Ruler;
using Csrs.Modeler.Structures;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using Csrs.Modeler.Interfaces;
using Csrs.DataModel;
using Point3D = devDept.Geometry.Point3D;


namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// This class is responsible for 2D graphics generation
    /// </summary>
    public partial class TwoDimModelerViewport : UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        #region Public methods

        /// <summary>
        /// This method draw input validation line in the 2D view
        /// </summary>
        /// <param name="inputValidationValue">Input validation value</param>
        void ISketcher.InputValidationCall(Dictionary<EnumInputValidationType, Dictionary<int, object>> InputValidationValue,
                                        Csrs.Common.CommonEntities.Enumeration.EnumInputValidation EnumSelectedValue)
        {
            // The string form of every value is measured before the layout widths below are
            // computed.
            MeasureStringWidth(GetLegend(InputValidationValue));
            // The legend gets the viewport width minus this margin; for example, with WidthMinus
            // at 60 the margin is 102, so an 800-wide view leaves 698 for the legend.
            int settingsWidth = 32 + WidthMinus + 10;
            var widthofcontrol = m_modeler2dView.Width - settingsWidth;
            int heightofcontrol = m_modeler2dView.Height;
            // Only S235E608_E534 switches EPP mode on. RefreshControls(true) runs in both
            // branches, so the controls always match the new flag before the legend is built.
            if (EnumSelectedValue == EnumInputValidation.S235E608_E534)
            {
                m_isEppEnabled = true;
                RefreshControls(true);
            }
            else
            {
                m_isEppEnabled = false;
                RefreshControls(true);
            }
            
            // Any failure while the legend is built is shown as a message instead of being
            // rethrown, so the RefreshView call at the end still runs.
            try
            {
                CustomColorLegend SelectedLegendColors;
                // These two types take the default gradient colours and every other type takes the
                // computed gradient. Both calls receive the rounded, distinct and sorted list from
                // the typed GetLegend overload.
                if ((EnumSelectedValue == EnumInputValidation.ILF_o_715mm
                    || EnumSelectedValue == EnumInputValidation.ULSE_o_715mm))
                {
                    SelectedLegendColors = LegendColorDisplay.GetDefaultLegendGradientColors(widthofcontrol, heightofcontrol,
                                       GetLegend(InputValidationValue, EnumSelectedValue), settingsWidth, EnumSelectedValue);
                }
                else
                {
                    SelectedLegendColors = LegendColorDisplay.GetLegendGradientColors(widthofcontrol, heightofcontrol,
                                       GetLegend(InputValidationValue, EnumSelectedValue), settingsWidth, EnumSelectedValue);
                }
                // The flag is set through the type name, so it applies to every CustomColorLegend
                // and not only to this instance. It is set before the entity is added to the
                // viewport.
                CustomColorLegend.SwithchedOn = true;
                m_modeler2dView.Entities.Add(SelectedLegendColors);
                // The display is kept in a field so that ViewPortSizeChanged and the label calls
                // below can reach it after this method returns. It is also given the current
                // section geometry.
                _ColorLengend = SelectedLegendColors.LegendDisplay;
                _ColorLengend.m_sectionGeometry = m_section;

                // Outside EPP mode, slot 1 gets two "0.0" labels through two different overloads.
                // Slot 2 then gets either a single red "1.00" or the full set of printed values.
                if (EnumSelectedValue != EnumInputValidation.S235E608_E534)
                {
                    _ColorLengend.setText("0.0", System.Drawing.Color.Black, true, true, 1);
                    _ColorLengend.setText("0.0 ", System.Drawing.Color.Black, 1);

                    // An empty blended-colour list means there is no gradient to label, so only a
                    // red "1.00" is written in slot 2.
                    if (SelectedLegendColors.BlendedColors.Count == 0)
                    {
                        // The two boolean flags of the red label depend on the type group. EPL_o
                        // and HCS_Ix use true/false, the thickness and non-pont types use
                        // false/true, and every other type uses true/true.
                        if (EnumSelectedValue == EnumInputValidation.EPL_o
                            || EnumInputValidation.HCS_Ix == EnumSelectedValue
                            || EnumInputValidation.HCS_Ix == EnumSelectedValue)
                        {
                            _ColorLengend.setText("1.00", System.Drawing.Color.Red, true, false, 2);
                        }
                        else if (EnumInputValidation.HCS_Thickness == EnumSelectedValue
                                 || EnumInputValidation.EPL_Thickness == EnumSelectedValue
                            || EnumInputValidation.ILFNonPont == EnumSelectedValue
                            || EnumInputValidation.ULSENonPont == EnumSelectedValue)
                        {
                            _ColorLengend.setText("1.00", System.Drawing.Color.Red, false, true, 2);
                        }
                        else
                        {
                            _ColorLengend.setText("1.00", System.Drawing.Color.Red, true, true, 2);
                        }
                    }
                    else if (EnumSelectedValue == EnumInputValidation.EPL_o
                             || EnumInputValidation.HCS_Ix == EnumSelectedValue
                             || EnumInputValidation.HCS_Ix == EnumSelectedValue)
                    {
                        _ColorLengend.setPrintValues(InputValidationValue, SelectedLegendColors.BlendedColors, EnumSelectedValue);
                    }
                    else if (EnumInputValidation.HCS_Thickness == EnumSelectedValue
                             || EnumInputValidation.EPL_Thickness == EnumSelectedValue
                             || EnumInputValidation.ILFNonPont == EnumSelectedValue
                             || EnumInputValidation.ULSENonPont == EnumSelectedValue)
                    {
                        _ColorLengend.setPrintValues(InputValidationValue, SelectedLegendColors.BlendedColors, EnumSelectedValue);
                    }
                    else
                    {
                        _ColorLengend.setPrintValues(InputValidationValue, SelectedLegendColors.BlendedColors, EnumSelectedValue);
                    }
                }
                else
                {
                    // EPP mode writes the same zero labels. It uses the shorter overload for the
                    // red "1.00", and when a gradient exists the labels come from
                    // setPrintValuesForAllEPPSWindows.
                    _ColorLengend.setText("0.0", System.Drawing.Color.Black, true, true, 1);
                    _ColorLengend.setText("0.0 ", System.Drawing.Color.Black, 1);
                    if (SelectedLegendColors.BlendedColors.Count == 0)
                    {
                        _ColorLengend.setText("1.00", System.Drawing.Color.Red, 2);
                    }
                    else
                    {
                        _ColorLengend.setPrintValuesForAllEPPSWindows(InputValidationValue, SelectedLegendColors.BlendedColors);
                    }
                }

                if (EnumSelectedValue == EnumInputValidation.EPL_o)
                {
                    var inputValidationValueList = InputValidationValue
                                                    .SelectMany(tmp => tmp.Value, (tmp, tmpValue) => tmpValue.Value).Distinct().ToList();
                    _ColorLengend.setLegendSortedValues(ref inputValidationValueList, SelectedLegendColors.BlendedColors);
                    inputValidationValueList = inputValidationValueList
                                               .OrderBy(tmp => Convert.ToDouble(tmp)).ToList();

                    // A second gradient entity is built from the numerically sorted list. The
                    // first legend added above stays in Entities.
                    SelectedLegendColors = LegendColorDisplay.GetLegendGradientColors(
                        widthofcontrol, heightofcontrol, inputValidationValueList, settingsWidth, EnumSelectedValue);
                    m_modeler2dView.Entities.Add(SelectedLegendColors);
                }
                else
                {
                    // Every type other than EPL_o calls ChangeLegendColor instead of building a
                    // second legend.
                    this.ChangeLegendColor();
                }
            }
            catch (Exception exception)
            {
                Modeler2DView.ShowMessage(Modeler2DView.CreateErrorMessage(exception.Message, null));
            }

            // Runs after both success and failure, so the view is redrawn with whatever entities
            // were added before any error.
            RefreshView(false);
        }

        /// <summary>
        /// This method clears the input validation LCB entities
        /// </summary>
        public void ClearInputValidationLCBEntities()
        {
            // Removes every entity whose EntityData text begins with the InputValidationLCBLine
            // name. ToList takes a snapshot first, because removing items from Entities while it
            // is being enumerated would throw.
            m_modeler2dView.Entities
               .Where(p => p.EntityData != null && p.EntityData.ToString()
               .StartsWith(StrakeTypes.InputValidationLCBLine.ToString()))
               .ToList().ForEach(p => m_modeler2dView.Entities.Remove(p));
        }

        /// <summary>
        /// This method clears dimension entities
        /// </summary>
        private void ClearDimensionEntities()
        {
            // Each dimension in m_dimension is taken out of the viewport, but m_dimension itself
            // keeps its items.
            for (int i = 0; i < m_dimension.Count; i++)
            {
                LinearDim curDim = m_dimension.ElementAt(i);
                m_modeler2dView.Entities.Remove(curDim);
            }
            RefreshView(false);
        }

        /// <summary>
        /// Gets the legend values of an input in 2D view
        /// </summary>
        /// <param name="InputValidationValue">Input validation vallue</param>
        /// <returns>List of string values to be displayed</returns>
        public List<string> GetLegend(Dictionary<EnumInputValidationType, Dictionary<int, object>> InputValidationValue)
        {
            try
            {
                // Flattens the inner dictionaries of every validation type into one list of
                // strings, with null written as "". The order follows dictionary enumeration, and
                // duplicates are kept and nothing is sorted, unlike the typed overload.
                return InputValidationValue.Values.SelectMany(tmp => tmp.Values,
                    (tmp, tmpValue) => (tmpValue ?? "").ToString()).ToList();
            }
            catch (Exception ex)
            {
                // On failure the user sees the message and the caller gets an empty list instead
                // of an exception.
                Modeler2DView.ShowMessage(Modeler2DView.CreateErrorMessage(ex.Message, null));
                return new List<string>();
            }
        }

        /// <summary>
        /// Rounds by formatting and parsing back. EPL_o and ULSE_plt_t keep one decimal and every
        /// other type keeps three; for example, 12.3456 becomes 12.3 or 12.346. A CsrsException
        /// adds 0 in place of that value and logs the message, so the output keeps one entry per
        /// input.
        /// </summary>
        private List<object> getRoundOffValue(List<double> values, EnumInputValidation EnumSelectedValue)
        {
            List<object> TempList = new List<object>();
            foreach (double val in values)
            {
                double roundoffVal = 0.0d;
                try
                {                    
                    if (EnumSelectedValue == EnumInputValidation.EPL_o
                        || EnumInputValidation.ULSE_plt_t == EnumSelectedValue
                        )
                    {
                        roundoffVal = Convert.ToDouble(string.Format("{0:0.0}", val));
                    }
                    else
                    {
                        roundoffVal = Convert.ToDouble(string.Format("{0:0.000}", val));
                    }
                    TempList.Add(roundoffVal);
                }
                catch (CsrsException c)
                {
                    roundoffVal = 0.0d;
                    TempList.Add(roundoffVal);
                    Csrs.Common.CsrsFrameworkHelper.Log(c.Message, EnumCategory.Application, EnumPriority.High);
                }
            }
            return TempList;
        }

        /// <summary>
        /// Skips null and whitespace-only entries, so the result can be shorter than the input. Any
        /// other text that Double.Parse cannot read throws to the caller, whose catch handles it.
        /// </summary>
        private List<double> getDoubleValues(List<object> objectList)
        {
            List<double> doubleValuesList = new List<double>();
            foreach (var tmp in objectList)
            {
                if (tmp != null && !tmp.ToString().Trim().Equals(string.Empty))
                {
                    doubleValuesList.Add(Double.Parse(tmp.ToString()));
                }

            }
            return doubleValuesList;
        }
        /// <summary>
        /// Gets the legend values of an input in 2D view
        /// </summary>
        /// <param name="InputValidationValue">Input validation vallue</param>
        /// <returns>List of values to be displayed</returns>
        public List<object> GetLegend(Dictionary<EnumInputValidationType, Dictionary<int, object>> InputValidationValue, EnumInputValidation EnumSelectedValue)
            {
            try
            {
                // Nulls become "" but stay objects, so that blanks can be counted for the numeric
                // types below.
                List<object> list = InputValidationValue.Values.SelectMany(tmp => tmp.Values, (tmp, tmpValue) => tmpValue ?? "").ToList();
                // For these numeric types, blanks are counted, the numbers are parsed and rounded,
                // and a single 0 stands in for all blanks. For example, for EPL_o the values "",
                // "", 1.23456 become [1.2, 0], and after the distinct and sort steps below they
                // become [0, 1.2].
                if (EnumInputValidation.HCS_Thickness == EnumSelectedValue || EnumInputValidation.EPL_Thickness_OP == EnumSelectedValue || EnumInputValidation.EPL_Angel == EnumSelectedValue
                    || EnumSelectedValue == EnumInputValidation.EPL_o || EnumInputValidation.ULSE_plt_t == EnumSelectedValue)
                {
                    int blankValuCount = list.Where(P => P.Equals("")).Count();
                    List<double> tmpDouble = getDoubleValues(list);
                    list = getRoundOffValue(tmpDouble, EnumSelectedValue);
                    if (blankValuCount > 0)
                    {
                        list.Add(0d);
                    }
                }
                else
                {
                    // Every other type uses the string form of each value, boxed as object, so the
                    // sort below compares text.
                    list = InputValidationValue.Values.SelectMany(tmp => tmp.Values, (tmp, tmpValue) => (tmpValue ?? "").ToString()).ToList().Select(tmp => (object)tmp).ToList();
                }
                // Distinct uses the values' own equality, so two boxed doubles of 1.2 merge into
                // one, and so do equal strings.
                list = list.Distinct().ToList();

                // These three types keep dictionary order. The rest are sorted by the default
                // comparer, which orders the numeric types by value and string lists as text, so
                // "10" comes before "9".
                if (!EnumSelectedValue.Equals(EnumInputValidation.HCS_Ix) &&
                    !EnumSelectedValue.Equals(EnumInputValidation.HCS_Ix_Thickness) &&
                    !EnumSelectedValue.Equals(EnumInputValidation.EPL_Thickness))
                    list.Sort();

                return list;
            }
            catch (Exception ex)
            {
                Modeler2DView.ShowMessage(Modeler2DView.CreateErrorMessage(ex.Message, null));
                return new List<object>();
            }
        }
        #endregion

        #region ISketcher members

        /// <summary>
        /// This method remove stiffeners from graphics
        /// </summary>
        /// <param name="_stiffIDs">Stiffener ID</param>
        void ISketcher.RemoveStiffenersFromGraphics(List<int> _stiffIDs)
        {
            // Only stiffeners of the selected section whose IDs are in the given list are matched.
            // IDs that match nothing remove nothing.
            List<StiffenerProperty> lstStiffeners = m_selectedSection.StiffenersList.Where(p => _stiffIDs.Contains(p.StiffenerID.Value)).ToList();
            if (lstStiffeners != null && lstStiffeners.Count > 0)
            {
                // For each matched stiffener, every LongStiffener entity carrying that ID is
                // removed, so one stiffener drawn as several entities is cleared completely.
                lstStiffeners.ForEach(stiff => m_modeler2dView.Entities.RemoveAll(e => e is LongStiffener l && l.StiffenerId == stiff.StiffenerID.Value));
            }
        }

        #endregion ISketcher members

        #region Kernal related methods

        /// <summary>
        /// It determines Y coordinate of intersection between section geometry and line in Y direction.
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="yCoord">yCoordinate</param>
        /// <returns>yCoordinate of intersection</returns>
        double? IKernel.GetYInterSectionCoord(int geomId, double yCoord)
        {
            // The result, including a null one, comes straight from m_section.
            return m_section.YIntersection(geomId, yCoord);
        }

        /// <summary>
        /// It determines Z coordinate of intersection between section geometry and line in Z direction.
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="zCoord">ZCoordinate</param>
        /// <returns>ZCoordinate of intersection</returns>
        double? IKernel.GetZInterSectionCoord(int geomId, double zCoord)
        {
            // The result, including a null one, comes straight from m_section.
            return m_section.ZIntersection(geomId, zCoord);
        }

        /// <summary>
        /// It determine length and end points on input geometry.
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="width">output length</param>
        /// <param name="coord">end coordinate</param>
        void IKernel.GetGeometryLengthAndEndPoint(int geomId, out double width, out double[] coord)
        {
            // Both out values are filled by m_section.
            m_section.GetGeometryLengthAndEndPoint(geomId, out width, out coord);
        }

        /// <summary>
        /// It determines width between two coordinates on input geometry.
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="startCoord">start coordinate</param>
        /// <param name="endCoord">end coordinate</param>
        /// <returns>diiference</returns>
        double IKernel.GetGeometryLengthBetweenCoords(int geomId, double[] startCoord, double[] endCoord)
        {
            // The length is computed by m_section and returned as is.
            return m_section.GetGeometryLengthBetweenCoords(geomId, startCoord, endCoord);
        }

        /// <summary>
        /// It determines end point of line by difference of length and start coordinate on input geometry.
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="startCoord">start coordinate</param>
        /// <param name="width">diiference</param>
        /// <returns>end coord</returns>
        double[] IKernel.GetEndPointByCurveLengthFromGivenPoint(int geomId, double[] startCoord, double width)
        {
            // The end point array is computed by m_section from the start point and the length
            // along the geometry.
            return m_section.GetEndPointByCurveLengthFromGivenPoint(geomId, startCoord, width);
        }

        /// <summary>
        /// It determines Y Coordinate for the given Z Coordinate
        /// </summary>
        /// <param name="geomId"></param>
        /// <param name="yoord"></param>
        /// <returns></returns>
        double? IKernel.GetYCoordForGivenZ(int geomId, double zCoord, bool bMaxValue)
        {
            // Despite its name, this forwards to ZIntersection with the caller's max flag.
            return m_section.ZIntersection(geomId, zCoord, bMaxValue);
        }

        /// <summary>
        /// Gets Z coordinate with respect to given Y
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="yoord">Y coordinate</param>
        /// <returns>Z coordiante</returns>
        double? IKernel.GetZCoordForGivenY(int geomId, double yoord, bool bMaxValue)
        {
            // This forwards to YIntersection with the caller's max flag.
            return m_section.YIntersection(geomId, yoord, bMaxValue);
        }

        /// <summary>
        /// Gets Z coordinate with respect to given Y
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="yoord">Y coordinate</param>
        /// <returns>Z coordiante</returns>
        double? IKernel.GetZCoordForGivenYForLoads(int geomId, double yoord, bool bMaxValue)
        {
            // Uses the loads variant of the Y intersection, with the caller's max flag.
            return m_section.YIntersectionForLoads(geomId, yoord, bMaxValue);
        }

        /// <summary>
        /// It determines Y Coordinate for the given Z Coordinate
        /// </summary>
        /// <param name="geomId"></param>
        /// <param name="yoord"></param>
        /// <returns></returns>
        double? IKernel.GetYCoordForGivenZ(int geomId, double zCoord, double[] prevCoord)
        {
            // The previous point is used only when it has exactly three components; otherwise null
            // is passed. The max flag is fixed to false here.
            Point3D geomPnt = null;
            if (prevCoord != null && prevCoord.Count() == 3)
            {
                geomPnt = new Point3D(prevCoord);
            }
            return m_section.ZIntersection(geomId, zCoord, false, geomPnt);
        }

        /// <summary>
        /// Gets Z coordinate with respect to given Y
        /// </summary>
        /// <param name="geomId"></param>
        /// <param name="yoord"></param>
        /// <returns></returns>
        double? IKernel.GetZCoordForGivenY(int geomId, double yoord, double[] prevCoord)
        {
            // Same rule as the Z overload: only a three-component previous coordinate becomes a
            // point, and the max flag is false.
            Point3D geomPnt = null;
            if (prevCoord != null && prevCoord.Count() == 3)
            {
                geomPnt = new Point3D(prevCoord);
            }
            return m_section.YIntersection(geomId, yoord, false, geomPnt);
        }

        /// <summary>
        /// It determines Y Coordinate for the given Z Coordinate
        /// </summary>
        double? IKernel.GetYCoordForGivenZ(int geomId, double zCoord, double? prevLength)
        {
            // Passes the previous length with no previous point and the max flag set to false.
            return m_section.ZIntersection(geomId, zCoord, false, null, prevLength);
        }

        /// <summary>
        /// Gets Z coordinate with respect to given Y
        /// </summary>
        double? IKernel.GetZCoordForGivenY(int geomId, double yoord, double? prevLength)
        {
            // Passes the previous length with no previous point and the max flag set to false.
            return m_section.YIntersection(geomId, yoord, false, null, prevLength);
        }

        /// <summary>
        /// Gets length of geometry
        /// </summary>
        /// <param name="refGeomId">geometry id</param>
        /// <returns>length rounded to 6 decimals</returns>
        double IKernel.GetGeometryLength(int refGeomId)
        {
            // Rounds to six decimals, so 12.3456789 is returned as 12.345679.
            return Math.Round(m_section.GetGeometryLength(refGeomId), 6);
        }

        /// <summary>
        /// Start and end points come straight from m_section as arrays.
        /// </summary>
        double[] IKernel.GetGeometryStartPoint(int refGeomId)
        {
            return m_section.GetGeometryStartPoint(refGeomId);
        }

        double[] IKernel.GetGeometryEndPoint(int refGeomId)
        {
            return m_section.GetGeometryEndPoint(refGeomId);
        }

        /// <summary>
        /// For the given stiffener position, gets start point and end point of stiffener
        /// </summary>
        /// <param name="geomId">geometry Id</param>
        /// <param name="startCoord">start coordinates</param>
        /// <param name="offset">offset</param>
        /// <param name="stiffCount">number of stiffeners</param>
        /// <param name="stiffSpacing">space between stiffeners</param>
        /// <param name="posList">start point and end point of stiffener</param>
        void IKernel.GetStiffPoints(int geomId, double[] startCoord, double offset, int stiffCount, double stiffSpacing, out List<double[]> posList, EnumInputMethod InputType)
        {
            // InputType is forwarded, and the last argument is always true from this caller.
            m_section.GetStiffPoints(geomId, startCoord, offset, stiffCount, stiffSpacing, out posList, InputType, true);
        }

        /// <summary>
        /// Gets max coordinate value on geometry
        /// </summary>
        /// <param name="geomId">geometry Id</param>
        /// <returns>max coordinate</returns>
        double[] IKernel.GetMaxCoord(int geomId)
        {
            Point3D maxPnt;
            try
            {
                // Reads the bounding-box maximum of the stored geometry. If that access throws for
                // any reason, such as a missing entry, GetMaxCoordValues supplies the result
                // instead.
                maxPnt = m_section.m_geomList[geomId].BoxMax;
            }
            catch (Exception)
            {
                return GetMaxCoordValues(geomId);
            }
            return maxPnt.ToArray();

        }

        /// <summary>
        /// Gets max minimum on geometry
        /// </summary>
        /// <param name="geomId">geometry Id</param>
        /// <returns>min coordinate</returns>
        double[] IKernel.GetMinCoord(int geomId)
        {
            Point3D minCoord;
            try
            {
                // Reads the bounding-box minimum. Any exception falls back to GetMinCoordValues.
                minCoord = m_section.m_geomList[geomId].BoxMin;
            }
            catch (Exception ex)
            {
                return GetMinCoordValues(geomId);
            }
            return minCoord.ToArray();
        }

        /// <summary>
        /// Checks the validity of the input
        /// </summary>
        /// <returns></returns>
        bool IKernel.CheckForEnclosenessOfSpaces()
        {
            // The answer comes entirely from m_section.
            return m_section.CheckForEnclosenessOfSpaces();
        }
        #endregion

        #region Ruler related methods

        /// <summary>
        /// Copies the shared location into both rulers before invalidating them, so each ruler
        /// repaints at the current point.
        /// </summary>
        private void UpdateVisuals()
        {
            hruler.CurrentLocation = m_location;
            vruler.CurrentLocation = m_location;
            hruler.InvalidateVisual();
            vruler.InvalidateVisual();
        }



        /// <summary>
        /// Acts only after InputValidationCall has created a legend. The strip is placed at the new
        /// width minus WidthMinus; for example, 900 minus 60 gives 840.
        /// </summary>
        public void ViewPortSizeChanged(double width, double height)
        {
            if (_ColorLengend!=null)
            {
                _ColorLengend.Legend1.RePositionDiagramStripY((int)width- WidthMinus, (int)height);
            }
        }

        /// <summary>
        /// Setting the location repaints both rulers straight away, while reading it has no side
        /// effect.
        /// </summary>
        System.Windows.Point IRulerHost.CurrentLocation
        {

            get
            {
                return m_location;
            }

            set
            {
                m_location = value;
                UpdateVisuals();
            }
        }

        /// <summary>
        /// Both rulers receive the same origin by reference, then their heights are set to the
        /// smaller of the two, so heights of 24 and 30 both become 24, and finally both are
        /// repainted.
        /// </summary>
        void IRulerHost.UpdateRulers(CsrsRange horizontal, CsrsRange vertical, ref Point2D origin)
        {
            hruler.SetParams(horizontal, ref origin);
            vruler.SetParams(vertical, ref origin);

            var min = Math.Min(hruler.Height, vruler.Height);
            hruler.Height = vruler.Height = min;
            UpdateVisuals();
        }


        #endregion
    }
}
