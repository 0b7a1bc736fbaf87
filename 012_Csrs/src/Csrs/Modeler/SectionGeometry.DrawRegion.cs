/*
 * Measures the section's strakes, sorts the frame strakes into deck, girder, diaphragm and
 * outer-bottom groups, then picks which bulkhead drawing routines to run from the section's
 * compartment regions and the ship type. The shared stiffener span dictionary is emptied at the
 * start and its contents are logged at the end. Any exception inside the main block is shown in a
 * message box, and the logging step still runs afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using devDept.Graphics;
using devDept.Eyeshot;
using devDept.Geometry;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using System.ComponentModel;
using Csrs.DataModel;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities;
using Point3D = devDept.Geometry.Point3D;
namespace Csrs.Modeler
{
    partial class SectionGeometry
    {
        internal void DrawRegions()
        {
            // Holds the first centre-line girder so that its type check can be passed to FindAll
            // as a method group, and builds the text that is logged at the end.
            SectionBuildState state = new SectionBuildState();
            SectionModel sectionModel = m_sectionDataModel;
            List<StrakeModel> frameStrakeList = new List<StrakeModel>();
            state._firstClGirderStrake = null;
            StrakeModel maxGirderDeckTransverse = null;
            List<StrakeModel> lgTransverseList = new List<StrakeModel>();
            List<StrakeModel> lgSuperTransverseList = new List<StrakeModel>();
            List<StrakeModel> lgDiaphramList = new List<StrakeModel>();
            List<StrakeModel> outerStripList = new List<StrakeModel>();
            List<StrakeModel> lgDeckTransverse = new List<StrakeModel>();
            List<StrakeModel> lgDeckLongitudinal = new List<StrakeModel>();

            // A null ship type becomes ShipType.None, so neither the tanker branch nor the
            // bulk-carrier branch runs.
            ShipType shipType = m_projectModel.ShipType.Value ?? ShipType.None;
            // Failures in here, including Min or Max on an empty vertex list when LongStrakeList
            // has no strakes, go to the message box. The method then still reaches the logging
            // step.
            try
            {
                ///// Region Data
                if (m_stiffenerSpanRegion != null)
                    m_stiffenerSpanRegion.Clear();
                else
                    m_stiffenerSpanRegion = new Dictionary<FrameType, List<Point2D>>();

                if (sectionModel != null)
                {
                    ////// for calculate section Z and Y max
                    StrakeVertexBuffer vertexBuffer = new StrakeVertexBuffer();

                    object frameStranks = sectionModel.StrakeList;

                    if (frameStranks != null)
                        frameStrakeList = (List<StrakeModel>)frameStranks;

                    vertexBuffer._StrakeVertices = new List<Point3D>();
                    // Gathers the vertices of every strake in every LongStrakeList group into one
                    // list, so the Z and Y extents cover the whole section.
                    LongStrakeList.Values.SelectMany(p => p).ToList().ForEach(vertexBuffer.CollectVertices);
                    m_minZOfSection = vertexBuffer._StrakeVertices.Min(p => p.Z);
                    m_maxZOfSection = vertexBuffer._StrakeVertices.Max(p => p.Z);
                    m_maxYOfSection = vertexBuffer._StrakeVertices.Max(p => p.Y);

                    // The section reference point lies on the centre line (Y 0) at the lowest Z of
                    // the section.
                    Point3D section_Pz = new Point3D(0, 0, m_minZOfSection);
                    SectionMidPointAndAxisData(section_Pz);

                    lgDeckTransverse = GetDeckTransverseStrakes(frameStrakeList);
                    lgDeckLongitudinal = GetDeckLongitudinalStrakes(frameStrakeList);

                    if (lgDeckTransverse.Count > 0)
                    {
                        // Strakes are sorted by their lower end. A strake with StartZ 3 and EndZ 1
                        // sorts by 1. Only shell centre-line girders are kept.
                        lgSuperTransverseList = lgDeckTransverse.OrderBy(p => p.StartZ.Value < p.EndZ.Value ? p.StartZ.Value : p.EndZ.Value).ToList().FindAll(p => p.MemberType.Value == StrakeTypes.ShellCLGirder).ToList();
                        // Looks at the unsorted list and takes the first strake that has either
                        // end at Z 0.
                        state._firstClGirderStrake = lgDeckTransverse.FirstOrDefault(p => p.StartZ.Value == 0 || p.EndZ.Value == 0);

                        // Starts with the strake whose higher end reaches the greatest Z. When
                        // there are two or more strakes, GetMinGirderStrake then chooses the
                        // strake used from here on.
                        maxGirderDeckTransverse = lgDeckTransverse.OrderByDescending(girder => Math.Max(girder.StartZ.Value, girder.EndZ.Value)).ToList().First();
                        if (lgDeckTransverse.Count > 1)
                            maxGirderDeckTransverse = GetMinGirderStrake(lgDeckTransverse, maxGirderDeckTransverse);

                        if (state._firstClGirderStrake != null)
                        {
                            // Keeps only the strakes that match the first girder, in ascending
                            // order of their lower Z. If no strake touches Z 0, the list stays
                            // empty.
                            lgTransverseList = lgDeckTransverse.OrderBy(p => p.StartZ.Value < p.EndZ.Value ? p.StartZ.Value : p.EndZ.Value).ToList().FindAll(state.HasSameTypeAsFirstGirder).ToList();
                        }
                    }
                    // Both diaphragms and girders count as diaphragm members for every bulkhead
                    // routine below.
                    lgDiaphramList = frameStrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.Diaphragm || p.MemberType.Value == StrakeTypes.Girder).ToList();

                    ////// outer strakes 
                    outerStripList = frameStrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.OuterBottomPanel).ToList();

                    // Sections that contain PD but not SD draw the transverse bulkhead, but only
                    // when deck transverses exist, and then draw the bulkhead in PD mode.
                    if (sectionModel.CurrentSectionRegionList != null && sectionModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.PD) && !sectionModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.SD))
                    {
                        if (lgDeckTransverse.Count > 0)
                            DrawTransverseBulkHead(state._firstClGirderStrake, lgTransverseList, lgSuperTransverseList, lgDeckTransverse, lgDiaphramList, outerStripList, maxGirderDeckTransverse);

                        DrawBulkhead(shipType, frameStrakeList, m_maxYOfSection, m_maxZOfSection, lgDiaphramList, lgDeckLongitudinal, EnumCompartmentRegion.PD);
                    }
                    else if (sectionModel.CurrentSectionRegionList != null
                        && (sectionModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.BHD) || sectionModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.Side))
                        && !sectionModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.PD))
                    {
                        // BHD or Side sections without PD draw only the bulkhead, in BHD mode. No
                        // transverse bulkhead is drawn for them.
                        DrawBulkhead(shipType, frameStrakeList, m_maxYOfSection, m_maxZOfSection, lgDiaphramList, lgDeckLongitudinal, EnumCompartmentRegion.BHD);
                    }
                    else
                    {
                        if (lgDeckTransverse.Count > 0)
                            DrawTransverseBulkHead(state._firstClGirderStrake, lgTransverseList, lgSuperTransverseList, lgDeckTransverse, lgDiaphramList, outerStripList, maxGirderDeckTransverse);
                        // Every other region mix uses the default bulkhead mode and adds the
                        // tanker or bulk-carrier extras below.
                        DrawBulkhead(shipType, frameStrakeList, m_maxYOfSection, m_maxZOfSection, lgDiaphramList, lgDeckLongitudinal);
                        //// Draw transverse bulkheads for tanker hold module
                        if (shipType.ToShipType() == ShipType.Tanker)
                            TransverseBulkHead(lgDiaphramList, frameStrakeList, lgDeckTransverse, lgDeckLongitudinal, maxGirderDeckTransverse);
                        ////// To Draw half-breath bulkheads only
                        if (shipType == ShipType.BulkCarrier)
                            SideLongitudinalBulkHead(frameStrakeList, state._firstClGirderStrake);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // The text is reset before the append, so the log holds only this run's regions. Each
            // point is written as one "key : point" line.
            state.str = "";
            m_stiffenerSpanRegion.SelectMany(items => items.Value, (items, points) => items.Key.ToString() + " : " + points.ToString() + "\r\n").ToList().ForEach(state.Append);
            m_loggerFacade.Log($"///BUILD : should not contain decktransverse \r\n{state.str} ", Microsoft.Practices.Prism.Logging.Category.Debug, Microsoft.Practices.Prism.Logging.Priority.High);
        }
    }
}
