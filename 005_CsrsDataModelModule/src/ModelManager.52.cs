using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.SQLite;
using System.Linq;


using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Windows;


using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Base;



using Csrs.Stage2.Common;
using Newtonsoft.Json;
using Csrs.StiffenerLibrary;





namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {

        /// <summary>
        /// Rebuilds the shared bulkhead list from the frame table, using the stored
        /// BulkheadInformationModel only for station numbers and section values. If that entity is
        /// not found, the shared model is left untouched.
        /// </summary>
        private static void ImportBulkheadInformation()
        {

            BulkheadInformationModel bulkheadinformationmodel = null;
            BulkheadInformation bulkheadinformation = null;
            // Proxy creation is switched on only around this read and switched off again straight
            // after. Any later loads therefore run with proxies off.
            SetProxyCreationEnabled(true);
            bulkheadinformationmodel = (BulkheadInformationModel)m_objDb.GetEntity("BulkheadInformationModel", typeof(BulkheadInformationModel));
            SetProxyCreationEnabled(false);

            if (bulkheadinformationmodel != null)
            {
                BulkheadInformationModel m_bulkheadinformationmodel = CSRSApplicationDataStorage.GetBulkheadInformationModel();
                m_bulkheadinformationmodel.BulkheadFrame.StationNumbers = bulkheadinformationmodel.BulkheadFrame.StationNumbers;
                // The existing collection is cleared rather than replaced when present, so
                // anything bound to it keeps the same instance.
                if (m_bulkheadinformationmodel.BulkHeadInformations == null)
                {
                    m_bulkheadinformationmodel.BulkHeadInformations = new ObservableCollection<BulkheadInformation>();
                }
                else
                {
                    m_bulkheadinformationmodel.BulkHeadInformations.Clear();
                }

                BulkheadFrameTableModel frametablemodel = CSRSApplicationDataStorage.GetBulkheadFrameTableModel();

                // If the frame table or its bulkhead list is missing, the shared list stays empty
                // after the clear above.
                if (frametablemodel.FrameTable != null && frametablemodel.FrameTable.Bulkheads != null)
                {
                    int lengthBulkhead = frametablemodel.FrameTable.Bulkheads.Count;
                    for (int i = 0; i <= frametablemodel.FrameTable.Bulkheads.Count() - 1; i++)
                    {
                        bulkheadinformation = new BulkheadInformation();
                        bulkheadinformation.StationNo.Value = frametablemodel.FrameTable.Bulkheads[i].StationNo.Value;
                        // Convert.ToInt32 rounds fractional locations to the nearest integer, with
                        // halves going to even, so 12.5 becomes 12 and 13.5 becomes 14.
                        bulkheadinformation.StationNoLoc.Value = Convert.ToInt32(frametablemodel.FrameTable.Bulkheads[i].Location.Value);
                        bulkheadinformation.NextStationNoLoc.Value = Convert.ToInt32(frametablemodel.FrameTable.Bulkheads[i].NextLocation.Value);

                        // The checks run in order, so index 0 is always Bow and the last index is
                        // Stern before the index 1 and index 2 rules are tried. With a single
                        // bulkhead it is Bow only. With two, index 1 is Stern rather than
                        // TransitionToShell.
                        if (i == 0)
                        {
                            // Bow, Stern and TransitionToShell entries copy no section values, so
                            // their Length, Area and related fields keep whatever
                            // BulkheadInformation sets by default.
                            bulkheadinformation.BulkHeadType.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Bow;
                            bulkheadinformation.DisplayOnSheet2 = false;
                            bulkheadinformation.Printable = true;
                        }
                        else if (i == lengthBulkhead - 1)
                        {
                            bulkheadinformation.BulkHeadType.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Stern;
                            bulkheadinformation.Printable = true;
                        }
                        else if (i == 1)
                        {
                            bulkheadinformation.BulkHeadType.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.TransitionToShell;
                        }
                        else if (i == 2 && CSRSApplicationDataStorage.Instance.GetShipType() == global::Csrs.Common.CommonEntities.Enumeration.ShipType.WIG)
                        {
                            bulkheadinformation.BulkHeadType.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.TransitionToWing;
                            // The stored list is read at index i for a .csrh2 file and at i - 1
                            // otherwise, so the two layouts are offset by one entry. Example:
                            // frame-table bulkhead 3 takes values from stored entry 3 in a .csrh2
                            // file and from stored entry 2 otherwise.
                            if (m_filename.Contains(".csrh2"))
                            {
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BulkHeadInformations[i].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BulkHeadInformations[i].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BulkHeadInformations[i].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BulkHeadInformations[i].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BulkHeadInformations[i].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BulkHeadInformations[i].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BulkHeadInformations[i].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BulkHeadInformations[i].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BulkHeadInformations[i].SlopeAtEnd.Value;
                            }
                            else
                            {
                                // Only indexes 2 and up reach this copy, so i - 1 is at least 1.
                                // The stored list must hold at least as many entries as the frame
                                // table has bulkheads, less one, or the indexer throws.
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SlopeAtEnd.Value;
                            }
                        }
                        else
                        {
                            bulkheadinformation.BulkHeadType.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Normal;
                            // Normal bulkheads use the same offset rule as the WIG transition
                            // entry. For .csrh2 files the stored list needs an entry at every
                            // index that reaches this branch.
                            if (m_filename.Contains(".csrh2"))
                            {
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BulkHeadInformations[i].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BulkHeadInformations[i].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BulkHeadInformations[i].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BulkHeadInformations[i].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BulkHeadInformations[i].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BulkHeadInformations[i].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BulkHeadInformations[i].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BulkHeadInformations[i].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BulkHeadInformations[i].SlopeAtEnd.Value;
                            }
                            else
                            {
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BulkHeadInformations[i - 1].SlopeAtEnd.Value;
                            }
                        }
                        // These input-type flags are set after the type branches, so they apply to
                        // every bulkhead whatever its type.
                        bulkheadinformation.StationNoLoc.InputType = global::Csrs.Common.CommonEntities.Enumeration.EnumInputType.Calculation;
                        bulkheadinformation.Length.InputType = global::Csrs.Common.CommonEntities.Enumeration.EnumInputType.Default;
                        m_bulkheadinformationmodel.BulkHeadInformations.Add(bulkheadinformation);
                    }
                }

            }
           
        }
    }
}
