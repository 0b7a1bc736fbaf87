/*
 * Creates and looks up compartment and library records held by the model manager singleton.
 * AddNewBasicDataCompartment either refills a blank cargo-fluid record or appends a new one to the
 * CompartmentInformationModel component. It gives that record the next ID and sets its frames from
 * the given compartment or from a section's frame number. The input type it sets depends on the
 * application's current ship type. The other static helpers fetch sections, compartments,
 * materials and end connections by ID from the root model and return null when nothing matches.
 * PopulateCompartmentBoundaries checks each compartment's frames against the frame table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using Csrs.Common.Base;
using System.Collections.ObjectModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System.Data.Entity;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Model manager singleton
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// added new basicData compartment
        /// </summary>
        public static void AddNewBasicDataCompartment(CompartmentModel compModel, int _iSecID = 0)
        {
            //create new compartment info
            var comArrayCol = ModelManager.GetInstance().GetComponent<CompartmentInformationModel>();
            CompartmentInformation comArray;
            var isPrismatic = Csrs.Common.AppContext.Current.ShipType;
            #region logic for prismatic
            // Every ship type other than Non_Prismatic takes this branch and gets a frame-location
            // input type.
            if (isPrismatic != ShipType.Non_Prismatic)
            {
                if (comArrayCol.CompInfoColl.Any(p => (!p.StartFrame.Nvalue.HasValue && !p.EndFrame.Nvalue.HasValue && p.ContentType.Value == ContentType.Cargo_Fluid)))
                {
                    // A cargo-fluid record with neither Forward nor Aft set is treated as an
                    // unfilled placeholder and reused, so repeated calls do not pile up empty
                    // records. The last such record is taken.
                    comArray = comArrayCol.CompInfoColl.Last(p => (!p.StartFrame.Nvalue.HasValue && !p.EndFrame.Nvalue.HasValue && p.ContentType.Value == ContentType.Cargo_Fluid));
                }
                else
                {
                    comArray = new CompartmentInformation { Parent = comArrayCol };//boundary condition added
                    comArrayCol.CompInfoColl.Add(comArray);
                }
                comArray.FwdBulkheadSpace = 20.0 / 1000;//defined the default value
                if (comArrayCol.CompInfoColl.Count() == 0)
                {
                    comArray.CompartmentID.Value = 1;
                }
                else
                {
                    // The maximum is taken over all records, including the one being filled, so
                    // with existing IDs 1 and 11 and a lower ID on this record, it gets 21. IDs
                    // therefore step by 10.
                    comArray.CompartmentID.Value = comArrayCol.CompInfoColl.Max(p => p.CompartmentID.Value) + 10;

                }
                //Set the values
                comArray.ContentTypebyComp = new ObservableCollection<KeyValuePair<ContentType, string>>();
                comArray.CompartmentInputType.Value = EnumInputType.FrameLocation_Type;
                comArray.CompartmentType.Value = CompartmentType.MainCargoSpaceFOREnd_Type;//By default
                // A supplied compartment's frames are copied. Otherwise the frames come from the
                // section's frame number, so a section at frame 45 gives EndFrame 45 and
                // StartFrame 55.
                if (compModel.CompartmentInfo != null)
                {
                    comArray.EndFrame.Value = compModel.CompartmentInfo.EndFrame.Value;
                    comArray.StartFrame.Value = compModel.CompartmentInfo.StartFrame.Value;
                }
                else
                {
                    SectionModel sectionmodel = GetSectionModel(_iSecID);
                    comArray.EndFrame.Value = Convert.ToInt32(sectionmodel.FrameNo.Value);
                    comArray.StartFrame.Value = Convert.ToInt32(sectionmodel.FrameNo.Value) + 10;
                }
                comArray.ContentType.Value = ContentType.Cargo_Fluid;
                // Returning here keeps the prismatic record out of the block below, which would
                // change its input type to OBM and set a BWE method.
                return;
            }
            #endregion

            #region logic for nonprismatic
            // Uses the same placeholder reuse rule as the prismatic branch: the last blank
            // cargo-fluid record is refilled before a new one is added.
            if (comArrayCol.CompInfoColl.Any(p => (!p.StartFrame.Nvalue.HasValue && !p.EndFrame.Nvalue.HasValue && p.ContentType.Value == ContentType.Cargo_Fluid)))
            {
                comArray = comArrayCol.CompInfoColl.Last(p => (!p.StartFrame.Nvalue.HasValue && !p.EndFrame.Nvalue.HasValue && p.ContentType.Value == ContentType.Cargo_Fluid));
            }
            else
            {
                comArray = new CompartmentInformation { Parent = comArrayCol };//boundary condition added
                comArrayCol.CompInfoColl.Add(comArray);
            }
            comArray.FwdBulkheadSpace = 20.0 / 1000;//defined the default value

            if (comArrayCol.CompInfoColl.Count() == 0)
            {
                comArray.CompartmentID.Value = 1;
            }
            else
            {
                // Uses the same max-plus-10 numbering as the prismatic branch.
                comArray.CompartmentID.Value = comArrayCol.CompInfoColl.Max(p => p.CompartmentID.Value) + 10;

            }
            //Set the values
            comArray.ContentTypebyComp = new ObservableCollection<KeyValuePair<ContentType, string>>();
            // Unlike the prismatic branch, the OBM input type is used here and BWE method 3 is set
            // as well.
            comArray.CompartmentInputType.Value = EnumInputType.OBM_Type;
            comArray.CompartmentType.Value = CompartmentType.MainCargoSpaceFOREnd_Type;//By default
            comArray.ContentType.Value = ContentType.Cargo_Fluid;
            comArray.BWEMethod.Value = BWEMethodType.Method3_Type;
            if (compModel.CompartmentInfo != null)
            {
                comArray.EndFrame.Value = compModel.CompartmentInfo.EndFrame.Value;
                comArray.StartFrame.Value = compModel.CompartmentInfo.StartFrame.Value;
            }
            else
            {

                // Uses the same fallback to the section's frame number as above, with StartFrame
                // ten frames past EndFrame.
                SectionModel sectionmodel = GetSectionModel(_iSecID);
                comArray.EndFrame.Value = Convert.ToInt32(sectionmodel.FrameNo.Value);
                comArray.StartFrame.Value = Convert.ToInt32(sectionmodel.FrameNo.Value) + 10;
            }
            #endregion logic for nonprismatic

        }

        /// <summary>
        /// updates the compartment information
        /// </summary>
        /// <param name="_sectID"></param>
        /// <param name="_comID"></param>
        public static void UpdateCompartment(int _sectID, int _comID)
        {

            var section = GetSectionModel(_sectID);
            // The compartment is matched on CompartmentId, and FirstOrDefault gives null when no
            // compartment in the section has that ID.
            var compModel = section.CompartmentList.FirstOrDefault(p => p.CompartmentId.Value == _comID);
        }

        /// <summary>
        /// Gets the specific section's compartment List.
        /// </summary>
        /// <param name="_secID">Section ID</param>
        /// <returns>Returns List<CompartmentModel></returns>
        public static List<CompartmentModel> GetCompartmentList(int _secID)
        {
            var section = GetSectionModel(_secID);
            // The section's own list object is returned, so adding to or removing from it changes
            // the section itself.
            return section.CompartmentList;
        }

        /// <summary>
        /// Populates the compartment boundaries.
        /// </summary>
        /// <param name="_root">Root</param>
        private static void PopulateCompartmentBoundaries(Root _root)
        {
            var locations = _root.FrameTableModel.FLCollection;
            var compInfo = _root.CompartmentInformationModel.CompInfoColl;

            // Only the compartment collection is null-checked. With no compartments there is
            // nothing to match, so the method returns without reading the frame table.
            if (compInfo == null)
            {
                return;
            }

            foreach (var c in compInfo)
            {
                // The local copy is what the two lambdas below capture.
                var comp = c;
                // EndFrame is treated as the forward boundary and StartFrame as the aft one. First
                // throws InvalidOperationException when the frame table has no entry with that
                // frame number.
                var forwardBoundary = locations.First(p => p.FrameNumber.Value == comp.EndFrame.Value);
                var aftBoundary = locations.First(p => p.FrameNumber.Value == comp.StartFrame.Value);
                // Each frame is written back with the number it was matched on, so the stored
                // values stay the same. The lookups above are what reject frames absent from the
                // frame table.
                comp.EndFrame.Value = forwardBoundary.FrameNumber.Value;
                comp.StartFrame.Value = aftBoundary.FrameNumber.Value;
            }
        }

        /// <summary>
        /// Gets the specific long section from section ID.
        /// </summary>
        /// <param name="ID">Section ID</param>
        /// <returns>Returns SectionModel</returns>
        public static SectionModel GetLongSection(int ID)
        {
            // The root is resolved from the Unity container by the name "Root". SingleOrDefault
            // returns null when no section has the ID and throws when two sections share it.
            return Container.Resolve<Root>("Root").LongModelinglModel.SectionList.SingleOrDefault(section => section.SectionID.Value == ID);
        }
        /// <summary>
        /// get the material based on the ID.
        /// </summary>
        /// <param name="ID">Model Id</param>
        /// <returns>Returns Material Model.</returns>
        public static MaterialModel GetMaterial(int ID)
        {
            if (ModelManager.GetInstance().GetRoot().ProjectLibrary.MaterialList != null)
            {
                // SingleOrDefault throws if two materials share the ID. Null comes back when the
                // list is null or nothing matches.
                return ModelManager.GetInstance().GetRoot().ProjectLibrary.MaterialList.SingleOrDefault(material => material.MaterialID.Value == ID);
            }
            else
                return null;
        }
        /// <summary>
        /// get the end connection based on the Id.
        /// </summary>
        /// <param name="ID">Model Id.</param>
        /// <returns>Returen End Connection Model Object.</returns>
        public static EndConnectionModel GetEndConnection(int ID)
        {
            if (ModelManager.GetInstance().GetRoot().ProjectLibrary.ECList != null)
            {
                // Unlike GetMaterial, Where followed by FirstOrDefault takes the first of any
                // duplicate IDs instead of throwing.
                return ModelManager.GetInstance().GetRoot().ProjectLibrary.ECList.Where(endConnection => endConnection.EndConnectionID.Value == ID).FirstOrDefault();
            }
            else
                return null;
        }
        /// <summary>
        /// Gets the compartment information of type basicdata using basicdatacompartmentID
        /// </summary>
        /// <returns>Compartment Information</returns>
        public static CompartmentInformation GetCompartmentInformationIdfromBasicdata(int basicdataCompartmentID)
        {
            CompartmentInformation compInformationBasciData = null;
            if (ModelManager.GetInstance().GetComponent<CompartmentInformationModel>() != null)
            {
                // This looks up IDs of the kind AddNewBasicDataCompartment assigns. Null is
                // returned when the component is missing or no record has the ID, and the first
                // record wins on duplicates.
                compInformationBasciData = ModelManager.GetInstance().GetComponent<CompartmentInformationModel>().CompInfoColl.Where(compinfo => compinfo.CompartmentID.Value == basicdataCompartmentID).FirstOrDefault();
            }
            return compInformationBasciData;
        }
    }
}
