using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Windows;
using System.Xml.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        public static void UpdateLocalTankDetection(int iModelID, int iCompID, TankDefinition _tank, Dictionary<int, int> lstBE = null)
        {
            TankDetectionModel _tankDetectionModel = ModelEntityLocator.TankDetectionModel;
            FEDataModel fEDataModel = ModelEntityLocator.FEModel(iModelID);
            if (_tankDetectionModel == null || _tankDetectionModel.TankDetection == null)
                return;

            if (_tank != null)
            {
                // Each boundary property is dereferenced here, so a tank whose MinBoundary,
                // MaxBoundaryAft or MaxBoundaryFwd is null throws before any field is changed.
                UpdateBoundariesToPanel(_tank.MinBoundary, _tank.MinBoundary.Boundary);
                UpdateBoundariesToPanel(_tank.MaxBoundaryAft, _tank.MaxBoundaryAft.Boundary);
                UpdateBoundariesToPanel(_tank.MaxBoundaryFwd, _tank.MaxBoundaryFwd.Boundary);
                // These self-assignments run each property setter again with its current value, so
                // any logic in the setters runs without changing the stored data.
                _tank.Coating = _tank.Coating;
                _tank.CorrosionAllowance = _tank.CorrosionAllowance;
                _tank.Density = _tank.Density;
                _tank.StructTankClassification = _tank.StructTankClassification;
                _tank.UsageIndex = _tank.UsageIndex;
                // The three main boundaries are pushed to the panel a second time, after the
                // cargo-related setters have run.
                UpdateBoundariesToPanel(_tank.MaxBoundaryAft, _tank.MaxBoundaryAft.Boundary);
                UpdateBoundariesToPanel(_tank.MaxBoundaryFwd, _tank.MaxBoundaryFwd.Boundary);
                UpdateBoundariesToPanel(_tank.MinBoundary, _tank.MinBoundary.Boundary);
                // The tank is flagged as modified and no longer new, so it is handled as an
                // existing tank from here on.
                _tank.IsModified = true;
                _tank.IsNewTank = false;
                // A null lstBE leaves the current boundary elements unchanged. An empty dictionary
                // clears them and sets NoOfElements to 0.
                if (lstBE != null)
                {
                    _tank.BoundaryElementsList.Clear();
                    // Each entry becomes one element, with the key as intact extent, the value as
                    // damage extent and no extent reduction. For example {3:1, 5:2} gives two
                    // elements and NoOfElements 2.
                    foreach (var boude in lstBE)
                    {
                        BoundaryElements bEItem = ModelEntityLocator.BoundaryElements();
                        bEItem.IntactExtent.Value = boude.Key;
                        bEItem.DamageExtent.Value = boude.Value;
                        bEItem.ExtentReduction.Value = 0;
                        _tank.BoundaryElementsList.Add(bEItem);
                    }
                    _tank.NoOfElements.Value = lstBE.Count();
                }
                // The cargo property is rebuilt from iCompID every time, which replaces any cargo
                // property the tank held before.
                _tank.CargoPropertyParent = ModelEntityLocator.CargoPropertyDefinition(iCompID, FunctionManager.GetIndexItemFrom(MasterHelper.CargoPropertyDefinitionList(ModelEntityLocator.CargoPropertyDefinitionModel())));
                UpdateBoundariesToPanel(_tank.CompartmentContent, _tank.CompartmentContent.Boundary);
                UpdateBoundariesToPanel(_tank.AftContent, _tank.AftContent.Boundary);
                UpdateBoundariesToPanel(_tank.FwdContent, _tank.FwdContent.Boundary);
                UpdateBoundariesToPanel(_tank.AftConstraint, _tank.AftConstraint.Boundary);
                UpdateBoundariesToPanel(_tank.FwdConstraint, _tank.FwdConstraint.Boundary);
                UpdateBoundariesToPanel(_tank.ShellDefinition, _tank.ShellDefinition.Boundary);
                UpdateBoundariesToPanel(_tank.StiffenerCourse, _tank.StiffenerCourse.Boundary);
                UpdateBoundariesToPanel(_tank.AftExclusion, _tank.AftExclusion.Boundary);
                UpdateBoundariesToPanel(_tank.FwdExclusion, _tank.FwdExclusion.Boundary);
                UpdateBoundariesToPanel(_tank.CompartmentExclusion, _tank.CompartmentExclusion.Boundary);
                UpdateBoundariesToPanel(_tank.DeckDefinition, _tank.DeckDefinition.Boundary);
                UpdateBoundariesToPanel(_tank.BottomDefinition, _tank.BottomDefinition.Boundary);
                // Self-assignment that runs the constraint type setters again after the constraint
                // boundaries above have been pushed.
                _tank.AftConstraintType = _tank.AftConstraintType;
                _tank.FwdConstraintType = _tank.FwdConstraintType;
            }
        }

        public static ObservableCollectionExtention<TankDefinition> PopulateOrderedTanks(int ActiveModelID)
        {
            // Ranks compartment types for sorting. Any type that is not in this map throws
            // KeyNotFoundException inside OrderBy once the query is enumerated.
            Dictionary<CompartmentTankType, int> _order = new Dictionary<CompartmentTankType, int>
            {
                {CompartmentTankType.INNERBOUNDARY,1},
                {CompartmentTankType.ONEROW,2},
                {CompartmentTankType.ANY,3}
            };

            ObservableCollectionExtention<TankDefinition> FilteredTankList = new ObservableCollectionExtention<TankDefinition>();
            var tankList = ModelEntityLocator.TankDetectionModel;
            if (tankList == null)
                return FilteredTankList;
            // The list begins with every tank of the model, and the ordered tanks are appended to
            // it further down.
            FilteredTankList.AddRange(tankList.TankDetection.Where(p => p.ModelId == ActiveModelID));
            if (FilteredTankList.Count > 0)
            {
                // Only the reference grids of the first tank in the list are set to PARENT input.
                foreach (var item in FilteredTankList.First().ReferenceGridList)
                {
                    item.MinMatchingElements.InputType = EnumInputType.PARENT;
                    item.MaxMatchingElementsFwd.InputType = EnumInputType.PARENT;
                    item.MaxMatchingElementsAft.InputType = EnumInputType.PARENT;
                }
            }
            // This query is lazy. It runs again on every enumeration below, including Count and
            // FirstOrDefault, and OUTERBOUNDARY tanks are left out.
            var Oneroworuser = tankList.TankDetection
                               .OrderBy(p => _order[p.CompartmentInfo.Parameters.CompartmentType])
                               .ThenBy(item => Compartmenttype.Other)
                               .Where(p => p.ModelId == ActiveModelID && p.CompartmentInfo.Parameters.CompartmentType != CompartmentTankType.OUTERBOUNDARY);

            if (Oneroworuser == null)
                return FilteredTankList;
            // For every tank that is not an outer boundary, the forward and aft max matching
            // elements are set to no input, replacing any PARENT set above.
            foreach (var itemTank in Oneroworuser)
            {
                foreach (var item in itemTank.ReferenceGridList)
                {
                    item.MaxMatchingElementsFwd.InputType = EnumInputType.NONE;
                    item.MaxMatchingElementsAft.InputType = EnumInputType.NONE;
                }
            }

            // Inner boundary tanks are added in the order their compartments appear in the FE
            // model, matched on name and sequence index.
            var innerboundarys = from p in FEDataHolder.FEDataModel.Compartments
                                 where p.Parameters.CompartmentType == CompartmentTankType.INNERBOUNDARY
                                 select p;

            IEnumerable<TankDefinition> inboundu = from p in Oneroworuser
                                                   where p.CompartmentInfo.Parameters.CompartmentType == CompartmentTankType.INNERBOUNDARY
                                                   select p;

            if (inboundu != null && inboundu.Count() > 0 && innerboundarys != null && innerboundarys.Count() > 0)
            {
                foreach (var itemComp in innerboundarys)
                {
                    TankDefinition item = inboundu.FirstOrDefault(p => p.Name == itemComp.Name && p.SequenceIndex == itemComp.SequenceIndex);
                    if (item != null)
                        FilteredTankList.Add(item);
                }
            }
            // The remaining tanks follow in FE compartment order, so a tank is added only when a
            // compartment in the FE model has the same name and sequence index.
            var cOmpartmentsother = from p in FEDataHolder.FEDataModel.Compartments
                                    where p.Parameters.CompartmentType != CompartmentTankType.INNERBOUNDARY
                                    select p;
            if (cOmpartmentsother != null && cOmpartmentsother.Count() > 0)
            {
                foreach (var itemComp in cOmpartmentsother)
                {
                    TankDefinition item = Oneroworuser.FirstOrDefault(p => p.Name == itemComp.Name && p.SequenceIndex == itemComp.SequenceIndex);
                    if (item != null)
                        FilteredTankList.Add(item);
                }
            }
            return FilteredTankList;
        }

        public static void RemoveTank(int iModelID, int iTankID)
        {
            // Zero is the "not set" id for both model and tank, so nothing is removed.
            const int c = 0;
            if (iModelID == c || iTankID == c)
                return;

            TankDetectionModel _tankDetectionModel = ModelEntityLocator.TankDetectionModel;
            if (_tankDetectionModel == null || _tankDetectionModel.TankDetection == null || _tankDetectionModel.TankDetection.Count == 0)
                return;

            TankDefinition tankDefinition = _tankDetectionModel.TankDetection.FirstOrDefault(p => p.ModelId == iModelID && p.ID == iTankID);
            if (tankDefinition == null)
                return;
            // Node references and boundaries are taken off the panel before the tank leaves the
            // collection, while the tank can still be reached.
            UpdateNodeReferencesFromPanel(tankDefinition);
            UpdateBoundariesFromPanel(tankDefinition);
            _tankDetectionModel.TankDetection.Remove(tankDefinition);
        }
        #region CREATION
        public static void CreateShapeDefinition()
        {
            var shapeDefinitionModel = ModelEntityLocator.ShapeDefinitionModel();
            if (shapeDefinitionModel == null)
                return;
            // A model without a list gets the default shapes first, so the numbering below
            // continues after them.
            if (shapeDefinitionModel.ListItems == null)
            {
                shapeDefinitionModel.ListItems = FunctionManager.GetDefaultListItemShapes();
            }
            var item = ModelEntityLocator.ShapeDefinition();
            item.Header.GuidKey = Guid.NewGuid();
            // Numbers continue from the highest existing No instead of the count, so gaps are
            // kept. For example Nos 1, 2 and 5 give 6, and an empty list gives 1.
            item.No = (shapeDefinitionModel.ListItems.Count == 0 ? 1 : shapeDefinitionModel.ListItems.Max(p => p.No) + 1);
            // Node references are linked to the panel before the item is added to the list.
            UpdateNodeReferencesToPanel(item);
            shapeDefinitionModel.ListItems.Add(item);
        }
        #endregion
    }
}
