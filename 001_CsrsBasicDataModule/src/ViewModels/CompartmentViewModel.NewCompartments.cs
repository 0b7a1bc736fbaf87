/*
 * Builds and configures new compartments for the compartment editor, with the selected tab
 * (SelectedTabIndex) and the project type deciding most defaults. PrepareContentType refills the
 * content choices for the current tab. AddNewCompartment creates a compartment through
 * CompartmentDetailData, numbers it, applies defaults and calls AssignTankType. If a bulkhead ID
 * is given, it links the compartment to that bulkhead. It then runs
 * ActionAfterAddingAnewCompartment, appends the compartment to the shared compartment list and
 * sets its spacing values. AssignTankPostion sets the position on the cargo tab from markers in
 * the abbreviation.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// CompartmentViewModel
    /// </summary>
    public partial class CompartmentViewModel : BaseViewModel
    {
        #region Create New Compartment Operation

        /// <summary>
        /// Method To Prepare Compartment Type
        /// </summary>
        private void PrepareContentType()
        {
            // The collection is cleared first so that entries from a previously selected tab do
            // not accumulate across calls.
            SelectedBallastCargoCollection.Clear();
            // Cargo choices appear only for Newbuild or Conversion projects on tab 0. For other
            // project types, tab 0 falls through every later check and leaves the collection
            // empty, as does any tab index above 2.
            if (ModelParameters.ProjectType == Enumeration.ShipType.Newbuild || ModelParameters.ProjectType == Enumeration.ShipType.Conversion)
            {
                if (SelectedTabIndex == 0)
                {
                    SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.Cargo, CargoTab));
                    SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.HeatedCargo, "Heated Cargo"));
                    return;
                }
            }
            // Tab 1 gets the same five choices whatever the project type.
            if (SelectedTabIndex == 1)
            {
                SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.Ballast, BallastTab));
                SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.FuelOil, "Fuel/Lube Oil"));
                SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.FreshWater, "Fresh Water"));
                SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.HeatedFuelOil, "Heated Fuel Oil"));
                SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.Other, "Other"));
                return;
            }
            if (SelectedTabIndex == 2)
            {
                SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.Dry, "Dry"));
                SelectedBallastCargoCollection.Add(new KeyValuePair<Enumeration.Contenttype, string>(Enumeration.Contenttype.Void, "Void"));
            }
        }

        /// <summary>
        /// Method To Create New Compartment
        /// </summary>
        private void AddNewCompartment(int index = 0, int bulkHeadID = 0)
        {
            var args = new BulkheadArgs();
            args.bulkHeadID = bulkHeadID;
            // ConvDryDry projects skip this branch and take the shorter path below, which sets no
            // density, bending or frame-spacing defaults and never marks a centre tank.
            if (ModelParameters.ProjectType != Enumeration.ShipType.ConvDryDry)
            {
                var comptInfo = CompartmentDetailData.NewCompartment();
                comptInfo.ShipParameters = ShipParameters;
                comptInfo.CompartmentGridRow.Compartment = comptInfo;
                // Numbering starts at 2 for an empty list and otherwise steps 10 past the current
                // maximum; for example, with existing numbers 2 and 12 the new compartment gets
                // 22.
                if (m_compartmentInformationModel.CompartmentInformationList.Count() == 0)
                    comptInfo.CompartmentNumber.Value = 2;
                else
                    comptInfo.CompartmentNumber.Value = m_compartmentInformationModel.CompartmentInformationList.Max(p => p.CompartmentNumber.Value) + 10;
                comptInfo.CompartmentBWEAndContents = new ObservableCollection<KeyValuePair<Enumeration.ContentType, string>>();
                comptInfo.LongitudinalStartLocation.InputType = Enumeration.EnumInputType.Posted;
                comptInfo.CompartmentClass.Value = Enumeration.CompartmentType.Private;
                comptInfo.CargoOrSeaBallast.Value = Enumeration.ContentType.None;
                comptInfo.BWECALMethod.Value = Enumeration.BWEMethodType.Simplified;
                comptInfo.PointSSBending.Value = 25;
                comptInfo.BendingLimitCDF.InputType = Enumeration.EnumInputType.Calculated;
                comptInfo.SeaBallastORCargo.InputType = Enumeration.EnumInputType.Posted;
                comptInfo.BendingLimitCDF.Value = 25;
                comptInfo.ProductDensity.Value = 1.025;
                comptInfo.FrameSpaceCorrFac.Value = 0.900;
                bool isCentreTank = false;
                // Ballast density starts at zero, while product density starts at 1.025 and both
                // bending values start at 25.
                comptInfo.BallastDensity.Value = 0;
                // AssignTankType runs before the bulkhead handling, so a CENTER_TANK type set
                // below overwrites the type chosen from the tab.
                AssignTankType(comptInfo);
                if (args.bulkHeadID != 0)
                {
                    comptInfo.TwinBhdFore.Value = args.bulkHeadID;
                    comptInfo.TwinBhdFore.InputType = Enumeration.EnumInputType.UserDefined;

                    // First throws if no entry in iDList satisfies the predicate, so a nonzero
                    // bulkHeadID must match an entry there.
                    comptInfo.DeckHdAtTwinBhdFore = iDList.First(args.IsCargoInBulkhead).DeckHead;
                    // Newbuild projects look up the centreline longitudinal bulkhead in
                    // BulkheadInformationModel, while Conversion projects use
                    // BHDInformationDHOTModel. Other project types leave isCentreTank false.
                    if (ModelParameters.ProjectType == Enumeration.ShipType.Newbuild)
                    {
                        var bulkHeadInfo = BulkHeadModel.BulkheadInformationModel.FirstOrDefault(p => p.TypeOfBulkHead.Value == Enumeration.BulkHeadType.CenterlineLongitudinalBulkhead);
                        // The compartment counts as a centre tank only when the first centreline
                        // longitudinal bulkhead has the same ShipTypeId as the matching iDList
                        // entry.
                        if (bulkHeadInfo != null && bulkHeadInfo.ShipTypeId.Value == iDList.FirstOrDefault(args.IsCargoInBulkheadById).ShipTypeId)
                            isCentreTank = true;
                    }
                    if (ModelParameters.ProjectType == Enumeration.ShipType.Conversion)
                    {
                        var bulkHeadInfo = BulkHeadModel.BHDInformationDHOTModel.FirstOrDefault(p => p.TypeOfBulkHead.Value == Enumeration.BulkHeadType.CenterlineLongitudinalBulkhead);
                        if (bulkHeadInfo != null && bulkHeadInfo.ShipTypeId.Value == iDList.FirstOrDefault(args.IsCargoOfBulkhead).ShipTypeId)
                        {
                            isCentreTank = true;
                        }
                    }

                    if (isCentreTank == true)
                    {
                        comptInfo.Compartmenttype.Value = Enumeration.Compartmenttype.CENTER_TANK;
                    }
                }
                // ActionAfterAddingAnewCompartment runs before the compartment joins
                // CompartmentInformationList.
                ActionAfterAddingAnewCompartment(comptInfo);
                m_compartmentInformationModel.CompartmentInformationList.Add(comptInfo);
                // The bulkhead collection receives the compartment ID, cast to int, only when a
                // bulkhead was given.
                if (args.bulkHeadID != 0)
                    AddItemBhdCollection((int)comptInfo.CompartmentID);
                Utility.SetSpacingValues(comptInfo.CompartmentGridRow, comptInfo.StructureElement);
                // Compartmenttype input type is set to UserDefined last, after every value
                // assignment. The ConvDryDry path below marks it Posted instead.
                comptInfo.Compartmenttype.InputType = Enumeration.EnumInputType.UserDefined;
                return;
            }
            var newCompt = CompartmentDetailData.NewCompartment();
            newCompt.ShipParameters = ShipParameters;
            newCompt.CompartmentGridRow.Compartment = newCompt;
            if (m_compartmentInformationModel.CompartmentInformationList.Count() == 0)
                newCompt.CompartmentNumber.Value = 2;
            else
                newCompt.CompartmentNumber.Value = m_compartmentInformationModel.CompartmentInformationList.Max(p => p.CompartmentNumber.Value) + 10;
            newCompt.CompartmentBWEAndContents = new ObservableCollection<KeyValuePair<Enumeration.ContentType, string>>();
            // In this path the longitudinal start location is marked Calculated rather than
            // Posted, and no bulkhead or centre-tank check is made for the compartment type.
            newCompt.LongitudinalStartLocation.InputType = Enumeration.EnumInputType.Calculated;
            newCompt.CompartmentClass.Value = Enumeration.CompartmentType.Private;
            newCompt.CargoOrSeaBallast.Value = Enumeration.ContentType.None;
            newCompt.BWECALMethod.Value = Enumeration.BWEMethodType.Simplified;
            newCompt.Compartmenttype.InputType = Enumeration.EnumInputType.Posted;
            AssignTankType(newCompt);
            if (args.bulkHeadID != 0)
            {
                newCompt.TwinBhdFore.Value = args.bulkHeadID;
                newCompt.TwinBhdFore.InputType = Enumeration.EnumInputType.UserDefined;
                // This uses a different predicate on args than the other branch. As there, First
                // throws when nothing matches.
                newCompt.DeckHdAtTwinBhdFore = iDList.First(args.IsCargoBulkheadMatch).DeckHead;
            }
            ActionAfterAddingAnewCompartment(newCompt);
            m_compartmentInformationModel.CompartmentInformationList.Add(newCompt);
            if (args.bulkHeadID != 0)
                AddItemBhdCollection((int)newCompt.CompartmentID);
            Utility.SetSpacingValues(newCompt.CompartmentGridRow, newCompt.StructureElement);
        }

        /// <summary>
        /// Method To Assign Tank Type
        /// </summary>
        private void AssignTankType(CompartmentInformation compInfo)
        {
            // Tab indexes other than 0, 1 and 2 leave all four values as NewCompartment created
            // them.
            switch (SelectedTabIndex)
            {
                // The cargo tab does not set CompartmentPosition, which is left to
                // AssignTankPostion.
                case 0:
                    {
                        compInfo.CompartmentTankType.Value = Enumeration.CompartmentTankType.BALLAST_CARGO;
                        if (ModelParameters.ProjectType == Enumeration.ShipType.ConvDryDry)
                        {
                            // ConvDryDry cargo compartments get GB3C; every other project type
                            // gets CargoTank.
                            compInfo.Compartmenttype.Value = Enumeration.Compartmenttype.GB3C;
                        }
                        else
                        {
                            compInfo.Compartmenttype.Value = Enumeration.Compartmenttype.CargoTank;
                        }
                        compInfo.SeaBallastORCargo.Value = Enumeration.Contenttype.Cargo;
                        return;
                    }
                // Tabs 1 and 2 differ only in CompartmentTankType. Both use WingTank12, no content
                // and a NotApplicable position.
                case 1:
                    {
                        compInfo.CompartmentTankType.Value = Enumeration.CompartmentTankType.Fuel_Tank;
                        compInfo.Compartmenttype.Value = Enumeration.Compartmenttype.WingTank12;
                        compInfo.SeaBallastORCargo.Value = Enumeration.Contenttype.None;
                        compInfo.CompartmentPosition.Value = Enumeration.CompartmentPosition.NotApplicable;
                        return;
                    }
                case 2:
                    {
                        compInfo.CompartmentTankType.Value = Enumeration.CompartmentTankType.Other;
                        compInfo.Compartmenttype.Value = Enumeration.Compartmenttype.WingTank12;
                        compInfo.SeaBallastORCargo.Value = Enumeration.Contenttype.None;
                        compInfo.CompartmentPosition.Value = Enumeration.CompartmentPosition.NotApplicable;
                        return;
                    }
            }
        }
        /// <summary>
        /// method to assign tank position
        /// </summary>
        private void AssignTankPostion(CompartmentInformation compInfo)
        {
            // Only the cargo tab derives a position; other tabs keep the NotApplicable position
            // set by AssignTankType.
            if (SelectedTabIndex == 0)
            {
                string abb = compInfo.CompartmentAbbreviation.ToString();
                // Markers are checked in the order P, S, C, and the first match wins; for example,
                // an abbreviation containing "(P)" becomes Port even if "(C)" also appears.
                if (abb.Contains("(P)"))
                    compInfo.CompartmentPosition.Value = Enumeration.CompartmentPosition.Port;
                else if (abb.Contains("(S)"))
                    compInfo.CompartmentPosition.Value = Enumeration.CompartmentPosition.Starboard;
                else if (abb.Contains("(C)"))
                    compInfo.CompartmentPosition.Value = Enumeration.CompartmentPosition.Center;
                // The input type becomes UserDefined even when no marker matched and the position
                // was left unchanged.
                compInfo.CompartmentPosition.InputType = Enumeration.EnumInputType.UserDefined;
            }
        }
        #endregion
    }
}
