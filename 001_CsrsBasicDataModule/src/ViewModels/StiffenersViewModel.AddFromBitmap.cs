/*
 * Turns the values entered in the bitmap input stiffener into a new row of the stiffener grid
 * collection. A NoStiffener profile produces a PMA stiffener that carries the pending PMA
 * sub-stiffeners, and then resets the PMA input collections. Any other profile produces a plain
 * stiffener whose type comes from the selected web stiffener type. Both paths reject an entry
 * whose _id already exists in the grid collection and number the new row one above the current
 * highest ID. They then replace the input model with a fresh one that keeps the profile type, and
 * record the save status.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.NonRuleCalculationsModule;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// View model for the stiffener grids.
    /// </summary>
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Member Declaration       

        #endregion

        #region Private Methods
        /// <summary>
        /// This method is called when user method is called to Add the data to grid.
        /// </summary>
        private void AddStiffenerFromBitmap()
        {
            // PMA branch; it ends with its own return, so the general branch below runs only for
            // other profile types.
            if (StiffenerProfileType == StiffenerProfileType.NoStiffener)
            {
                StiffenerModelPMA _pma = new StiffenerModelPMA();

                _pma.Country.Value = EnumCountry.Input;
                _pma.Type.Value = "PMA";
                _pma.PlateAttachment.Value = StiffenerProfileType;
                _pma.ResourceTypeID.Value = ResourceType.UserDefined;
                _pma.Length.Value = BitmapStiffener.Length.Value;
                _pma.StiffenerPosition.Value = BitmapStiffener.StiffenerPosition.Value;
                _pma.Web_Th.Value = BitmapStiffener.Web_Th.Value;
                _pma.FlangeWidth.Value = BitmapStiffener.FlangeWidth.Value;
                _pma.FlangeThickness.Value = BitmapStiffener.FlangeThickness.Value;
                _pma.WeldSpacing.Value = BitmapStiffener.WeldSpacing.Value;
                _pma.WeldGaugePortion.Value = BitmapStiffener.WeldGaugePortion.Value;
                _pma.Coating_Breakdown.Value = BitmapStiffener.Coating_Breakdown.Value;

                // Enumerable.Last throws InvalidOperationException on an empty collection, so
                // PMAStiffenersCollection must hold at least one entry here; the new PMA takes
                // that entry's location value and display value.
                StiffenersModel lastStiffener = PMAStiffenersCollection.Last();
                _pma.Location.Value = lastStiffener.Location.Value;
                _pma.Location.DisplayValue = lastStiffener.Location.DisplayValue;
                _pma.PMAStiffeners = _pma.PMAStiffeners ?? new ObservableCollection<StiffenerModelPMA>();

                // A single entry, such as the lone "No Stiffener" placeholder, is copied
                // unfiltered. With several entries, only those with a positive Web_Ht and a
                // position other than "No Stiffener" are kept: of three entries where one has
                // Web_Ht 0, two are copied.
                if (StiffenersModelPmaCollection.Count == 1)
                {
                    _pma.PMAStiffeners.AddRange(StiffenersModelPmaCollection);
                }
                else
                {
                    _pma.PMAStiffeners.AddRange(StiffenersModelPmaCollection.Where(p => p.Web_Ht.Value > 0 && p.Position.Value != "No Stiffener"));
                }

                // The duplicate check runs before any shared collection is changed, so a rejected
                // entry leaves the pending PMA rows and the location list intact.
                if (StiffenersModelCollection.Where(p => p._id == _pma._id).Count() > 0)
                {
                    NotifyModelValidationError("DuplicateStiffener");
                    return;
                }

                SrnoSequenceGenerator();

                // Once the entry is accepted, the pending list is reset to one "No Stiffener"
                // placeholder, which the next add meets as the single-entry case above.
                StiffenersModelPmaCollection.Clear();

                StiffenerModelPMA pmaModel = new StiffenerModelPMA();
                pmaModel.Position.Value = "No Stiffener";
                StiffenersModelPmaCollection.Add(pmaModel);

                // Unless PMA data has been saved, the location list is cut back to one "PMA #1"
                // entry, which the next add reads through Last.
                if (!m_IsPMASaved)
                {
                    StiffenersModel _stiffenersModel = new StiffenersModel();
                    PMAStiffenersCollection.Clear();
                    _stiffenersModel.Location.Value = "PMA #1";
                    PMAStiffenersCollection.Add(_stiffenersModel);
                }

                if (StiffenersModelCollection.Count != 0)
                {
                    // Grid IDs 1 and 3 give 4; gaps left by removed rows are not reused.
                    _pma.ID.Value = StiffenersModelCollection.Max(p => p.ID.Value) + 1;
                }
                else
                {
                    _pma.ID.Value = 1;
                }

                StiffenersModelCollection.Add(_pma);
                // The fresh input model keeps the current profile type, so the next entry starts
                // with the same plate attachment.
                BitmapStiffener = new StiffenersModel();

                BitmapStiffener.PlateAttachment.Value = StiffenerProfileType;
                CanAddStiffener = true;
                IsRemoveVisible = false;
                SaveStatus(StiffenerProfileType, "Input");
                return;
            }

            StiffenersModel stiff = new StiffenersModel();

            stiff.Country.Value = EnumCountry.Input;
            stiff.Type.Value = SelectedWebStiffenerType.Value.ToString();
            stiff.PlateAttachment.Value = StiffenerProfileType;
            stiff.ResourceTypeID.Value = ResourceType.UserDefined;

            // For flat bars the input's FlangeThickness is overwritten with its Length and its
            // WeldGaugePortion with its StiffenerPosition before the copy below, so the new
            // stiffener carries those equal pairs. This changes BitmapStiffener itself even if the
            // duplicate check later rejects the entry.
            if (StiffenerProfileType == StiffenerProfileType.FlatBarWebStiffened)
            {
                BitmapStiffener.FlangeThickness.Value = BitmapStiffener.Length.Value;
                BitmapStiffener.WeldGaugePortion.Value = BitmapStiffener.StiffenerPosition.Value;
            }

            stiff.Length.Value = BitmapStiffener.Length.Value;
            stiff.StiffenerPosition.Value = BitmapStiffener.StiffenerPosition.Value;
            stiff.Web_Th.Value = BitmapStiffener.Web_Th.Value;
            stiff.FlangeWidth.Value = BitmapStiffener.FlangeWidth.Value;
            stiff.FlangeThickness.Value = BitmapStiffener.FlangeThickness.Value;
            stiff.WeldSpacing.Value = BitmapStiffener.WeldSpacing.Value;
            stiff.WeldGaugePortion.Value = BitmapStiffener.WeldGaugePortion.Value;
            stiff.Coating_Breakdown.Value = BitmapStiffener.Coating_Breakdown.Value;
            // Y_Bar is copied only in this branch; the PMA branch leaves it unset.
            stiff.Y_Bar.Value = BitmapStiffener.Y_Bar.Value;

            stiff.Location.Value = Get_Type_Stiffener(StiffenerProfileType, "");
            if (StiffenersModelCollection.Where(p => p._id == stiff._id).Count() > 0)
            {
                NotifyModelValidationError("DuplicateStiffener");
                return;
            }

            if (StiffenersModelCollection.Count != 0)
            {
                // Here StiffProfID, not ID, receives one above the highest ID in the grid
                // collection, or 1 when the collection is empty.
                stiff.StiffProfID.Value = StiffenersModelCollection.Max(p => p.ID.Value) + 1;
            }
            else
            {
                stiff.StiffProfID.Value = 1;
            }

            StiffenersModelCollection.Add(stiff);
            BitmapStiffener = new StiffenersModel();

            BitmapStiffener.PlateAttachment.Value = StiffenerProfileType;
            CanAddStiffener = true;
            IsRemoveVisible = false;
            SaveStatus(StiffenerProfileType, "Input");
        }
        #endregion
    }
}
