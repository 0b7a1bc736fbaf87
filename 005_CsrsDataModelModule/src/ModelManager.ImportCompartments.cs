/*
 * Loads the stored compartment information header and rebuilds the compartment list held by the
 * shared "Root" container object. For files whose name contains ".csrh2", the stored list is
 * copied as it is. For other files, the list is rebuilt by appending spaces, then ballast
 * compartments, then cargo compartments. Cargo compartments come from the bulkhead frame table. On
 * non-surface ships each one also gets a running page index, passed to AddNewDHOTCompartment
 * together with a sub-index.
 */
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities;
using Csrs.Stage2.Common;


namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        private static void ImportCompartmentInformation()
        {
            CompartmentInformationModel compInfoHdr = null;
            // The JsonHelper flag stays raised only while ReadEntity runs, and it is lowered as
            // soon as the header has been read.
            JsonHelper.IsSerializingOrDeserializing = true;
            {
                compInfoHdr = m_objDb.ReadEntity<CompartmentInformationModel>(
                nameof(CompartmentInformationModel), typeof(CompartmentInformationModel));

                JsonHelper.IsSerializingOrDeserializing = false;
            }

            // If no header is stored, the Root model and its current collection are left exactly
            // as they were.
            if (compInfoHdr != null)
            {
                CompartmentInformationModel compartmentInformation = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel;

                // An existing collection is cleared rather than replaced, so every holder of the
                // same collection object sees the new contents.
                if (compartmentInformation.CompInfoColl == null)
                {
                    compartmentInformation.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation>();
                }
                else
                {
                    compartmentInformation.CompInfoColl.Clear();
                }

                // This is a substring test on the file name, not an extension check, so a name
                // such as "a.csrh2.bak" also takes the copy path.
                if (m_filename.Contains(".csrh2"))
                {
                    if (compInfoHdr.CompInfoColl != null)
                        compartmentInformation.CompInfoColl.AddRange(compInfoHdr.CompInfoColl);
                }
                else
                {
                    // Each of these calls appends to the same collection, so entries appear in the
                    // order spaces, ballast, cargo.
                    ImportSpaces(compartmentInformation, compInfoHdr);
                    ImportBallastCompartment(compartmentInformation, compInfoHdr);
                    ImportCargoCompartment(compartmentInformation, compInfoHdr);
                }
            }
        }

        /// <summary>
        /// Builds cargo hold compartments from the bulkhead frame table, ordered by start frame
        /// and numbered with consecutive page indices. Holds named exactly "Machinery Space"
        /// (case-sensitive) are skipped, except in the mid frame of the K3 layout.
        /// </summary>
        private static void ImportCargoCompartment(CompartmentInformationModel comp,
            CompartmentInformationModel compInfo)
        {
            BulkheadFrameTableModel bhd = m_objDb.ReadEntity<BulkheadFrameTableModel>();
            BulkheadInformationModel bhdinformation = m_objDb.ReadEntity<BulkheadInformationModel>();

            // Holds are numbered from 3 in the non-K3 layout. For example, two non-machinery holds
            // A and B give A the indices 3 and 4, and B the indices 5 and 6.
            var pageViewindex = 3;
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() != Enumeration.ShipType.Surface)
            {
                if (bhd.BHDFrameType.Value != Csrs.Common.CommonEntities.Enumeration.BHDFrameType.K3BHDFrames)
                {
                    if (bhd != null && bhd.BHDInfo.CHCollection != null 
                        && bhd.BHDInfo.CHCollection.Count != 0)
                    {
                        // ToList takes a sorted snapshot, so page order follows ascending start
                        // frame, not storage order.
                        foreach (CargoHold compartmentFrame in 
                            bhd.BHDInfo.CHCollection
                            .OrderBy(p => p.StartFrame.Value).ToList())
                        {
                            if (!compartmentFrame.CargoName.Value.Equals("Machinery Space"))
                            {
                                // The sub-index i is passed as 0 and then 1, giving two entries
                                // and two page indices for each hold.
                                for (int i = 0; i < 2; i++)
                                {
                                    AddNewDHOTCompartment(comp, compartmentFrame, compInfo, bhdinformation, pageViewindex, i);
                                    pageViewindex++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The K3 layout starts numbering at 2. Side tanks take one index each, and the
                    // sub-index is -1.
                    pageViewindex = 2;

                    if (bhd != null && bhd.BHDDHOTInfo.SideTank != null && bhd.BHDDHOTInfo.SideTank.CHCollection != null 
                        && bhd.BHDDHOTInfo.SideTank.CHCollection.Count != 0)
                    {
                        foreach (CargoHold compartmentFrame in
                            bhd.BHDDHOTInfo.SideTank.CHCollection.OrderBy(p => p.StartFrame.Value).ToList())
                        {
                            if (!compartmentFrame.CargoName.Value.Equals("Machinery Space"))
                            {
                                AddNewDHOTCompartment(comp, compartmentFrame, compInfo, bhdinformation, pageViewindex, -1);
                                pageViewindex++;
                            }
                        }
                    }


                    // Centre tanks continue the numbering where the side tanks stopped, because
                    // pageViewindex is not reset. For example, two side tanks use 2 and 3, and the
                    // first centre tank then takes 4 and 5.
                    if (bhd != null && bhd.BHDDHOTInfo.CentreTank != null && bhd.BHDDHOTInfo.CentreTank.CHCollection != null
                        && bhd.BHDDHOTInfo.CentreTank.CHCollection.Count != 0)
                    {
                        foreach (CargoHold compartmentFrame in
                                           bhd.BHDDHOTInfo.CentreTank.CHCollection.OrderBy(p => p.StartFrame.Value).ToList())
                        {
                            // Unlike the side tanks, centre tanks have no "Machinery Space" name
                            // filter.
                            for (int i = 0; i < 2; i++)
                            {
                                AddNewDHOTCompartment(comp, compartmentFrame, compInfo, bhdinformation, pageViewindex, i);
                                pageViewindex++;
                            }
                        }
                    }
                }
            }
            else
            {
                // On surface ships no page index is used, and an empty collection simply adds
                // nothing.
                if (bhd != null && bhd.BHDInfo.CHCollection != null)
                {
                    foreach (CargoHold compartmentFrame in 
                        bhd.BHDInfo.CHCollection
                        .OrderBy(p => p.StartFrame.Value).ToList())
                    {
                        if (!compartmentFrame.CargoName.Value.Equals("Machinery Space"))
                        {
                            AddNewCompartment(comp, compartmentFrame, compInfo);
                        }
                    }
                }
            }
        }
    }
}
