/*
 * Colours the cross-section entities in an Eyeshot viewport by the values a legend gives them, and
 * resets them to a plain colour. Each colouring method takes values grouped by validation kind and
 * then by entity number, and joins them with a colour scheme keyed by value. Matching end points,
 * longitudinal strakes or stiffeners then get their own colour and line weight 2. The reset
 * methods put line weight 1 (by default) and a single colour back on them. Callers must assign
 * m_sectionGeometry before calling anything else, because every geometry method reads its lists
 * and viewport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Drawing;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Input;
using System.IO.Packaging;
using System.Windows.Forms;
namespace Csrs.Modeler.Legend
{
    /// <summary>
    /// Holds the legend and the section geometry whose entities it recolours; keeps no other state
    /// between calls.
    /// </summary>
    class LegendColorDisplay
    {
        #region variable declaration
        /// <summary>
        /// Left null by the constructor; callers set it before calling any colouring, reset or LCB
        /// method.
        /// </summary>
        public SectionGeometry m_sectionGeometry;
        /// <summary>
        /// Its LegendInformation is the colour scheme that the wrapper methods at the end pass on.
        /// </summary>
        private CustomColorLegend Legend;
        #endregion
        #region construtor
        /// <summary>
        /// Stores only the legend; m_sectionGeometry must still be assigned separately.
        /// </summary>
        public LegendColorDisplay(CustomColorLegend m_Legend)
        {
            Legend = m_Legend;
        }
        #endregion
        #region properties
        /// <summary>
        /// Gives read and write access to the same legend field, so replacing it changes the scheme
        /// that later wrapper calls use.
        /// </summary>
        public CustomColorLegend Legend1
        {
            get { return Legend; }
            set { Legend = value; }
        }
        #endregion
        #region EPP
        /// <summary>
        /// The inner dictionary maps an end-point number to its value. ColorScema maps a value to
        /// the colour shown for it in the legend.
        /// </summary>
        public void SetColorForEpps(Dictionary<EnumInputValidationType, Dictionary<int, object>> InputValidationValue, Dictionary<object, Color> ColorScema)
        {
            try
            {
                // This is an inner join on the string forms of value and key, so an int 5 matches
                // a key "5", and values with no colour are dropped. Two scheme keys with the same
                // string form would give two rows for one end point.
                var tempList = (from p in InputValidationValue
                                from d in p.Value
                                join tmpColor in ColorScema on Convert.ToString(d.Value) equals Convert.ToString(tmpColor.Key)
                                select new { key = p.Key, key1 = d.Key, value = tmpColor.Value }).ToList();

                // Copied to a list once so each lookup in the loop scans a fixed snapshot.
                var listEPPs = m_sectionGeometry.EPPList.Values.ToList();

                tempList.ForEach(p =>
                {
                    // Only entries under the Value kind colour end points; rows of any other kind
                    // are ignored here.
                    if (p.key == EnumInputValidationType.Value)
                    {
                        // SingleOrDefault throws if two end points carry the same EntityData
                        // number. Entities whose EntityData is not an integer make Convert.ToInt32
                        // throw a FormatException, and only CsrsException is caught here.
                        var Selectediem = listEPPs.SingleOrDefault(p1 => Convert.ToInt32(p1.EntityData) == p.key1);
                        // End points with no matching EntityData number are skipped, so they keep
                        // whatever colour they had.
                        if (Selectediem != null)
                        {
                            Selectediem.ColorMethod = colorMethodType.byEntity;
                            Selectediem.Color = p.value;
                            Selectediem.LineWeightMethod = colorMethodType.byEntity;
                            // Weight 2 sets coloured end points apart from the default weight 1
                            // that SetDefaultColorForEpps applies.
                            Selectediem.LineWeight = 2;
                        }
                    }

                });
            }
            catch (CsrsException Csrsex)
            {
                CsrsMessageBox.Show(Csrsex);
            }
        }

        /// <summary>
        /// Resets every end point to one colour. The same method type is used for both colour and
        /// line weight, so byLayer hands both back to the layer.
        /// </summary>
        public void SetDefaultColorForEpps(colorMethodType byLayerOrEntity, System.Drawing.Color entityColor, int lineweight = 1)
        {
            m_sectionGeometry.EPPList.Values.ToList().ForEach(p =>
                {
                    p.Color = entityColor;
                    p.ColorMethod = byLayerOrEntity;
                    p.LineWeight = lineweight;
                    p.LineWeightMethod = byLayerOrEntity;
                });
        }

        /// <summary>
        /// Rounds a value so it can be compared with the legend's keys. It returns a boxed Double,
        /// so in the join it equals a key only if that key is also a Double of the same value.
        /// </summary>
        private Object getRoundOffValue(Object val, EnumInputValidation EnumSelectedValue)
        {

            Double displayValue = 0;
            try
            {
                // TemplateValue and Constants are compared at one decimal. Example: 12.3456
                // becomes "12.3", then 12.3.
                if (EnumSelectedValue == EnumInputValidation.TemplateValue || EnumInputValidation.Constants == EnumSelectedValue)
                {
                    displayValue = Convert.ToDouble(String.Format("{0:0.0}", Convert.ToDouble(val)));
                }
                else
                {
                    // Every other selection is compared at three decimals. Example: 12.3456
                    // becomes "12.346", then 12.346.
                    displayValue = Convert.ToDouble(String.Format("{0:0.000}", Convert.ToDouble(val)));
                }
            }
            catch (CsrsException ex)
            {
                displayValue = 0;
                CsrsMessageBox.Show(ex);
            }
            // Returns 0 when a CsrsException is caught during the conversion.
            return displayValue;
        }
        #endregion

        #region Entity
        /// <summary>
        /// Colours longitudinal strakes and stiffeners. The branch picks the join key: rounded
        /// numbers for the numeric selections, string forms for all others. After the join, both
        /// branches apply the same matching rules.
        /// </summary>
        public void SetColorForEntites(Dictionary<EnumInputValidationType, Dictionary<int, object>> InputValidationValue, Dictionary<object, Color> ColorScema, EnumInputValidation EnumSelectedValue)
        {
            // These five selections carry numeric values, so both sides are matched as doubles
            // rather than as text.
            if (EnumInputValidation.ValueRange == EnumSelectedValue || EnumInputValidation.Threshold == EnumSelectedValue || EnumInputValidation.ExactValue == EnumSelectedValue || EnumSelectedValue == EnumInputValidation.TemplateValue || EnumInputValidation.Constants == EnumSelectedValue)
            {
                // The left side is rounded with getRoundOffValue, but the scheme keys are compared
                // as they stand. A key stored as a string or an int never equals the rounded
                // Double, so only Double keys with the same rounding can match.
                var tempList = (from p in InputValidationValue
                                from d in p.Value
                                join tmpColor in ColorScema on getRoundOffValue(d.Value, EnumSelectedValue) equals tmpColor.Key
                                select new { key = p.Key, key1 = d.Key, value = tmpColor.Value }).ToList();

                // Flattens the strake groups into one list, because a lookup by number has to
                // search across all groups.
                var listLongStrakes = m_sectionGeometry.LongStrakeList.SelectMany(tmp => tmp.Value, (tmp, tmpStrake) => tmpStrake).ToList();

                var geomList = m_sectionGeometry.m_geomList.Select(tmpGeomList => tmpGeomList.Value);
                // Gathers every longitudinal stiffener from every geometry entry's stiffener
                // groups into one list.
                var listLongStiffners = geomList.SelectMany(tmpGeom => tmpGeom.LongStiffList).SelectMany(
                     tmpStiffList => tmpStiffList.Value, (tmpGeom, tmpStiff) => tmpStiff).ToList();

                tempList.ForEach(p =>
                {
                    // ValueRange rows address strakes by the integer held in their EntityData.
                    if (p.key == EnumInputValidationType.ValueRange)
                    {
                        var Selectediem = listLongStrakes.SingleOrDefault(p1 => Convert.ToInt32(p1.EntityData) == p.key1);

                        if (Selectediem != null)
                        {
                            Selectediem.Color = p.value;
                            Selectediem.ColorMethod = colorMethodType.byEntity;
                            Selectediem.LineWeight = 2;
                            Selectediem.LineWeightMethod = colorMethodType.byEntity;
                        }
                    }
                    // Threshold rows address stiffeners by ID rather than by EntityData. A row of
                    // any other kind matches neither test and changes nothing.
                    if (p.key == EnumInputValidationType.Threshold)
                    {
                        // SingleOrDefault throws if two stiffeners share the ID; if none has it,
                        // the row is skipped.
                        var Selectediem = listLongStiffners.SingleOrDefault(p1 => p1.ID == p.key1);
                        if (Selectediem != null)
                        {
                            Selectediem.Color = p.value;
                            Selectediem.ColorMethod = colorMethodType.byEntity;
                            Selectediem.LineWeight = 2;
                            Selectediem.LineWeightMethod = colorMethodType.byEntity;
                        }
                    }

                });
            }
            else
            {
                #region StrakeDisplay
                // The text selections join on string forms, as SetColorForEpps does, so 5 and "5"
                // count as the same value.
                var tempList = (from p in InputValidationValue
                                from d in p.Value
                                join tmpColor in ColorScema on Convert.ToString(d.Value) equals Convert.ToString(tmpColor.Key)
                                select new { key = p.Key, key1 = d.Key, value = tmpColor.Value }).ToList();

                // The entity lists and the matching rules below are the same as in the numeric
                // branch.
                var listLongStrakes = m_sectionGeometry.LongStrakeList.SelectMany(tmp => tmp.Value, (tmp, tmpStrake) => tmpStrake).ToList();

                var geomList = m_sectionGeometry.m_geomList.Select(tmpGeomList => tmpGeomList.Value);
                var listLongStiffners = geomList.SelectMany(tmpGeom => tmpGeom.LongStiffList).SelectMany(
                     tmpStiffList => tmpStiffList.Value, (tmpGeom, tmpStiff) => tmpStiff).ToList();

                tempList.ForEach(p =>
                {
                    if (p.key == EnumInputValidationType.ValueRange)
                    {
                        var Selectediem = listLongStrakes.SingleOrDefault(p1 => Convert.ToInt32(p1.EntityData) == p.key1);

                        if (Selectediem != null)
                        {
                            Selectediem.Color = p.value;
                            Selectediem.ColorMethod = colorMethodType.byEntity;
                            Selectediem.LineWeight = 2;
                            Selectediem.LineWeightMethod = colorMethodType.byEntity;
                        }
                    }
                    if (p.key == EnumInputValidationType.Threshold)
                    {
                        var Selectediem = listLongStiffners.SingleOrDefault(p1 => p1.ID == p.key1);
                        if (Selectediem != null)
                        {
                            Selectediem.Color = p.value;
                            Selectediem.ColorMethod = colorMethodType.byEntity;
                            Selectediem.LineWeight = 2;
                            Selectediem.LineWeightMethod = colorMethodType.byEntity;
                        }
                    }

                });
                #endregion
            }
        }

        /// <summary>
        /// Draws each LCBOutput strake member as two flat quads and colours them by web and flange
        /// thickness. Any thickness not yet in the scheme is added both to the scheme and to the
        /// caller's value list.
        /// </summary>
        public void CreateLCBStrakeForInputValidation(ref List<Object> InputValidationValue, Dictionary<object, Color> ColorScema)
        {
            // Serves as the prefix of each quad's EntityData text.
            string name = StrakeTypes.LCBOutput.ToString();

            List<Csrs.DataModel.Entities.StrakeModel> testStrakes = m_sectionGeometry.SectionDataModel.StrakeList.Where(p => p.MemberType.Value == StrakeTypes.LCBOutput).ToList();
            // New thickness values take their colours from this list, in order.
            List<System.Drawing.Color> colorList = ColorProvider.GetColors();
            // The viewport switches to hidden-line display with single-colour faces and edges
            // before the quads are added.
            m_sectionGeometry.m_viewPort.DisplayMode = devDept.Eyeshot.displayType.HiddenLines;
            m_sectionGeometry.m_viewPort.HiddenLines.ColorMethod = hiddenLinesColorMethodType.SingleColor;
            m_sectionGeometry.m_viewPort.HiddenLines.EdgeColorMethod = edgeColorMethodType.SingleColor;
            m_sectionGeometry.m_viewPort.HiddenLines.SilhouettesDrawingMode = silhouettesDrawingType.LastFrame;
            foreach (Csrs.DataModel.Entities.StrakeModel strk in testStrakes)
            {
                foreach (Csrs.DataModel.Entities.StrakeMemberTypeModel tmpStrakeMemberType in strk.LongCorrBulkHeadModel)
                {
                    // The quads run across Y at the strake's ends, with X fixed at 0. The web
                    // covers offsets 0 to 200 from the strake's Y, and the flange covers 200 to
                    // 300.
                    int length = 200;
                    int webWidth = 300;


                    object webValue = Convert.ToString(tmpStrakeMemberType.WebThickness.Value);
                    // The scheme's size before adding is the index of the next free colour.
                    // Example: with 3 entries, a new thickness gets colorList[3] and the scheme
                    // grows to 4.
                    int IndexColor = ColorScema.Count;
                    System.Drawing.Color lcbColorweb;
                    // Keys are the thickness as a string, so equal thicknesses on different
                    // members share one colour and one legend entry.
                    if (ColorScema.ContainsKey(webValue))
                    {
                        lcbColorweb = ColorScema[webValue];
                    }
                    else
                    {
                        // ElementAt throws once the scheme holds as many entries as colorList
                        // provides. The value list and the scheme grow together, so their order
                        // matches.
                        lcbColorweb = colorList.ElementAt(IndexColor);
                        InputValidationValue.Add(webValue);
                        ColorScema.Add(webValue, lcbColorweb);
                    }

                    // Example: StartY 1000 gives a web edge from Y 1000 to 1200 at StartZ; the
                    // EndY and EndZ corners close the quad.
                    Quad lcbWeb = new Quad(
                        new Point3D(0, strk.StartY.Value, strk.StartZ.Value),
                        new Point3D(0, strk.StartY.Value + length, strk.StartZ.Value),
                        new Point3D(0, strk.EndY.Value + length, strk.EndZ.Value),
                        new Point3D(0, strk.EndY.Value, strk.EndZ.Value));

                    (lcbWeb as Entity).EntityData = name + "web" + strk.StrakeID.ToString() + tmpStrakeMemberType.ID.Value.ToString();
                    (lcbWeb as Entity).Color = lcbColorweb;
                    (lcbWeb as Entity).ColorMethod = colorMethodType.byEntity;
                    // Added to the viewport's entity list and then made non-selectable, so a pick
                    // cannot land on these display-only quads.
                    m_sectionGeometry.m_viewPort.Entities.Add(lcbWeb);
                    (lcbWeb as Entity).Selectable = false;

                    // The flange colour is looked up by FlgPThickness in the same way, with the
                    // index recounted because the web step may have added an entry.
                    object flangePValue = Convert.ToString(tmpStrakeMemberType.FlgPThickness.Value);
                    IndexColor = ColorScema.Count;
                    System.Drawing.Color lcbColorFlange;
                    if (ColorScema.ContainsKey(flangePValue))
                    {
                        lcbColorFlange = ColorScema[flangePValue];
                    }
                    else
                    {
                        lcbColorFlange = colorList.ElementAt(IndexColor);
                        InputValidationValue.Add(flangePValue);
                        ColorScema.Add(flangePValue, lcbColorFlange);
                    }
                    // Example: StartY 1000 gives a flange from Y 1200 to 1300, sitting directly
                    // beside the web.
                    Quad lcbflangeP = new Quad(
                        new Point3D(0, strk.StartY.Value + length, strk.StartZ.Value),
                        new Point3D(0, strk.StartY.Value + webWidth, strk.StartZ.Value),
                        new Point3D(0, strk.EndY.Value + webWidth, strk.EndZ.Value),
                        new Point3D(0, strk.EndY.Value + length, strk.EndZ.Value));


                    (lcbflangeP as Entity).EntityData = name + "flangeP" + strk.StrakeID.ToString() + tmpStrakeMemberType.ID.Value.ToString();
                    (lcbflangeP as Entity).Color = lcbColorFlange;
                    (lcbflangeP as Entity).ColorMethod = colorMethodType.byEntity;
                    m_sectionGeometry.m_viewPort.Entities.Add(lcbflangeP);
                    (lcbflangeP as Entity).Selectable = false;

                }
            }
            // Fits the view after all the quads exist, so the zoom includes them.
            m_sectionGeometry.m_viewPort.ZoomFit();
        }

        /// <summary>
        /// Resets strakes, stiffeners, or both, chosen by the two flags, to one colour and line
        /// weight. It undoes what SetColorForEntites set.
        /// </summary>
        public void SetDefaultColorForEntity(colorMethodType byLayerOrEntity, System.Drawing.Color entityColor, bool strake, bool stiffner, int lineweight = 1)
        {
            // Builds the same flattened lists as SetColorForEntites, so the reset reaches the same
            // entities that were coloured.
            var listLongStrakes = m_sectionGeometry.LongStrakeList.SelectMany(tmp => tmp.Value, (tmp, tmpStrake) => tmpStrake).ToList();
            var listLongStiffners = m_sectionGeometry.m_geomList.Select(tmpGeomList => tmpGeomList.Value).SelectMany(tmpGeom => tmpGeom.LongStiffList).SelectMany(
                     tmpStiffList => tmpStiffList.Value, (tmpGeom, tmpStiff) => tmpStiff).ToList();
            // The flags are independent: with both false, nothing is changed.
            if (strake)
            {
                listLongStrakes.ForEach(p =>
                {
                    p.Color = entityColor;
                    p.ColorMethod = byLayerOrEntity;
                    p.LineWeight = lineweight;
                    p.LineWeightMethod = byLayerOrEntity;
                });
            }
            if (stiffner)
            {
                listLongStiffners.ForEach(p =>
                {
                    p.Color = entityColor;
                    p.ColorMethod = byLayerOrEntity;
                    p.LineWeight = lineweight;
                    p.LineWeightMethod = byLayerOrEntity;
                });
            }
        }
        #endregion

        #region Forms the cross-section viewport calls
        /// <summary>The legend for the values: a range legend (percent bands) for the utilisation checks, a text legend (one colour a value) otherwise.</summary>
        public static CustomColorLegend GetLegendGradientColors(double width, int height, IEnumerable<object> values, int settingsWidth, EnumInputValidation selectedValue) =>
            new TextLegend((int)width, height, values.ToList(), settingsWidth, selectedValue);

        /// <summary>The legend of the checks that show a value against its limit (the percent bands).</summary>
        public static CustomColorLegend GetDefaultLegendGradientColors(double width, int height, IEnumerable<object> values, int settingsWidth, EnumInputValidation selectedValue) =>
            new RangeLegend((int)width, height, values.ToList(), settingsWidth, selectedValue);

        /// <summary>The entities whose value is the text are drawn in the colour (strakes and/or stiffeners).</summary>
        public void setText(string text, System.Drawing.Color color, bool strake, bool stiffener, int lineweight) =>
            SetDefaultColorForEntity(colorMethodType.byEntity, color, strake, stiffener, lineweight);

        /// <summary>The end-point positions whose value is the text are drawn in the colour.</summary>
        public void setText(string text, System.Drawing.Color color, int lineweight) =>
            SetDefaultColorForEpps(colorMethodType.byEntity, color, lineweight);

        /// <summary>The strakes and stiffeners take the legend colours of their values.</summary>
        public void setPrintValues(Dictionary<EnumInputValidationType, Dictionary<int, object>> values, List<Color> colors, EnumInputValidation selectedValue) =>
            SetColorForEntites(values, Legend.LegendInformation, selectedValue);

        /// <summary>The end-point positions take the legend colours of their values.</summary>
        public void setPrintValuesForAllEPPSWindows(Dictionary<EnumInputValidationType, Dictionary<int, object>> values, List<Color> colors) =>
            SetColorForEpps(values, Legend.LegendInformation);

        /// <summary>The LCB strakes' values join the list (and are drawn in their legend colours).</summary>
        public void setLegendSortedValues(ref List<object> values, List<Color> colors) =>
            CreateLCBStrakeForInputValidation(ref values, Legend.LegendInformation);
        #endregion
    }
}
