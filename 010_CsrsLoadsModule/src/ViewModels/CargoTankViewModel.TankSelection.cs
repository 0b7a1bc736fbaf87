/*
 * Maps grid row selections onto cargo holds in the bulkhead model, then passes the first hold's
 * frame and maximum values to a ship-type-specific row-selection handler on the shared
 * s_nonRuleCalculationsViewModel and refreshes its bulkhead parameters. Other methods copy
 * non-prismatic flags from rule definitions into additional holds when tab index 1 is selected,
 * and resolve resource providers from the Unity container for localized text. Delete requests go
 * to CheckRowDelete. For ProductLPG ships, broken rules on unchecked tanks are cleared while a
 * validation flag is raised.
 */
namespace Csrs.LoadsModule.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.Interfaces;
    using Csrs.DataModel.Entities;
    using Csrs.Stage2.Common;
    using Infragistics.Documents.Excel;
    using Microsoft.Practices.Prism.Mvvm;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Cargo Tank ViewModel
    /// </summary>
    public partial class CargoTankViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Triggers the selection changed ct.
        /// </summary>
        /// <param name="p_objParam">The p_obj param.</param>
        private void TrigerSelectionChangedCT(object p_objParam)
        {
            // The parameter is a two-item list: item 0 is the selected rows and item 1 is compared
            // as text with "Center" or "Side". This cast sits outside the try block, so a
            // parameter of another type throws to the caller.
            var parameters = (System.Collections.Generic.List<object>)p_objParam;
            var selectedRows = parameters[0] as ObservableCollection<object>;
            // Holds the CargoHold found for each selected row. FirstOrDefault results are added
            // without a null check, so entries can be null.
            var _cargoTanks = new ObservableCollection<object>();
            // Declared outside the loop, so a row of an unrecognized type keeps the previous row's
            // name and adds that hold again.
            var _tankName = string.Empty;
            if (selectedRows != null && selectedRows.Count > 0 && selectedRows[0] != null)
            {
                try
                {
                    foreach (var obj in selectedRows)
                    {
                        var type = obj.GetType();
                        // Matching is by exact full type name, so an instance of a subclass
                        // matches none of these branches.
                        if (type.FullName.CompareTo(typeof(TankInformation).FullName) == 0)
                        {
                            _tankName =
                                    ((TankInformation)obj).HoldId.Value;
                        }
                        else if (type.FullName.CompareTo(typeof(CargoTank).FullName) == 0)
                        {
                            _tankName =
                                    ((CargoTank)obj).HoldId.Value;
                        }
                        else if (type.FullName.CompareTo(typeof(CHRuleDefine).FullName) == 0)
                        {
                            _tankName =
                                    ((CHRuleDefine)obj).HoldID.Value;
                        }
                        else if (type.FullName.CompareTo(typeof(AdditionalHold).FullName) == 0)
                        {
                            _tankName =
                                   ((AdditionalHold)obj).HoldID.Value;
                        }

                        if (!string.IsNullOrWhiteSpace(_tankName))
                        {
                            CargoHold currenttank = null;

                            // Colon-shaped frames keep centre tanks and side tanks in separate
                            // collections, and item 1 chooses between them. Any other value leaves
                            // currenttank null, and that null is still added below.
                            if (this.BHFModel.BHDFrameType.Value == BHDFrameType.ColonShaped)
                            {
                                if (parameters[1].ToString() == "Center")
                                {
                                    //// center tank row selection
                                    currenttank = this.BHFModel.BHDDHOTInfo.CentreTank.CHCollection.FirstOrDefault(row =>
                                                 row.HoldId.Value == _tankName);
                                }
                                else if (parameters[1].ToString() == "Side")
                                {
                                    //// side tank row selection
                                    currenttank = this.BHFModel.BHDInfo.CHCollection.FirstOrDefault(row =>
                                                row.HoldId.Value == _tankName);
                                }
                            }
                            else
                            {
                                // Every other frame type looks the name up in the BHDInfo hold
                                // collection only.
                                currenttank = this.BHFModel.BHDInfo.CHCollection.FirstOrDefault(row =>
                                                row.HoldId.Value == _tankName);
                            }

                            _cargoTanks.Add(currenttank);
                        }
                    }

                    // The null test never fails, since the collection is created above. Only the
                    // count decides whether a handler runs.
                    if (_cargoTanks != null && _cargoTanks.Count > 0)
                    {
                        // Only the first selected hold supplies frame_no, vmax and mmax. If that
                        // entry is null, reading StartFrame throws, and the empty catch ends the
                        // method without calling any handler.
                        var fc = _cargoTanks[0] as CargoHold;
                        // The handlers receive the frame after the start frame; a StartFrame of 10
                        // gives frame_no 11.
                        var frame_no = fc.StartFrame.Value + 1;
                        // If VMax holds a double, Convert.ToInt32 rounds to the nearest integer
                        // and sends halves to the even neighbour, so 2.5 becomes 2 and 3.5 becomes
                        // 4.
                        var vmax = Convert.ToInt32(fc.VMax.Value);
                        var mmax = Convert.ToInt32(fc.MMax.Value);
                        // Crude ships use the LC handler. ProductLPG ships, and LNG ships with
                        // trapezoidal frames, use ProductSelect. LNG ships with colon-shaped
                        // frames pick a handler from the Center or Side argument. Any other
                        // combination does nothing, and every branch that runs refreshes bulkhead
                        // parameters after its handler.
                        if (Csrs.Common.AppContext.Current.ShipType == ShipType.Crude)
                        {
                            ReadOnlySelect.RowSelectionChangedLC(s_nonRuleCalculationsViewModel, vmax, mmax, frame_no, _cargoTanks);
                            s_nonRuleCalculationsViewModel.PopulateBulkheadParameters();
                        }
                        else if (Csrs.Common.AppContext.Current.ShipType == ShipType.ProductLPG)
                        {
                            ProductSelect.RowSelectionChanged(s_nonRuleCalculationsViewModel, vmax, mmax, frame_no, _cargoTanks);
                            s_nonRuleCalculationsViewModel.PopulateBulkheadParameters();
                        }
                        else if (Csrs.Common.AppContext.Current.ShipType == ShipType.LNG &&
                          this.BHFModel.BHDFrameType.Value == BHDFrameType.Trapezoidal)
                        {
                            ProductSelect.RowSelectionChanged(s_nonRuleCalculationsViewModel, vmax, mmax, frame_no, _cargoTanks);
                            s_nonRuleCalculationsViewModel.PopulateBulkheadParameters();
                        }
                        else if (Csrs.Common.AppContext.Current.ShipType == ShipType.LNG &&
                          this.BHFModel.BHDFrameType.Value == BHDFrameType.ColonShaped)
                        {
                            if (parameters[1].ToString() == "Center")
                            {
                                CargoTank_LNGSelect.RowSelectionChanged(s_nonRuleCalculationsViewModel, vmax, mmax, frame_no, _cargoTanks);
                                s_nonRuleCalculationsViewModel.PopulateBulkheadParameters();
                            }
                            else if (parameters[1].ToString() == "Side")
                            {
                                SlTankmmv.RowSelectionChanged(s_nonRuleCalculationsViewModel, vmax, mmax, frame_no, _cargoTanks);
                                s_nonRuleCalculationsViewModel.PopulateBulkheadParameters();
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets up the non prismatic load condition of every additional hold
        /// when the additional tab is selected
        /// </summary>
        /// <param name="m_selectedTabIndex">selected tab index</param>
        private void AdditionalTabNonPrismaticLoading(int m_selectedTabIndex)
        {
            // Only tab index 1 triggers the copy; any other index leaves the additional holds
            // unchanged.
            if (m_selectedTabIndex == 1)
            {
                if (this.CargoTankModel.CTBCColl.CHAdditional.CHColl != null)
                {
                    foreach (var _additional in this.CargoTankModel.CTBCColl.CHAdditional.CHColl)
                    {
                        // First throws InvalidOperationException when no rule definition has the
                        // same hold ID, and nothing here catches it.
                        _additional.NonPrismatic.Value =
                                           this.CargoTankModel.CTBCColl.CHRuleDefineColl.First(
                                               rule => rule.HoldID.Value == _additional.HoldID.Value).NonPrismatic.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Set bulkhead resource type for localization
        /// </summary>
        /// <param name="_EnumFile">enum file name</param>
        private void SetLocalizeAttributeBulkheadResource(string _EnumFile)
        {
            // Resolving again on each call replaces any earlier provider. Whether it is a new
            // instance depends on how IResourceProvider is registered in the container.
            this.m_bulkheadResourceProvider =
                m_unityContainer.Resolve<IResourceProvider>();
            this.m_bulkheadResourceProvider.Initialize(_EnumFile);
        }

        /// <summary>
        /// Set CargoTank type for localization
        /// </summary>
        /// <param name="_EnumFile">enum file name</param>
        private void SetLocalizeAttributeCargoTankResource(string _EnumFile)
        {
            // Works like the bulkhead setup, but keeps its own provider so the two enum files stay
            // separate.
            this.m_cargoTankResourceProvider =
                m_unityContainer.Resolve<IResourceProvider>();
            this.m_cargoTankResourceProvider.Initialize(_EnumFile);
        }

        /// <summary>
        /// Get enum resource value from key
        /// </summary>
        /// <param name="key">resource key</param>
        /// <returns>string value</returns>
        private string GetLocalizeAttributeBulkheadDescription(string key)
        {
            // Returns an empty string until SetLocalizeAttributeBulkheadResource has run.
            if (this.m_bulkheadResourceProvider != null)
            {
                return this.m_bulkheadResourceProvider[key].ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Deletes the given row
        /// </summary>
        /// <param name="p_objParam">parameter</param>
        private void ExecuteDelete(object p_objParam)
        {
            // The as cast passes null when the parameter is some other type; false is forwarded as
            // CheckRowDelete's second argument.
            CheckRowDelete(p_objParam as CsrsRowDeletingEventArgs, false);
        }

        /// <summary>
        /// generic validations for all tanks
        /// </summary>
        private void ValidateFields()
        {
            // The flag is raised before any rules are cleared. For ship types other than
            // ProductLPG it is never lowered in this method.
            this.SetValidationFlag(true);

            if (Csrs.Common.AppContext.Current.ShipType == ShipType.ProductLPG)
            {
                foreach (TankInformation tank in this.CargoTankModel.CTDHOTColl.TankInfoColl)
                {
                    // Rows that IsTankChecked reports as unchecked have all broken rules removed,
                    // so only checked tanks keep their rule failures.
                    if (!this.IsTankChecked(tank.HoldId.Value, false))
                    {
                        //// the row is not checked
                        tank.ClearAllBrokenRules();
                    }
                }

                this.SetValidationFlag(false);
            }
        }
    }
}
