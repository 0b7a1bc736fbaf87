/*
 * Builds a new tank compartment for a cargo hold and appends it to a compartment model's
 * collection. Defaults are set first. When the hold has a bulkhead configuration, the name,
 * configuration ID and possibly a water-ballast type are then derived from the hold and the ship
 * type, which is read from the container-resolved Root, and AssignBulkhead links the bulkhead. A
 * paired compartment in a second model can then supply content values before the new entry is
 * added.
 */
using Csrs.Common;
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
        /// comp receives the new entry, while compInfo is only searched for a paired compartment.
        /// An i of 0 or 1 picks one half of a "(P&amp;S)" name, and -1 keeps the hold name as it
        /// is. cargoid is stored only when the hold's configuration is nonzero.
        /// </summary>
        private static void AddNewDHOTCompartment(CompartmentInformationModel comp, CargoHold bulkhead, CompartmentInformationModel compInfo, BulkheadInformationModel bhdInfo, int cargoid, int i)
        {
            CompartmentInformation OtherCompartment;
            var newComp = new CompartmentInformation(comp);

            // IDs start at 2 for an empty collection and otherwise go 10 above the current
            // maximum, so existing IDs 2 and 12 give 22.
            newComp.CompartmentID.Value = comp.CompInfoColl.Count() == 0 ? 2 : comp.CompInfoColl.Max(p => p.CompartmentID.Value) + 10;
            newComp.ContentTypebyComp = new ObservableCollection<KeyValuePair<ContentType, string>>();
            newComp.CompartmentInputType.Value = EnumInputType.Numeric;
            newComp.CompartmentType.Value = CompartmentType.Tank;
            newComp.ContentType.Value = ContentType.LRTank;
            newComp.BWEMethod.Value = BWEMethodType.F;
            newComp.Gap.Value = 25.0;
            newComp.AreaMidship.InputType = EnumInputType.Calculated;
            newComp.Contenttype.InputType = EnumInputType.Numeric;
            newComp.AreaMidship.Value = 25.0;
            newComp.Density.Value = 1.025;
            newComp.ZTop.Value = 0.9;

            // Set only when the hold's cargo ID matches the fore bulkhead looked up below, which
            // switches the type to water ballast.
            bool isFore_Aft = false;
            newComp.FilledHeight.Value = 0.0;
            newComp.CompartmentTankType.Value = CompartmentTankType.P;
            newComp.Compartmenttype.Value = Compartmenttype.DryCargoEsp;
            if (bulkhead.BulkheadConfiguration.Value != 0)
            {
                newComp.BulkheadConfigurationId.Value = cargoid;
                newComp.BulkheadConfigurationId.InputType = EnumInputType.Selection;
                if (i != -1)
                {
                    // For example, "Hold 3 (P&S)" becomes "Hold 3 (P)" for i 0 and "Hold 3 (S)"
                    // for i 1. Names without "(P&S)", or any other i, stay unchanged.
                    newComp.CompartmentName.Value = (bulkhead.CargoName.Value.Contains("(P&S)") && i == 0) ? bulkhead.CargoName.Value.Replace("&S", string.Empty) : (bulkhead.CargoName.Value.Contains("(P&S)") && i == 1) ? bulkhead.CargoName.Value.Replace("P&", string.Empty) : bulkhead.CargoName.Value;
                }
                else
                {
                    newComp.CompartmentName.Value = bulkhead.CargoName.Value;
                }
                // For GT ships the fore bulkhead is the first BHDInfoColl entry typed fore; with
                // none, the flag stays false.
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == ShipType.GT)
                {
                    var data = bhdInfo.BHDInfoColl.FirstOrDefault(p => p.TypeOfBulkHead.Value == BulkHeadType.fore);
                    if (data != null)
                    {
                        if (bulkhead.CargoID.Value == data.BulkHeadID.Value)
                        {
                            isFore_Aft = true;
                        }
                    }
                }

                // DHOT ships use BhdDHOTInfoColl when it exists. When it is null, the bulkhead at
                // index 2 of the Root frame table is used instead, taken from the single-skin
                // collection or, for other hulls, from the centre-tank collection.
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == ShipType.DHOT)
                {
                    if (bhdInfo.BhdDHOTInfoColl != null)
                    {
                        var data = bhdInfo.BhdDHOTInfoColl.FirstOrDefault(p => p.TypeOfBulkHead.Value == BulkHeadType.fore);
                        if (data != null)
                        {
                            if (bulkhead.CargoID.Value == data.BulkHeadID.Value)
                            {
                                isFore_Aft = true;
                            }
                        }
                    }
                    else
                    {
                        if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetHullType() == HullType.SingleSkin)
                        {
                            var data = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel.BHDInfo.BHCollection[2];
                            if (data != null)
                            {
                                if (bulkhead.CargoID.Value == data.BulkheadID.Value)
                                {
                                    isFore_Aft = true;
                                }
                            }
                        }
                        else
                        {
                            var data = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel.BHDDHOTInfo.CentreTank.BHCollection[2];
                            if (data != null)
                            {
                                if (bulkhead.CargoID.Value == data.BulkheadID.Value)
                                {
                                    isFore_Aft = true;
                                }
                            }
                        }
                    }
                }

                if (isFore_Aft == true)
                {
                    newComp.Compartmenttype.Value = Compartmenttype.WaterBalast;
                }
            }

            // AssignBulkhead runs only after the name and cargo type are set.
            if (bulkhead.BulkheadConfiguration.Value != 0)
            {
                AssignBulkhead(newComp, bulkhead);
            }

            // With no counterpart found, the defaults above stay and Contenttype is not set here.
            OtherCompartment = compInfo.CompInfoColl.FirstOrDefault(p => IsSameCompartmentPair(p, newComp));
            if (OtherCompartment != null)
            {
                // Content type, density and area are copied only when comp has no compartment
                // named like the counterpart. Otherwise the new entry keeps the defaults.
                if (!comp.CompInfoColl.Any(p => HasSameCompartmentName(p, OtherCompartment)))
                {
                    newComp.ContentType.Value = OtherCompartment.ContentType.Value;
                    newComp.Density.Value = OtherCompartment.Density.Value;
                    newComp.AreaMidship.Value = OtherCompartment.AreaMidship.Value;
                }
                // Contenttype follows the counterpart even when nothing was copied: Empty for
                // ContentType.None and Filled for any other value.
                if (OtherCompartment.ContentType.Value == ContentType.None)
                {
                    newComp.Contenttype.Value = Contenttype.Empty;
                }
                else
                {
                    newComp.Contenttype.Value = Contenttype.Filled;
                }
            }
            ((Collection<CompartmentInformation>)comp.CompInfoColl).Add(newComp);
            // The input type becomes Selection only after the compartment has been added to the
            // collection.
            newComp.Compartmenttype.InputType = EnumInputType.Selection;
        }
    }
}
