/*
 * Keeps the shared tank and shape definition stores in step with model edits, working on the
 * TankDetectionModel.Instance and ShapeDefinitionModel singletons rather than on state of its own.
 * Tank boundary elements are rebuilt from an intact-to-damage extent map, a model's tanks are
 * listed in the order of its FE model compartments, and single tanks are removed by model and tank
 * ID. New shape definitions are numbered from the highest existing ID. A null singleton makes each
 * method return early instead of throwing.
 */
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
        /// <summary>
        /// When lstBE is given, the tank's boundary elements are cleared and rebuilt with one
        /// element per entry: the key becomes the intact extent, the value the damage extent, and
        /// the extent reduction is 0. For example, {4: 2, 7: 3} yields two elements and
        /// NoOfElements 2. An empty map leaves no elements and NoOfElements 0, while a null map
        /// leaves the tank unchanged.
        /// </summary>
        public static void UpdateLocalTankDetection(int iModelID, int iCompID, TankDefinition _tank, Dictionary<int, int> lstBE = null)
        {
            TankDetectionModel _tankDetectionModel = TankDetectionModel.Instance;
            if (_tankDetectionModel == null || _tankDetectionModel.TankDefinitions == null)
                return;

            if (_tank != null)
            {
                if (lstBE != null)
                {
                    _tank.BoundaryElementsList.Clear();
                    foreach (var boude in lstBE)
                    {
                        BoundaryElements bEItem = new BoundaryElements();
                        bEItem.IntactExtent.Value = boude.Key;
                        bEItem.DamageExtent.Value = boude.Value;
                        bEItem.ExtentReduction.Value = 0;
                        _tank.BoundaryElementsList.Add(bEItem);
                    }
                    _tank.NoOfElements.Value = lstBE.Count();
                }
            }
        }

        /// <summary>
        /// Returns an empty list when there is no tank store. Otherwise it holds every tank with
        /// this ModelId in stored order, then the inner-boundary tanks in FE compartment order,
        /// then the other non-outer-boundary tanks in FE compartment order. Without an FE model
        /// only the stored-order part is filled.
        /// </summary>
        public static ObservableCollectionExtention<TankDefinition> PopulateOrderedTanks(int ActiveModelID)
        {
            // Sort ranks by compartment tank type, with inner boundary first and ANY last.
            Dictionary<CompartmentTankType, int> _order = new Dictionary<CompartmentTankType, int>
            {
                {CompartmentTankType.INNERBOUNDARY,1},
                {CompartmentTankType.ONEROW,2},
                {CompartmentTankType.ANY,3}
            };

            ObservableCollectionExtention<TankDefinition> FilteredTankList = new ObservableCollectionExtention<TankDefinition>();
            var tankList = TankDetectionModel.Instance;
            if (tankList == null)
                return FilteredTankList;
            FilteredTankList.AddRange(tankList.TankDefinitions.Where(p => p.ModelId == ActiveModelID));
            var Oneroworuser = tankList.TankDefinitions
                               .OrderBy(p => _order[p.CompartmentTankType])
                               .ThenBy(item => Compartmenttype.Other)
                               .Where(p => p.ModelId == ActiveModelID && p.CompartmentTankType != CompartmentTankType.OUTERBOUNDARY);

            if (Oneroworuser == null)
                return FilteredTankList;
            // The compartments of the FE model, in the order the model holds them.
            FEDataModel feModel = GetFEDataModel(ActiveModelID);
            // Each compartment ID is resolved to its details. IDs that resolve to null are
            // dropped, so no tank is added for them.
            var compartments = feModel == null ? new List<CompartmentInformation>()
                : feModel.CompartmentIds.Select(GetLongMemberInformation).Where(c => c != null).ToList();

            var innerboundarys = from p in compartments
                                 where p.CompartmentTankType.Value == CompartmentTankType.INNERBOUNDARY
                                 select p;

            IEnumerable<TankDefinition> inboundu = from p in Oneroworuser
                                                   where p.CompartmentTankType == CompartmentTankType.INNERBOUNDARY
                                                   select p;

            if (inboundu != null && inboundu.Count() > 0 && innerboundarys != null && innerboundarys.Count() > 0)
            {
                foreach (var itemComp in innerboundarys)
                {
                    // Tanks are matched by compartment ID. If several inner-boundary tanks share
                    // one ID, only the first is added, and compartments without a tank are
                    // skipped.
                    TankDefinition item = inboundu.FirstOrDefault(p => p.CompId == itemComp.CompartmentID.Value);
                    if (item != null)
                        FilteredTankList.Add(item);
                }
            }
            // The remaining tanks follow in FE compartment order, so a tank is added only when its
            // compartment is in the FE model.
            var cOmpartmentsother = from p in compartments
                                    where p.CompartmentTankType.Value != CompartmentTankType.INNERBOUNDARY
                                    select p;
            if (cOmpartmentsother != null && cOmpartmentsother.Count() > 0)
            {
                foreach (var itemComp in cOmpartmentsother)
                {
                    // Oneroworuser still contains the inner-boundary tanks. One of them is picked
                    // here only when a compartment not typed as inner boundary has the same
                    // CompId.
                    TankDefinition item = Oneroworuser.FirstOrDefault(p => p.CompId == itemComp.CompartmentID.Value);
                    if (item != null)
                        FilteredTankList.Add(item);
                }
            }
            return FilteredTankList;
        }

        /// <summary>
        /// A zero in either ID counts as unset, and nothing is removed. Only the first tank
        /// matching both the model ID and the tank ID is removed, so a duplicate entry would
        /// remain.
        /// </summary>
        public static void RemoveTank(int iModelID, int iTankID)
        {
            const int unsetId = 0;
            if (iModelID == unsetId || iTankID == unsetId)
                return;

            TankDetectionModel _tankDetectionModel = TankDetectionModel.Instance;
            if (_tankDetectionModel == null || _tankDetectionModel.TankDefinitions == null || _tankDetectionModel.TankDefinitions.Count == 0)
                return;

            TankDefinition tankDefinition = _tankDetectionModel.TankDefinitions.FirstOrDefault(p => p.ModelId == iModelID && p.TankID == iTankID);
            if (tankDefinition == null)
                return;
            _tankDetectionModel.TankDefinitions.Remove(tankDefinition);
        }
        #region CREATION
        public static void CreateShapeDefinition()
        {
            var shapeDefinitionModel = ShapeDefinitionModel.GetInstance();
            if (shapeDefinitionModel == null)
                return;
            var item = new ShapeDefinition();
            // Numbers continue from the highest existing ID instead of the count, so gaps are
            // kept. For example IDs 1, 2 and 5 give 6, and an empty list gives 1.
            item.ID = (shapeDefinitionModel.ShapeDefinitions.Count == 0 ? 1 : shapeDefinitionModel.ShapeDefinitions.Max(p => p.ID) + 1);
            // Only the ID is set here. Every other value is whatever the ShapeDefinition
            // constructor assigns.
            shapeDefinitionModel.ShapeDefinitions.Add(item);
        }
        #endregion
    }
}
