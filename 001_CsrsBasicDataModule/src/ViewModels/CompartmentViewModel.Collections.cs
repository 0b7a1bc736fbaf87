/*
 * Builds the lookup lists and collections that the compartment view model binds to, and reacts to
 * edits made in individual compartment rows. InitCollections loads the project's principal
 * particulars, compartment information and bulkhead frame table from ProjectData. It then
 * subscribes CompInfoColl_ItemChanged to the compartment collection, so each row edit arrives with
 * its property name and row index. That handler branches on the property name. Bulkhead, frame and
 * type edits rerun grid error handling and startup parameter initialization. Content-type edits on
 * the Ballast tab reset the homogeneous density, and Ppv or density edits refresh the min/max
 * highlights.
 */
namespace Csrs.BasicDataModule.ViewModels
{
    #region using directive
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.Common.StructuralObjects;
    using Csrs.Common;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System;
    #endregion
    public partial class CompartmentViewModel : BaseViewModel
    {
        #region private methods
        /// <summary>
        /// Sets up models, lists and event handlers in one pass. CreateCompPosition reads
        /// SelectedTabIndex and root, so the position list reflects whatever tab and ship data are
        /// current when this runs.
        /// </summary>
        private void InitCollections()
        {
            // The ! only silences the nullable warning. Unlike the compartment model on the next
            // line, no fallback object is created when the result is null.
            m_PrincipleParticularsModel = ProjectData.Instance.GetPrincipleParticulars()!;
            m_compartmentInformationModel = ProjectData.Instance.GetCompartmentInformationModel() ?? new CompartmentInformationModel();
            m_compartmentCollection = m_compartmentInformationModel!.CompartmentInformationEntity ?? new ObservableCollectionExtention<CompartmentInformation>();
            // Guarantees the model holds a non-null collection before the handler is attached
            // below and before the loop at the end of this method.
            m_compartmentInformationModel.CompartmentInformationEntity = m_compartmentInformationModel.CompartmentInformationEntity ?? new ObservableCollectionExtention<CompartmentInformation>();
            // After this, a property change in any row of the collection is routed to
            // CompInfoColl_ItemChanged.
            m_compartmentInformationModel.CompartmentInformationEntity.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(CompInfoColl_ItemChanged); // Set handler to event
            // A fresh selection collection replaces any earlier one, and its CollectionChanged
            // handler is attached on the next line.
            SelectedGridRows = new ObservableCollection<object>();
            ((ObservableCollection<object>)SelectedGridRows).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SelectedGridRows_CollectionChanged);
            m_bulkheadFrameTableModel = ProjectData.Instance.GetBulkheadFrameTableModel()!;
            FlutedBulkheadZoneTypeList = new ObservableCollection<KeyValuePair<Compartmenttype, string>>();
            ContentTypeList = new ObservableCollection<KeyValuePair<Contenttype, string>>();
            ChamferOnDeckOrBottom = ChamferOnDeckOrBottom;
            PropertyChanged += new PropertyChangedEventHandler(CompartmentViewModel_PropertyChanged);
            CreateBayColl();
            CreateCompTankType();
            CreateCompPosition();

            // Rewraps each row's existing HomogenousDensity and Density in a new NDataAttribute
            // marked EnumInputType.Default, so loaded values start without a highlight input type.
            foreach (var item in m_compartmentInformationModel?.CompartmentInformationEntity!)
            {
                item.HomogenousDensity = new NDataAttribute<double>(item.HomogenousDensity, EnumInputType.Default);
                item.Density = new NDataAttribute<double>(item.Density, EnumInputType.Default);
            }
        }

        /// <summary>
        /// Replaces a null ConnectedTankId with -1 so that every row carries a value. Rows that
        /// already have an id are left unchanged.
        /// </summary>
        private void AssingDefaultForConnectedTanks()
        {
            foreach (var compItem in m_compartmentInformationModel?.CompartmentInformationEntity!)
            {
                if (compItem.ConnectedTankId == null)
                {
                    compItem.ConnectedTankId = -1;
                }
            }
        }

