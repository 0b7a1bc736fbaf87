/*
 * Handles the stiffener screen's button commands and the "save as" path for multi-stiffener
 * models. ExecuteButtonSelection records which mode button is active, switches flags and selection
 * state for the Master, UsrDefined and Import modes, and forwards Calc, SAVE and SAVEAS to their
 * command methods. SaveAsMultiStiffeners adds a renamed user-defined entry to Stiffeners, then
 * restores m_MultiStiffenerModel's lists from the last MultiStiffenerItems entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The param must be a string button name, since the cast throws InvalidCastException for
        /// other types; a null param does nothing.
        /// </summary>
        private void ExecuteButtonSelection(object param)
        {
            if (param != null)
            {
                // The previous button is kept before any change, so action buttons still shift
                // m_PrevButton even though they leave m_btnSelected alone.
                m_PrevButton = m_btnSelected;
                string btnName = (string)param;
                // Calc, SAVE and SAVEAS run actions rather than switching mode, so they leave the
                // active mode button unchanged. Any other name, even one the switch lacks, becomes
                // the selected button.
                if (btnName != "Calc" && btnName != "SAVE" && btnName != "SAVEAS")
                {
                    m_btnSelected = (string)param;
                }
                switch (btnName)
                {
                    case "Master":
                        // CountryList must not be empty, because First() throws on an empty
                        // sequence.
                        m_selectedCountry = CountryList.First().Key;

                        IsMasterSelected = true;
                        m_sender = "Master";
                        SelectedMode = "Initialize";
                        IsUserDefinedStiffenerClicked = false;
                        SelectedCountry = CountryList.First().Key;
                        OneProfilewiseSelection();
                        IsUserDefinedUSelected = false;
                        IsSteelUSelected = true;
                        IsStiffenerImportFrameOpen = false;
                        IsUserDefinedUCSelected = false;
                        IsSteelUCSelected = true;
                        m_isStiffenerSelected = false;

                        // Clears the viewport's profile parameters with no profile type while the
                        // master view is re-initialised.
                        m_viewport.SetProfileParameters(false, StiffenerProfileType.None);
                        break;
                    case "UsrDefined":
                        SelectedStiffType = StiffenerProfileType.UserDefined;
                        IsMasterStiffenerClicked = false;
                        IsSteelUSelected = false;
                        IsUserDefinedUSelected = false;
                        m_sender = "UsrDefined";
                        SelectedMode = "UsrDefined";
                        IsStiffenerImportFrameOpen = true;
                        IsSteelUCSelected = false;
                        IsUserDefinedUCSelected = false;
                        IsUserDefinedAreasSelected = false;
                        IsSteelAreasSelected = true;
                        m_isStiffenerSelected = false;
                        break;
                    case "Import":
                        m_sender = "Master";
                        IsStiffenerImportFrameOpen = false;
                        IsSteelUCSelected = false;
                        IsUserDefinedUCSelected = true;
                        // Imported stiffeners are cleared before SteelStiffenerSelection runs, so
                        // each import starts from an empty list.
                        ImportedStiffeners.Clear();
                        SteelStiffenerSelection();
                        break;
                    case "Calc":
                        SteelMasterOptionsCmd();
                        break;
                    case "SAVE":
                        SaveMasterOptionsCmd();
                        break;
                    case "SAVEAS":
                        SaveAsMasterOptionsCmd();
                        break;

                }
            }

        }

        /// <summary>
        /// Requires a non-empty SelectedStiffeners and MultiStiffenerItems whose last item is a
        /// MultiStiffenerModel; otherwise First(), Last() or the cast throws.
        /// </summary>
        private void SaveAsMultiStiffeners(StiffenersModel _stiffener)
        {
            foreach (StiffenersModel _stiffenersModel in m_MultiStiffenerModel.Stiffeners)
            {
                // Any bitmap stiffener redirects the user to the Bitmaps button and aborts the
                // save, so nothing is added.
                if (_stiffenersModel.IsBitmap)
                {
                    SelectedButton = "Bitmaps";
                    return;
                }
            }
            // Holds the existing Stiffeners whose name equals a selected stiffener's name; a
            // non-empty result triggers the "#n" suffix below.
            var SimilarNameRecord = Stiffeners.Join(SelectedStiffeners, tmp => tmp.Info.Name, tmp1 => tmp1.Info.Name,
               (tmp, tmp1) => tmp).ToList();
            int count = 0;
            MultiStiffenerModel _stifM = (MultiStiffenerModel)MultiStiffenerItems.Last();
            if (!_stifM.Info.Name.Contains("#") && _stiffener.Info.Name != null)
            {
                count = Stiffeners.Where(p => p.Info.Name == SelectedStiffeners.First().Info.Name).Count();
            }
            else
            {
                // Example: selected name "A#1" has one '#', so the stiffeners counted are those
                // named exactly "A#1#1".
                int _count = SelectedStiffeners.First().Info.Name.Count(c => c == '#');
                count = Stiffeners.Where(p => p.Info.Name == SelectedStiffeners.First().Info.Name + (_count > 0 ? "#" + _count.ToString() : string.Empty)).Count();
            }
            SaveCode();
            // Round-trips _stiffener through bytes into a MultiStiffenerModel instance that is
            // then renamed and added.
            byte[] _geometryData = m_SqlDbManager.ObjectToByteArray(_stiffener);
            object _object = m_SqlDbManager.ByteArrayToObject(_geometryData, typeof(MultiStiffenerModel));
            MultiStiffenerModel _stifM1 = _object as MultiStiffenerModel;
            ModelStiffenerSelection();
            _stifM1.Info.Name = SelectedStiffeners.First().Info.Name;
            if (SimilarNameRecord.Count > 0)
            {
                // Example: with one existing "Plate" in the first branch, count is 1, so the new
                // entry is named "Plate#2".
                _stifM1.Info.Name = _stifM1.Info.Name + "#" + (count + 1).ToString();
            }
            _stifM1.Stiffeners.ToList().ForEach(p => p.StiffenerName = _stifM1.Info.Name);
            _stifM1.StiffenerModelsMS.Clear();
            _stifM1.Stiffeners.Clear();
            _stifM1.StiffenerModelsMS.AddRange(m_MultiStiffenerModel.StiffenerModelsMS);
            _stifM1.Stiffeners.AddRange(m_MultiStiffenerModel.Stiffeners);
            _stifM1.ResourceInfo.ResourceType = ResourceType.UserDefined;
            // Max throws on an empty sequence, so an empty list falls back to 1; otherwise, for
            // example, a highest distance of 4 gives 5.
            if (Stiffeners.Count > 0)
            {
                _stifM1.PositionInfo.SignPostDistance = Stiffeners.Max(p => p.PositionInfo.SignPostDistance) + 1;
            }
            else
            {
                _stifM1.PositionInfo.SignPostDistance = 1;
            }
            _stifM1.PersistData = false;
            Stiffeners.Add(_stifM1);
            // Puts the original name and catalog back on the selected stiffener after the added
            // entry took its renamed name.
            SelectedStiffeners.First().Info.Name = _stiffener.Info.Name;
            SelectedStiffeners.First().Info.CatalogName = _stiffener.Info.CatalogName;
            m_MultiStiffenerModel.Stiffeners.Clear();
            // Restores the working model's lists from the last MultiStiffenerItems entry once the
            // saved entry has taken their contents.
            m_MultiStiffenerModel.Stiffeners.AddRange(_stifM.Stiffeners);
            m_MultiStiffenerModel.StiffenerModelsMS.Clear();
            m_MultiStiffenerModel.StiffenerModelsMS.AddRange(_stifM.StiffenerModelsMS);
        }
    }
}
