/*
 * Manages the sections of the shared model returned by GetLongModelingModel: it duplicates a
 * section, looks a section up by ID, builds the navigation tree and tags a section with the
 * compartment regions its position falls in. Duplication turns a section into bytes and back,
 * renames the result, repoints its geometries, makes it the active section and appends it to
 * SectionList. GetSectionModel treats ID 0 as the first section. IdentifyCurrentSectionsRegion
 * uses it to find its section, then compares that section's XL against frame distances chosen
 * through the bulkhead table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization.Json;

using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Csrs.Common.StructuralObjects;

using System.IO.IsolatedStorage;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows;
using Csrs.Common.Base;
using Csrs.DataModel;
using Csrs.Common;
using Csrs.Common.EventAggregator;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Creates the duplicate section model.
        /// </summary>
        /// <param name="_secID">The sec ID.</param>
        public static int CreateDuplicateSectionModel(int _secID)
        {
            // Returned unchanged as -1 when the model has no sections, so callers can tell that
            // nothing was copied.
            int _sectID = -1;
            string _strSectionName = string.Empty;
            string _strCopy = "Copy of ";
            string _splitStr = "@Midship";

            SqliteDBManager CreateDBConnObj = Container.Resolve<ISqliteDbManager>("SqliteDBManager") as SqliteDBManager;

            //Create a duplicate SectionModel and add it in the section list

            LongModelinglModel ModelObj = GetLongModelingModel();
            if (ModelObj.SectionList.Count > 0)
            {

               SectionModel _OrigModel = null;
               // SingleOrDefault returns null when no section has this ID and throws when more
               // than one does. The next line reads the name with no null check, so _secID must
               // match exactly one section.
               _OrigModel = ModelObj.SectionList.SingleOrDefault(p => p.SectionID.Value == _secID);
               _strSectionName = _OrigModel.SectionName.Value;

               JsonHelper.IsSerializingOrDeserializing = true;

               // The copy is built by converting the original to bytes and reading them back as a
               // SectionModel, rather than by reusing the original instance.
               byte[] ByteArry = CreateDBConnObj.ObjectToByteArray(_OrigModel);

                object recObj = CreateDBConnObj.ByteArrayToObject(ByteArry, typeof(SectionModel));

                JsonHelper.IsSerializingOrDeserializing = false;

                int maxi = GetLongModelingModel().SectionList.Max(p => p.SectionID.Value);
                // Sets the static SectionModel.m_id to the highest SectionID in the list, for
                // example 7 when the IDs are 3, 5 and 7. This runs after the round trip, and the
                // copy's ID is read later from the deserialized object.
                SectionModel.m_id = maxi;

                SectionModel SelectedSection = null;
               
               SelectedSection = recObj as SectionModel;

               // The copy becomes the active section before it is renamed or added to SectionList.
               GetLongModelingModel().ActiveSectionModel = SelectedSection;

               // Cleared so that GetAllSectionNav shows the copy with IsEnable false.
               SelectedSection.SectionViewChangesMade = false;

               //Retrieve Id of the newly added Sectionmodel
               _sectID = SelectedSection.SectionID.Value;

               // A name such as Frame 10@Midship is cut at its last '@' to Frame 10. Without the
               // marker, _strSectionName keeps the original name read above.
               if (SelectedSection.SectionName.Value.Contains(_splitStr))
               {
                   int _atIndex = SelectedSection.SectionName.Value.LastIndexOf('@');
                   _strSectionName = SelectedSection.SectionName.Value.Substring(0, _atIndex);
                   SelectedSection.SectionName.Value = _strSectionName;
               }

               // Counts every name that starts with the prefix, earlier numbered copies included.
               // For Deck with Copy of Deck already present, Len is 1 and the copy becomes Copy of
               // Deck1. The next duplicate sees two matches and becomes Copy of Deck2.
               int Len = GetLongModelingModel().SectionList.Where(p => p.SectionName.Value.StartsWith(_strCopy + _strSectionName)).Count();
               SelectedSection.SectionName.Value = (Len == 0) ? (_strCopy + _strSectionName) : (_strCopy + _strSectionName + Len);


               // Each geometry of the copy is repointed to the copy's SectionID so it belongs to
               // the new section.
               if (SelectedSection.GeometryList != null)
               {
                   foreach (var _geoLinq in SelectedSection.GeometryList)
                   {
                       _geoLinq.SectionID.Value = SelectedSection.SectionID.Value;
                   }
               }


               GetLongModelingModel().SectionList.Add(SelectedSection);


            }
            return _sectID;
        }

        /// <summary>
        /// Gets the section model.
        /// </summary>
        /// <param name="secID">The sec ID.</param>
        /// <returns></returns>
        public static SectionModel GetSectionModel(int secID)
        {
            int _secID = secID;
            SectionModel bHDfactorItems = null;
            LongModelinglModel bModelObj = GetLongModelingModel();
            // ID 0 falls back to the first section in list order, not the lowest ID. With an empty
            // list it stays 0 and the method returns null.
            if (_secID == 0 && bModelObj.SectionList.Count > 0)
            {
                _secID = bModelObj.SectionList[0].SectionID.Value;
            }
            var tst = from p in bModelObj.SectionList where p.SectionID.Value.Equals(_secID) select p;

            // Null when no section has the ID. With duplicate IDs, the first in list order wins.
            bHDfactorItems = tst.FirstOrDefault();
            return bHDfactorItems;
        }

        #region Nav Panel
        /// <summary>
        /// Gets the all section nav.
        /// </summary>
        /// <returns></returns>
        public static ObservableCollectionExtention<SectionNavView> GetAllSectionNav()
        {
            
            LongModelinglModel ModelObj = GetLongModelingModel();
            ObservableCollectionExtention<SectionNavView> NodeValue = new ObservableCollectionExtention<SectionNavView>();
            // Nodes follow ascending SectionID, not the order of SectionList.
            foreach (SectionModel S in from S in ModelObj.SectionList orderby S.SectionID.Value select S)
            {

                SectionNavView SectionNode = new SectionNavView(S.SectionID.Value, S.SectionName.Value);
                SectionNode.IsEnable = S.SectionViewChangesMade;
                SectionNode.IsSeaState = S.IsSeaState;

                foreach (GeometryModel GeomModel in S.GeometryList)
                {
                    // Geometries of type Others are left out of the tree. Every other geometry
                    // becomes a child node carrying its section's Id.
                    if (GeomModel.StructureType != EnumStructureType.Others)
                    {
                        GeomNavView StrucNode = new GeomNavView(GeomModel.GeometryID.Value, GeomModel.GeometryName.Value, SectionNode.Id);
                        StrucNode.StructureType = GeomModel.StructureType;
                        SectionNode.StructureList.Add(StrucNode);
                    }
                }
                NodeValue.Add(SectionNode);
            }
            return NodeValue;
        }

        #endregion Nav Panel

        /// <summary>
        /// Identifies the current sections region.
        /// </summary>
        /// <param name="sectionID">The section ID.</param>
        public static void IdentifyCurrentSectionsRegion(int sectionID)
        {
            // Goes through GetSectionModel, so sectionID 0 targets the first section. If no
            // section is found, nothing is changed.
            SectionModel _CurrentSection = GetSectionModel(sectionID);

            double _aftPerpPoint = 0;
            if (_CurrentSection != null)
            {

                LongModelinglModel _model = GetLongModelingModel();

                _aftPerpPoint = _CurrentSection.XL.Value;

                var _bulkHeadTableModel = GetBulkheadInformation();

                List<EnumCompartmentRegion> listCompartmentRegion = new List<EnumCompartmentRegion>();

                // A boundary whose frame is not found stays 0, and the comparisons below then use
                // that 0.
                double _foreRegion = 0;
                double _midRegion = 0;
                double _aftRegion = 0;

                if (_bulkHeadTableModel != null && _bulkHeadTableModel.BHDInfoColl != null)
                {

                    // Ordinary bulkhead layouts take the boundaries from the frames matched by
                    // _fore, _mid and _aft. A HALL_PIPE_TUNNEL layout checks BhdDHOTInfoColl
                    // instead of BHDInfoColl and uses _afterHP, _fore_2 and _fore_1.
                    if (_bulkHeadTableModel.BHDFrameType.Value != BHDFrameType.HALL_PIPE_TUNNEL)
                    {
                        if (_bulkHeadTableModel.BHDInfoColl.Count > 0)
                        {

                            // SingleOrDefault throws if more than one frame matches the predicate
                            // and returns null if none does.
                            FrameLocation frame = GetFrameTableModel().FLCollection.SingleOrDefault(_fore);
                            if (frame != null)
                            {
                                _foreRegion = frame.DistanceFromAP.Value;
                            }

                            frame = GetFrameTableModel().FLCollection.SingleOrDefault(_mid);
                            if (frame != null)
                            {
                                _midRegion = frame.DistanceFromAP.Value;
                            }

                            frame = GetFrameTableModel().FLCollection.SingleOrDefault(_aft);
                            if (frame != null)
                            {
                                _aftRegion = frame.DistanceFromAP.Value;
                            }
                        }
                    }
                    else
                    {
                        if (_bulkHeadTableModel.BhdDHOTInfoColl.Count > 0)
                        {
                            FrameLocation frame = GetFrameTableModel().FLCollection.SingleOrDefault(_afterHP);
                            if (frame != null)
                                _foreRegion = frame.DistanceFromAP.Value;

                            frame = GetFrameTableModel().FLCollection.SingleOrDefault(_fore_2);
                            if (frame != null)
                                _midRegion = frame.DistanceFromAP.Value;

                            frame = GetFrameTableModel().FLCollection.SingleOrDefault(_fore_1);
                            if (frame != null)
                                _aftRegion = frame.DistanceFromAP.Value;
                        }

                    }

                    // Exact matches are tested first, so a section standing on a boundary is
                    // tagged with two regions. With fore 20, mid 80 and aft 140: XL 80 gives Aft
                    // and Mid, XL 50 gives Mid, XL 10 gives Fore, and XL 150 gives Outside.
                    if (_aftPerpPoint == _foreRegion)
                    {
                        listCompartmentRegion.Add(EnumCompartmentRegion.Fore);
                        listCompartmentRegion.Add(EnumCompartmentRegion.Mid);
                    }
                    else if (_aftPerpPoint == _midRegion)
                    {
                        listCompartmentRegion.Add(EnumCompartmentRegion.Aft);
                        listCompartmentRegion.Add(EnumCompartmentRegion.Mid);
                    }
                    else if (_aftPerpPoint == _aftRegion)
                    {
                        listCompartmentRegion.Add(EnumCompartmentRegion.Aft);
                        listCompartmentRegion.Add(EnumCompartmentRegion.Outside);
                    }
                    else if (_aftPerpPoint < _foreRegion)
                    {
                        listCompartmentRegion.Add(EnumCompartmentRegion.Fore);
                    }
                    else if (_aftPerpPoint > _foreRegion && _aftPerpPoint < _midRegion)
                    {
                        listCompartmentRegion.Add(EnumCompartmentRegion.Mid);
                    }
                    else if (_aftPerpPoint > _midRegion && _aftPerpPoint < _aftRegion)
                    {
                        listCompartmentRegion.Add(EnumCompartmentRegion.Aft);
                    }
                    else if (_aftPerpPoint > _aftRegion)
                    {
                        listCompartmentRegion.Add(EnumCompartmentRegion.Outside);
                    }
                }
                // The list is replaced on every call. It is empty when bulkhead information is
                // missing or no branch matched.
                _CurrentSection.CurrentSectionRegionList = listCompartmentRegion;
            }
        }

        

    }
}