        /// <summary>
        /// Function for Creating comapartment tank type
        /// </summary>
        private void CreateCompTankType()
        {
            // Builds the tab list in the order Cargo, Ballast, Spaces, each paired with its tab
            // caption.
            Compartmentlist = new List<KeyValuePair<CompartmentTankType, string>>();
            Compartmentlist.Add(new KeyValuePair<CompartmentTankType, string>(CompartmentTankType.Cargo, CargoTab));
            Compartmentlist.Add(new KeyValuePair<CompartmentTankType, string>(CompartmentTankType.Ballast, BallastTab));
            Compartmentlist.Add(new KeyValuePair<CompartmentTankType, string>(CompartmentTankType.Spaces, SpacesTab));
        }

        private void CreateCompPosition()
        {
            CompartmentPositionLst = new List<KeyValuePair<CompartmentPosition, string>>();
            CompartmentPositionLst.Add(new KeyValuePair<CompartmentPosition, string>(CompartmentPosition.Port, "Port"));
            CompartmentPositionLst.Add(new KeyValuePair<CompartmentPosition, string>(CompartmentPosition.Starboard, "Starboard"));

            // Center is offered on the Ballast and Spaces tabs, and on the Cargo tab only for a
            // single-skin OBO ship. For example, the Cargo tab on a bulk carrier yields just Port
            // and Starboard.
            if ((SelectedTabIndex == (int)CompartmentTankType.Cargo && root?.ShipSubTypes?.Type == ShipType.OBO &&
                root?.ShipSubTypes?.HullType == HullType.SingleSkin) || SelectedTabIndex == (int)CompartmentTankType.Ballast || SelectedTabIndex == (int)CompartmentTankType.Spaces)
            {
                CompartmentPositionLst.Add(new KeyValuePair<CompartmentPosition, string>(CompartmentPosition.Center, "Center"));
            }
        }

