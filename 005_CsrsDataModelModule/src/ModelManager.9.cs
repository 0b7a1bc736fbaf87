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
        public static ShapeDefinition GetNewShapeDefinition()
        {
            ShapeDefinition newDefn = null;
            var localStiffConfig = StaticAccess.ShapeDefinitionModel;
            // With no shape definition model there is nowhere to register the new definition, so
            // null is returned and callers must check for it.
            if (localStiffConfig == null)
                return newDefn;

            if (localStiffConfig.ShapeDefinitions == null)
            {
                // The collection is created on demand so the Count and Max below always have
                // something to read.
                localStiffConfig.ShapeDefinitions = new ShapeDefinitionCollection();
            }

            newDefn = new ShapeDefinition();
            newDefn.DefinitionID.Value = Guid.NewGuid();
            // Numbers continue from the current maximum rather than from the count, so a removed
            // definition in the middle does not cause a repeated number. The first definition gets
            // 1.
            newDefn.DefinitionNumber = localStiffConfig.ShapeDefinitions.Count == 0 ? 1 : localStiffConfig.ShapeDefinitions.Max(p => p.DefinitionNumber) + 1;

            // The definition is registered only after its ID and number are set.
            ShapesManager.AddNewShapeDefinition(newDefn);

            return newDefn;
        }

        public static void CreateShapeYZPoint(ShapeDefinition oShapeDefinition)
        {
            if (oShapeDefinition != null)
            {
               var oYZPoint = new YZPoint();
               // The point carries its owner's DefinitionNumber as a link back to the definition.
               // A null definition is ignored without adding anything.
               oYZPoint.DefinitionNumber = oShapeDefinition.DefinitionNumber;

                if (oShapeDefinition.YZPointsCollection == null)
                {
                    oShapeDefinition.YZPointsCollection = new YZPointsCollection(); 
                }

                oShapeDefinition.YZPointsCollection.Add(oYZPoint);
            }
        }

        public static TankVolumeData AddTankVolume(int iModelID, int iCompID)
        {
            var tankVolumeModel = StaticAccess.TankVolumeModel;
            if (tankVolumeModel == null)
            {
                // The tank volume model is created on first use, so this method never returns
                // without a record.
                tankVolumeModel = StaticAccess.AddTankVolumeModel();
            }

            var tankVolumeData = new TankVolumeData();
            tankVolumeData.iModelID = iModelID;
            tankVolumeData.iCompID = iCompID;
            // AddUniqueItem decides whether the record is actually stored; the new object is
            // returned either way.
            tankVolumeModel.TankVolumeDataCollection.AddUniqueItem(tankVolumeData);

            return tankVolumeData;
        }

        public static void RemoveTankVolume(int iModelID, int iCompID)
        {

            var tanVolModel = StaticAccess.TankVolumeModel;
            if (tanVolModel == null)
                return;

            // Only the first record with this model and compartment pair is removed.
            var tankVolume = tanVolModel.TankVolumeDataCollection.FirstOrDefault(p => p.iModelID == iModelID && p.iCompID == iCompID);
            if (tankVolume != null)
            {
                // The record's own cleanup runs before it is taken out of the collection.
                tankVolume.RemoveTankVolume();
                tanVolModel.TankVolumeDataCollection.Remove(tankVolume);
            }
        }

        public static ActiveHullGirderTargets GetActiveHullGirderTargets()
        {
            // Targets are looked up for the active model only; the result is null when that model
            // has none.
            int ActiveModelID = StaticAccess.Model.ModelID.Value;
            
            ActiveHullGirderTargets activeTargets =
                StaticAccess.HullGirderModel.ActiveTargetsList.FirstOrDefault(p => p.ModelID == ActiveModelID);


            return activeTargets;
        }

        public static ObservableCollectionExtention<T> ConvertToObservableCollection<T>(IEnumerable<T> original) where T : class, System.ComponentModel.INotifyPropertyChanged
        {
            return new ObservableCollectionExtention<T>(original);
        }

        public static ObservableCollectionExtention<ExternalTankInformation> GetExternalTankCollections()
        {

            // The Root instance is resolved from the container under the name "Root".
            return (Container.Resolve<Root>("Root")
                .GetExternalTank())
                .ConvertToObservableCollection();
        }

        /// <summary>
        /// Sıralanmış liste olarak döndür.
        /// </summary>
        public static List<int> GetInlineBulkHeads(ref List<double> inlineBHDAP)
        {
            // Entries are added to inlineBHDAP, which the caller supplies and which is not cleared
            // first.
            List<int> bulkHeads = new List<int>();

            var frameTable = StaticAccess.FrameTableModel;
            ProjectModel project = StaticAccess.ProjectModel;

            List<FrameLocation> frameLocations = frameTable.FrameLocationCollection.ToList();
            // The frame-based path covers B_1C, B_1CFDHAC and D_2C hulls other than DH and NG;
            // every other combination takes the BHD path below.
            if (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1C
                || project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1CFDHAC
                    || (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.D_2C
                        && project.HullType.Value != HullType.DoubleHull && project.HullType.Value != HullType.NG))
            {
                foreach (BulkheadInformation bulkHead in StaticAccess
                    .ProjectBulkheadsCollection
                    .BulkheadCollection)
                {
                    int bulkHeadFrame = bulkHead.FrameLocation.Value;
                    foreach (FrameLocation frameLocation in frameLocations)
                    {
                        if (frameLocation.FrameLocationData.Value == bulkHeadFrame)
                        {
                            // isFrameAdded lets each matching frame location contribute at most
                            // one entry, however many enabled tanks start or end at it.
                            bool isFrameAdded = false;
                            foreach (TankDefinition tank in StaticAccess.Tanks)
                            {
                                CompartmentInformation info = tank.CompartmentInformation;
                                CompartmentTankType tankType = info.TankType.Value;
                                // Tanks in the ExternalShell area and disabled tanks never mark a
                                // bulkhead as inline.
                                if (tank.Enabled
                                    && info.AreaName.Value != "ExternalShell")
                                {
                                    if (tankType == CompartmentTankType.Normal)
                                    {
                                        if (frameLocation.DistanceFromAP.Value.Value == info.StartLocation.Value
                                            || frameLocation.DistanceFromAP.Value.Value == info.EndLocation.Value)
                                        {
                                            if (!isFrameAdded)
                                            {
                                                isFrameAdded = true;
                                                bulkHeads.Add(bulkHeadFrame);
                                                inlineBHDAP.Add(frameLocation.DistanceFromAP.Value.Value);
                                            }
                                        }
                                    }
                                    // An optional inline bulkhead on a product carrier is kept
                                    // even when no normal tank boundary lines up with it, provided
                                    // at least one enabled non-external tank is present.
                                    if (bulkHead.BulkheadType.Value == Common.CommonEntities.Enumeration.BulkHeadType.InlineOptional
                                        && StaticAccess.Model.ModelType.Value == ModelType.ProductCarrier
                                        && !isFrameAdded)
                                    {
                                        isFrameAdded = true;
                                        bulkHeads.Add(bulkHeadFrame);
                                        inlineBHDAP.Add(frameLocation.DistanceFromAP.Value.Value);
                                    }

                                    if (bulkHead.BulkheadType.Value == Common.CommonEntities.Enumeration.BulkHeadType.InlineOptional
                                        &&
                                        (StaticAccess.Model.ModelType.Value == ModelType.ORECarrier)
                                        && !isFrameAdded)
                                    {
                                        isFrameAdded = true;
                                        // For an ore carrier, the frame added is the boundary
                                        // frame of the active model's boundary conditions, not the
                                        // bulkhead's own frame, while inlineBHDAP still gets this
                                        // frame location. First throws if no boundary condition
                                        // matches the active model ID.
                                        var boundaryConditions = StaticAccess.BoundaryConditionsModel.BoundaryConditions.First(x => x.ModelId == StaticAccess.Model.ModelID.Value);
                                        bulkHeads.Add(boundaryConditions.Boundary.FrameLocation.Value);
                                        inlineBHDAP.Add(frameLocation.DistanceFromAP.Value.Value);
                                    }
                                }

                            }

                        }
                    }
                }
            }
            else
            {

                foreach (BHDInformationDHOT bulkHead in StaticAccess
                       .ProjectBulkheadsCollection
                       .BHDs)
                {
                    int bulkHeadFrame = bulkHead.FrameLocation.Value;
                    bool isAdded = false;
                    // A BHD whose frame is among the selected FDHAC bulkheads is skipped entirely.
                    // The copy is iterated rather than the live collection.
                    foreach (Bulkhead bh in StaticAccess.BulkheadsModel.ProjectFDHAC.SelectedBulkheads.CreateCopy())
                    {
                        int bhFrame = bh.Frame.Value;
                        if (bulkHeadFrame == bhFrame)
                        {
                            isAdded = true;
                        }
                    }
                    if (!isAdded)
                    {
                        // On this path the BHD's start frame position, not its frame location, is
                        // matched against the frame table and recorded.
                        int bulkHeadStartFrame = bulkHead.StartFramePosition.Value;
                        foreach (FrameLocation frameLocation in frameLocations)
                        {
                            if (frameLocation.FrameLocationData.Value == bulkHeadStartFrame)
                            {
                                bool isFrameAdded = false;
                                foreach (TankDefinition tank in StaticAccess.Tanks)
                                {
                                    CompartmentInformation info = tank.CompartmentInformation;
                                    CompartmentTankType tankType = info.TankType.Value;
                                    if (tank.Enabled
                                        && info.AreaName.Value != "ExternalShell"
                                        && tankType == CompartmentTankType.Normal)
                                    {
                                        
                                        if (frameLocation.DistanceFromAP.Value.Value == info.StartLocation.Value
                                        || frameLocation.DistanceFromAP.Value.Value == info.EndLocation.Value
                                        )
                                        {
                                            if (!isFrameAdded)
                                            {
                                                isFrameAdded = true;
                                                bulkHeads.Add(bulkHeadStartFrame);
                                                inlineBHDAP.Add(frameLocation.DistanceFromAP.Value.Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Only the frame list is sorted here; inlineBHDAP keeps the order entries were
            // appended in, so after this sort an index in one list need not match the same index
            // in the other.
            bulkHeads.Sort();
            return bulkHeads;
        }

        public static List<int> GetMidBulkHeads()
        {
            List<int> bulkHeads = new List<int>();

            var midBulkhaeds = StaticAccess.Model.InlineBulkheadFramesList;

            var project = StaticAccess.ProjectModel;

            // This test differs from GetInlineBulkHeads: only DH is excluded for D_2C here, so a
            // D_2C NG hull takes this branch.
            if (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1C
                || project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.B_1CFDHAC
                    || (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.D_2C
                        && project.HullType.Value != HullType.DoubleHull))
            {
                // The result keeps the order of InlineBulkheadFramesList and includes only frames
                // that match a project bulkhead; duplicates in that list are kept.
                ObservableCollectionExtention<Bulkhead> bulkheads = StaticAccess.BulkheadsModel.Bulkheads.CreateCopy();

                foreach (int frame in midBulkhaeds)
                {

                    Bulkhead bulkhead = bulkheads.FirstOrDefault(p => p.Frame.Value == frame);
                    if (bulkhead != null)
                    {
                        bulkHeads.Add(frame);
                    }
                }
            }
            else
            {
                // Here only frames matching an unselected FDHAC bulkhead are returned.
                ObservableCollectionExtention<Bulkhead> bulkheads = StaticAccess.BulkheadsModel.ProjectFDHAC.UnSelectedBulkheads.CreateCopy();

                foreach (int frame in midBulkhaeds)
                {

                    Bulkhead bulkhead = bulkheads.FirstOrDefault(p => p.Frame.Value == frame);
                    if (bulkhead != null)
                    {
                        bulkHeads.Add(frame);
                    }
                }
            }

            return bulkHeads;
        }
    }
}
