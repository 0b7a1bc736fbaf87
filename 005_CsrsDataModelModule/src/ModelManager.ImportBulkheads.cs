/*
 * Rebuilds the live bulkhead list in the shared Root object from a file being imported. The stored
 * bulkhead model is read from the project database. It only supplies the frame type and
 * per-bulkhead measurements. The set and order of bulkheads come from the Root's bulkhead frame
 * table, which must already be filled before this runs. Each frame-table entry becomes a new entry
 * whose type depends on its position and the ship type.
 */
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
using Csrs.Common.StructuralObjects;



using Csrs.Stage2.Common;
using Newtonsoft.Json;
using Csrs.StiffenerLibrary;





namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {

        /// <summary>
        /// Entries are rebuilt from scratch on each call, so running it twice leaves one copy
        /// rather than duplicates. If the database holds no stored model, nothing in Root is
        /// touched, including the existing list.
        /// </summary>
        private static void ImportBulkheadInformation()
        {

            BulkheadInformationModel bulkheadinformationmodel = null;
            BulkheadInformation bulkheadinformation = null;
            // The helper flag is raised only around the read so code checking it can tell that the
            // object is being built from JSON rather than edited by the user.
            JsonHelper.IsSerializingOrDeserializing = true;
            // The cast is a direct cast, so an entity of another type throws rather than yielding
            // null.
            bulkheadinformationmodel = (BulkheadInformationModel)m_objDb.GetEntity("BulkheadInformationModel", typeof(BulkheadInformationModel));
            JsonHelper.IsSerializingOrDeserializing = false;

            if (bulkheadinformationmodel != null)
            {
                // Values are written into the existing Root instance rather than replacing it, so
                // anything already bound to that object keeps seeing it.
                BulkheadInformationModel m_bulkheadinformationmodel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel;
                m_bulkheadinformationmodel.BHDFrameType.Value = bulkheadinformationmodel.BHDFrameType.Value;
                // The existing collection instance is kept and cleared when present; a new one is
                // created only when none exists.
                if (m_bulkheadinformationmodel.BHDInfoColl == null)
                {
                    m_bulkheadinformationmodel.BHDInfoColl = new ObservableCollectionExtention<BulkheadInformation>();
                }
                else
                {
                    m_bulkheadinformationmodel.BHDInfoColl.Clear();
                }

                // The frame table decides how many bulkheads there are and where they sit. The
                // stored model only lends its measurement values by index.
                BulkheadFrameTableModel frametablemodel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel;

                // If the frame table has no bulkhead collection, the live list stays empty after
                // the clear above.
                if (frametablemodel.BHDInfo != null && frametablemodel.BHDInfo.BHCollection != null)
                {
                    int lengthBulkhead = frametablemodel.BHDInfo.BHCollection.Count;
                    for (int i = 0; i <= frametablemodel.BHDInfo.BHCollection.Count() - 1; i++)
                    {
                        // Frame number and both station locations always come from the frame
                        // table, whatever type the entry gets.
                        bulkheadinformation = new BulkheadInformation();
                        bulkheadinformation.FrameNumber.Value = frametablemodel.BHDInfo.BHCollection[i].FrameNumber.Value;
                        bulkheadinformation.StationNoLoc.Value = Convert.ToInt32(frametablemodel.BHDInfo.BHCollection[i].Location.Value);
                        bulkheadinformation.NextStationNoLoc.Value = Convert.ToInt32(frametablemodel.BHDInfo.BHCollection[i].NextLocation.Value);

                        // Position rules, checked in this order, are first entry Bow, last entry
                        // Stern, second entry TransitionToShell, third entry TransitionToWing on
                        // WIG ships only, and all others Normal. Because index 0 is tested first,
                        // a single bulkhead is Bow, not Stern. With two bulkheads, index 1 is
                        // Stern, so no TransitionToShell entry exists.
                        if (i == 0)
                        {
                            bulkheadinformation.TypeOfBulkHead.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Bow;
                            // Only the Bow entry is hidden from sheet 2; other entries keep
                            // whatever default the new object has.
                            bulkheadinformation.DisplayOnSheet2 = false;
                            bulkheadinformation.Printable = true;
                        }
                        else if (i == lengthBulkhead - 1)
                        {
                            // Bow, Stern and TransitionToShell entries copy no length, area,
                            // section modulus or slope values from the stored model, so those keep
                            // the defaults of a new object.
                            bulkheadinformation.TypeOfBulkHead.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Stern;
                            bulkheadinformation.Printable = true;
                        }
                        else if (i == 1)
                        {
                            bulkheadinformation.TypeOfBulkHead.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.TransitionToShell;
                        }
                        else if (i == 2 && CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == global::Csrs.Common.CommonEntities.Enumeration.ShipType.WIG)
                        {
                            // Example with five bulkheads on a WIG ship: index 0 Bow, 1
                            // TransitionToShell, 2 TransitionToWing, 3 Normal, 4 Stern. On any
                            // other ship type, index 2 would be Normal.
                            bulkheadinformation.TypeOfBulkHead.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.TransitionToWing;
                            // The file name decides which stored entry lines up with this
                            // bulkhead. Files whose name contains ".csrh2" use the same index.
                            // Other files use the entry one position earlier, so the stored model
                            // needs an entry at that index.
                            if (m_filename.Contains(".csrh2"))
                            {
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BHDInfoColl[i].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BHDInfoColl[i].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BHDInfoColl[i].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BHDInfoColl[i].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BHDInfoColl[i].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BHDInfoColl[i].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BHDInfoColl[i].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BHDInfoColl[i].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BHDInfoColl[i].SlopeAtEnd.Value;
                            }
                            else
                            {
                                // Example for a file without ".csrh2": live entry 2 takes its
                                // measurements from stored entry 1, and live entry 3 from stored
                                // entry 2.
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SlopeAtEnd.Value;
                            }
                        }
                        else
                        {
                            // Same copy as the TransitionToWing branch. Only the type set here
                            // differs.
                            bulkheadinformation.TypeOfBulkHead.Value = global::Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Normal;
                            if (m_filename.Contains(".csrh2"))
                            {
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BHDInfoColl[i].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BHDInfoColl[i].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BHDInfoColl[i].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BHDInfoColl[i].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BHDInfoColl[i].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BHDInfoColl[i].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BHDInfoColl[i].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BHDInfoColl[i].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BHDInfoColl[i].SlopeAtEnd.Value;
                            }
                            else
                            {
                                bulkheadinformation.Length.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].Length.Value;
                                bulkheadinformation.Area.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].Area.Value;
                                bulkheadinformation.CADD_Area.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].CADD_Area.Value;
                                bulkheadinformation.SMDArea.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SMDArea.Value;
                                bulkheadinformation.SMDWByTable.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SMDWByTable.Value;
                                bulkheadinformation.SMDWByFormula.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SMDWByFormula.Value;
                                bulkheadinformation.CaddA2.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].CaddA2.Value;
                                bulkheadinformation.SlopeAtStart.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SlopeAtStart.Value;
                                bulkheadinformation.SlopeAtEnd.Value = bulkheadinformationmodel.BHDInfoColl[i - 1].SlopeAtEnd.Value;
                            }
                        }
                        // Every rebuilt entry marks its station as calculated and its length as
                        // default input, including Bow and Stern. This overrides what a new object
                        // would start with.
                        bulkheadinformation.StationNoLoc.InputType = global::Csrs.Common.CommonEntities.Enumeration.EnumInputType.Calculation;
                        bulkheadinformation.Length.InputType = global::Csrs.Common.CommonEntities.Enumeration.EnumInputType.Default;
                        // Entries are appended in frame-table order, so the live list's positions
                        // match the frame table's positions used to pick each type.
                        m_bulkheadinformationmodel.BHDInfoColl.Add(bulkheadinformation);
                    }
                }

            }
           
        }
    }
}
