/*
 * Places, moves, removes and reorients stiffener entities on a section geometry in the Eyeshot
 * viewport. It keeps four things in step: the geometry's per-group stiffener lists, the viewport
 * entities, the optional stiffener labels and the angle fields of matching stiffener properties in
 * the section data model. Callers pass a geometry id and a group id; methods look up
 * m_geomList[geomId], then its LongStiffList dictionary keyed by group id, and match data-model
 * properties to entities by ID. Most methods finish by calling GenerateMesh for that geometry, and
 * the add and update paths call SetCornerPointList first.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using devDept.Eyeshot;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Windows.Forms;
using System.Linq;
using Csrs.Common.Base;
using Newtonsoft.Json.Linq;
using Csrs.Common;
using Microsoft.Practices.Unity;
using Csrs.Common.Constants;
using Csrs.Common.CommonEntities;
using Csrs.CustomControls;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Modeler
{
    /// <summary>
    /// class to display section view in Eyeshot controls.
    /// </summary>
    internal partial class SectionGeometry : ISerializable
    {
        #region ------------ Methods

        /// <summary>
        /// Function to add stiffeners on the section.
        /// </summary>
        /// <param name="geomId">Geometry Id.</param>
        /// <param name="stiffGrpId">StiffenerGroup Id.</param>
        /// <param name="stiffOrientation">Orientation.</param>
        /// <param name="flangeOrientation">Flange orientation.</param>
        /// <param name="webOrientation">Web orientation.</param>
        /// <param name="stiffenerPosition">Stiffener Position.</param>
        /// <param name="stiffIDlist">Stiffener Id List.</param>
        /// <param name="pSectionModel">The section model.</param>
        /// <param name="longitudinalModeling">Flag to check whether is been called for Longitudinal stiffeners or other stiffener like Web, brackets etc.</param>
        internal void AddStiffeners(int geomId, int stiffGrpId, OrientationType stiffOrientation,
            EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation, List<double[]> stiffenerPosition,
            List<int> stiffIDlist, SectionModel pSectionModel, bool longitudinalModeling = true)
        {
            // Declared outside the loop but reassigned on every iteration by whichever branch
            // runs, so the sync and error steps below act on the stiffener for the current
            // position.
            LongStiffener stiffener = null;

            // Positions and ids are paired by index, so a null position list or mismatched counts
            // skips the whole call, including the mesh rebuild.
            if (stiffenerPosition != null && stiffIDlist.Count == stiffenerPosition.Count)
            {
                for (int i = 0; i < stiffenerPosition.Count; i++)
                {
                    // The angle is computed for every position but used only when a new stiffener
                    // is created; an existing stiffener is moved with 0 as the last argument
                    // instead.
                    var angle = CalculateStiffenerAngle(geomId, Get2DSectionPoint(geomId), stiffenerPosition[i]);

                    // A match is by ID within this group only, so an ID that exists in another
                    // group still takes the creation branch here.
                    if (this.m_geomList[geomId].LongStiffList.ContainsKey(stiffGrpId)
                        && this.m_geomList[geomId].LongStiffList[stiffGrpId].Any(_item => _item.ID == stiffIDlist[i]))
                    {
                        stiffener = this.m_geomList[geomId].LongStiffList[stiffGrpId].Where(_item => _item.ID == stiffIDlist[i]).FirstOrDefault();
                        if (stiffener != null)
                        {
                            // DoublesToPointArray3D builds points from the flat coordinate array
                            // and [0] keeps the first, so only the first three values of the
                            // position array are used to move the stiffener.
                            stiffener.UpdateStiffenerLocation(
                                stiffIDlist[i],
                                geomId,
                                stiffGrpId,
                                devDept.Geometry.Utility.DoublesToPointArray3D(stiffenerPosition[i])[0],
                                this.m_geomList[geomId],
                                stiffOrientation,
                                flangeOrientation,
                                webOrientation,
                                0);
                        }
                        // Labels are optional and refreshed only when a label manager has been
                        // set.
                        if (m_StiffenerLabelManager != null)
                            this.m_StiffenerLabelManager.UpdateStiffenerLabel(stiffener);
                    }
                    else
                    {
                        stiffener = new LongStiffener(
                            this.m_geomList[geomId],
                            stiffIDlist[i],
                            geomId,
                            stiffGrpId,
                            stiffenerPosition[i],
                            stiffOrientation,
                            flangeOrientation,
                            webOrientation,
                            angle);
                        if (stiffener != null)
                        {
                            // The new stiffener joins its group on the geometry, where a later
                            // call finds it to move it and a group removal finds it to delete it.
                            if (!this.m_geomList[geomId].LongStiffList.ContainsKey(stiffGrpId))
                                this.m_geomList[geomId].LongStiffList.Add(stiffGrpId, new List<LongStiffener>());
                            this.m_geomList[geomId].LongStiffList[stiffGrpId].Add(stiffener);
                            // The entity goes on the viewport's "Stiffener" layer, so it is drawn
                            // separately from the plates.
                            this.m_viewPort.Entities.Add(stiffener, this.m_viewPort.Layers.IndexOf("Stiffener"));
                        }
                        if (m_StiffenerLabelManager != null)
                            this.m_StiffenerLabelManager.AddStiffenerLabel(stiffener);

                        // Corner points are recomputed after each addition in this method, while
                        // moves of existing stiffeners here leave them as they are.
                        this.SetCornerPointList(geomId);
                    }

                    if (stiffener != null)
                    {
                        // Calls for web stiffeners, brackets and similar pass false and skip
                        // syncing angles back into the data model.
                        if (longitudinalModeling)
                        {
                            var sp = this.m_sectionDataModel.StiffenersList.Where(_item => _item.ID == stiffIDlist[i]).FirstOrDefault();
                            if (sp != null)
                            {
                                // The source angle is the display angle when the user has entered
                                // one, otherwise the attached plate angle; for example, a display
                                // angle with a user value of 30 and InputType Calculated sets the
                                // entity's AttachedPlateAngle to 30.
                                var fs = sp.AttachedPlateAngle;
                                if (sp.DisplayAngle.UserValue.HasValue)
                                    fs = sp.DisplayAngle;
                                if (fs.InputType == EnumInputType.Calculated)
                                    stiffener.AttachedPlateAngle = Convert.ToDouble(fs.Value);
                                // Each write-back uses a 0.001 tolerance, so a stored 45.0 is left
                                // untouched when the entity holds 45.0004.
                                if (!Utility.DoubleEquals(sp.AttachedPlateAngle.Value, stiffener.AttachedPlateAngle, .001))
                                    sp.AttachedPlateAngle.Value = stiffener.AttachedPlateAngle;
                                if (!Utility.DoubleEquals(sp.DisplayAngle.Value, stiffener.SignedAttachedPlateAngle, .001))
                                    sp.DisplayAngle.Value = stiffener.SignedAttachedPlateAngle;
                                if (!Utility.DoubleEquals(sp.Angle.Value, stiffener.Angle, .001))
                                    sp.Angle.Value = stiffener.Angle;
                            }
                        }
                    }
                    else
                    {
                        // A stiffener that could not be obtained shows error message M0006, and
                        // the loop goes on with the next position.
                        m_dialogservice.ShowMessage(string.Empty, Csrs.Resources.Errors.ResourceManager.GetString("M0006"), System.Windows.MessageBoxButton.OK);
                    }
                }
                // The mesh is rebuilt once, after all positions are handled.
                this.GenerateMesh(geomId);
            }
        }


        /// <summary>
        /// Function to update stiffeners on the section.
        /// </summary>
        /// <param name="geomId">Geometry Id.</param>
        /// <param name="stiffGrpId">StiffenerGroup Id.</param>
        /// <param name="stiffOrientation">Orientation.</param>
        /// <param name="flangeOrientation">Flange orientation.</param>
        /// <param name="webOrientation">Web orientation.</param>
        /// <param name="stiffenerPosition">Stiffener Position.</param>
        /// <param name="stiffIDList">Stiffener Id List.</param>
        internal void UpdateStiffener(int geomId, int stiffGrpId, OrientationType stiffOrientation,
            EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation, List<double[]> stiffenerPosition,
            List<int> stiffIDList)
        {
            // count walks the position and ID lists in step and also indexes the group's existing
            // stiffeners, which are reused in list order.
            int count = 0;
            // An unknown geometry id returns without touching the labels or the mesh.
            if (!this.m_geomList.ContainsKey(geomId))
            {
                return;
            }
            ModelGeometry _geomList = this.m_geomList[geomId];
            // When the group is missing, an empty list is registered for it; every position then
            // takes the creation branch, and the null local is never read.
            List<LongStiffener> stiffenerList = _geomList.LongStiffList.ContainsKey(stiffGrpId) ? _geomList.LongStiffList[stiffGrpId] : null;
            if (stiffenerList == null)
                this.m_geomList[geomId].LongStiffList.Add(stiffGrpId, new List<LongStiffener>());

            foreach (var poi in stiffenerPosition)
            {
                // The data-model property is looked up by the same ID in both branches, and its
                // angle fields are overwritten below.
                var stiffenerProperty = this.m_sectionDataModel.StiffenersList.Where(_item => _item.ID == stiffIDList[count]).FirstOrDefault();
                // Reuse is positional: if the group holds 3 stiffeners and 5 positions arrive,
                // positions 0 to 2 update through the geometry and positions 3 and 4 create new
                // entities.
                if (count < this.m_geomList[geomId].LongStiffList[stiffGrpId].Count)
                {
                    //// Geom Angle without considering StiffenerModel
                    double geomAngle = this.CalculateStiffenerAngle(geomId, Get2DSectionPoint(geomId), poi);
                    this.m_geomList[geomId].UpdateStiffener(stiffIDList[count], geomId, stiffGrpId, poi,
                        stiffOrientation, flangeOrientation, webOrientation, geomAngle);
                    // Entities are regenerated after the geometry moves them, so the viewport
                    // shows the new location.
                    this.m_viewPort.Entities.Regen();


                    LongStiffener stiffener =
                        stiffenerList.Any(_item => _item.ID == stiffIDList[count]) ?
                        stiffenerList.FirstOrDefault(_item => _item.ID == stiffIDList[count]) :
                        null;

                    // The source angle is chosen as in AddStiffeners; only a Calculated source
                    // makes the geometry recompute the angle from fs.Value, after which all three
                    // angles are copied back into the property.
                    var fs = stiffenerProperty.AttachedPlateAngle;
                    if (stiffenerProperty.DisplayAngle.UserValue.HasValue)
                        fs = stiffenerProperty.DisplayAngle;

                    if (fs.InputType == EnumInputType.Calculated)
                    {
                        this.m_geomList[geomId].UpdateAngle(geomId, stiffGrpId, Convert.ToDouble(fs.Value),
                            stiffIDList[count]);

                        if (stiffener != null)
                        {
                            stiffenerProperty.Angle.Value = stiffener.Angle;
                            stiffenerProperty.AttachedPlateAngle.Value = stiffener.AttachedPlateAngle;
                            stiffenerProperty.DisplayAngle.Value = stiffener.SignedAttachedPlateAngle;
                        }
                    }

                    if (m_StiffenerLabelManager != null)
                        this.m_StiffenerLabelManager.UpdateStiffenerLabel(this.m_geomList[geomId].LongStiffList[stiffGrpId].Find(_item => _item.ID == stiffIDList[count]));
                }
                else
                {
                    // New stiffeners in this path start with angle 0, and their resulting angles
                    // are copied into the property without the tolerance check used in
                    // AddStiffeners.
                    LongStiffener stiffener = new LongStiffener(
                        this.m_geomList[geomId],
                        stiffIDList[count],
                        geomId,
                        stiffGrpId,
                        poi,
                        stiffOrientation,
                        flangeOrientation,
                        webOrientation,
                        0);
                    if (stiffener != null)
                    {
                        stiffenerProperty.Angle.Value = stiffener.Angle;
                        stiffenerProperty.AttachedPlateAngle.Value = stiffener.AttachedPlateAngle;
                        stiffenerProperty.DisplayAngle.Value = stiffener.SignedAttachedPlateAngle;
                        this.m_viewPort.Entities.Add(stiffener, this.m_viewPort.Layers.IndexOf("Stiffener"));
                        if (m_StiffenerLabelManager != null)
                            this.m_StiffenerLabelManager.AddStiffenerLabel(stiffener);
                    }

                }
                count++;
            }

            // Surplus stiffeners are trimmed: with 5 in the group and 3 positions, count is 3,
            // indexes 3 and 4 are removed from the viewport, and RemoveRange(3, 2) drops them from
            // the list.
            if (stiffenerPosition.Count < this.m_geomList[geomId].LongStiffList[stiffGrpId].Count)
            {
                int index = count;
                for (; index < this.m_geomList[geomId].LongStiffList[stiffGrpId].Count; index++)
                {
                    LongStiffener _stiffener = this.m_geomList[geomId].LongStiffList[stiffGrpId][index];
                    // Every strake entry that lists the removed stiffener's ID loses that ID, so
                    // no strake keeps a reference to a deleted stiffener.
                    var _corpointKey = this.m_sectionDataModel.StiffenerIDListForStrakeID
                        .Where(p => p.Value.Contains(_stiffener.ID))
                        .Select(_item => _item.Key)
                        .ToList();
                    if (_corpointKey.Count > 0)
                    {
                        _corpointKey.ForEach(tempKey => this.m_sectionDataModel.StiffenerIDListForStrakeID[tempKey].Remove(_stiffener.ID));
                    }

                    // The list itself is trimmed only after this loop, so the indexes stay valid
                    // while the entities are removed.
                    this.RemovePrimitive(_stiffener);
                }
                this.m_geomList[geomId].LongStiffList[stiffGrpId].RemoveRange(count, index - count);
            }

            // Corner points and mesh are rebuilt from the final stiffener set of the geometry.
            this.SetCornerPointList(geomId);
            this.GenerateMesh(geomId);
        }

        /// <summary>
        /// Update stiffener flange orientation
        /// </summary>
        /// <param name="geomId">Geometry Id.</param>
        /// <param name="stiffGrpId">Stiffener group Id</param>
        /// <param name="flangeOrientation">Flange orientation</param>
        internal void UpdateStiffenerFlangeOrientation(int geomId, int stiffGrpId, Csrs.Common.CommonEntities.Enumeration.EnumFlangeDirection flangeOrientation)
        {
            // The geometry applies the new flange direction to the whole group; this method does
            // not rebuild the mesh.
            this.m_geomList[geomId].UpdateStiffenerFlangeOrientation(stiffGrpId, flangeOrientation);
        }

        /// <summary>
        /// Update stiffener orientation
        /// </summary>
        /// <param name="geomId">geometry Id</param>
        /// <param name="stiffGrpId">stiffener group Id</param>
        /// <param name="stiffenerOrientation">stiffener orientation</param>
        internal void UpdateStiffenerOrientation(int geomId, int stiffGrpId, Csrs.Common.CommonEntities.Enumeration.OrientationType stiffenerOrientation)
        {
            // A positive group id selects properties of that group, while 0 or less selects
            // properties that have no group id.
            List<StiffenerProperty> stiffenersSAP = this.m_sectionDataModel.StiffenersList.FindAll(_item => stiffGrpId > 0 ? _item.StiffGroupID.Value == stiffGrpId : _item.StiffGroupID == null);
            if (stiffenersSAP != null && stiffenersSAP.Count > 0)
            {
                // The geometry gets the matching properties so it can reorient each stiffener of
                // the group.
                this.m_geomList[geomId].UpdateStiffenerOrientation(stiffGrpId, stiffenerOrientation, stiffenersSAP);
            }

            // Labels are refreshed for each selected property, so an empty selection changes no
            // label.
            if (m_StiffenerLabelManager != null)
            {
                foreach (var stiffener in stiffenersSAP)
                {
                    m_StiffenerLabelManager.UpdateStiffenerLabel(stiffener);
                }
            }

            this.GenerateMesh(geomId);
        }

        /// <summary>
        /// Update stiffener web orientation
        /// </summary>
        /// <param name="geomId">geometry Id</param>
        /// <param name="stiffGrpId">stiffener group Id</param>
        /// <param name="webOrientation">web orientation</param>
        internal void UpdateStiffenerWebOrientation(int geomId, int stiffGrpId, Csrs.Common.CommonEntities.Enumeration.EnumWebDirection webOrientation)
        {
            // Stiffeners are selected with the same group rule as in UpdateStiffenerOrientation.
            List<StiffenerProperty> stiffenersSAP = this.m_sectionDataModel.StiffenersList.Where(_item =>
                    stiffGrpId > 0 ? _item.StiffGroupID.Value == stiffGrpId : _item.StiffGroupID == null).ToList();
            foreach (var stiffener in stiffenersSAP)
            {
                double Ax = 0;
                double Ay = 0;
                double A = 0;
                var fs = stiffener.DisplayAngle;
                // Only stiffeners whose display angle has a user value and InputType Default are
                // recalculated; the geometry fills Ax, Ay and A by reference, and these become
                // Angle, AttachedPlateAngle and DisplayAngle.
                if (stiffener.DisplayAngle.UserValue.HasValue && fs.InputType == EnumInputType.Default)
                {
                    this.m_geomList[geomId].UpdateStiffenerWebOrientation(
                        stiffGrpId, webOrientation, ref Ax, ref Ay, ref A, stiffener.StiffenerID.Value);

                    stiffener.Angle.Value = Ax;
                    stiffener.AttachedPlateAngle.Value = Ay;
                    stiffener.DisplayAngle.Value = A;
                }
            }

            this.GenerateMesh(geomId);
        }

        /// <summary>
        /// Recalculate stiffener display angle.
        /// </summary>
        /// <param name="geomId">The geometry id.</param>
        /// <param name="stiffGrpId">The stiffener group id.</param>
        /// <param name="stiffId">The stiffener id.</param>
        /// <param name="angle">The angle of stiffener.</param>
        /// <param name="attachedPlateAngle">The attached plate angle.</param>
        /// <param name="displayAngle">The display angle of stiffener.</param>
        internal void RcalculateStiffenerDisplayAngle(int geomId, int stiffGrpId, int stiffId, out double angle,
            out double attachedPlateAngle, out double displayAngle)
        {
            // The group model supplies the default angles that the entity's angles are rebuilt
            // from.
            var stiffenerModel = m_sectionDataModel.StiffenerGroupList.FirstOrDefault(model => model.StiffenerGroupID == stiffGrpId);

            double geomAngle = 0.0;
            double plateAngle = 0.0;
            double stiffDisplayAngle = 0.0;

            // A stiffener id of 0, or an id not found in the group, leaves all three outputs at 0.
            if (stiffId != 0)
            {
                // To fetch angle from eyeshot geometry
                LongStiffener _stiffener = this.m_geomList[geomId].LongStiffList[stiffGrpId].FirstOrDefault(_item => _item.ID == stiffId);

                if (_stiffener != null)
                {
                    // The entity's angle is reset to the group default before the calculation, so
                    // the result starts from the default angle and not from the current one.
                    _stiffener.Angle = stiffenerModel.DefaultStiffenerAngle.Value;
                    _stiffener.CalculateAngleAndDisplayAngle(stiffenerModel.DefaultPrimaryStiffenerAngle.Value, out geomAngle, out plateAngle, out stiffDisplayAngle);
                }
            }

            // Display angle and Angle are computed
            angle = geomAngle;
            // The outputs are assigned on every path, so callers always receive values, zeros when
            // no stiffener was found.
            attachedPlateAngle = plateAngle;
            displayAngle = stiffDisplayAngle;

            // The mesh is rebuilt even when no stiffener was found.
            this.GenerateMesh(geomId);
        }

        /// <summary>
        /// Update an angle
        /// </summary>
        /// <param name="geomId">geometry Id</param>
        /// <param name="stiffGrpId">stiffener group Id</param>
        /// <param name="attachedPlateAngle">attached plate angle</param>
        /// <param name="stiffId">stiffener Id</param>
        internal void UpdateAngle(int geomId, int stiffGrpId, double attachedPlateAngle, int stiffId)
        {
            // SingleOrDefault throws when more than one property shares the ID, so stiffener IDs
            // must be unique in StiffenersList.
            StiffenerProperty stiff = this.m_sectionDataModel.StiffenersList.SingleOrDefault(_item => _item.ID == stiffId);
            // A missing group or stiffener leaves the data model unchanged, but the mesh is still
            // rebuilt.
            if (this.m_geomList[geomId].LongStiffList.ContainsKey(stiffGrpId))
            {
                LongStiffener _stiffener = this.m_geomList[geomId].LongStiffList[stiffGrpId].FirstOrDefault(_item => _item.ID == stiffId);
                if (_stiffener != null && stiff != null)
                {
                    // The geometry recomputes the stiffener from the attached plate angle and
                    // returns the new angle, which goes to Angle; the plate angle is then read
                    // back from the entity so the property matches what the geometry kept.
                    stiff.Angle.Value = this.m_geomList[geomId].UpdateAngle(geomId, stiffGrpId, attachedPlateAngle, stiffId);
                    stiff.AttachedPlateAngle.Value = _stiffener.AttachedPlateAngle;
                }
            }
            this.GenerateMesh(geomId);
        }
        #endregion      -------------------    Methods
    }
}
