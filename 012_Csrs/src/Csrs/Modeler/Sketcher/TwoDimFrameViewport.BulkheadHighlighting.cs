/*
 * Colours and selects entities and labels in the 2D frame view to highlight cargo holds and
 * bulkheads. Each public highlight method first clears the Selected flag on every entity and
 * paints some of the planar dictionaries back to _bhdBackColor before colouring the new choice.
 * The Deselect methods do that repainting and can also be called on their own. Side cargo
 * highlighting moves the chosen port and starboard planars onto cargoLayerPlane in _bhdPlaneColor
 * and passes line selection to SelectCargoHold. Bulkhead highlighting turns matching labels red
 * and adds a short ruler marker line, or passes each frame number to BHDlinesHighlighting on a
 * layer chosen from CurrentShipType().
 */
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Structures;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Microsoft.Practices.Unity;
using System;
using System.Drawing;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Colors = System.Windows.Media.Colors;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    using Enumeration = Csrs.Common.CommonEntities.Enumeration;
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region Methods

        /// <summary>
        /// Highlighting the cargo
        /// </summary>
        /// <param name="frameNoStart">Start FrameNumber</param>
        /// <param name="frameNoEnd">End FrameNumber</param>
        /// <param name="cargoID">Cargo Identifier</param>
        public void BHDCargoHighlightingSide(int? frameNoStart, int? frameNoEnd, int cargoID, ObservableCollection<object> _lstCargoHold = null)
        {
            //Deselect Lines
            foreach (var item in m_frame2dView.Entities)
            {
                // IndexOf finds the entity's position so the flag is set through the collection's
                // indexer; the loop changes only a property, not the collection, so the foreach
                // enumeration stays valid.
                int index = m_frame2dView.Entities.IndexOf(item);
                m_frame2dView.Entities[index].Selected = false;
            }

            //Start Unselect the Cladding
            foreach (var item in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(bhdLayerPlane)))
            {               
                    // Only entities whose LayerIndex equals the current index of bhdLayerPlane are
                    // made unpickable; Layers.IndexOf is evaluated again for each entity inside
                    // the Where filter.
                    int index = m_frame2dView.Entities.IndexOf(item);
                    m_frame2dView.Entities[index].Selectable = false;               
            }
            //End Unselect the Cladding

            //Change the colors to its original color
            foreach (var key in _dictPlanarsDHOTSidePTank.Keys)
            {
                // Every side-tank planar except the one for cargoID goes back to _bhdBackColor,
                // and the cargoID planar is repainted below if both dictionaries hold it. In the
                // list branch the skipped key is still this argument, not the ids read from the
                // list.
                if (key != cargoID)
                {
                    _dictPlanarsDHOTSidePTank[key].Color = _bhdBackColor;
                }
            }

            foreach (var key in _dictPlanarsDHOTSideSTank.Keys)
            {
                if (key != cargoID)
                {
                    _dictPlanarsDHOTSideSTank[key].Color = _bhdBackColor;
                }
            }


            // Profile planars are cleared too, but this method leaves the plane and centre-tank
            // dictionaries as they are.
            DeselectProfileCargoHolds();

            // With no list, the single hold given by the arguments is highlighted; with a list,
            // the frame numbers and cargoID arguments are overwritten by each hold in turn.
            if (_lstCargoHold == null)
            {
                // All four conditions must hold, so a null frame number or a cargoID missing from
                // either the port or the starboard dictionary skips the highlight without any
                // message.
                if ((frameNoStart != null && frameNoEnd != null) && _dictPlanarsDHOTSidePTank.ContainsKey(cargoID) && _dictPlanarsDHOTSideSTank.ContainsKey(cargoID))
                {
                    // Removing the planar and adding it again moves it from its current layer onto
                    // cargoLayerPlane; the dictionary keeps the same instance, so the colour set
                    // below also shows on later lookups.
                    m_frame2dView.Entities.Remove(_dictPlanarsDHOTSidePTank[cargoID]);
                    var planarNewCargoPTank = _dictPlanarsDHOTSidePTank[cargoID];

                    m_frame2dView.Entities.Remove(_dictPlanarsDHOTSideSTank[cargoID]);
                    var planarNewCargoSTank = _dictPlanarsDHOTSideSTank[cargoID];

                    // byEntity makes the entity's own Color count instead of its layer's colour,
                    // so _bhdPlaneColor takes effect.
                    planarNewCargoPTank.ColorMethod = colorMethodType.byEntity;
                    planarNewCargoPTank.Color = _bhdPlaneColor;
                    m_frame2dView.Entities.Add(planarNewCargoPTank, m_frame2dView.Layers.IndexOf(cargoLayerPlane));

                    // Planars are made pickable only in a user mode; a null UserMode also passes
                    // this check because null differs from string.Empty.
                    if (UserMode != string.Empty)
                    {
                        planarNewCargoPTank.Selectable = true;
                    }

                    planarNewCargoSTank.ColorMethod = colorMethodType.byEntity;
                    planarNewCargoSTank.Color = _bhdPlaneColor;
                    m_frame2dView.Entities.Add(planarNewCargoSTank, m_frame2dView.Layers.IndexOf(cargoLayerPlane));

                    if (UserMode != string.Empty)
                    {
                        planarNewCargoSTank.Selectable = true;
                    }

                    //Heighlighting Corressponding Lines
                    SelectCargoHold((int?)frameNoStart, (int?)frameNoEnd, bhdLayerPlane, cargoID, "Side");
                }
            }
            else
            {
                foreach (var item in _lstCargoHold)
                {
                    // An item that isn't a CargoHold becomes null here and is passed to the static
                    // getters as it is.
                    CargoHold _cargoHold = item as CargoHold;
                    frameNoStart = CargoHold.GetIdFrameNoStart(_cargoHold);
                    frameNoEnd = CargoHold.GetIdFrameNoEnd(_cargoHold);
                    // The hold id is shifted by one before the dictionary lookup, e.g. a hold with
                    // id 2 is looked up under key 3.
                    cargoID = CargoHold.GetIdCargoHold(_cargoHold).Value+1;

                    // The same tests and repainting as the single-hold branch run for each hold,
                    // so several holds can end up highlighted at once.
                    if ((frameNoStart != null && frameNoEnd != null) && _dictPlanarsDHOTSidePTank.ContainsKey(cargoID) && _dictPlanarsDHOTSideSTank.ContainsKey(cargoID))
                    {
                        m_frame2dView.Entities.Remove(_dictPlanarsDHOTSidePTank[cargoID]);
                        var planarNewCargoPTank = _dictPlanarsDHOTSidePTank[cargoID];

                        m_frame2dView.Entities.Remove(_dictPlanarsDHOTSideSTank[cargoID]);
                        var planarNewCargoSTank = _dictPlanarsDHOTSideSTank[cargoID];

                        planarNewCargoPTank.ColorMethod = colorMethodType.byEntity;
                        planarNewCargoPTank.Color = _bhdPlaneColor;
                        m_frame2dView.Entities.Add(planarNewCargoPTank, m_frame2dView.Layers.IndexOf(cargoLayerPlane));

                        if (UserMode != string.Empty)
                        {
                            planarNewCargoPTank.Selectable = true;
                        }

                        planarNewCargoSTank.ColorMethod = colorMethodType.byEntity;
                        planarNewCargoSTank.Color = _bhdPlaneColor;
                        m_frame2dView.Entities.Add(planarNewCargoSTank, m_frame2dView.Layers.IndexOf(cargoLayerPlane));

                        if (UserMode != string.Empty)
                        {
                            planarNewCargoSTank.Selectable = true;
                        }

                        //Heighlighting Corressponding Lines
                        SelectCargoHold((int?)frameNoStart, (int?)frameNoEnd, bhdLayerPlane, cargoID, "Side");
                    }

                }
            }



            //calling refresh once again.
            RefreshAll();


        }

        /// <summary>
        /// To Deselect center tank of Double Hull Oil Tanker Tank
        /// </summary>
        public void DeselectCenterTanks()
        {
            // The Count check only skips an empty loop; assigning Color to a value doesn't change
            // the dictionary, so writing while iterating Keys is allowed.
            if (_dictPlanarsDHOTCenterTank.Count > 0)
            {
                foreach (var key in _dictPlanarsDHOTCenterTank.Keys)
                {
                    _dictPlanarsDHOTCenterTank[key].Color = _bhdBackColor;
                }
            }
        }

        /// <summary>
        /// To Deselect side tank of Double Hull Oil Tanker Tank
        /// </summary>
        public void DeselectSideTanks()
        {
            // Port and starboard side-tank planars are both painted back, and either dictionary
            // may be empty on its own.
            if (_dictPlanarsDHOTSidePTank.Count > 0)
            {
                foreach (var key in _dictPlanarsDHOTSidePTank.Keys)
                {
                    _dictPlanarsDHOTSidePTank[key].Color = _bhdBackColor;
                }
            }

            if (_dictPlanarsDHOTSideSTank.Count > 0)
            {
                foreach (var key in _dictPlanarsDHOTSideSTank.Keys)
                {
                    _dictPlanarsDHOTSideSTank[key].Color = _bhdBackColor;
                }
            }
        }

        /// <summary>
        /// To Deselect Plane of Cargo Holds
        /// </summary>
        public void DeselectProfileCargoHolds()
        {
            // Profile planars are reset by BHDCargoHighlightingSide, BHDlineHighlighting and
            // BHDHighlighting before they apply a new highlight.
            if (_dictPlanarsProfile.Count > 0)
            {
                foreach (var key in _dictPlanarsProfile.Keys)
                {
                    _dictPlanarsProfile[key].Color = _bhdBackColor;
                }
            }
        }

        /// <summary>
        /// To Deselect Plane of Cargo Tanks
        /// </summary>
        public void DeselectPlaneCargoTanks()
        {
            // Only Color changes here; the selection and layer of the plane planars are left
            // untouched.
            if (_dictPlanarsPlane.Count > 0)
            {
                foreach (var key in _dictPlanarsPlane.Keys)
                {
                    _dictPlanarsPlane[key].Color = _bhdBackColor; ;
                }
            }
        }


        /// <summary>
        /// Highlighting the Bulkhead line.
        /// </summary>
        /// <param name="lstBulkhead">List of Bulkheads.</param>
        public void BHDlineHighlighting(ObservableCollection<object> lstBulkhead)
        {
            // The profile layer is added on demand so that Layers.IndexOf(bhdLayerProfile) below
            // returns a real index instead of -1.
            if (!m_frame2dView.Layers.Contains(bhdLayerProfile))
            {
                m_frame2dView.Layers.Add(bhdLayerProfile);
            }

          

            //Start Unselect BHD lines
            foreach (var item in m_frame2dView.Entities)
            {
                // As in the cargo method, every entity is deselected, so the only entities still
                // selected at the end are the ones this call selects later.
                int index = m_frame2dView.Entities.IndexOf(item);
                m_frame2dView.Entities[index].Selected = false;
            }

            //Start Unselect the claddings
            foreach (var item in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(bhdLayerProfile)))
            {
                // The cladding made unpickable here is on bhdLayerProfile, not on bhdLayerPlane.
                int index = m_frame2dView.Entities.IndexOf(item);
                m_frame2dView.Entities[index].Selectable = false;
            }
            //End Unselect the claddings

            //Change the colors to its original color
            DeselectProfileCargoHolds();
            // RefreshAll runs after the profile reset but before the plane, centre and side-tank
            // resets, and this method calls RefreshAll only this once.
            RefreshAll();
            DeselectPlaneCargoTanks();
            DeselectCenterTanks();
            DeselectSideTanks();

            foreach (var item in lstBulkhead)
            {
                // BulkheadHolder wraps the item so that its LabelMatchesBulkheadName method can
                // serve as the FirstOrDefault predicate for that bulkhead.
                TwoDimFrameViewport.BulkheadHolder _toggleButtonInfo = new TwoDimFrameViewport.BulkheadHolder();
                _toggleButtonInfo._bulkhead = item as Csrs.DataModel.Entities.Bulkhead;
                // Items that aren't a Bulkhead, and bulkheads with no frame number, are skipped
                // without any highlight.
                if (_toggleButtonInfo._bulkhead != null && Bulkhead.GetBhdFrameNumber(_toggleButtonInfo._bulkhead) != null)
                {
                    // The filter object carries the frame number so that its methods can serve as
                    // predicates for both the label search and the ruler search.
                    TwoDimFrameViewport.FrameNoBulkheadFilter frameNoCargoAndBHDIF = new TwoDimFrameViewport.FrameNoBulkheadFilter();
                    frameNoCargoAndBHDIF._framenoBHD = Bulkhead.GetBhdFrameNumber(_toggleButtonInfo._bulkhead);

                    //To Highlight the Transverse Labels - Start
                    var labelTransverse = m_frame2dView.Labels.FirstOrDefault(frameNoCargoAndBHDIF.LabelMatchesFrameNoBulkhead);
                    // Only the first label matching the frame number is turned red, through its
                    // TextOnly colour.
                    if (labelTransverse != null)
                    {
                        (labelTransverse as TextOnly).Color = System.Drawing.Color.Red;
                    }

                    // A label matching the bulkhead's name takes priority; the Aft Peak fallback
                    // runs only when no such label exists.
                    var labelBHD = m_frame2dView.Labels.FirstOrDefault(_toggleButtonInfo.LabelMatchesBulkheadName);

                    if (labelBHD != null)
                    {
                        (labelBHD as TextOnly).Color = System.Drawing.Color.Red;
                    }
                    else
                    {
                        //To Highlight the Bulkhead Labels - Start
                        if (Bulkhead.GetBhdGreenBook(_toggleButtonInfo._bulkhead) == 0)
                        {
                            // With a GreenBook value of 0 and no name label, the two labels whose
                            // texts are exactly "Aft Peak" and "BHD" are turned red; if either one
                            // is missing, neither is coloured.
                            var labelAfterPeak = m_frame2dView.Labels.FirstOrDefault(p => (p as TextOnly).Text == "Aft Peak");
                            var labelBulkhead = m_frame2dView.Labels.FirstOrDefault(p => (p as TextOnly).Text == "BHD");
                            if (labelAfterPeak != null && labelBulkhead != null)
                            {
                                (labelAfterPeak as TextOnly).Color = System.Drawing.Color.Red;
                                (labelBulkhead as TextOnly).Color = System.Drawing.Color.Red;
                            }                            
                        }
                        //To Highlight the Bulkhead Labels - End
                    }
                    //To Highlight the Transverse Labels - End

                    //To Highlight the Ruler labels - Start
                    var selectedRuler = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).FirstOrDefault(frameNoCargoAndBHDIF.MatchesFrameNoBulkhead);

                    // The first entity on rulerLayer that matches the frame number is selected and
                    // marked with an extra vertical line.
                    if (selectedRuler != null)
                    {
                        selectedRuler.Selected = true;
                        Line _selectedRulerlocal = selectedRuler as Line;

                        // The marker starts at the ruler line's start point and rises 10 units in
                        // Y; a start point of (120, 0) gives a line from (120, 0) to (120, 10).
                        // The field _selectedRuler1 keeps only the last marker made in this loop.
                        _selectedRuler1 = new devDept.Eyeshot.Entities.Line(_selectedRulerlocal.StartPoint.X, _selectedRulerlocal.StartPoint.Y, _selectedRulerlocal.StartPoint.X, _selectedRulerlocal.StartPoint.Y + 10);
                        _selectedRuler1.Selected = true;

                        Line tempLine = _selectedRuler1;

                        // The entity label "LongRulerLine" tags the marker through its EntityData;
                        // tempLine is the same instance as _selectedRuler1.
                        EntityData line1Tag = new EntityData();
                        line1Tag.SetEntityLabel("LongRulerLine");
                        tempLine.EntityData = line1Tag;

                        // General ships get the marker on the profile layer, and every other ship
                        // type puts it on bhdLayerPlane.
                        if (CurrentShipType() == Enumeration.ShipType.General)
                        {
                            m_frame2dView.Entities.Add(_selectedRuler1, m_frame2dView.Layers.IndexOf(bhdLayerProfile));
                        }
                        else
                        {
                            m_frame2dView.Entities.Add(_selectedRuler1, m_frame2dView.Layers.IndexOf(bhdLayerPlane));
                        }
                    }
                    //To Highlight the Ruler labels - End
                }
            }
        }

        /// <summary>
        /// Method to Highlight the BHD 
        /// </summary>
        /// <param name="lstBulkHead"> BHD Info List.</param>
        public void BHDHighlighting(ObservableCollection<object> lstBulkHead, ObservableCollection<object> lstBulkHeadDHOT=null)
        {
            // Highlighting runs for General and BulkCarrier ships only when profile bulkhead lines
            // exist, but always for DHOT; in every other case only the final RefreshAll happens.
            if ((CurrentShipType() == Enumeration.ShipType.General && _dictBHlinesProfile.Count > 0) ||
                ((CurrentShipType() == Enumeration.ShipType.BulkCarrier && _dictBHlinesProfile.Count > 0) ||
                CurrentShipType() == Enumeration.ShipType.DHOT))
            {
                // RefreshAll also runs at the end of the method, so it is called twice when this
                // condition holds.
                RefreshAll();
                DeselectProfileCargoHolds();

                //Deselect Lines
                foreach (var item in m_frame2dView.Entities)
                {
                    int index = m_frame2dView.Entities.IndexOf(item);
                    m_frame2dView.Entities[index].Selected = false;
                }

                Layer _layer;
                // General and BulkCarrier ships draw on bhdLayerProfile; DHOT, the only other type
                // that gets here, uses bhdLayerPlane.
                if ((CurrentShipType() == Enumeration.ShipType.General) || (CurrentShipType() == Enumeration.ShipType.BulkCarrier))
                {
                    _layer = bhdLayerProfile;
                }
                else
                {
                    _layer = bhdLayerPlane;
                }
                //Hightlight the Lines corresponding to alls BHD
                if (lstBulkHead != null)
                {
                    // When lstBulkHead is given, lstBulkHeadDHOT is ignored even if it holds
                    // entries.
                    foreach (var bhdInfo in lstBulkHead)
                    {
                        Csrs.DataModel.Entities.BulkheadInformation _heardInfo = bhdInfo as BulkheadInformation;
                        // Convert.ToInt32 yields a plain int, so frameNumber always has a value
                        // when it is passed on.
                        int? frameNumber = Convert.ToInt32(BulkheadInformation.GetIdBhdFrameNumber(_heardInfo));
                        string Identifier = BulkheadInformation.GetBhdIdentifier(_heardInfo);
                        int? id = BulkheadInformation.GetIdBhdID((BulkheadInformation)_heardInfo);

                        // BHDlinesHighlighting receives the frame number, identifier, id and
                        // chosen layer for each bulkhead in turn.
                        BHDlinesHighlighting(frameNumber, Identifier, id, _layer);
                    }
                }
                else if(lstBulkHeadDHOT !=null)
                {
                    foreach (var bhdInfo in lstBulkHeadDHOT)
                    {
                        // DHOT bulkhead records follow the same flow, except that their frame
                        // number comes from GetIdFrameNumber.
                        BHDInformationDHOT _heardInfoDHOT = bhdInfo as BHDInformationDHOT;
                        int? frameNumber = Convert.ToInt32(BHDInformationDHOT.GetIdFrameNumber(_heardInfoDHOT));
                        string Identifier = BHDInformationDHOT.GetBhdIdentifier(_heardInfoDHOT);
                        int? id = BHDInformationDHOT.GetIdBhdID(_heardInfoDHOT);
                        BHDlinesHighlighting(frameNumber, Identifier, id, _layer);
                    }
                }

            }

            // This runs whether or not the ship type check passed, so every call ends with a
            // redraw.
            RefreshAll();
        }


        #endregion Methods
    }
}
