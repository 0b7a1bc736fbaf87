/*
 * Handles two grid events for the compartment table: pasting a value into a cell and inserting a
 * new row. OnCellValuePaste checks the target row's current fields to decide whether to set
 * IsCancel to CellValuePastingEnum.NO for the pasted column. It then turns pasted text for
 * ContentType and CompartmentType into enum values, written to the row at RowIndex in
 * m_compartmentInformationModel's collection. ExecuteInsert prepares the row supplied by the
 * insert event: it links its COG, gives it the next reference number and defaults, and parents it
 * to that same model.
 */
using Csrs.Common;
using Csrs.Common.Base;
using System;
using System.Linq;
using CommonEntities = Csrs.Common.CommonEntities;

namespace Csrs.BasicDataModule.ViewModels
{
  public partial class CompartmentInformationViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Works in two stages. First, a chain keyed on PropertyName applies at most one branch and may
    /// set IsCancel to NO. Second, two mappings convert the pasted string into an enum value. The
    /// ContentType mapping ignores IsCancel, but the CompartmentType mapping reads the IsCancel
    /// value left by the chain.
    /// </summary>
    private void OnCellValuePaste(Object param)
    {
      // Expects param to be a CsrsCellValuePastingArgs whose Row is a CompartmentInformation,
      // since every later step casts Row to that type.
      Csrs.Common.CsrsCellValuePastingArgs l_objCellValuePastingArgs = param as Csrs.Common.CsrsCellValuePastingArgs;

      // The writes below index the collection with this RowIndex, so it must equal the row's
      // position in CompartmentInformationCollection.
      int l_intRows = ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).RowIndex;