        /// <summary>
        /// Event handler for Compartment Info Entity - ItemChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CompInfoColl_ItemChanged(object sender, Common.StructuralObjects.NotifyCollectionChangeEventArgs e)
        {
            // Any row edit, whatever the property, first marks the model's CopiedInfo as true.
            m_compartmentInformationModel!.CopiedInfo = true;
            Cargos? q;
            // Entered for BulkHeadId or Compartmenttype edits on any tab. StartFrame and EndFrame
            // edits enter only on the Ballast or Spaces tab.
            if (e.PropertyName.Equals("BulkHeadId") || ((e.PropertyName == "StartFrame" || e.PropertyName == "EndFrame") && (SelectedTabIndex == (int)CompartmentTankType.Ballast || SelectedTabIndex == (int)CompartmentTankType.Spaces)) || e.PropertyName.Equals("Compartmenttype"))
            {
                ErrorHandlingForGrid();

                if (e.PropertyName.Equals("BulkHeadId"))
                {
                    // Finds the iDList entry whose BulkHeadId matches the row's new value. When it
                    // is found, its name is copied to the row and that row becomes the active
                    // compartment.
                    q = iDList.FirstOrDefault(i => (i.BulkHeadId == m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].BulkHeadId));
                    if (q != null)
                    {
                        m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].BulkHeadName = q.BulkHeadName;
                        ActiveCompartment = e.CurrentIndex;
                    }

                    // The position is taken from a marker in the bulkhead name. For example, "X
                    // (S)" sets Starboard. A missing match or a name without a marker leaves the
                    // position unchanged. The markers are tested in the order P, S, C, so the
                    // first one found wins.
                    var compartmentPosition = q?.BulkHeadName?.ToString() ?? string.Empty;

                    if (compartmentPosition.Contains("(P)"))
                    { // Port Compartment
                        _ = SetCompartmentPosition(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex], CompartmentPosition.Port);
                    }
                    else if (compartmentPosition.Contains("(S)"))
                    {// Starboard Compartment
                        _ = SetCompartmentPosition(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex], CompartmentPosition.Starboard);
                    }
                    else if (compartmentPosition.Contains("(C)"))
                    {// Center Compartment
                        _ = SetCompartmentPosition(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex], CompartmentPosition.Center);
                    }
                }
                if (e.PropertyName == "StartFrame" || e.PropertyName == "EndFrame")
                {
                    if (SelectedTabIndex == (int)CompartmentTankType.Ballast || SelectedTabIndex == (int)CompartmentTankType.Spaces)
                    {
                        // Frame edits on the Ballast or Spaces tab rerun the bulkhead selection
                        // logic for the edited row.
                        BulkHeadIdSelectionChanged(e.CurrentIndex);
                    }
                }

                // Type-driven density defaults apply only to bulk carriers. The code assumes root
                // and ShipSubTypes are set.
                if (e.PropertyName.Equals("Compartmenttype") && this.root!.ShipSubTypes!.Type == ShipType.BulkCarrier)
                {
                    if ((m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Compartmenttype == Compartmenttype.CargoHold)
                                || (m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Compartmenttype == Compartmenttype.Ballast))
                    {
                        // For CargoHold and Ballast rows, both densities are replaced by empty
                        // attributes. Any other type gets a Density value of 25.
                        m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Density = new NDataAttribute<double>(null);
                        m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].HomogenousDensity = new NDataAttribute<double>(null);
                    }
                    else
                    {
                        (m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Density! as NDataAttribute<double>)!.Value = 25;
                    }

                    if ((m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Compartmenttype == Compartmenttype.CargoHold)
                                || (m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Compartmenttype == Compartmenttype.CargoTank))
                    {
                        // With AssignCentreHold set, changing a row to CargoHold or CargoTank
                        // removes that row's bulkhead details.
                        if (this.AssignCentreHold)
                        {
                            this.DeleteBulkHeadDetails(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex]);
                        }
                    }
                }
                // Reruns startup parameter initialization after any of the edits that enter this
                // block.
                ParameterInitializationAtStartup();
            }

            // On the Ballast tab, a HomogenousLP content type sets the homogeneous density to 25.
            // Any other content type clears it. In both cases the triangular-method update then
            // runs for the row.
            if (SelectedTabIndex == (int)CompartmentTankType.Ballast && e.PropertyName.Equals("Contenttype"))
            {
                if ((m_compartmentInformationModel!.CompartmentInformationEntity![e.CurrentIndex].Contenttype == Contenttype.HomogenousLP))
                {
                    (m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].HomogenousDensity! as NDataAttribute<double>)!.Value = 25;
                }
                else
                {
                    m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].HomogenousDensity = new NDataAttribute<double>(null);
                }

                this.UpdateHomogeniousDensity(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex], BWEMethodType.TriAngular);
            }
            // Renaming a compartment or changing its position also reruns startup parameter
            // initialization.
            if (e.PropertyName.Equals("CompartmentName") || e.PropertyName.Equals("CompartmentPosition"))
            {
                ParameterInitializationAtStartup();
            }

            // Each of Ppv, Density and HomogenousDensity is re-highlighted with MinMaxFlag when it
            // holds a value. This check runs on every one of these edits, not only for the field
            // that changed.
            if (e.PropertyName.Equals("Ppv") || e.PropertyName.Equals("Density") || e.PropertyName.Equals("HomogenousDensity"))
            {
                var ppv = this.ReadNDataAttribute(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Ppv);
                if (ppv != null)
                {
                    this.UpdateHighlights(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Ppv!, EnumInputType.MinMaxFlag);
                }

                var density = this.ReadNDataAttribute(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Density);
                // A density of exactly 1.025 is skipped. For example, 1.025 keeps its current
                // highlight, while 1.1 is updated.
                if (density != null && this.ReadNDataAttribute(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Density) != 1.025)
                {
                    this.UpdateHighlights(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].Density!, EnumInputType.MinMaxFlag);
                }

                var homogeniousDesnsity = this.ReadNDataAttribute(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].HomogenousDensity);
                if (homogeniousDesnsity != null)
                {
                    this.UpdateHighlights(m_compartmentInformationModel.CompartmentInformationEntity[e.CurrentIndex].HomogenousDensity!, EnumInputType.MinMaxFlag);
                }
            }
        }
        #endregion
    }
}
