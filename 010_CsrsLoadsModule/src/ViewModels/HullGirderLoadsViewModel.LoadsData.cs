/*
 * Builds hull girder balancing data for every load case and tracks which load cases are selected.
 * GetLoadsDataFromHDF5 walks the limit cases, then the fatigue cases, filling two shared lists.
 * m_BlancingDTOs holds one target-location DTO per load case id. m_BalancingDTOsAdj holds DTOs
 * whose shear force and bending moment were computed and balanced. AdjustLoadsSimulated rebuilds
 * both lists for simulated cases, ExecuteLoadCaseDetails hands the chosen parent case ids to the
 * details view, and GetSelectedLoadCaseIDs writes a returned id list back onto the simulated
 * cases' checkboxes.
 */
using Csrs.Common.Base;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Csrs.LoadsModule.ViewModels
{
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        private void GetLoadsDataFromHDF5()
        {
            m_logger.Log("Getting Loads Data from HDF5 in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);
            // Both lists are replaced rather than cleared, so each call starts from empty and any
            // reference held to the old lists keeps the old contents.
            m_BalancingDTOsAdj = new List<DataModel.Entities.BalancingDTO>();
            m_BlancingDTOs = new List<DataModel.Entities.BalancingDTO>();
            if (Loads.LoadCaseProp != null && Loads.LoadCaseProp.Count > 0)
            {
                foreach (DataModel.Entities.SelectableLoadCase loadCaseId in Loads.LoadCaseProp)
                {
                    DataModel.Entities.BalancingDTO calculationsDTO;

                    // Differences left from a previous run are dropped so this case is recomputed
                    // from scratch.
                    if (loadCaseId.MaximumDifferences != null && (loadCaseId.MaximumDifferences).Count > 0)
                    {
                        (loadCaseId.MaximumDifferences).Clear();
                    }

                    calculationsDTO = new DataModel.Entities.BalancingDTO();
                    calculationsDTO.LoadCaseId = loadCaseId.LoadCaseId;
                    AddTargetLocationToDTO(calculationsDTO);
                    // Only one DTO per load case id is kept here: an existing one is removed
                    // before the new one is added, so Single never meets two matches. A fatigue
                    // case sharing an id with a limit case replaces the limit DTO.
                    if (m_BlancingDTOs.Any(obj => obj.LoadCaseId == calculationsDTO.LoadCaseId))
                    {
                        DataModel.Entities.BalancingDTO dtoToRemove = m_BlancingDTOs.Single(obj => obj.LoadCaseId == calculationsDTO.LoadCaseId);
                        m_BlancingDTOs.Remove(dtoToRemove);
                    }
                    m_BlancingDTOs.Add(calculationsDTO);
                    // This first DTO carries only the id and target location; the limit loop
                    // passes true as the last engine flag where the fatigue loop passes false.
                    FormBalanceBeamEngine(calculationsDTO, true, true);
                    // A second, separate DTO for the same id gets the computed shear force and
                    // bending moment (false here, true in the fatigue loop) and is balanced before
                    // going into the adjusted list.
                    calculationsDTO = new DataModel.Entities.BalancingDTO();
                    calculationsDTO.LoadCaseId = loadCaseId.LoadCaseId;
                    CreateShearForceAndBendingMoment(calculationsDTO, false);
                    ApplyBalancingEngine(calculationsDTO);
                    // Overwritten on every pass, so after both loops these hold the last case
                    // processed: the last fatigue case if there are any, else the last limit case.
                    Loads.MaximumShearForce = calculationsDTO.MaximumShearForce;
                    Loads.MaximumBendingMoment = calculationsDTO.MaximumBendingMoment;
                    m_BalancingDTOsAdj.Add(calculationsDTO);
                    FormBalanceBeamEngine(calculationsDTO, false, true);
                    // Any selected case clears the flag, and nothing here sets it back to true, so
                    // SelectFirstLoadCase acts only if it was already true on entry.
                    if (loadCaseId.IsSelected)
                    {
                        m_NoLoadCaseIsSelected = false;
                    }
                }
            }

            if (Loads.LoadCaseFatigueProp != null && (Loads.LoadCaseFatigueProp).Count > 0)
            {
                foreach (DataModel.Entities.SelectableLoadCase loadCaseId1 in Loads.LoadCaseFatigueProp)
                {
                    DataModel.Entities.BalancingDTO calculationsDTO;

                    if (loadCaseId1.MaximumDifferences != null && (loadCaseId1.MaximumDifferences).Count > 0)
                    {
                        (loadCaseId1.MaximumDifferences).Clear();
                    }

                    calculationsDTO = new DataModel.Entities.BalancingDTO();
                    calculationsDTO.LoadCaseId = loadCaseId1.LoadCaseId;
                    // AddTargetLocationToDTO is called with isFatigue, so the target location
                    // is looked up in LoadCaseFatigue, not LoadCaseLimit.
                    AddTargetLocationToDTO(calculationsDTO, true);
                    if (m_BlancingDTOs.Any(obj => obj.LoadCaseId == calculationsDTO.LoadCaseId))
                    {
                        DataModel.Entities.BalancingDTO dtoToRemove = m_BlancingDTOs.Single(obj => obj.LoadCaseId == calculationsDTO.LoadCaseId);
                        m_BlancingDTOs.Remove(dtoToRemove);
                    }
                    m_BlancingDTOs.Add(calculationsDTO);
                    FormBalanceBeamEngine(calculationsDTO, true, false);
                    calculationsDTO = new DataModel.Entities.BalancingDTO();
                    calculationsDTO.LoadCaseId = loadCaseId1.LoadCaseId;
                    CreateShearForceAndBendingMoment(calculationsDTO, true);
                    ApplyBalancingEngine(calculationsDTO);
                    Loads.MaximumShearForce = calculationsDTO.MaximumShearForce;
                    Loads.MaximumBendingMoment = calculationsDTO.MaximumBendingMoment;
                    m_BalancingDTOsAdj.Add(calculationsDTO);
                    FormBalanceBeamEngine(calculationsDTO, false, false);
                    if (loadCaseId1.IsSelected)
                    {
                        m_NoLoadCaseIsSelected = false;
                    }
                }
            }

            // Order matters: the first cases are selected using the flag gathered above, then the
            // select-all flags are set and applied, and Select4LoadCases runs last on that state.
            SelectFirstLoadCase();

            IsAnyLoadCaseSelected = Loads.IsAllLoadCasesSelected = true;
            Loads.LoadCaseSelector.ApplySelection();

            Select4LoadCases();

            m_logger.Log("Getting Loads Data from HDF5 in HullGirderLoadsViewModel ended", Category.Debug, Priority.Medium);
        }

        /// <summary>
        /// When no load case with this id is in the chosen list, the DTO keeps whatever
        /// TotalVBMTargetLocation it already had.
        /// </summary>
        private void AddTargetLocationToDTO(DataModel.Entities.BalancingDTO dto, bool isFatigue = false)
        {
            if (!isFatigue)
            {
                DataModelEntities.Model.LoadCase loadCase =
                    LoadCases.LoadCaseLimit.FirstOrDefault(obj => obj.LoadCaseID == dto.LoadCaseId);
                if (loadCase != null)
                {
                    // The value passes through an Int32 before becoming a float, so the stored
                    // location is always whole; for a numeric 12.5, Convert.ToInt32 rounds half to
                    // even and gives 12.
                    dto.TotalVBMTargetLocation = Convert.ToSingle(Convert.ToInt32(loadCase.TotalVBMTargetLocation));
                }
            }
            else
            {
                DataModelEntities.Model.LoadCase loadCase = LoadCases.LoadCaseFatigue.FirstOrDefault(obj => obj.LoadCaseID == dto.LoadCaseId);
                if (loadCase != null)
                {
                    dto.TotalVBMTargetLocation = Convert.ToSingle(Convert.ToInt32(loadCase.TotalVBMTargetLocation));
                }
            }
        }

        /// <summary>
        /// Selects the first limit and first fatigue case only when the flag says none was
        /// selected; null or empty lists are skipped.
        /// </summary>
        private void SelectFirstLoadCase()
        {
            if (m_NoLoadCaseIsSelected)
            {
                if (Loads.LoadCaseProp != null && (Loads.LoadCaseProp).Count > 0)
                {
                    (Loads.LoadCaseProp)[0].IsSelected = true;
                }

                if (Loads.LoadCaseFatigueProp != null && (Loads.LoadCaseFatigueProp).Count > 0)
                {
                    (Loads.LoadCaseFatigueProp)[0].IsSelected = true;
                }
            }
        }

        private void AdjustLoadsSimulated()
        {
            m_BalancingDTOsAdj = new List<DataModel.Entities.BalancingDTO>();
            m_BlancingDTOs = new List<DataModel.Entities.BalancingDTO>();

            // Ids are positional, 1 through Count, not read from the simulated items, and the same
            // DTO instance goes into both lists.
            for (int i = 1; i <= Loads.LoadCaseSimulatedProp.Count; i++)
            {
                DataModel.Entities.BalancingDTO dto = new DataModel.Entities.BalancingDTO();
                dto.LoadCaseId = i;
                AddSimulationLoadsToDTO(dto);
                m_BlancingDTOs.Add(dto);
                FormBalanceBeamEngine(dto, true, true);
                // AddSimulationLoadsToDTO runs again on that same instance before the second
                // engine call; unlike the HDF5 path, no separate adjusted DTO is created.
                AddSimulationLoadsToDTO(dto);
                m_BalancingDTOsAdj.Add(dto);
                FormBalanceBeamEngine(dto, false, true);
            }
            IsAnyLoadCaseSelected = true;
        }

        /// <summary>
        /// Will display the Load Cases Details View
        /// </summary>
        /// <returns></returns>
        private void ExecuteLoadCaseDetails()
        {
            // The flag is false while the view is prepared and becomes true only after
            // UpdateLoadCaseDetails returns; if that call throws, it stays false.
            isLoadCaseFliterModalWindowOpened = false;

            Stage2.Common.ViewInterfaces.ILoadCaseView loadCaseDetailsView = Common.CsrsFrameworkHelper.ResolveContainerObject<Stage2.Common.ViewInterfaces.ILoadCaseView>("LoadCaseDetailsView");

            // With no parent cases chosen yet, the list is seeded from the selected simulated
            // cases, skipping nulls and ids already present; a non-empty list is left alone.
            if (Loads.SelectedParentLoadCases.Count == 0 && (Loads.LoadCaseSimulatedProp).Count > 0)
            {
                foreach (DataModel.Entities.SelectableLoadCase loadCases in (Loads.LoadCaseSimulatedProp))
                {
                    if (loadCases != null && loadCases.IsSelected && !Loads.SelectedParentLoadCases.Contains(loadCases.LoadCaseId))
                    {
                        Loads.SelectedParentLoadCases.Add(loadCases.LoadCaseId);
                    }
                }
            }

            Stage2.Common.ViewInterfaces.LoadCaseDetailsViewSettings viewSettings = new Stage2.Common.ViewInterfaces.LoadCaseDetailsViewSettings();
            viewSettings.loadCasesIDList = Loads.SelectedParentLoadCases;
            // Selection is enabled only when all load cases are selected, and read-only mode is
            // always the opposite of that.
            viewSettings.IsSelectionEnabled = Loads.IsAllLoadCasesSelected;
            viewSettings.IsReadOnlyMode = !Loads.IsAllLoadCasesSelected;
            viewSettings.UnSelectLoadCaseCallBack = m_loadCaseDetailsCallBack;
            loadCaseDetailsView.UpdateLoadCaseDetails(viewSettings);

            isLoadCaseFliterModalWindowOpened = true;
        }

        private void GetSelectedLoadCaseIDs(Object param)
        {
            // A null parameter leaves the current selection untouched.
            if (param != null)
            {
                Loads.SelectedParentLoadCases = param as List<int>;
                ResetLoadCaseCheckboxes();

                foreach (var loadCases in (Loads.LoadCaseSimulatedProp))
                {
                    // Each simulated case ends checked exactly when its id is in the new list, so
                    // cases left out are unchecked.
                    if (Loads.SelectedParentLoadCases.Contains(loadCases.LoadCaseId))
                    {
                        loadCases.IsSelected = true;
                    }
                    else
                    {
                        loadCases.IsSelected = false;
                    }
                }

                // The new selection is then applied, with LoadCaseSelectEvents called using null
                // for all three arguments.
                LoadCaseSelectProperty();
                LoadCaseSelectEvents(null, null, null);
            }
        }
    }
}