      // A POB paste is marked only when POB's InputType is NA. The input-type test is part of this
      // condition, so a POB paste with any other input type moves on to the next branches.
      if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).POB.PropertyName && ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).POB.InputType == CommonEntities.Enumeration.EnumInputType.NA)
      {
        l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
      }
      else if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).CompartmentType.PropertyName)
      {
        // Tests the row's current type, not the pasted one. For example, a row still at None, the
        // value ExecuteInsert gives new rows, is marked NO and the CompartmentType mapping below
        // skips it. A row at CargoTank is left unmarked, so pasting "Cofferdams" changes its type.
        if (((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).CompartmentType.Value != CommonEntities.Enumeration.CompartmentType.CargoHold
                && ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).CompartmentType.Value != CommonEntities.Enumeration.CompartmentType.CargoTank)
        {
          l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
        }
      }
      else if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).CargoHeat.PropertyName)
      {
        // CargoHeat, BallastHeat, HydrostaticBalanced and TimeAfterLastUse follow one rule: a
        // paste is marked NO only when that field's InputType is CALCULATED.
        if (((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).CargoHeat.InputType == CommonEntities.Enumeration.EnumInputType.CALCULATED)
        {
          l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
        }
      }
      else if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).BallastHeat.PropertyName)
      {
        if (((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).BallastHeat.InputType == CommonEntities.Enumeration.EnumInputType.CALCULATED)
        {
          l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
        }
      }
      else if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).HydrostaticBalanced.PropertyName)
      {
        if (((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).HydrostaticBalanced.InputType == CommonEntities.Enumeration.EnumInputType.CALCULATED)
        {
          l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
        }
      }
      else if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).TimeAfterLastUse.PropertyName)
      {
        if (((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).TimeAfterLastUse.InputType == CommonEntities.Enumeration.EnumInputType.CALCULATED)
        {
          l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
        }
      }
      else if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).Volume.PropertyName)
      {
        // Volume and Capacity guard each other. A paste into Volume is marked while Capacity is
        // defined, and a paste into Capacity is marked while Volume is defined. When neither is
        // defined, either paste is left unmarked.
        if (((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).Capacity.IsDefined())
        {
          l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
        }
      }
      else if (l_objCellValuePastingArgs.PropertyName == ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).Capacity.PropertyName && ((Csrs.DataModel.Entities.CompartmentInformation)(l_objCellValuePastingArgs).Row).Volume.IsDefined())
      {
        // Because the Volume test sits in this condition, a Capacity paste with Volume undefined
        // matches no branch and IsCancel is not changed.
        l_objCellValuePastingArgs.IsCancel = CellValuePastingEnum.NO;
      }

      // This mapping runs after the blocking chain; CompartmentType is mapped only when its paste
      // is not blocked. Each case takes both the display text and the enum-name spelling.
      if (l_objCellValuePastingArgs.PropertyName == "ContentType")
      {
        // Value is read with 'as string', so a non-string value becomes null and matches no case.
        // Text not listed here also leaves ContentType unchanged. The comparison is exact, so
        // "fresh water" or trailing spaces do not match.
        switch (l_objCellValuePastingArgs.Value as string)
        {
          case "Cargo & ballast":
          case "CargoAndBallast":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].ContentType.Value = CommonEntities.Enumeration.ContentType.CargoAndBallast;
            break;
          case "Fresh water":
          case "FreshWater":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].ContentType.Value = CommonEntities.Enumeration.ContentType.FreshWater;
            break;
          case "Heated oil":
          case "HeatedOil":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].ContentType.Value = CommonEntities.Enumeration.ContentType.HeatedOil;
            break;
          case "Fuel oil":
          case "FuelOil":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].ContentType.Value = CommonEntities.Enumeration.ContentType.FuelOil;
            break;
          case "Heated cargo":
          case "HeatedCargo":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].ContentType.Value = CommonEntities.Enumeration.ContentType.Cargo;
            break;
        }
      }
      // Writes go to the collection item at l_intRows rather than through the args' Row, so both
      // must refer to the same entity. "Cofferdams", "Others" and "None" are matched in one
      // spelling only.
      if (l_objCellValuePastingArgs.PropertyName == "CompartmentType" && l_objCellValuePastingArgs.IsCancel != CellValuePastingEnum.NO)
      {
        switch (l_objCellValuePastingArgs.Value as string)
        {
          case "Cargo hold":
          case "CargoHold":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.CargoHold;
            break;
          case "Cargo tank":
          case "CargoTank":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.CargoTank;
            break;
          case "Cofferdams":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.Cofferdam;
            break;
          case "Connected tank":
          case "ConnectedTank":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.ConnectedTank;
            break;
          case "Double bottom tanks":
          case "DoubleBottomTanks":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.DoubleBottomTank;
            break;
          case "Double side tanks":
          case "DoubleSideTanks":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.DoubleSideTank;
            break;
          case "Duct keel":
          case "DuctKeel":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.DuctKeel;
            break;
          case "Fore and aft peak":
          case "ForeAftPeak":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.AftrePeak;
            break;
          case "Hopper side tanks":
          case "HopperSideTanks":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.HopperSideTank;
            break;
          case "Independent tanks":
          case "IndependentTanks":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.IndependentTank;
            break;
          case "Topside tanks":
          case "TopsideTanks":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.TopsideTank;
            break;
          case "Others":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.Others;
            break;
          case "None":
            m_compartmentInformationModel.CompartmentInformationCollection[l_intRows].CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.None;
            break;

        }

      }

    }

    /// <summary>
    /// Sets up the row that the grid's insert event supplies. This runs only while no cell is
    /// active or the active cell reports "Insert"; otherwise the row is left as the event provided
    /// it.
    /// </summary>
    private void ExecuteInsert(Object p_objParameter)
    {

      if (!HasActiveCell() || GetActiveCell(this) == "Insert")
      {
        // Assumes the parameter is a CsrsRowInsertingEventArgs whose Value is a
        // CompartmentInformation.
        var l_objRowInserting = p_objParameter as CsrsRowInsertingEventArgs;
        var l_intIndexToBeInserted = l_objRowInserting.RowIndex;

        Csrs.DataModel.Entities.CompartmentInformation l_objTankInformation = (l_objRowInserting.Value as Csrs.DataModel.Entities.CompartmentInformation);
        // The new row takes over whether the active cell is currently being edited.
        l_objTankInformation.IsEditMode = IsActiveCellInEditMode();
        // Each inserted row's COG gets its own subscription to COG_PropertyChanged. COG then
        // points back to its row and copies the row's Id, so Id must already be set on the
        // inserted value.
        l_objTankInformation.COG.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(COG_PropertyChanged);
        l_objTankInformation.COG.Parent = l_objTankInformation;
        l_objTankInformation.COG.Id = l_objTankInformation.Id;
        // The next reference number is the highest one in the collection plus 10. For example,
        // with 10, 20 and 30 present the new row gets 40, and the first row of an empty table
        // gets 10. Any gaps between existing numbers are not reused.
        l_objTankInformation.CompartmentRefnumber.Value = (m_compartmentInformationModel.CompartmentInformationCollection.Select(p => p.CompartmentRefnumber.Value).DefaultIfEmpty().Max() + 10);
        // Parent is set after the reference number is computed, from the collection's existing
        // rows.
        l_objTankInformation.Parent = m_compartmentInformationModel;
        // These defaults affect later pastes. A CompartmentType of None makes OnCellValuePaste
        // mark CompartmentType pastes on this row as NO until the row becomes CargoHold or
        // CargoTank another way.
        l_objTankInformation.ContentType.Value = CommonEntities.Enumeration.ContentType.Other; l_objTankInformation.CompartmentType.Value = CommonEntities.Enumeration.CompartmentType.None;
      }

    }
  }
}
