/*
 * Recalculates a load pattern's FEM draught and its kr and GM values through the current module's
 * UpdateDraught calls, then copies the results onto every load case that has the pattern's
 * LoadPatternID. On the pattern, -1 in a manual field means "no entry", and the calculated value
 * is used in its place. HandleEmBallastChanged runs when the emergency ballast draught changes. It
 * asks the user before resetting positive corrector values on affected emergency-ballast patterns
 * and recalculating them. UpdateKrGm recalculates one kr or GM value on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;
using RC = Csrs.Common.Resources;
using Csrs.Common;
using Csrs.LDCSDataAccessWrapper;
using Csrs.CustomControls;
using Csrs.Common.CommonEntities;
using System.Windows;
using System.Text;
using Microsoft.Practices.Prism.Commands;
using Csrs.Stage2.Common;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LoadCaseViewModel
    {
        #region Private functions

        /// <summary>
        /// Handles a change of the emergency ballast draught
        /// </summary>
        private void HandleEmBallastChanged()
        {
            // The check only applies to CBA analyses, with or without rule limits, on a fine-mesh
            // model; for any other setup a draught change touches no pattern.
            if (_currentModule.processMaster.analysisType == (int)Enumeration.LDCSAnalysisType.CBA_WithRuleLimits ||
                _currentModule.processMaster.analysisType == (int)Enumeration.LDCSAnalysisType.CBA_NoLimits)
            {
                if (_currentModule.processMaster.modelType == (int)ModelType.FineMesh)
                {
                    // Picks the emergency-ballast patterns that already hold a positive GM
                    // loading-manual value or a positive longitudinal or transverse corrector,
                    // since only those have values that could be overridden.
                    List<LoadPattern> lPList = _currentModule.loadPatterns.Where(lp => lp.OTLoadingCondition == ModelEnum.OTLoadingCondition.EmBallast.ToString()).ToList().Where(lp => (lp.GMLoadingManual > 0
                        || lp.CorrectorGMLongitudinal > 0 || lp.CorrectorGMTransverse > 0)).ToList();
                    if (lPList.Any())
                    {
                        StringBuilder errorMsgB = new StringBuilder();
                        string name = string.Join(",", lPList.Select(lp => lp.ShortName).ToArray());
                        errorMsgB.AppendFormat("Emergency Ballast Draught Tbal-e value is updated, kr and GM values in loading manual column assigned previously for {0} loading pattern will be overridden. Do you want to continue?", name);
                        // Nothing is changed unless the user answers Yes; No leaves every listed
                        // pattern as it was.
                        var val = m_dialogService.ShowDialog("CSR FEA", errorMsgB.ToString(), MessageBoxButton.YesNo);
                        if (val == MessageBoxResult.Yes)
                        {
                            foreach (LoadPattern lp in lPList)
                            {
                                if (lp.CorrectorGMLongitudinal > 0)
                                {
                                    // Setting -1 marks the corrector as not entered. In
                                    // UpdateDraughtNoRule a negative corrector lets the calculated
                                    // value overwrite krLVALUE or krMVALUE. In UpdateKrGm a -1
                                    // corrector falls back to the calculated value. True
                                    // recalculates the longitudinal side and false the transverse
                                    // side.
                                    lp.CorrectorGMLongitudinal = -1;
                                    UpdateDraughtNoRule(lp, true);
                                }
                                if (lp.CorrectorGMTransverse > 0)
                                {
                                    lp.CorrectorGMTransverse = -1;
                                    UpdateDraughtNoRule(lp, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        public void UpdateDraughtRule(LoadPattern lp)
        {
            List<float> values = new List<float>();
            ModelEnum.AnalysisType aType = ModelEnum.AnalysisType.STRENGTH;
            List<String> shortName = new List<String>();
            List<float> gmT = new List<float>();
            List<float> gmL = new List<float>();
            List<float> dr = new List<float>();
            shortName.Add(lp.ShortName);
            List<LoadCase> loadCases = LoadCases.Where(z => z.LoadPatternID.Value == lp.LoadPatternID.Value).ToList();

            // A GM loading-manual value of -1 means none was entered, so the numeric Tbal value is
            // sent to the module instead.
            if (lp.GMLoadingManual.Equals(-1))
                values.Add(lp.TBalNumeric);
            else
                values.Add(lp.GMLoadingManual);

            _currentModule.UpdateDraught(_currentModule.processMaster, aType, ref shortName, ref values, out dr, out gmL, out gmT);

            // If the module returns no draught, the input value itself becomes the FEM draught.
            // For example, a TBalNumeric of 7.5 with an empty dr list gives a FEM draught of 7.5.
            if (dr.Count > 0)
                lp.Draught.FEM.Value = dr[0];
            else
                lp.Draught.FEM.Value = values[0];

            if (gmL.Count > 0)
                lp.krLVALUE = gmL[0];

            if (gmT.Count > 0)
                lp.krMVALUE = gmT[0];

            // Every load case of the pattern receives the same draught and, where returned, the same kr and
            // GM values as the pattern.
            for (int i = 0; i < loadCases.Count; i++)
            {
                loadCases[i].GMLoadingManual = lp.Draught.FEM.Value;
                if (gmT.Count > 0)
                    loadCases[i].CorrectorGMTransverse = gmT[0];
                if (gmL.Count > 0)
                    loadCases[i].CorrectorGMLongitudinal = gmL[0];
            }
        }

        public void UpdateDraughtNoRule(LoadPattern lp)
        {
            List<float> values = new List<float>();
            ModelEnum.AnalysisType aType = ModelEnum.AnalysisType.STRENGTH;
            List<String> shortName = new List<String>();
            List<float> gmL = new List<float>();
            List<float> gmT = new List<float>();
            shortName.Add(lp.ShortName);

            // The load cases of the pattern follow it.
            List<LoadCase> loadCases = LoadCases.Where(z => z.LoadPatternID.Value == lp.LoadPatternID.Value).ToList();
            // -1 and -999999 both mean there is no manual draught, so the module is not called.
            // The calculated kr values are reset to -1, the displayed kr values take the pattern's
            // correctors, and the load cases are left unchanged.
            if (lp.GMLoadingManual.Equals(-1) || lp.GMLoadingManual.Equals(-999999))
            {
                lp.krMcalValue = -1;
                lp.krMVALUE = lp.CorrectorGMTransverse;

                lp.krLcalValue = -1;
                lp.krLVALUE = lp.CorrectorGMLongitudinal;
                return;
            }
            else
            {
                values.Add(lp.GMLoadingManual);
                // values is passed by ref, so after the call values[0] holds whatever the module
                // left there. The value written to the draught and load cases below is that
                // returned one, not necessarily the manual input.
                _currentModule.UpdateDraught(_currentModule.processMaster, aType, ref shortName, ref values, out gmL, out gmT);

                bool isEmergencyLC = _currentModule.IsEmergencyLoadCase(lp.LoadPatternId);
                // For an emergency load case only the draught is set, and the module is called
                // again with it. The pattern's kr values and the load cases' correctors are not
                // touched.
                if (isEmergencyLC)
                {
                    lp.Draught.FEM.Value = values[0];
                    _currentModule.UpdateDraught(_currentModule.processMaster, aType, ref shortName, ref values, out gmL, out gmT);

                    for (int i = 0; i < loadCases.Count; i++)
                    {
                        loadCases[i].GMLoadingManual = values[0];
                    }
                }
                else
                {
                    if (values.Count > 0)
                        lp.Draught.FEM.Value = values[0];

                    if (gmL.Count > 0)
                    {
                        lp.krLcalValue = gmL[0];
                        // A kr value that is already set is kept unless it or its corrector is
                        // negative. For example, with krLVALUE 0.3, corrector 0.3 and a calculated
                        // 0.25, krLcalValue becomes 0.25 but krLVALUE stays 0.3. With a corrector
                        // of -1, krLVALUE becomes 0.25.
                        if (lp.krLVALUE < 0 || lp.CorrectorGMLongitudinal < 0)
                            lp.krLVALUE = gmL[0];
                    }

                    if (gmT.Count > 0)
                    {
                        lp.krMcalValue = gmT[0];
                        if (lp.krMVALUE < 0 || lp.CorrectorGMTransverse < 0)
                            lp.krMVALUE = gmT[0];
                    }

                    for (int i = 0; i < loadCases.Count; i++)
                    {
                        loadCases[i].GMLoadingManual = values[0];
                        if (gmT.Count > 0)
                            loadCases[i].CorrectorGMTransverse = gmT[0];
                        if (gmL.Count > 0)
                            loadCases[i].CorrectorGMLongitudinal = gmL[0];
                    }
                }

            }
        }

        public void UpdateKrGm(LoadPattern lp, bool isKr)
        {
            List<float> values = new List<float>();
            ModelEnum.AnalysisType aType = ModelEnum.AnalysisType.STRENGTH;
            List<String> shortName = new List<String>();
            shortName.Add(lp.ShortName);
            List<LoadCase> loadCases = LoadCases.Where(z => z.LoadPatternID.Value == lp.LoadPatternID.Value).ToList();

            float val = -1;
            if (isKr)
                val = lp.CorrectorGMLongitudinal.Equals(-1) ? lp.krLcalValue : lp.CorrectorGMLongitudinal;
            else
                val = lp.CorrectorGMTransverse.Equals(-1) ? lp.krMcalValue : lp.CorrectorGMTransverse;

            values.Add(val);

            // The command tells the module which quantity values[0] holds: UPDATE_KR for the
            // longitudinal corrector, UPDATE_GM for the transverse one.
            DACProcessMasterData.CommandType command = DACProcessMasterData.CommandType.UPDATE_GM;
            if (isKr)
                command = DACProcessMasterData.CommandType.UPDATE_KR;

            _currentModule.UpdateDraught(_currentModule.processMaster, aType, ref shortName, ref values, command);

            // The module writes its result back into values[0] through the ref parameter, and that
            // result replaces the displayed value.
            if (isKr)
                lp.krLVALUE = values[0];
            else
                lp.krMVALUE = values[0];

            if (isKr)
            {
                // The longitudinal result goes to krMLoadingManual and the transverse result to
                // krLLoadingManual of each load case of the pattern.
                loadCases.ForEach(lc => lc.krMLoadingManual = values[0]);
            }
            else
            {
                loadCases.ForEach(lc => lc.krLLoadingManual = values[0]);
            }


        }
    }
}
