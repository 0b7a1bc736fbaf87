/*
 * Implements part of the sketcher interface on the 2D viewport, mostly by handing work to the
 * section held in m_section and then updating display state. SetEPPProperties copies computed
 * end-point positions from m_section.EPPList into the EPP models of the selected section.
 * GetWebFrameingRegionForEPP lists frame types for an end point. CreateSpace turns strake display
 * on around space creation. AddToInvisibleLayer hides a geometry with its nodes, node labels,
 * edges and longitudinal strakes, using MakeInvisible to move each entity to the layer named
 * "InvisibleLayer".
 */
using Csrs.Common;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Interfaces;
using System.Windows.Input;
using devDept.Eyeshot.Labels;
using Csrs.Common.CommonEntities;
using Point2D = devDept.Geometry.Point2D;
using Point3D = devDept.Geometry.Point3D;
using Text = devDept.Eyeshot.Entities.Text;
using Arc = devDept.Eyeshot.Entities.Arc;
using Circle = devDept.Eyeshot.Entities.Circle;
using Csrs.DataModel;
using Csrs.Modeler.Constants;



namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimModelerViewport : UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        #region ISketcher Implementation
        bool ISketcher.SetEPPProperties()
        {
            // Derived EPP data is updated before the selected-section check, so it runs even when
            // the method then returns false; on every other path its result is the method's return
            // value.
            bool ep = m_section.UpdateDerivedDataInEPP();
            if (((ISketcher)this).SelectedSection == null)
            {
                return false;
            }
            // Every value written below is marked as Variable input.
            const EnumInputType _inputType = EnumInputType.Variable;
            foreach (int _eppid in m_section.EPPList.Keys)
            {
                EPPModel _epp = null;
                // Models are matched by EPPTypeID; a computed entry with no matching model is
                // skipped.
                _epp = ((ISketcher)this).SelectedSection.EppList.FirstOrDefault(e => e.EPPTypeID == _eppid);

                EndPointPosition _e = m_section.EPPList[_eppid];

                // For a model whose frame is fixed, positions, strake index, boundary path start
                // index and frame name are copied one to one.
                if (_epp != null && !_epp.IsFrameNotFixed)
                {
                    if (_e != null)
                    {
                        _epp.StrakeIndex.Value = _e.strakeIndex;
                        _epp.StrakeIndex.InputType = _inputType;
                        _epp.StartY.Value = _e.StartLocation.Y;
                        _epp.StartY.InputType = _inputType;
                        _epp.StartZ.Value = _e.StartLocation.Z;
                        _epp.StartZ.InputType = _inputType;
                        _epp.EndY.Value = _e.EndLocation.Y;
                        _epp.EndY.InputType = _inputType;
                        _epp.EndZ.Value = _e.EndLocation.Z;
                        _epp.EndZ.InputType = _inputType;
                        _epp.BdryPolyU.Value = _e.boundaryPathIndexStart;
                        _epp.FrameRefName.Value = _e.FrameRefName;
                        _epp.FrameRefName.InputType = _inputType;

                        if (_e.PillarPos != null)
                        {
                            // Any earlier pillar position is replaced; X is always 0 and only Y
                            // and Z come from the computed position.
                            _epp.PillarPosition = new Csrs.DataModel.Entities.Point3D();
                            _epp.PillarPosition.X.Value = 0;
                            _epp.PillarPosition.Y.Value = _e.PillarPos.Y;
                            _epp.PillarPosition.Z.Value = _e.PillarPos.Z;
                        }
                    }
                }

                else if (_epp != null && _e != null)
                {
                    // For a model whose frame is not fixed, one EPP type owns three models, named
                    // from one frame number with these three suffixes.
                    string[] FramingNumber = { "-F1", "-W", "-F2" };
                    string[] FrameNum = null;
                    string FN = string.Empty;
                    // Splitting on runs of non-digits leaves the leading digits in element 0, e.g.
                    // "12A" gives "12" and so "12-F1", "12-W", "12-F2"; a name starting with a
                    // letter gives an empty first element and so just "-F1".
                    FrameNum = Regex.Split(_e.FrameRefName, @"\D+");
                    if (FrameNum != null && FrameNum.Count() != 0)
                    {
                        FN = FrameNum[0];
                    }

                    _epp.FrameRefName.Value = FN + FramingNumber[0];
                    _epp.FrameRefName.InputType = _inputType;
                    _epp.StrakeIndex.Value = _e.strakeIndex;
                    _epp.StrakeIndex.InputType = _inputType;

                    // The other models of the same type are taken in list order; at least two must
                    // exist, otherwise indexing below throws. The first gets the "-W" suffix and
                    // the second "-F2".
                    List<EPPModel> _epps = ((ISketcher)this).SelectedSection.EppList.Where(e => e.EPPTypeID == _epp.EPPTypeID && e != _epp).ToList();
                    for (int i = 1; i < 3; i++)
                    {
                        _epps[i - 1].FrameRefName.Value = FN + FramingNumber[i];
                        _epps[i - 1].FrameRefName.InputType = _inputType;
                        _epps[i - 1].StrakeIndex.Value = _e.strakeIndex;
                        _epps[i - 1].StrakeIndex.InputType = _inputType;
                    }
                }

            }
            return ep;
        }

        /// <summary>
        /// Returns an empty list when the EPP id is unknown or no stiffener span regions exist;
        /// otherwise every region key except None.
        /// </summary>
        List<FrameType> ISketcher.GetWebFrameingRegionForEPP(int eppId)
        {
            List<FrameType> _allFrameCompartments = new List<FrameType>();
            EndPointPosition _epp = null;
            if (m_section.EPPList.ContainsKey(eppId) && m_section.m_stiffenerSpanRegion != null)
            {
                _epp = m_section.EPPList[eppId];
                _allFrameCompartments = m_section.m_stiffenerSpanRegion.Keys.Where(n => n != FrameType.None).ToList();

                // NB is added only for an EPP with failure-mode parameters and when the section
                // has a region list.
                if (m_section.HasFailureModeParameters(eppId) && ((ISketcher)this).SelectedSection != null && ((ISketcher)this).SelectedSection.CurrentSectionRegionList != null)
                {

                    // NB needs the list to lack Fore or contain Aft, and also to lack Amidships:
                    // {Aft} adds NB, {Fore} does not, {Aft, Amidships} does not.
                    if (!((ISketcher)this).SelectedSection.CurrentSectionRegionList.Contains(EnumCompartmentRegion.Fore)
                                    || ((ISketcher)this).SelectedSection.CurrentSectionRegionList.Contains(EnumCompartmentRegion.Aft))
                    {
                        if (!((ISketcher)this).SelectedSection.CurrentSectionRegionList.Contains(EnumCompartmentRegion.Amidships))
                        {
                            _allFrameCompartments.Add(FrameType.NB);
                        }
                    }

                }

            }
            return _allFrameCompartments;
        }

        void ISketcher.GetBredthAtScantlingDraft(SectionModel _section, double shipbreadth, double scantlingdraft)
        {
            // Passes the arguments straight to the section object.
            m_section.GetBredthAtScantlingDraft(_section, shipbreadth, scantlingdraft);
        }

        bool ISketcher.CreateSpace(out List<int> _spaces, SectionModel _sectionModel)
        {
            // Strake display is on while spaces are built; once m_section.CreateSpace returns,
            // strake mode is switched off again, but m_strakeLayer is left visible.
            m_strakeLayer.Visible = true;
            SetVisibility(DisplayModeType.StrakeMode, true);
            bool _result = m_section.CreateSpace(out _spaces, _sectionModel);
            SetVisibility(DisplayModeType.StrakeMode, false);
            return _result;
        }

        bool ISketcher.AddToInvisibleLayer(int geometryID, SectionModel sectionModel, List<int> _independentGeomNodes)
        {
            // Fails early when the model has no geometry with this id.
            if (sectionModel == null || sectionModel.GeometryList == null || !sectionModel.GeometryList.Any() || !sectionModel.GeometryList.Any(n => n.GeometryID == geometryID))
            {
                return false;
            }
            bool _success = true;

            // Copy the following dictionaries for performance,
            // as  m_section.<XXX> is an expensive operation, compared to using a local copy
            var __csrsPoints = m_section.NodeList;
            var __entities = m_section.SegmentsList;
            var __longitudinalStrakes = m_section.LongStrakeList;

            try
            {
                // The target layer is found by name and hidden before any entity is moved onto it.
                m_section.m_viewPort.Layers[m_section.m_viewPort.Layers.IndexOf("InvisibleLayer")].Visible = false;
                ModelGeometry _geometry = null;
                // Returning inside the try still runs the finally block, so the layer is hidden
                // and the viewport refreshed.
                if (!m_section.m_geomList.ContainsKey(geometryID))
                {
                    return false;
                }
                else
                {
                    _geometry = m_section.m_geomList[geometryID];
                }
                if (_independentGeomNodes != null)
                {
                    foreach (var _id in _independentGeomNodes)
                    {
                        // Only node ids present in NodeList are hidden.
                        if (__csrsPoints.Keys.Contains(_id))
                        {
                            MakeInvisible(__csrsPoints[_id]);
                            // At most one label per node is removed: the first text label whose
                            // text equals the node id.
                            if (m_section.m_viewPort.Labels.Any(n => n is TextOnly && ((TextOnly)n).Text == _id.ToString()))
                            {
                                devDept.Eyeshot.Labels.Label _label = m_section.m_viewPort.Labels.First(n => n is TextOnly && ((TextOnly)n).Text == _id.ToString());
                                m_section.m_viewPort.Labels.Remove(_label);
                            }
                        }
                    }

                }
                MakeInvisible(_geometry);
                // Edges belonging to this geometry are hidden only when they also have a drawn
                // segment in SegmentsList.
                if (sectionModel.GlobalEdgeList.Any(m => m.GeomID.Value == geometryID))
                {
                    foreach (Csrs.DataModel.Entities.Edge _edge in sectionModel.GlobalEdgeList.Where(m => m.GeomID.Value == geometryID))
                    {
                        if (__entities.Keys.Contains(_edge.EdgeID.Value))
                        {
                            MakeInvisible(__entities[_edge.EdgeID.Value]);
                        }
                    }
                }

                // Longitudinal strakes are stored per geometry id, so all strakes of this geometry
                // are hidden.
                if (__longitudinalStrakes.ContainsKey(geometryID))
                {
                    for (int i = 0; i < __longitudinalStrakes[geometryID].Count; i++)
                    {
                        MakeInvisible(__longitudinalStrakes[geometryID][i]);
                    }

                }
            }
            catch
            {
                // Any exception ends the hiding at that point and makes the method return false.
                _success = false;
            }
            finally
            {
                // Even after a failure the geometry entity itself is hidden and moved to the
                // invisible layer, and the view is redrawn.
                if (m_section.m_geomList.ContainsKey(geometryID))
                {
                    m_section.m_geomList[geometryID].Visible = false;
                    m_section.m_geomList[geometryID].LayerIndex = m_section.m_viewPort.Layers.IndexOf("InvisibleLayer");
                }
                m_section.m_viewPort.Layers[m_section.m_viewPort.Layers.IndexOf("InvisibleLayer")].Visible = false;
                m_section.m_viewPort.Refresh();
            }
            return _success;
        }

        /// <summary>
        /// Makes an entity unselectable and hidden, then moves it to "InvisibleLayer", assigning
        /// the layer index only when it differs.
        /// </summary>
        private void MakeInvisible(Entity _entity)
        {
            _entity.Selectable = false;
            _entity.Visible = false;
            if (_entity.LayerIndex != m_section.m_viewPort.Layers.IndexOf("InvisibleLayer"))
            {
                _entity.LayerIndex = m_section.m_viewPort.Layers.IndexOf("InvisibleLayer");
            }
        }

        #endregion
    }
}
