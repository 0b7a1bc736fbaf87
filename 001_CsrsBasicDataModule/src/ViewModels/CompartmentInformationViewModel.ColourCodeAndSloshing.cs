/*
 * Fills in a default specific gravity for one compartment and records, in its calculation origin,
 * whether the value is a default, a manual entry or empty. The choice depends on the vessel type,
 * the compartment's content type and, for chemical tankers, the class notation. The checks run as
 * separate, independent blocks in a fixed order, so more than one block can touch the same
 * compartment. Two sloshing members sit in their own region: one has an empty body and the other
 * returns true.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Primitives;
using Microsoft.Practices.Prism.Commands;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The _index argument must be a valid position in CompartmentInformations, since every
        /// branch reads that entry directly. Across all default-bearing branches, the rule is the
        /// same. A specific gravity of 0 counts as unset, so it is replaced by the branch default
        /// and marked CalculationOrigin_Default. Any other value that differs from the default is
        /// marked Manual, and a value equal to the default is marked CalculationOrigin_Default.
        /// Comparisons are exact double equality, so 1.0250 typed in matches, but 1.02500001 is
        /// marked Manual.
        /// </summary>
        private void SetColourCode(int _index)
        {
            // This block is handled only for chemical tankers. The later seawater and liquid
            // blocks test for oil tankers and bulk carriers, so a chemical tanker's seawater entry
            // is never overwritten by 1.0250 afterwards.
            if (m_PrincipleParticularsModel.VesselTypeEnum == ShipType.ChemicalTanker)
            {
                // Seawater and Vapour share the same notation-based defaults here. A class
                // notation outside the four listed leaves both specific gravity and origin
                // untouched.
                if (m_compartmentInformationModel.CompartmentInformations[_index].Content.ContentType == ContentType.SEAWATER || m_compartmentInformationModel.CompartmentInformations[_index].Content.ContentType == ContentType.Vapour)
                {
                    if (m_PrincipleParticular.PrincipleParticular.ClassNotation == EnumClassNotation.HedDza || m_PrincipleParticular.PrincipleParticular.ClassNotation == EnumClassNotation.HhdSaDzaAm)
                    {
                        // Example: a chemical tanker with seawater content, notation HedDza and
                        // specific gravity 0 ends with specific gravity 3.0 and origin
                        // CalculationOrigin_Default. With 2.5 instead, the value is kept and the
                        // origin becomes Manual.
                        if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity == 0)
                        {
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity = 3.0;
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                        }
                        else if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity != 3.0)
                        {
                            // A non-zero user value is never overwritten, only flagged as Manual.
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Manual;
                        }
                        else
                        {
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                        }
                    }
                    else if (m_PrincipleParticular.PrincipleParticular.ClassNotation == EnumClassNotation.HedMcHead01LlHss || m_PrincipleParticular.PrincipleParticular.ClassNotation == EnumClassNotation.HdhMch01HedMsHss)
                    {
                        // Same pattern as the branch above, but with a default of 1.0 for these
                        // two notations.
                        if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity == 0)
                        {
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity = 1.0;
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                        }
                        else if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity != 1.0)
                        {
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Manual;
                        }
                        else
                        {
                            m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                        }
                    }
                }
            }
            // Seawater for oil tankers and bulk carriers defaults to 1.0250. Example: a specific
            // gravity of 1.03 stays 1.03 and is marked Manual.
            if (m_compartmentInformationModel.CompartmentInformations[_index].Content.ContentType == ContentType.SEAWATER)
            {
                if (m_PrincipleParticularsModel.VesselTypeEnum == ShipType.OilTanker || m_PrincipleParticularsModel.VesselTypeEnum == ShipType.BulkCarrier)
                {
                    if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity == 0)
                    {
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity = 1.0250;
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                    }
                    else if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity != 1.0250)
                    {
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Manual;
                    }
                    else
                    {
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                    }
                }
            }
            // Liquid uses the same vessel-type filter and 1.0250 default as seawater. For other
            // vessel types, a liquid compartment is left unchanged.
            if (m_compartmentInformationModel.CompartmentInformations[_index].Content.ContentType == ContentType.Liquid)
            {
                if (m_PrincipleParticularsModel.VesselTypeEnum == ShipType.OilTanker || m_PrincipleParticularsModel.VesselTypeEnum == ShipType.BulkCarrier)
                {
                    if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity == 0)
                    {
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity = 1.0250;
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                    }
                    else if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity != 1.0250)
                    {
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Manual;
                    }
                    else
                    {
                        m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                    }
                }
            }
            // Fuel oil gets the 1.0250 default for every vessel type, because no vessel-type check
            // wraps this block.
            if (m_compartmentInformationModel.CompartmentInformations[_index].Content.ContentType == ContentType.FuelOil)
            {
                if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity == 0)
                {
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity = 1.0250;
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                }
                else if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity != 1.0250)
                {
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Manual;
                }
                else
                {
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.CalculationOrigin_Default;
                }
            }
            // Inert gases have no default value. Zero is left as zero and marked Empty, while any
            // non-zero value is marked Manual.
            if (m_compartmentInformationModel.CompartmentInformations[_index].Content.ContentType == ContentType.GasesInert)
            {
                if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity != 0)
                {
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Manual;
                }
                else
                {
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Empty;
                }
            }
            // Void compartments follow the same rule as inert gases: no default, Empty on zero,
            // Manual otherwise.
            if (m_compartmentInformationModel.CompartmentInformations[_index].Content.ContentType == ContentType.Void)
            {
                if (m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.SpecificGravity != 0)
                {
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Manual;
                }
                else
                {
                    m_compartmentInformationModel.CompartmentInformations[_index].CargoProperties.CalculationOrigin = EnumInputType.Empty;
                }
            }
        }

        #region cargo sloshing calculation
        /// <summary>
        /// Takes an untyped parameter and has an empty body, so calling it leaves all model state
        /// unchanged.
        /// </summary>
        private void CalculateSloshingPressure(Object p_objParameter)
        {
        }

        /// <summary>
        /// Returns true unconditionally, regardless of any compartment or sloshing data.
        /// </summary>
        private bool ValidateSloshingHasValue()
        {
            return true;
        }
        #endregion
    }
}
