using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Csrs.Stage2.Common;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Media3D;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Adds one tank compartment for a bulkhead to comp and defaults it to dry cargo. Only a
        /// nonzero BulkheadConfiguration gets a name, a configuration id and the forward-bulkhead
        /// ballast check. A value of -1 for i keeps the bulkhead name as it is, 0 means port and 1
        /// means starboard.
        /// </summary>
        private static void AddNewDHOTCompartment(CompartmentInformationModel comp, CargoHold bulkhead, CompartmentInformationModel compInfo, BulkheadInformationModel bhdInfo, int cargoid, int i)
        {
            CompartmentInformation OtherCompartment;
            var newComp = new CompartmentInformation(comp);

            newComp.Guid = Guid.NewGuid();
            newComp.ProxyX.Compartment = newComp;
            // The first compartment gets id 2. After that the id steps 10 past the current
            // highest, so existing ids 2 and 12 give 22. Gaps in the numbering are never reused.
            newComp.Compartmentid.Value = comp.CompartmentInformation.Count() == 0 ? 2 : comp.CompartmentInformation.Max(p => p.Compartmentid.Value) + 10;
            newComp.SelectedContentTypes = new ObservableCollection<KeyValuePair<ContentType, string>>();
            newComp.Boundaries.SelectedInputMethod = EnumInputType.Numeric;
            newComp.CompartmentType.Value = CompartmentType.Tank;
            newComp.ContentType.Value = ContentType.LRTank;
            newComp.BWEMethodType.Value = BWEMethodType.F;
            newComp.Gap.Value = 25.0;
            newComp.AreaMidship.SelectedInputMethod = EnumInputType.Calculated;
            newComp.Content.SelectedInputMethod = EnumInputType.Numeric;
            newComp.AreaMidship.Value = 25.0;
            newComp.Density.Value = 1.025;
            newComp.HeightOfCargoTankTop.Value = 0.9;

            bool isFore_Aft = false;
            newComp.FilledHeight.Value = 0.0;
            newComp.TankType.Value = CompartmentTankType.P;
            newComp.CargoType.Value = Compartmenttype.DryCargoEsp;
            if (bulkhead.BulkheadConfiguration.Value != 0)
            {
                newComp.BulkheadConfigurationId.Value = cargoid;
                newComp.BulkheadConfigurationId.SelectedInputMethod = EnumInputType.Selection;
                if (i != -1)
                {
                    // A "(P&S)" name is split by side. With i 0, "X (P&S)" becomes "X (P)". With i
                    // 1 it becomes "X (S)". Any other name, or any other i, keeps the full
                    // bulkhead name.
                    newComp.Name = (bulkhead.BulkheadName.Value.Contains("(P&S)") && i == 0) ? bulkhead.BulkheadName.Value.Replace("&S", string.Empty) : (bulkhead.BulkheadName.Value.Contains("(P&S)") && i == 1) ? bulkhead.BulkheadName.Value.Replace("P&", string.Empty) : bulkhead.BulkheadName.Value;
                }
                else
                {
                    newComp.Name = bulkhead.BulkheadName.Value;
                }
                if (CurrentActiveExtent.ShipType == ShipType.GT)
                {
                    // On GT ships, the compartment counts as forward only when this bulkhead
                    // matches the first entry in BulkheadInformation typed fore.
                    var data = bhdInfo.BulkheadInformation.FirstOrDefault(p => p.Bhdinformation.BulkHeadType == BulkHeadType.fore);
                    if (data != null)
                    {
                        if (bulkhead.BulkheadId.Value.Value == data.Bhd.Value)
                        {
                            isFore_Aft = true;
                        }
                    }
                }

                if (CurrentActiveExtent.ShipType == ShipType.DHOT)
                {
                    // DHOT ships use the DHOT bulkhead list when there is one. Otherwise they use
                    // index 2 of the hull's own cargo-hold bulkheads, and which hull is used
                    // depends on ShipSide.
                    if (bhdInfo.BHDInformationDHOT != null)
                    {
                        var data = bhdInfo.BHDInformationDHOT.FirstOrDefault(p => p.BhdInformation.BulkHeadType == BulkHeadType.fore);
                        if (data != null)
                        {
                            if (bulkhead.BulkheadId.Value.Value == data.BhdId.Value)
                            {
                                isFore_Aft = true;
                            }
                        }
                    }
                    else
                    {
                        if (ActiveShipInfo.Extent.ShipSide == HullType.SingleSkin)
                        {
                            // Index 2 is read directly, so this needs at least three bulkheads in
                            // the list.
                            var data = ActiveModelData.SingleHullCargoHold.Bulkheads[2];
                            if (data != null)
                            {
                                if (bulkhead.BulkheadId.Value.Value == data.BulkheadId.Value)
                                {
                                    isFore_Aft = true;
                                }
                            }
                        }
                        else
                        {
                            var data = ActiveModelData.DoubleHull.CargoHold.Bulkheads[2];
                            if (data != null)
                            {
                                if (bulkhead.BulkheadId.Value.Value == data.BulkheadId.Value)
                                {
                                    isFore_Aft = true;
                                }
                            }
                        }
                    }
                }

                // A compartment at the forward bulkhead becomes water ballast instead of dry
                // cargo.
                if (isFore_Aft == true)
                {
                    newComp.CargoType.Value = Compartmenttype.WaterBalast;
                }
            }

            // Defaults are applied after the name and cargo type are set. AssignBulkhead runs only
            // after the defaults, so its values are not overwritten by them.
            UpdateCompartmentDefaults(newComp);
            if (bulkhead.BulkheadConfiguration.Value != 0)
            {
                AssignBulkhead(newComp, bulkhead);
            }

            // The paired compartment comes from compInfo and not from comp.
            OtherCompartment = compInfo.CompartmentInformation.FirstOrDefault(p => IsSameCompartmentPair(p, newComp));
            if (OtherCompartment != null)
            {
                // Content name, density and area are copied only when comp has no compartment with
                // the pair's name yet. The Content flag is set whenever a pair exists.
                if (!comp.CompartmentInformation.Any(p => HasSameCompartmentName(p, OtherCompartment)))
                {
                    newComp.ContentName.Value = OtherCompartment.ContentName.Value;
                    newComp.Density.Value = OtherCompartment.Density.Value;
                    newComp.AreaMidship.Value = OtherCompartment.AreaMidship.Value;
                }
                if (OtherCompartment.ContentType.Value == ContentType.None)
                {
                    newComp.Content.Value = Contenttype.Empty;
                }
                else
                {
                    newComp.Content.Value = Contenttype.Filled;
                }
            }
            ((Collection<CompartmentInformation>)comp.CompartmentInformation).Add(newComp);
            // The proxy location is set only after newComp has been added to comp.
            newComp.ProxyX.Location = newComp.XLocation;
            newComp.CargoType.SelectedInputMethod = EnumInputType.Selection;
        }
    }
}
