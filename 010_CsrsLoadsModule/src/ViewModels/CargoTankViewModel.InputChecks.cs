/*
 * Partial view-model code that checks whether cargo tank rows have their required inputs and
 * reacts to edits in the hold collections. CheckForAllInputFilled chooses the required nullable
 * inputs of a main or port-side tank row by ship type and bulkhead frame type, passes the outcome
 * to UpdatePassabilityErrorCode and returns AreAllInputSet. The item-changed handlers send
 * property names through decision tables, update IsCHAvailable, and pass a selected row index to
 * OnTabPropertyChanged or OnSidePropertyChanged through the shared CHrowindex list.
 * SetMidHoldcalculatedValues writes rule-manager results into rows whose inputs are marked
 * Calculated.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Microsoft.Practices.ServiceLocation;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class CargoTankViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Checks whether all inputs of the cargo tank or side tank row are filled
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isSideCargoTank"></param>
        /// <returns></returns>
        public bool CheckForAllInputFilled(int index, bool isSideCargoTank = false)
        {
            // Starts false, so a ship type other than OilTanker or BulkCarrier always reports the
            // row as incomplete.
            bool allFilled = false;

            if (!isSideCargoTank)
            {
                var tank = CargoTankModel.CTDHOTColl.TankInfoColl[index];
                if (Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.OilTanker)
                {
                    allFilled = tank.BH.HasValue && tank.BIB.HasValue && tank.BIB2.HasValue;
                    // The non-short-circuit & still reads PassabilityCheck.Value when the inputs
                    // are missing; if the check is on and the three inputs are set, the result
                    // becomes whether HTankLow is set, otherwise it stays as computed.
                    if (tank.PassabilityCheck.Value & allFilled)
                    {
                        allFilled = tank.HTankLow.HasValue;
                    }
                }

                if (Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
                {
                    // K frames need the same three values as an oil tanker, while every other
                    // frame type needs all eleven values listed below before HTankLow is
                    // considered.
                    if (BHFModel.BHDFrameType.Value == Csrs.Common.CommonEntities.Enumeration.BHDFrameType.K)
                    {
                        allFilled = tank.BIB2.HasValue && tank.BH.HasValue && tank.BIB.HasValue;
                        if (tank.PassabilityCheck.Value & allFilled)
                        {
                            allFilled = tank.HTankLow.HasValue;
                        }
                    }
                    else
                    {
                        allFilled = tank.HTank.HasValue
                             && tank.YMax.HasValue
                             && tank.YMin.HasValue
                             && tank.BH.HasValue
                             && tank.BIB.HasValue
                             && tank.BIB2.HasValue
                             && tank.WTank.HasValue
                             && tank.HHPL.HasValue
                             && tank.MaximumPassagewayHeight.HasValue
                             && tank.PSLMax.HasValue
                             && tank.TMax.HasValue;
                        if (tank.PassabilityCheck.Value & allFilled)
                        {
                            allFilled = tank.HTankLow.HasValue;
                        }

                    }
                }
            }
            else
            {
                // Port-side rows come from a separate collection and have no passability rule, so
                // HTankLow is never required for them.
                var tank = CargoTankModel.CTDHOTColl.CTPortSideColl[index];
                if (Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.OilTanker)
                {
                    allFilled = tank.BH.HasValue && tank.BIB.HasValue;
                }

                if (Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
                {
                    if (BHFModel.BHDFrameType.Value == Csrs.Common.CommonEntities.Enumeration.BHDFrameType.K)
                    {
                        allFilled = tank.BH.HasValue && tank.BIB.HasValue;
                    }
                    else
                    {
                        allFilled = tank.BH.HasValue && tank.BIB.HasValue && tank.BIB2.HasValue;
                    }
                }
            }
            // The outcome is reported through UpdatePassabilityErrorCode rather than returned
            // directly.
            if (!allFilled)
            {
                UpdatePassabilityErrorCode(false);
            }
            else
            {
                UpdatePassabilityErrorCode(true);
            }
            // The returned value is the AreAllInputSet property, so it reflects whatever state
            // UpdatePassabilityErrorCode leaves behind, not allFilled itself.
            return this.AreAllInputSet;

        }

        /// <summary>
        /// Removes errors on load condition change
        /// </summary>
        /// <param name="_lccount"></param>
        /// <param name="_holdid"></param>
        public void RemoveErrorsonLCChange(int _lccount, string _holdid)
        {
            // Each hold whose ID matches _holdid by ordinal comparison has its load condition at
            // position _lccount revalidated, so _lccount must be a valid index into LoadCondition
            // for every matching hold.
            if (CargoTankModel.CTBCColl.CHAdditional.CHColl.Count > 0)
            {
                foreach (var ch in CargoTankModel.CTBCColl.CHAdditional.CHColl)
                {
                    if (string.CompareOrdinal(ch.HoldID.Value, _holdid) == 0)
                    {
                        CHolderSideStrengthHelper.ValidateStrengthOrFormular(ch.LoadCondition[_lccount]);
                    }
                }
            }
        }

        /// <summary>
        /// CHRuleDefineColl collection changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CHRuleDefineColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // Property names are looked up in decision tables; the colour handler receives the row
            // index, the property name and null, and the visibility handler receives only the row
            // index.
            if (m_setInputTypeColorDecisionTable.ContainsKey(e.PropertyName))
            {
                m_setInputTypeColorDecisionTable[e.PropertyName](e.RowIndex, e.PropertyName, null);
            }

            if (m_setMidHoldVisibilityDecisionTable.ContainsKey(e.PropertyName))
            {
                m_setMidHoldVisibilityDecisionTable[e.PropertyName](e.RowIndex);
            }

            // A HoldName change recomputes availability: IsCHAvailable is true when at least one
            // rule-defined row has NonPrismatic set.
            if ((e.PropertyName).CompareTo("HoldName") == 0)
            {
                if (CargoTankModel.CTBCColl.CHRuleDefineColl.Where(p => p.NonPrismatic.Value).Count() > 0)
                {
                    IsCHAvailable = true;
                }
                else
                {
                    IsCHAvailable = false;
                }
            }
            if (string.CompareOrdinal(e.PropertyName, "NonPrismatic") == 0)
            {
                // CHrowindex is a shared buffer: it is cleared, given the one changed row, raised,
                // cleared again and then raised with null, so it is empty again once the handler
                // ends.
                CHrowindex.Clear();
                CHrowindex.Add(e.RowIndex);
                OnTabPropertyChanged(CHrowindex);
                CHrowindex.Clear();
                OnTabPropertyChanged(null);
            }
            // A newly selected row triggers the same row-then-null notification and returns early,
            // while a deselected row only raises the null notification.
            if (e.PropertyName == "IsSelected" && CargoTankModel.CTBCColl.CHRuleDefineColl[e.RowIndex].IsSelected)
            {
                CHrowindex.Clear();
                CHrowindex.Add(e.RowIndex);
                OnTabPropertyChanged(CHrowindex);
                CHrowindex.Clear();
                OnTabPropertyChanged(null);
                return;
            }
            else if (e.PropertyName == "IsSelected" && !CargoTankModel.CTBCColl.CHRuleDefineColl[e.RowIndex].IsSelected)
            {
                OnTabPropertyChanged(null);
            }

        }
        /// <summary>
        /// CHColl collection changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CHColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {

            // Same selection pattern as the rule-definition handler, but for the additional hold
            // collection and raised through OnSidePropertyChanged.
            if (e.PropertyName == "IsSelected" && CargoTankModel.CTBCColl.CHAdditional.CHColl[e.RowIndex].IsSelected)
            {
                CHrowindex.Clear();
                CHrowindex.Add(e.RowIndex);
                OnSidePropertyChanged(CHrowindex);
                CHrowindex.Clear();
                OnSidePropertyChanged(null);

                return;
            }
            else if (e.PropertyName == "IsSelected" && !CargoTankModel.CTBCColl.CHAdditional.CHColl[e.RowIndex].IsSelected)
            {
                OnSidePropertyChanged(null);
            }

        }
        /// <summary>
        /// SetMidHoldcalculatedValues 
        /// </summary>
        private void SetMidHoldcalculatedValues()
        {
            // The rule manager fills the three fields through out parameters, and the same three
            // values go to every row, each one only where that input is marked Calculated, so
            // entered values are left unchanged.
            m_ruleManager.ProcessMidHoldInformation(out m_bh, out m_bib, out m_hhpl);
            foreach (var row in CargoTankModel.CTBCColl.CHRuleDefineColl)
            {
                if (row.BH.InputType == Csrs.Common.CommonEntities.Enumeration.EnumInputType.Calculated)
                {
                    row.BH.Value = m_bh;
                }
                if (row.BIB.InputType == Csrs.Common.CommonEntities.Enumeration.EnumInputType.Calculated)
                {
                    row.BIB.Value = m_bib;
                }
                if (row.HHPL.InputType == Csrs.Common.CommonEntities.Enumeration.EnumInputType.Calculated)
                {
                    row.HHPL.Value = m_hhpl;
                }
            }
        }

        /// <summary>
        /// Recomputes IsCHAvailable from the count of additional mid holds; the passed row index
        /// does not affect the result.
        /// </summary>
        private void SetMidHoldVisibility(int _index)
        {
            int midCount=0;
            // midCount starts at zero and is filled by reference, so IsCHAvailable is true only
            // when the method leaves it above zero.
            GetAdditionalMidCHCount(ref midCount);
            if (midCount > 0)
            {
                IsCHAvailable = true;
            }
            else
            {
                IsCHAvailable = false;
            }
        }
    }
}
