/*
 * Builds shape definitions, tank volume records and bulkhead frame lists on the shared Root that
 * is resolved from the Unity container. New shape definitions get sequential IDs, and each YZ
 * point is tagged with its owning definition's ID. Tank volume records are added and removed by
 * their model and tank ID pair. GetInlineBulkHeads matches bulkhead information against the frame
 * table and the enabled tank definitions, collecting frame numbers and their distances from AP.
 * GetMidBulkHeads calls it and keeps only the frames that also belong to one of Root's Bulkhead
 * objects.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Returns null when ShapeDefinitionModel has no instance. Otherwise it creates the
        /// collection if needed and appends a definition whose ID is one above the current maximum.
        /// For example, existing IDs 1 and 4 give 5, and an empty collection gives 1.
        /// </summary>
        public static ShapeDefinition GetNewShapeDefinition()
        {
            ShapeDefinition newDefn = null;
            var localStiffConfig = ShapeDefinitionModel.GetInstance();
            if (localStiffConfig == null)
                return newDefn;

            if (localStiffConfig.ShapeDefinitions == null)
            {
                localStiffConfig.ShapeDefinitions = new System.Collections.ObjectModel.ObservableCollection<ShapeDefinition>();
            }

            newDefn = new ShapeDefinition();
            // The ID comes from Max rather than Count so it stays unique after removals. With IDs
            // {1,2,4}, Count+1 would give 4 and clash, while Max+1 gives 5.
            newDefn.ID = localStiffConfig.ShapeDefinitions.Count == 0 ? 1 : localStiffConfig.ShapeDefinitions.Max(p => p.ID) + 1;

            localStiffConfig.ShapeDefinitions.Add(newDefn);

            return newDefn;
        }

        /// <summary>
        /// Appends one empty YZ point whose DefinitionNumber links it back to the definition's ID.
        /// A null definition is ignored without error.
        /// </summary>
        public static void CreateShapeYZPoint(ShapeDefinition oShapeDefinition)
        {
            if (oShapeDefinition != null)
            {
               var oYZPoint = new YZPoint();
               oYZPoint.DefinitionNumber = oShapeDefinition.ID;

                if (oShapeDefinition.YZPointsCollection == null)
                {
                    oShapeDefinition.YZPointsCollection = new List<YZPoint>(); 
                }

                oShapeDefinition.YZPointsCollection.Add(oYZPoint);
            }
        }

        /// <summary>
        /// The tank volume model is created on Root when it is missing, so callers can add records
        /// before any model exists. The new record carries only the model and tank IDs.
        /// </summary>
        public static TankVolumeData AddTankVolume(int iModelID, int iCompID)
        {
            Root root = Container.Resolve<Root>("Root");
            var tankVolumeModel = root.TankVolumeModel;
            if (tankVolumeModel == null)
            {
                tankVolumeModel = root.TankVolumeModel = new TankVolumeModel();
            }

            var tankVolumeData = new TankVolumeData();
            tankVolumeData.ModelID = iModelID;
            tankVolumeData.TankID = iCompID;
            tankVolumeModel.TankVolumeCollection.AddUniqueItem(tankVolumeData);

            return tankVolumeData;
        }

        /// <summary>
        /// This reads the model through TankVolumeModel.GetInstance rather than
        /// root.TankVolumeModel. If there is no instance or no matching record, nothing happens.
        /// Only the first record matching both IDs is removed.
        /// </summary>
        public static void RemoveTankVolume(int iModelID, int iCompID)
        {

            var tanVolModel = TankVolumeModel.GetInstance();
            if (tanVolModel == null)
                return;

            var tankVolume = tanVolModel.TankVolumeCollection.FirstOrDefault(p => p.ModelID == iModelID && p.TankID == iCompID);
            if (tankVolume != null)
            {
                tanVolModel.TankVolumeCollection.Remove(tankVolume);
            }
        }

        /// <summary>
        /// Picks the hull girder targets whose ModelId equals the activated FE model's ID. If no
        /// entry matches, the result is null.
        /// </summary>
        public static ActiveHullGirderTargets GetActiveHullGirderTargets()
        {
            int ActiveModelID = GetActivatedFEModel().ModelId.Value;
            
            ActiveHullGirderTargets activeTargets =
                Container.Resolve<Root>("Root").HullGirderTargetsModel.ProjectHullGirderTargets.FirstOrDefault(p => p.ModelId.Value == ActiveModelID);


            return activeTargets;
        }

        /// <summary>
        /// Wraps any sequence of notifying reference-type items in a new
        /// ObservableCollectionExtention, so callers get a bindable collection.
        /// </summary>
        public static ObservableCollectionExtention<T> ConvertToObservableCollection<T>(IEnumerable<T> original) where T : class, System.ComponentModel.INotifyPropertyChanged
        {
            return new ObservableCollectionExtention<T>(original);
        }

        /// <summary>
        /// Exposes Root's external tank list through the same wrapper.
        /// </summary>
        public static ObservableCollectionExtention<ExternalTankInformation> GetExternalTankCollections()
        {

            return ConvertToObservableCollection(Container.Resolve<Root>("Root")
                .ExternalTankModel.ExternalTankCollection);
        }

        /// <summary>
        /// Sıralanmış liste olarak döndür.
        /// </summary>
        public static List<int> GetInlineBulkHeads(ref List<double> inlineBHDAP)
        {
            // The frame list returned here and the ref distance list grow together, one distance
            // per added frame, in discovery order. inlineBHDAP is appended to, not cleared, so
            // callers should pass an empty list.
            List<int> bulkHeads = new List<int>();

            Root root = Container.Resolve<Root>("Root");
            var frameTable = root.FrameTableModel;
            ProjectModel project = root.ProjectModel;

            List<FrameLocation> frameLocations = frameTable.FLCollection.ToList();
            // Bulker types B_1C and B_1CFDHAC, and D_2C hulls that are neither DoubleHull nor NG,
            // use BHDInfoColl. All other projects use the DHOT bulkhead collection in the else
            // branch.
            if (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1C
                || project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1CFDHAC
                    || (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.D_2C
                        && project.HullType.Value != HullType.DoubleHull && project.HullType.Value != HullType.NG))
            {
                foreach (BulkheadInformation bulkHead in root
                    .BulkheadInformationModel
                    .BHDInfoColl)
                {
                    // Each bulkhead is tested against every frame row with the same frame number.
                    // A frame that appears in several rows can therefore be added more than once.
                    int bulkHeadFrame = bulkHead.FrameNumber.Value;
                    foreach (FrameLocation frameLocation in frameLocations)
                    {
                        if (frameLocation.FrameNumber.Value == bulkHeadFrame)
                        {
                            // This flag is reset for each matching frame row. It stops several
                            // qualifying tanks from adding the same frame twice.
                            bool isFrameAdded = false;
                            foreach (TankDefinition tank in TankDetectionModel.Instance.TankDefinitions)
                            {
                                // Tank information is fetched for every tank definition, including
                                // disabled ones, before the Enabled check runs.
                                CompartmentInformation info = GetLongMemberInformation(tank.CompId);
                                CompartmentTankType tankType = info.CompartmentTankType.Value;
                                if (tank.Enabled
                                    && info.CompartmentName.Value != "ExternalShell")
                                {
                                    if (tankType == CompartmentTankType.Normal)
                                    {
                                        // Uses exact double equality, so the bulkhead must sit
                                        // exactly on a normal tank's longitudinal boundary. A
                                        // frame at 120.5 with tank Lmin 120.5 is added, but
                                        // 120.50001 is not.
                                        if (frameLocation.DistanceFromAP.Value == info.Lmin.Value
                                            || frameLocation.DistanceFromAP.Value == info.Lmax.Value)
                                        {
                                            if (!isFrameAdded)
                                            {
                                                isFrameAdded = true;
                                                bulkHeads.Add(bulkHeadFrame);
                                                inlineBHDAP.Add(frameLocation.DistanceFromAP.Value);
                                            }
                                        }
                                    }
                                    // For product carriers, an InlineOptional bulkhead is added
                                    // even without a boundary match. It still needs at least one
                                    // enabled tank that is not ExternalShell, of any tank type,
                                    // because this check runs inside the tank loop.
                                    if (bulkHead.TypeOfBulkHead.Value == Common.CommonEntities.Enumeration.BulkHeadType.InlineOptional
                                        && Csrs.Common.AppContext.Current.ShipType == ShipType.ProductCarrier
                                        && !isFrameAdded)
                                    {
                                        isFrameAdded = true;
                                        bulkHeads.Add(bulkHeadFrame);
                                        inlineBHDAP.Add(frameLocation.DistanceFromAP.Value);
                                    }

                                    if (bulkHead.TypeOfBulkHead.Value == Common.CommonEntities.Enumeration.BulkHeadType.InlineOptional
                                        &&
                                        (Csrs.Common.AppContext.Current.ShipType == ShipType.ORECarrier)
                                        && !isFrameAdded)
                                    {
                                        isFrameAdded = true;
                                        // For ore carriers, the frame added is the
                                        // boundary-condition frame of the active FE model, not the
                                        // bulkhead's own frame, but it is paired with the
                                        // bulkhead's distance from AP. First throws
                                        // InvalidOperationException if no boundary conditions
                                        // exist for that model.
                                        var boundaryConditions = root.BoundaryConditionsModel.BoundaryConditionsDataModel.First(x => x.ModelId == GetActivatedFEModel().ModelId.Value);
                                        bulkHeads.Add(boundaryConditions.Boundary.FrameNumber.Value);
                                        inlineBHDAP.Add(frameLocation.DistanceFromAP.Value);
                                    }
                                }

                            }

                        }
                    }
                }
            }
            else
            {

                foreach (BHDInformationDHOT bulkHead in root
                       .BulkheadInformationModel
                       .BhdDHOTInfoColl)
                {
                    int bulkHeadFrame = bulkHead.FrameNumber.Value;
                    bool isAdded = false;
                    // A DHOT bulkhead is skipped entirely when any selected Bulkhead in Root
                    // shares its frame number.
                    foreach (Bulkhead bh in root.Bulkeads.Where(b => b.IsSelected))
                    {
                        int bhFrame = bh.FrameNumber.Value;
                        if (bulkHeadFrame == bhFrame)
                        {
                            isAdded = true;
                        }
                    }
                    if (!isAdded)
                    {
                        int bulkHeadStartFrame = bulkHead.FrameNumber.Value;
                        foreach (FrameLocation frameLocation in frameLocations)
                        {
                            if (frameLocation.FrameNumber.Value == bulkHeadStartFrame)
                            {
                                bool isFrameAdded = false;
                                foreach (TankDefinition tank in TankDetectionModel.Instance.TankDefinitions)
                                {
                                    CompartmentInformation info = GetLongMemberInformation(tank.CompId);
                                    CompartmentTankType tankType = info.CompartmentTankType.Value;
                                    // In this branch only Normal tanks can qualify, and the
                                    // InlineOptional rules do not apply.
                                    if (tank.Enabled
                                        && info.CompartmentName.Value != "ExternalShell"
                                        && tankType == CompartmentTankType.Normal)
                                    {
                                        
                                        if (frameLocation.DistanceFromAP.Value == info.Lmin.Value
                                        || frameLocation.DistanceFromAP.Value == info.Lmax.Value
                                        )
                                        {
                                            if (!isFrameAdded)
                                            {
                                                isFrameAdded = true;
                                                bulkHeads.Add(bulkHeadStartFrame);
                                                inlineBHDAP.Add(frameLocation.DistanceFromAP.Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Only the frame list is sorted ascending. inlineBHDAP keeps its discovery order.
            bulkHeads.Sort();
            return bulkHeads;
        }

        /// <summary>
        /// Filters the sorted inline frames from GetInlineBulkHeads down to those that match a
        /// Bulkhead in Root, keeping their sorted order. The distance list is discarded.
        /// </summary>
        public static List<int> GetMidBulkHeads()
        {
            List<int> bulkHeads = new List<int>();

            Root root = Container.Resolve<Root>("Root");
            List<double> inlineBHDAP = new List<double>();
            var midBulkhaeds = GetInlineBulkHeads(ref inlineBHDAP);

            var project = root.ProjectModel;

            // This condition omits the NG exclusion. A D_2C project with an NG hull therefore
            // takes the first branch here, while GetInlineBulkHeads builds its frames from the
            // DHOT collection.
            if (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1C
                || project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1CFDHAC
                    || (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.D_2C
                        && project.HullType.Value != HullType.DoubleHull))
            {
                // Any bulkhead with a matching frame number counts here, whether it is selected or
                // not.
                List<Bulkhead> bulkheads = root.Bulkeads.ToList();

                foreach (int frame in midBulkhaeds)
                {

                    Bulkhead bulkhead = bulkheads.FirstOrDefault(p => p.FrameNumber.Value == frame);
                    if (bulkhead != null)
                    {
                        bulkHeads.Add(frame);
                    }
                }
            }
            else
            {
                // Only unselected bulkheads count here, so frames tied to a selected bulkhead are
                // dropped.
                List<Bulkhead> bulkheads = root.Bulkeads.Where(b => !b.IsSelected).ToList();

                foreach (int frame in midBulkhaeds)
                {

                    Bulkhead bulkhead = bulkheads.FirstOrDefault(p => p.FrameNumber.Value == frame);
                    if (bulkhead != null)
                    {
                        // A frame repeated in the input list is added again for each occurrence,
                        // because only existence in the bulkhead list is checked.
                        bulkHeads.Add(frame);
                    }
                }
            }

            return bulkHeads;
        }
    }
}
