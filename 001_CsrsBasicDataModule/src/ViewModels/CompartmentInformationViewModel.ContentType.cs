/*
 * Sets up one compartment row after its content type changes, using the ship type and, for some
 * branches, the class notation from the principal particulars. For each field group it sets
 * whether the user may edit it, and it clears manual values that become not permitted. It also
 * sets whether the calculator may be used, whether it is ticked, and the default density. The
 * checks are separate if statements, not an else-if chain, so each branch whose condition matches
 * runs in order on the same row. Fields that a matching branch does not set keep their earlier
 * values.
 */
using Csrs.BasicDataModule.Views;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities.Enumeration;
using System.ComponentModel;
using Csrs.Common.Services;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// _index must be a valid position in m_compartmentInformationModel, because every
        /// statement indexes that list directly. Content types or ship types that no branch matches
        /// get only the calculator reset below, for example Paste content on a Potable ship.
        /// </summary>
        private void ProcessContentType(int _index)
        {
            // The calculator tick is cleared first, so any branch that leaves it alone ends with
            // it off. These are the Potable, OIL, None and Paste branches, and the Ballast,
            // Seawater, Other and FuelOil branches when the content screen name is "Paste".
            m_compartmentInformationModel[_index].IsCalculatorChecked = false;
            // Handles an empty compartment on a Potable ship. All three coupling height groups and
            // the BWE method are locked, and their manual values are set to null.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.None && GetTypeOfShip == ShipType.Potable)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A1Manual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].PEManual = null;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                // The density depends on the class notation. For example, PassengerShipIn1926
                // gives 3.0 and GeneralCargoShip gives 1.0. Any other notation leaves
                // DensityPotable as it was, but it is still locked just after.
                if (m_PrincipleParticular.ClassNotation == EnumClassNotation.PassengerShip || m_PrincipleParticular.ClassNotation == EnumClassNotation.PassengerShipIn1926)
                {
                    m_compartmentInformationModel[_index].DensityPotable = 3.0;
                }
                if (m_PrincipleParticular.ClassNotation == EnumClassNotation.GeneralCargoShip || m_PrincipleParticular.ClassNotation == EnumClassNotation.GeneralCargoShipIn1926)
                {
                    m_compartmentInformationModel[_index].DensityPotable = 1.0;
                }
                // The density is locked whichever notation branch ran, or none.
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.NotPermitted;
            }
            // Handles oil on a Potable ship. Only the middle coupling height group is locked, and
            // only its value A3Mannual is cleared. A1Manual and PEManual are kept because their
            // groups stay editable.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.OIL && GetTypeOfShip == ShipType.Potable)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.Editable;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.Editable;
                // The BWE method is forced to manual before its selector is unlocked, so the
                // selector shows the manual option.
                m_compartmentInformationModel[_index].BWEMethod.Value = BWEMethodType.ByManual;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.Editable;
                if (m_PrincipleParticular.ClassNotation == EnumClassNotation.PassengerShip || m_PrincipleParticular.ClassNotation == EnumClassNotation.PassengerShipIn1926)
                {
                    m_compartmentInformationModel[_index].DensityPotable = 3.0;
                }
                if (m_PrincipleParticular.ClassNotation == EnumClassNotation.GeneralCargoShip || m_PrincipleParticular.ClassNotation == EnumClassNotation.GeneralCargoShipIn1926)
                {
                    m_compartmentInformationModel[_index].DensityPotable = 1.0;
                }
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.NotPermitted;
            }

            // Empty compartment on an OilTanker or Both ship. This does not overlap the Potable
            // branch above, because the two ship type conditions test different values.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.None)
            {
                // Ship types outside OilTanker and Both fall through with no changes here. That
                // includes Potable, which was already handled at the top.
                if (GetTypeOfShip == ShipType.OilTanker || GetTypeOfShip == ShipType.Both)
                {
                    m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.Editable;
                    m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.Editable;
                    m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                    m_compartmentInformationModel[_index].PEManual = null;
                    m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                    // The calculator may be used here but is not ticked, because the reset at the
                    // start of the method still applies.
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = true;
                    m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.NotPermitted;
                    m_compartmentInformationModel[_index].DensityPotable = 1.025;
                }
            }

            // Paste content on an OilTanker or Both ship gets the same settings as an empty
            // compartment in the branch above, including density 1.025. On other ship types it
            // gets only the calculator reset.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.Paste)
            {
                if (GetTypeOfShip == ShipType.OilTanker || GetTypeOfShip == ShipType.Both)
                {
                    m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.Editable;
                    m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.Editable;
                    m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                    m_compartmentInformationModel[_index].PEManual = null;
                    m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = true;
                    m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.NotPermitted;
                    m_compartmentInformationModel[_index].DensityPotable = 1.025;
                }

            }


            // Ballast keeps the outer and last coupling height groups editable and locks the
            // middle one. It forces the BWE method to manual and unlocks it, and this applies on
            // every ship type.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.Ballast)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.Editable;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.Editable;
                m_compartmentInformationModel[_index].BWEMethod.Value = BWEMethodType.ByManual;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.Editable;

                // Compartment type B lets the user choose whether to use the calculator. Every
                // other compartment type has the calculator ticked and cannot change it.
                if (m_compartmentInformationModel[_index].TypeOfCompartment == CompartmentType.B)
                {
                    // When the content screen name is "Paste", this inner block is skipped.
                    // IsCalculatorChecked then stays false from the reset, and
                    // IsCalculatorPermitted keeps whatever value it had before.
                    if (this.GetContentScreenName != "Paste")
                    {
                        m_compartmentInformationModel[_index].IsCalculatorChecked = false;
                        m_compartmentInformationModel[_index].IsCalculatorPermitted = true;
                    }
                }
                else
                {
                    // The calculator is ticked and locked regardless of the content screen name.
                    m_compartmentInformationModel[_index].IsCalculatorChecked = true;
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = false;
                    m_compartmentInformationModel[_index].IsCalculatorChecked = true;
                }
                // The ballast density is shown read-only at 1.025.
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.ReadOnly;
                m_compartmentInformationModel[_index].DensityPotable = 1.025;
            }

            // Seawater keeps only the outer coupling height editable. The other two groups and the
            // BWE method are locked and their manual values cleared.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.SEAWATER)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.Editable;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].PEManual = null;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                // Outside the "Paste" screen, the calculator is ticked and locked. On that screen
                // it stays unticked and its permitted flag is not changed.
                if (this.GetContentScreenName != "Paste")
                {
                    m_compartmentInformationModel[_index].IsCalculatorChecked = true;
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = false;
                }
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.ReadOnly;
                m_compartmentInformationModel[_index].DensityPotable = 1.025;
            }

            // Other content uses the same field locks, calculator rule and read-only density 1.025
            // as Seawater.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.Other)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.Editable;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].PEManual = null;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                if (this.GetContentScreenName != "Paste")
                {
                    m_compartmentInformationModel[_index].IsCalculatorChecked = true;
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = false;
                }
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.ReadOnly;
                m_compartmentInformationModel[_index].DensityPotable = 1.025;
            }

            // Void locks every coupling height group and the BWE method, and clears all three
            // manual values: A1Manual, A3Mannual and PEManual.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.Void)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A1Manual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].PEManual = null;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                // Outside the "Paste" screen, the calculator is both unticked and not permitted.
                if (this.GetContentScreenName != "Paste")
                {
                    m_compartmentInformationModel[_index].IsCalculatorChecked = false;
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = false;
                }
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.ReadOnly;
                // A void compartment shows a read-only density of 0.0.
                m_compartmentInformationModel[_index].DensityPotable = 0.0;
            }

            // FreshWater uses exactly the same settings as Void, including density 0.0 and the
            // same calculator rule.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.FreshWater)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A1Manual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].PEManual = null;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                if (this.GetContentScreenName != "Paste")
                {
                    m_compartmentInformationModel[_index].IsCalculatorChecked = false;
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = false;
                }
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.ReadOnly;
                m_compartmentInformationModel[_index].DensityPotable = 0.0;
            }

            // FuelOil keeps only the outer coupling height editable. Its calculator rule matches
            // Seawater: ticked and locked outside the "Paste" screen.
            if (m_compartmentInformationModel[_index].TypeOfContent == ContentType.FuelOil)
            {
                m_compartmentInformationModel[_index].RecCouplingHeightFrSpace = EnumInputType.Editable;
                m_compartmentInformationModel[_index].RecCouplingHeightAtTBHFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].A3Mannual = null;
                m_compartmentInformationModel[_index].RecCouplingHeightATSFrSpace = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].PEManual = null;
                m_compartmentInformationModel[_index].RecBWEMethod = EnumInputType.NotPermitted;
                if (this.GetContentScreenName != "Paste")
                {
                    m_compartmentInformationModel[_index].IsCalculatorChecked = true;
                    m_compartmentInformationModel[_index].IsCalculatorPermitted = false;
                }
                // Unlike Seawater and Other, the density is marked not permitted rather than
                // read-only, though it is still set to 1.025.
                m_compartmentInformationModel[_index].RecDensityPotable = EnumInputType.NotPermitted;
                m_compartmentInformationModel[_index].DensityPotable = 1.025;
            }

        }
    }
}
