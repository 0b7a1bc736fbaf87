/*
 * Creates, updates and removes the labels drawn beside longitudinal strakes in an Eyeshot
 * viewport, keeping one manager per section through a static instance. GetStrakeLabelManager hands
 * out that instance and discards the previous instance's viewport entities when the section
 * changes. Each label pairs a LinearDim, whose text carries name, width and corrosion, with a Text
 * entity that carries thickness and material. The two entities sit on separate viewport layers and
 * are stored in a dictionary keyed by the LongStrake. Five visibility flags, set through
 * SetDisplayMode or ShowLabels, decide what the text builders include and which layers show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eyeshot = devDept.Eyeshot;

namespace Csrs.Modeler
{ 
    /// <summary>
    /// Class to Manage label for the stake
    /// </summary>
    partial class LongStrakeLabelManager : IStrakeLabelManager
    {
        /// <summary>
        /// Application instance field
        /// </summary>
        private static LongStrakeLabelManager m_LongStrakeLabelManager;
        /// <summary>
        /// Field to Manage instance of the Section
        /// </summary>
        private SectionGeometry m_SectionGeometry;
        /// <summary>
        /// Field to manage the list of the label that will be shown
        /// </summary>
        private System.Collections.Generic.Dictionary<LongStrake, StrakeLabel> m_LabelList;
        /// <summary>
        /// Field to store the ID visibility status for the label.
        /// </summary>
        private bool m_IDVisibility;
        /// <summary>
        /// Bool field to store the thickness visibility status for the label.
        /// </summary>
        private bool m_ThicknessVisibility;
        /// <summary>
        /// Bool field to store the material visibility status for the label.
        /// </summary>
        private bool m_MaterialVisibility;
        /// <summary>
        /// Bool field to store the dimension visibility status for the label.
        /// </summary>
        private bool m_DimensionVisibility;
        /// <summary>
        /// Bool field to store the corrosion visibility status for the label.
        /// </summary>
        private bool m_CorrosionVisibility;
        /// <summary>
        /// Field to store the index of the layer which will store the strake labels.
        /// </summary>
        private int m_StrakeLabelLayerIndex;
        /// <summary>
        /// Field to store the index of the layer which will store the additional strake labels. (Thickness, Material)
        /// </summary>
        private int m_StrakeLabelAdditionalLayerIndex;
        /// <summary>
        /// Label height read back from an existing dimension line's Height by GetCurrentFontSize.
        /// Arrowheads are sized at half of it, while the dimension and text entities take their
        /// height from CalculateCurrentFontSize.
        /// </summary>
        private double m_FontSize; 

        /// <summary>
        /// Parameter Constructor
        /// </summary>
        /// <param name="section"> Section instance</param>
        /// <param name="strakeLayer1"> Index of the layer for the strake labels</param>
        /// <param name="strakeLayer2"> Index of the layer for the additional strake labels</param>
        private LongStrakeLabelManager(SectionGeometry section, int strakeLayer1, int strakeLayer2)
        {
            m_SectionGeometry = section;
            // One label per LongStrake; the key is the geometry object, not the strake ID.
            m_LabelList = new System.Collections.Generic.Dictionary<LongStrake, StrakeLabel>();
            // All five flags start on, so labels built before any SetDisplayMode call show name,
            // width, corrosion, thickness and material.
            m_IDVisibility = true;
            m_ThicknessVisibility = true;
            m_MaterialVisibility = true;
            m_DimensionVisibility = true;
            m_CorrosionVisibility = true;
            m_StrakeLabelLayerIndex = strakeLayer1;
            m_StrakeLabelAdditionalLayerIndex = strakeLayer2;

            // The dictionary is still empty here, so GetCurrentFontSize returns m_FontSize
            // unchanged, which is the default zero.
            m_FontSize = GetCurrentFontSize();
        }
        
        /// <summary>
        /// Reads the height of the first labelled strake's dimension line and caches it in
        /// m_FontSize. With no labels, or a label lacking a dimension line, the stored value is
        /// returned as is.
        /// </summary>
        private double GetCurrentFontSize()
        {
            if (m_LabelList != null && m_LabelList.Count > 0)
            {
                // Dictionary keys can't be null, so this takes the first key in enumeration order;
                // the Count check above guarantees one exists.
                LongStrake _strake = m_LabelList.Keys.Where(p => p != null).First();

                if (_strake != null && m_LabelList[_strake] != null && m_LabelList[_strake].m_DimLine != null)
                {
                    m_FontSize = m_LabelList[_strake].m_DimLine.Height;
                }
            }
             
            return m_FontSize;
        }

        /// <summary>
        /// Maps the camera zoom factor to a text height. It counts how many divisions by 1.32 bring
        /// the zoom down to the minimum, then divides 450 by a slowly growing divisor that many
        /// times, so a larger zoom factor gives more steps and a smaller height.
        /// </summary>
        private double CalculateCurrentFontSize()
        {
            //zero   condition
            double _zoomFactor = (double)450;
            // Without a viewport or camera there is no zoom to read, so the starting height 450 is
            // returned unscaled.
            if (m_SectionGeometry == null || m_SectionGeometry.m_viewPort == null || m_SectionGeometry.m_viewPort.Camera == null)
            {
                return _zoomFactor;
            }

            double _zeroCondition = 0.00290686075759072;///<summary>minimum value </summary> 
            double _maxCondition = 36.554251033668;///<summary> maximum value </summary> 
            double _referenceShouldBeLessNext = 1.32;
            double _currentZoomFactor = m_SectionGeometry.m_viewPort.Camera.ZoomFactor;
            // Comparisons use values rounded to three decimals, so the minimum compares as 0.003
            // and the maximum as 36.554.
            int _round = 3;

            int _stepsOut = 0; ///<summary>Steps to _zeroCondition from current </summary> 

            //in maximum
            if (Math.Round(_currentZoomFactor, _round) <= Math.Round(_zeroCondition, _round))
            {
                // At or below the minimum the height takes a single reduction step.
                _stepsOut = 1;
            }
             //is the flat
            if (Math.Round(_currentZoomFactor, _round) >= Math.Round(_maxCondition, _round))
            {
                // At or above the maximum the count is fixed at 35 steps and the search loop is
                // skipped.
                _stepsOut = 35;
            }
            if(_stepsOut == 0)
            {//find how far is from current
                // Counting starts at 1, and each division that fails to match adds one, up to 36
                // when the loop runs all 35 times. Example: zoom 0.00396 rounds to 0.004, is
                // divided once to 0.003, matches, and yields 2 steps.
                _stepsOut = 1;
                double tempCondition = _currentZoomFactor;
                for (int i = 0; i < 35; i++)
                {
                    // Only an exact match of the rounded values ends the loop early.
                    if (Math.Round(tempCondition, _round) == Math.Round(_zeroCondition, _round))
                    {
                        break;
                    }
                    tempCondition /= _referenceShouldBeLessNext;//get reference velue should be than zoom factor
                    _stepsOut++;
                }
            }

            double _currentFactor = (double)450;
            double _decreaseDiameter = 1.06;

            // Each step divides the height by the current divisor, then grows the divisor by 0.6%.
            // Example: 1 step gives 450 / 1.06 ≈ 424.5; 2 steps divide again by 1.0664, giving ≈
            // 398.1.
            for (int i = 0; i < _stepsOut; i++)//decrease current velue - moving from maximum
            {
                _currentFactor /= _decreaseDiameter;
                _decreaseDiameter *= 1.006;
            }
            return _currentFactor;
        }


        /// <summary>
        /// Method to Get Strake Label Manager
        /// </summary>
        /// <param name="section">section existing in the Modeler</param>
        /// <param name="strakeLayer1">Index of the layer for the strake labels</param>
        /// <param name="strakeLayer2">Index of the layer for the additional strake labels</param>
        public static IStrakeLabelManager GetStrakeLabelManager(SectionGeometry section, int strakeLayer1, int strakeLayer2)
        {
            // A non-null section equal to the current instance's section reuses the existing
            // labels. A null section always falls through and builds a new manager.
            if (section != null && m_LongStrakeLabelManager != null && section == m_LongStrakeLabelManager.m_SectionGeometry)
                return m_LongStrakeLabelManager;

            // If not the same section or the SectionLabelManager didn't exist before, clean the collections and create a new instance.
            if (m_LongStrakeLabelManager != null)
            {
                // The old label entities are taken out of the previous section's viewport before
                // the instance is replaced, so they are not left drawn. ToList copies the values
                // before looping.
                foreach (var obj in m_LongStrakeLabelManager.m_LabelList.Values.ToList())
                {
                    m_LongStrakeLabelManager.m_SectionGeometry.m_viewPort.Entities.Remove(obj.m_DimLine);
                    m_LongStrakeLabelManager.m_SectionGeometry.m_viewPort.Entities.Remove(obj.m_AdditionalText);
                }
                m_LongStrakeLabelManager.m_LabelList.Clear();
            }

            // The new manager starts with an empty dictionary, flags all on and the given layer
            // indices. The static field now points to it, so later calls with the same section
            // return it.
            m_LongStrakeLabelManager = new LongStrakeLabelManager(section, strakeLayer1, strakeLayer2);
            return m_LongStrakeLabelManager;
        }

        /// <summary>
        /// Method to Add Strake Label
        /// </summary>
        public override void AddStrakeLabel<T>(T t)
        {
            // Accepts either a LongStrake, mapped to its StrakeModel by StrakeId in the selected
            // section, or a StrakeModel directly. Any other type leaves the model null and nothing
            // is added.
            Csrs.DataModel.Entities.StrakeModel _strakeModel = null;
            if (t is LongStrake)
            {
                _strakeModel = GetStrakeModelFromLongStrake(t as LongStrake);
                if (_strakeModel == null) return;
            }
            else if (t is Csrs.DataModel.Entities.StrakeModel)
                _strakeModel = t as Csrs.DataModel.Entities.StrakeModel;

            // Past this point the model must also carry both a strake name and a corrosion
            // addition, which the check below requires before any geometry is built.
            if (_strakeModel == null) return;

            // info type not valid
            if (_strakeModel.StrakeName == null || !_strakeModel.StrakeName.HasValue ||
                (_strakeModel.CorrosionAddition == null || !_strakeModel.CorrosionAddition.HasValue))
                return;
            Eyeshot.Entities.LinearDim _linearDim;
            Eyeshot.Entities.Text _text;
            LongStrake _strake;

            // Builds the dimension line and text from the model and finds the matching LongStrake
            // in the panel geometry; _strake stays null when the panel or strake ID isn't found.
            AddStrakeLabelForStrakeModel(_strakeModel, out _strake, out _linearDim, out _text);

            if (_strake == null) return;

            // The label keeps the model so SetDisplayMode can rebuild its text later without
            // another lookup.
            var _strakeLabel = new StrakeLabel(_linearDim, _text, _strakeModel);

            // The dimension line goes on the main label layer and the text on the additional
            // layer, so thickness and material can be hidden separately through layer visibility.
            _linearDim.LayerIndex = m_StrakeLabelLayerIndex;
            _text.LayerIndex = m_StrakeLabelAdditionalLayerIndex;

            // Keyed by the LongStrake found in the geometry, which is what RemoveStrakeLabel and
            // UpdateLabel look up.
            m_LabelList[_strake] = _strakeLabel;
            m_SectionGeometry.m_viewPort.Entities.Add(_linearDim);
            m_SectionGeometry.m_viewPort.Entities.Add(_text);
        }

        /// <summary>
        /// Locates the strake by GeometryID (the panel index into LongStrakeList) and StrakeID. It
        /// then places a dimension line between the strake's end points, offset 300 units to one
        /// side in the Y–Z plane, with a text entity beside it. All outputs stay null when the
        /// panel index is absent or no strake in it has the ID.
        /// </summary>
        private void AddStrakeLabelForStrakeModel(Csrs.DataModel.Entities.StrakeModel strake, out LongStrake _strake, out Eyeshot.Entities.LinearDim _linearDim, out Eyeshot.Entities.Text _text)
        {
            _linearDim = null;
            _text = null;
            _strake = null;

            if (strake == null)
                return;

            // StrakeID and GeometryID are read with .Value, so the model must have both set.
            var _strakeId = strake.StrakeID.Value;
            int _panelIndex = strake.GeometryID.Value;
            if (!m_SectionGeometry.LongStrakeList.ContainsKey(_panelIndex))
                return;
            var _strakes = m_SectionGeometry.LongStrakeList[_panelIndex];
            if (_strakes.Any(x => x.StrakeId == _strakeId))
            {
                _strake = _strakes.FirstOrDefault(strakes => strakes.StrakeId == _strakeId);
                // Three points are sampled by arc length: the curve's midpoint (_point3) and its
                // start and end points.
                var _middle = _strake.Length() * 0.5;
                _strake.GetParamFromLength(_middle, out double _lngMiddle);
                var _point3 = _strake.PointAt(_lngMiddle);
                _strake.GetParamFromLength(0, out _lngMiddle);
                var _point1 = _strake.PointAt(_lngMiddle);
                _strake.GetParamFromLength(_strake.Length(), out _lngMiddle);
                var _point2 = _strake.PointAt(_lngMiddle);
                // Orders the ends so _point1 has the larger rounded Y. Example: ends at Y 0 and Y
                // 10 are swapped so _point1 is the one at 10, which fixes the direction of the
                // offset computed below.
                if (Math.Round(_point1.Y) < Math.Round(_point2.Y))
                {
                    var _pointTemp = _point1;
                    _point1 = _point2;
                    _point2 = _pointTemp;
                }

                // The label plane is centred on the curve midpoint with normal along −X. It is
                // then turned about the global X axis, through the origin, by the chord's angle
                // atan2(dZ, dY).
                var _planeTemp = new devDept.Geometry.Plane(_point3, new devDept.Geometry.Vector3D(-1, 0, 0));
                var _vec_3_2 = new devDept.Geometry.Vector3D(_point1, _point2);
                _planeTemp.Rotate(Math.Atan2(_point1.Z - _point2.Z,
                    _point1.Y - _point2.Y), devDept.Geometry.Vector3D.AxisX, devDept.Geometry.Point3D.Origin);


                // X cross (p2 − p1) is perpendicular to the chord within the Y–Z plane: for a
                // chord (0, dY, dZ) it gives (0, −dZ, dY). Example: _point1 (0,10,0) and _point2
                // (0,0,0) give (0,0,−10).
                var _vec_1_2 = devDept.Geometry.Vector3D.Cross(new devDept.Geometry.Vector3D(1, 0, 0), new devDept.Geometry.Vector3D(_point1, _point2));

                //If not first LongStiffener Curves Path. Reverse the Move vector direction. 
                if (m_SectionGeometry != null && m_SectionGeometry.SelectedSection.StiffenerIDListForStrakeID != null && m_SectionGeometry.SelectedSection.StiffenerIDListForStrakeID.ContainsKey(_strakeId))
                {
                    // If stiffeners are mapped to this strake ID, the offset is flipped when it
                    // makes an angle under 90° with the first stiffener's first curve (start to
                    // end). The label then lands on the side opposite that direction.
                    List<int> _stiffener_id = m_SectionGeometry.SelectedSection.StiffenerIDListForStrakeID[_strakeId].ToList<int>();
                    List<LongStiffener> _stiffeners = m_SectionGeometry.m_geomList[_panelIndex].LongStiffList.Values.SelectMany(x => x).ToList().FindAll(p => _stiffener_id.Contains(p.ID));

                    if (_stiffeners.Count > 0 && devDept.Geometry.Vector3D.AngleBetween(
                                                     new devDept.Geometry.Vector3D(_stiffeners[0].CurveList[0].StartPoint,
                                                         _stiffeners[0].CurveList[0].EndPoint), _vec_1_2) <
                                                 Math.PI / 2)
                    {
                        _vec_1_2.Y = -_vec_1_2.Y;
                        _vec_1_2.Z = -_vec_1_2.Z;
                    }
                }
                // Normalizing before scaling keeps the offset at 300 units whatever the strake's
                // length; continuing the example, (0,0,−10) becomes (0,0,−300).
                _vec_1_2.Normalize();
                _vec_1_2 *= 300; //For UI only Present. Not for the Algorithm.
                _point3.TransformBy(new devDept.Geometry.Translation(_vec_1_2));
                var _other = new devDept.Geometry.Point3D(_point1.X, _point1.Y, _point1.Z);
                _other.TransformBy(new devDept.Geometry.Translation(_vec_1_2));
                var _other2 = new devDept.Geometry.Point3D(_point2.X, _point2.Y, _point2.Z);
                _other2.TransformBy(new devDept.Geometry.Translation(_vec_1_2));
                // Both the offset arc midpoint and the offset chord midpoint are candidates for
                // the dimension line position.
                devDept.Geometry.Point3D middle = new devDept.Geometry.Point3D((_other.X + _other2.X) / 2, (_other.Y + _other2.Y) / 2, (_other.Z + _other2.Z) / 2);
                devDept.Geometry.Point3D _originMiddle = new devDept.Geometry.Point3D(
                    (_point1.X + _point2.X) / 2,
                    (_point1.Y + _point2.Y) / 2,
                    (_point1.Z + _point2.Z) / 2);
                // Whichever candidate lies farther from the un-offset chord midpoint is used. For
                // a strake whose arc midpoint bulges toward the offset side, the line is therefore
                // placed past the bulge.
                double distPoint3 = devDept.Geometry.Point3D.Distance(_point3, _originMiddle);
                double distMiddle = devDept.Geometry.Point3D.Distance(middle, _originMiddle);
                // Dimension line and text heights come from the current zoom through
                // CalculateCurrentFontSize, while the arrowhead uses half of m_FontSize.
                _linearDim = distPoint3 > distMiddle ? new Eyeshot.Entities.LinearDim(_planeTemp, _point2, _point1, _point3, CalculateCurrentFontSize()) : new Eyeshot.Entities.LinearDim(_planeTemp, _point2, _point1, middle, CalculateCurrentFontSize());
                _linearDim.TextString = GetDimensionLineText(strake);
                _linearDim.ExtensionBeyondDimLine = 0;
                _linearDim.Selectable = false;
                _linearDim.ArrowheadSize = m_FontSize / 2;
                _linearDim.ColorMethod = Eyeshot.Entities.colorMethodType.byEntity;
                _linearDim.Alignment = Eyeshot.Entities.textAlignment.TopCenter;
                _linearDim.TextGap = 5;
                // Both entities carry the same "StrakeLabelID" tag in EntityData.
                _linearDim.EntityData = "StrakeLabelID";
                // The text anchor is the dimension line position moved 5 units along the plane's
                // negative Y axis, so the thickness and material text sits next to the dimension
                // text.
                var points = new devDept.Geometry.Point3D(_linearDim.DimLinePosition.X, _linearDim.DimLinePosition.Y, _linearDim.DimLinePosition.Z);
                _vec_1_2 = _planeTemp.AxisY;
                _vec_1_2 *= -5;
                points.TransformBy(new devDept.Geometry.Translation(_vec_1_2));
                _text = new Eyeshot.Entities.Text(_planeTemp, points, GetAdditionalText(strake), CalculateCurrentFontSize());
                _text.Selectable = false;
                _text.ColorMethod = Eyeshot.Entities.colorMethodType.byEntity;
                _text.Alignment = Eyeshot.Entities.textAlignment.TopCenter;
                _text.EntityData = "StrakeLabelID";
            }
        }


        /// <summary>
        /// Method to set display mode
        /// </summary>
        public override void SetDisplayMode(Common.CommonEntities.Enumeration.DisplayModes modes)
        {
            // With no labels yet, the flags are only stored for labels built later and nothing is
            // redrawn.
            if (m_LongStrakeLabelManager == null || m_LabelList.Count == 0)
            {
                m_IDVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeIDs) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeIDs);
                m_MaterialVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeMaterials) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeMaterials);
                m_CorrosionVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeCorrosion) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeCorrosion);
                m_ThicknessVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeThickness) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeThickness);
                m_DimensionVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeDimension) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeDimension);
                return;
            }

            // ID, dimension and corrosion changes affect the dimension line text; thickness and
            // material changes affect only the additional text. They are tracked apart so only
            // what changed gets rebuilt.
            bool _somethingChanged = false;
            bool _additionalChanges = false;

            if (m_IDVisibility != ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeIDs) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeIDs))
            {
                m_IDVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeIDs) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeIDs);
                _somethingChanged = true;
            }

            if (m_DimensionVisibility != ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeDimension) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeDimension))
            {
                m_DimensionVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeDimension) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeDimension);
                _somethingChanged = true;
            }

            if (m_CorrosionVisibility != ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeCorrosion) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeCorrosion))
            {
                m_CorrosionVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeCorrosion) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeCorrosion);
                _somethingChanged = true;
            }

            if (m_ThicknessVisibility != ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeThickness) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeThickness))
            {
                m_ThicknessVisibility = ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeThickness) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeThickness);
                _additionalChanges = true;
            }

            if (m_MaterialVisibility != ((modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeMaterials) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeMaterials))
            {
                m_MaterialVisibility = (modes & Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeMaterials) == Csrs.Common.CommonEntities.Enumeration.DisplayModes.StrakeMaterials;
                _additionalChanges = true;
            }

            // The non-short-circuit | evaluates both flags, and either one triggers the rebuild.
            if (_somethingChanged | _additionalChanges)
            {
                foreach (var label in m_LabelList.Values.ToList())
                {
                    var labelSource = label.m_StrakeModel;
                    if (labelSource == null)
                        continue;

                    // When all three dimension-line parts are off, the text is cleared directly,
                    // even if only the additional flags changed.
                    if (!m_IDVisibility && !m_DimensionVisibility && !m_CorrosionVisibility)
                    {
                        label.m_DimLine.TextString = string.Empty;
                    }
                    else if (_somethingChanged)
                    {
                        label.m_DimLine.TextString = GetDimensionLineText(labelSource);
                    }

                    //add Thickness Material
                    if (_additionalChanges)
                    {
                        label.m_AdditionalText.TextString = GetAdditionalText(labelSource);
                    }
                }

                // The main layer stays visible while any of the five flags is on, and the
                // additional layer only while thickness or material is on. Regen then redraws the
                // changed text.
                m_SectionGeometry.m_viewPort.Layers[m_StrakeLabelLayerIndex].Visible = m_IDVisibility || m_DimensionVisibility || m_CorrosionVisibility || m_ThicknessVisibility || m_MaterialVisibility;
                m_SectionGeometry.m_viewPort.Layers[m_StrakeLabelAdditionalLayerIndex].Visible = m_ThicknessVisibility || m_MaterialVisibility;

                m_SectionGeometry.m_viewPort.Entities.Regen();
            }
        }

        /// <summary>
        /// Method to remove strake label
        /// </summary>
        public override void RemoveStrakeLabel<T>(T t)
        {
            if (t == null)
                return;

            //strakeID not valid cannot be deleted if does not exist.
            if (t is Csrs.DataModel.Entities.StrakeModel)
                return; 

            // Removal works only by LongStrake, the dictionary key, and a strake without a label
            // is left alone.
            if (t is LongStrake)
            {
                if (!m_LabelList.ContainsKey(t as LongStrake))
                    return;

                var _objFound = m_LabelList[t as LongStrake];

                if (_objFound != null)
                {
                    // Both entities are taken out of the viewport first, while the entry that
                    // references them is still in hand.
                    m_SectionGeometry.m_viewPort.Entities.Remove(_objFound.m_DimLine);
                    m_SectionGeometry.m_viewPort.Entities.Remove(_objFound.m_AdditionalText);
                }

                m_LabelList.Remove(t as LongStrake);
            }
        }

        /// <summary>
        /// Method to Show Hide Label
        /// </summary>
        public override void ShowLabels(bool show)
        {
            // With no labels the call does nothing and leaves the flags as they were.
            if (m_LabelList == null || m_LabelList.Count == 0)
                return;

            // Sets all five flags and both layers together but rewrites no text. Existing labels
            // keep their current strings, and only later text builds see the new flags.
            m_IDVisibility = show;
            m_ThicknessVisibility = show;
            m_DimensionVisibility = show;
            m_MaterialVisibility = show;
            m_CorrosionVisibility = show;

            m_SectionGeometry.m_viewPort.Layers[m_StrakeLabelLayerIndex].Visible = show;
            m_SectionGeometry.m_viewPort.Layers[m_StrakeLabelAdditionalLayerIndex].Visible = show;
        }

        /// <summary>
        /// Method to get the StrakeModel from the given LongStrake.
        /// </summary>
        private Csrs.DataModel.Entities.StrakeModel GetStrakeModelFromLongStrake(LongStrake _longStrake)
        {
            // Matches StrakeID.Value against the LongStrake's StrakeId and returns the first hit.
            // It returns null when the selected section has none, which makes AddStrakeLabel stop.
            var _strakes = from p in m_SectionGeometry.SelectedSection.StrakeList where p.StrakeID.Value == _longStrake.StrakeId select p;
            if (_strakes.Count() > 0)
            {
                return _strakes.First();
            }
            return null;
        }

        /// <summary>
        /// Method to Update Label
        /// </summary>
        public override void UpdateLabel(LongStrake _longStrake, Csrs.DataModel.Entities.StrakeModel _strakeModel)
        {
            // An unlabelled strake is added through the StrakeModel path, which finds the
            // LongStrake again from the model's GeometryID and StrakeID rather than using
            // _longStrake. A labelled one keeps its geometry and only has both strings rebuilt
            // with the current flags.
            if (!m_LabelList.ContainsKey(_longStrake))
            {
                AddStrakeLabel<Csrs.DataModel.Entities.StrakeModel>(_strakeModel);
            }
            else
            {
                var _objFound = m_LabelList[_longStrake];
                _objFound.m_DimLine.TextString = GetDimensionLineText(_strakeModel);
                _objFound.m_AdditionalText.TextString = GetAdditionalText(_strakeModel);
                m_SectionGeometry.m_viewPort.Entities.Regen();
            }
        }

        /// <summary>
        /// Method to get the dimension line text
        /// </summary>
        /// <returns>Text of the dimension line</returns>
        private string GetDimensionLineText(Csrs.DataModel.Entities.StrakeModel _strakeModel)
        {
            // Joins strake name, rounded width and corrosion addition in that order, each only
            // when its flag is on, with ", " placed only after non-empty text. Example: name S1,
            // width 1234.6 and corrosion 1.5 give "S1, 1235, 1.5"; with IDs off, "1235, 1.5".
            string _strInfo = "";
            string _divider = ", ";
            string _add = ", ";

            if (_strakeModel == null)
                return "";

            if (m_IDVisibility && _strakeModel.StrakeName != null && _strakeModel.StrakeName.HasValue)
            {
                _strInfo = _strakeModel.StrakeName.Value;
            }

            if (m_DimensionVisibility)
            {
                // Math.Round with no mode rounds half to even, so 1234.5 becomes 1234. Width and
                // corrosion are read with .Value and must be set whenever their flags are on.
                var _dim = Math.Round(_strakeModel.StrakeWidth.Value);
                _add = string.IsNullOrWhiteSpace(_strInfo) ? "" : _add;
                _strInfo += _add + _dim;
            }

            if (m_CorrosionVisibility)
            {
                // The width step may have blanked _add, so it is reset to the divider before the
                // empty check.
                _add = _divider;
                var _corr = _strakeModel.CorrosionAddition.Value;
                _add = string.IsNullOrWhiteSpace(_strInfo) ? "" : _add;
                _strInfo += _add + _corr.ToString("0.0");
            }

            return _strInfo;
        }

        /// <summary>
        /// Method to get the additional text
        /// </summary>
        /// <returns>Text of the additional text field</returns>
        private string GetAdditionalText(Csrs.DataModel.Entities.StrakeModel _strakeModel)
        {
            // Builds the thickness and material string for the additional text entity; the
            // material part gets ", " only after non-empty thickness text.
            string _strInfo = "";
            string _divider = ", ";
            if (_strakeModel == null)
                return "";
            if (m_ThicknessVisibility)
            {
                // If the type of panel = LongitudinalCorrugated and a tapered Strake; 
                // Add the information about W - Web and F - Flange in the text block.
                if (_strakeModel.MemberType.Value == Csrs.Common.CommonEntities.Enumeration.StrakeTypes.LongitudinalCorrugatedBulkhead &&
                    _strakeModel.LongCorrBulkHeadModel != null && _strakeModel.LongCorrBulkHeadModel.Count() > 0)
                {
                    // For a longitudinal corrugated bulkhead only the first corrugation entry is
                    // read: web thickness after "W: " and flange thickness after "F: ", with the
                    // web value used when there is no flange. Example: web 12 and flange 14.5 give
                    // "W: 12.0, F: 14.5"; web 12 alone gives "W: 12.0, F: 12.0".
                    var _webKey = "W: ";
                    var _add = ", ";
                    var _flKey = "F: ";
                    double? _web = null;
                    if (_strakeModel.LongCorrBulkHeadModel[0].WebThickness.Value.HasValue)
                    {// If the member [0] > There is correspond value to a Web Thickness - Temporary Solution
                        _web = _strakeModel.LongCorrBulkHeadModel[0].WebThickness.Value;
                        _strInfo += _webKey + _web.Value.ToString("0.0");
                    }
                    if (_strakeModel.LongCorrBulkHeadModel[0].FlgSThickness.Value.HasValue)
                    {   // If the member [0] > Does not exist a Web Thickness - Thickness at Flange Exists - Show Single Instance.
                        _strInfo = _strInfo != null ? _strInfo += _add : _strInfo; // Not present any other like Thiuckness --> First Instance.
                        _strInfo += _flKey + _strakeModel.LongCorrBulkHeadModel[0].FlgSThickness.Value.Value.ToString("0.0");
                    }
                    else if (_web != null) // If the member [0] > Just present value thickness without flange.
                    {
                        _strInfo = _strInfo != null ? _strInfo += _add : _strInfo; // Not present any other like Thiuckness --> First Instance.
                        _strInfo += _flKey + _web.Value.ToString("0.0");
                    }

                }
                else
                {
                    // Other strake types show the plain thickness with one decimal, e.g. 11
                    // becomes "11.0".
                    var _thic = _strakeModel.Thickness.Value;
                    if (_thic != null)
                    {
                        _strInfo = _thic.Value.ToString("0.0");
                    }
                }
            }

            if (m_MaterialVisibility)
            {
                // Material is shown only when MaterialID is set. A corrugated bulkhead whose first
                // entry has a flange thickness shows the flange material instead.
                var strakeMtrl = 0;
                if (_strakeModel.MaterialID != null && _strakeModel.MaterialID.HasValue)
                {
                    strakeMtrl = _strakeModel.MaterialID.Value;
                    if (_strakeModel.MemberType.Value == Csrs.Common.CommonEntities.Enumeration.StrakeTypes.LongitudinalCorrugatedBulkhead
                        && _strakeModel.LongCorrBulkHeadModel != null && _strakeModel.LongCorrBulkHeadModel.Count() > 0 &&
                        _strakeModel.LongCorrBulkHeadModel[0].FlgSThickness.Value.HasValue)
                    {// For Long Corrugated - If the Member[0] have a flange value --> Always present the Material Grade of the Flange
                        strakeMtrl = _strakeModel.LongCorrBulkHeadModel[0].FlgSMaterial.Value;
                    }
                    // Resolves the project root from the Unity container under the name "Root". If
                    // it or its material list is missing or empty, no material is appended at all,
                    // while an ID with no match in the list shows "<None>".
                    var _myHull = Csrs.Common.UnityInitializer.Resolver.Resolve<Csrs.DataModel.Entities.Root>("Root");
                    if (_myHull != null && _myHull.ProjectLibrary != null && _myHull.ProjectLibrary.MaterialList != null && _myHull.ProjectLibrary.MaterialList.Count > 0)
                    {
                        var _mtrl = _myHull.ProjectLibrary.MaterialList.FirstOrDefault(p => p.MaterialID.Value == strakeMtrl);
                        _divider = string.IsNullOrWhiteSpace(_strInfo) ? "" : _divider;
                        _strInfo += _divider + (_mtrl != null ? _mtrl.MaterialName.Value : "<None>");
                    }
                }
            }
            return _strInfo;
        }

        /// <summary>
        /// Method to get the count of the labels
        /// </summary>
        public override int GetLabelsCount()
        {
            // A null dictionary counts as zero labels.
            return m_LabelList != null ? m_LabelList.Count : 0;
        }

        /// <summary>
        /// Method to return the list of StrakeLabels
        /// </summary>
        public override System.Collections.Generic.List<StrakeLabel> GetLabels()
        {
            // Returns null rather than an empty list when there are no labels, so callers must
            // check for null.
            if (m_LabelList != null && m_LabelList.Count > 0)
                return m_LabelList.Values.ToList();

            return null;
        }


        /// <summary>
        /// Method to Set the Dimension Line Visibility
        /// </summary>
        private void SetDimensionLineVisibility(bool show)
        {
            // Sets every label's dimension line Visible to true. Hiding is otherwise done through
            // layer visibility in SetDisplayMode and ShowLabels.
            if (m_LabelList != null && m_LabelList.Count > 0)
            {
                foreach (var label in m_LabelList.Values.ToList())
                {
                    label.m_DimLine.Visible = true;
                }
            }
        }

        /// <summary>
        /// Method to Set the Additional Text Visibility
        /// </summary>
        private void SetAdditionalTextVisibility(bool show)
        {
            // Sets every label's additional text Visible to true, in the same way as the dimension
            // lines.
            if (m_LabelList != null && m_LabelList.Count > 0)
            {
                foreach (var label in m_LabelList.Values.ToList())
                {
                    label.m_AdditionalText.Visible = true;
                }
            }
        }
    }
}
