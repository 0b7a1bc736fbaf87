/*
 * Sets WebStiffId to the Id of a selected stiffener whose Designation matches, ignoring case, a
 * name from the collection that fits the current profile type: PMADescription for PMA, or
 * StiffenerName from the multi-stiffener model for MSTF.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Only the PMA and MSTF profile types are handled. For any other type, or when no
        /// designation matches, WebStiffId keeps whatever value it already had.
        /// </summary>
        private void WebStiffIDAssign()
        {
            // Both sides are upper-cased before the Contains check, so a designation "ab" matches
            // a description "AB".
            if (StiffenerProfileType == StiffenerProfileType.PMA)
            {
                #region Get Stiffeners based on Stiffener Type PMA and Profile Type PMA
                // Without this, web stiffeners are not available in a report.
                IEnumerable<StiffenersModel> _objPMA = SelectedStiffenerCollection.Where(_stiffeners =>
                PMAStiffenerCollection.Select(_pmaObj => _pmaObj.PMADescription.ToUpper()).Contains(_stiffeners.Designation.ToUpper()));

                #endregion Get Stiffeners based on Stiffener Type PMA and Profile Type PMA

                // Each match overwrites WebStiffId, so the last match in
                // SelectedStiffenerCollection order wins. For example, matches with Ids 4 then 9
                // leave WebStiffId at 9.
                foreach (StiffenersModel stifferEdit in _objPMA)
                {
                    WebStiffId = stifferEdit.Id;
                }
            }
            else if (StiffenerProfileType == StiffenerProfileType.MSTF)
            {
                #region Get Stiffeners based on Stiffener Type "MultiStiffener" and Profile Type "Multi-Stiffener"
                // Without this, web stiffeners are not available in a report.
                IEnumerable<StiffenersModel> _objMultiStiff = SelectedStiffenerCollection.Where(_stiffeners =>
                m_MultiStiffenerModel.MultiStiffenerModelCollection.Select(_multistiff => _multistiff.StiffenerName.ToUpper())
                .Contains(_stiffeners.Designation.ToUpper()));

                #endregion Get Stiffeners based on Stiffener Type "MultiStiffener" and Profile Type "Multi-Stiffener"

                // Uses the same last-match-wins rule as the PMA branch, but matches against
                // StiffenerName in the multi-stiffener model's collection.
                foreach (StiffenersModel stiffMultiEdit in _objMultiStiff)
                {
                    WebStiffId = stiffMultiEdit.Id;
                }
            }
        }
    }
}
