/*
 * Rebuilds the explanation tree of asset nodes for one load set. It clears the intermediate load
 * set's existing nodes, adds the material strength nodes and hands geometry to
 * SetGeometricDataSetEpp. It then hangs internal and external pressure sources under their
 * lower-pressure nodes, and finally hangs those pressures under the internal lower reference
 * pressure. Pressure children are attached only while the parent pressure has no value. Any
 * exception is logged and swallowed, so the tree can be left partly built.
 */
using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;


namespace Csrs.RuleEngine
{
    public partial class LoadSetEppCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        private void PressureTree(IntermediateLoadSet _intermediateLoadset, LoadSet loadSet, HullGirderLoads hgloads)
        {
            try
            {
                // The material model is resolved from hull, then project, and is used here only
                // for the R_eH node of certain loading conditions.
                MaterialModel mm = GetMaterialModelURI(GetProject(GetHull(loadSet)));

                // Clearing first stops a repeated call from adding the same nodes twice; when
                // AssetNodes is null, nothing is cleared.
                if (_intermediateLoadset.AssetNodes != null)
                {
                    //clearing pressure treenodes for reinitialization
                    _intermediateLoadset.AssetNodes.Clear();
                }

                //  Calculate Fy/k.
                _intermediateLoadset.AddAssetNode(_intermediateLoadset.FyByK, "1-6-4/Table 1", "");
                // Fy and k are listed beside Fy/k so the ratio's inputs show in the tree under the
                // same rule reference.
                _intermediateLoadset.AddAssetNode(_intermediateLoadset.Fy, "1-6-4/Table 1", "");
                _intermediateLoadset.AddAssetNode(_intermediateLoadset.k, "1-6-4/Table 1", "");

                //Setting tree nodes for r,T,refl,l1,l2,maxhookloading and diag tension or comp
                SetGeometricDataSetEpp(_intermediateLoadset, loadSet, hgloads);

                //Setting the yield stress from material model
                _intermediateLoadset.AddAssetNode(_intermediateLoadset.YieldStress, "1-6-2/1.1.1", "");

                // R_eH is added only for the HO, DG, BT and BD loading conditions; all other
                // conditions get no R_eH node.
                if (loadSet.LoadCondition == EnumLoadingCondition.HO || loadSet.LoadCondition == EnumLoadingCondition.DG || loadSet.LoadCondition == EnumLoadingCondition.BT || loadSet.LoadCondition == EnumLoadingCondition.BD)
                {
                    _intermediateLoadset.AddAssetNode(new AssetNode(mm.ReH(), "Specified minimum yield stress for plate, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                }

                //only flooded
                if (loadSet.FloodingId != InternalPressureType.NULL && _intermediateLoadset.LoadSet.IntLowerPressure.Value == null)
                {
                    // The net internal load is attached only when the incoming load set has a
                    // value. Its value, description and unit are then copied from loadSet into the
                    // intermediate load set's own NetInternalLoad.
                    if (loadSet.NetInternalLoad.Value != null)
                    {
                        _intermediateLoadset.LoadSet.IntLowerPressure.AddAssetNode(_intermediateLoadset.LoadSet.NetInternalLoad, "", "");
                        _intermediateLoadset.LoadSet.NetInternalLoad.Value = loadSet.NetInternalLoad.Value;
                        _intermediateLoadset.LoadSet.NetInternalLoad.Description = loadSet.NetInternalLoad.Description;
                        _intermediateLoadset.LoadSet.NetInternalLoad.Unit = loadSet.NetInternalLoad.Unit;
                    }
                    // This test checks the load set Id, not LoadCondition as above, so grid
                    // spacing is attached when a cargo load is set or the Id is DG, HO, BT or BD.
                    if (loadSet.CargoLoad != LoadType.NULL || loadSet.Id == EnumLoadSetId.DG || loadSet.Id == EnumLoadSetId.HO || loadSet.Id == EnumLoadSetId.BT || loadSet.Id == EnumLoadSetId.BD)
                    {
                        if (loadSet.GeneralGridSpace.Value != null)
                        {
                            _intermediateLoadset.LoadSet.IntLowerPressure.AddAssetNode(_intermediateLoadset.LoadSet.GeneralGridSpace, "", "");
                            _intermediateLoadset.LoadSet.GeneralGridSpace.Value = loadSet.GeneralGridSpace.Value;
                            _intermediateLoadset.LoadSet.GeneralGridSpace.Description = loadSet.GeneralGridSpace.Description;
                            _intermediateLoadset.LoadSet.GeneralGridSpace.Unit = loadSet.GeneralGridSpace.Unit;
                        }
                    }
                }

                if (loadSet.ExternalLoad != ExternalPressureType.NULL)
                {
                    // The unit is copied even when ExtLowerPressure already has a value and no
                    // children are added below.
                    _intermediateLoadset.LoadSet.ExtLowerPressure.Unit = loadSet.ExtLowerPressure.Unit;
                    if (_intermediateLoadset.LoadSet.ExtLowerPressure.Value == null)
                    {
                        if (loadSet.SeaLoad.Value != null)
                        {
                            _intermediateLoadset.LoadSet.ExtLowerPressure.AddAssetNode(_intermediateLoadset.LoadSet.SeaLoad, "", "");
                            _intermediateLoadset.LoadSet.SeaLoad.Value = loadSet.SeaLoad.Value;
                            _intermediateLoadset.LoadSet.SeaLoad.Description = loadSet.SeaLoad.Description;
                            _intermediateLoadset.LoadSet.SeaLoad.Unit = loadSet.SeaLoad.Unit;
                        }
                        // The wall sea load is added only when a cargo load type is set, so an
                        // external-only load set gets just the sea load.
                        if (loadSet.CargoLoad != LoadType.NULL)
                        {
                            if (loadSet.WallSeaLoad.Value != null)
                            {
                                _intermediateLoadset.LoadSet.ExtLowerPressure.AddAssetNode(_intermediateLoadset.LoadSet.WallSeaLoad, "1-4-5/1.1", "");
                                _intermediateLoadset.LoadSet.WallSeaLoad.Value = loadSet.WallSeaLoad.Value;
                                _intermediateLoadset.LoadSet.WallSeaLoad.Description = loadSet.WallSeaLoad.Description;
                                _intermediateLoadset.LoadSet.WallSeaLoad.Unit = loadSet.WallSeaLoad.Unit;
                            }
                        }
                    }
                }

                //Internal lower ref pressure
                if (_intermediateLoadset.LoadSet.ConstRef_PresLowerInt.Value == null)
                {
                    // Both the internal and the external lower pressures can be attached, so the
                    // reference node may get two children. Each is attached only when it holds a
                    // value.
                    if (loadSet.FloodingId != InternalPressureType.NULL && _intermediateLoadset.LoadSet.IntLowerPressure.Value != null)
                    {
                        _intermediateLoadset.LoadSet.ConstRef_PresLowerInt.AddAssetNode(_intermediateLoadset.LoadSet.IntLowerPressure, "1-4-7/Table 1", "");
                    }
                    if (loadSet.ExternalLoad != ExternalPressureType.NULL && _intermediateLoadset.LoadSet.ExtLowerPressure.Value != null)
                    {
                        _intermediateLoadset.LoadSet.ConstRef_PresLowerInt.AddAssetNode(_intermediateLoadset.LoadSet.ExtLowerPressure, "1-4-7/Table 1", "");
                    }
                }

            }
            catch (Exception ex)
            {
                // The method still returns normally after this, so callers cannot tell a complete
                // tree from a partial one.
                LogError("EPP - Pressure tree nodes formation error", ex, EnumCategory.System, EnumPriority.High);
            }
        }
    }
}
