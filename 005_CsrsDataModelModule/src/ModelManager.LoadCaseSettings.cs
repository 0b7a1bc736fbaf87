/*
 * Finds or creates the load-case control settings for the activated FE model in the shared root
 * LDCS model, which is resolved from the Unity container. When a matching entry exists for a
 * non-global model, load cases numbered 1000 or more are pruned from it. For a global model, its
 * lists are rebuilt from the entry picked by GlobalLoadCaseCheck, whose analysis type is also
 * taken over unless that type is Both. When no entry matches and a model is activated, a new entry
 * is created, seeded for a global model from the entry picked by GlobalLoadCaseMatch, and added to
 * the root list.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Csrs.Common.StructuralObjects;
using System.Configuration;
using System.Data.Entity;
using Newtonsoft.Json;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using System.Linq.Expressions;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region public Methods

        /// <summary>
        /// check if saved load cases exist for the model in the database. If so, take the saved one.
        /// For a global model, take the analysis settings from the saved load cases of the global model.
        /// If load cases do not exist, set defaults.
        /// </summary>
        /// <returns></returns>
        public static LoadCaseControlModel GetLoadCaseModel()
        {
            var filter = new LoadCaseModelFilter();
            // The activated model drives every later step: matching, the global branches, and the
            // ModelId of a newly created entry.
            filter.model = GetActivatedFEModel();
            LoadCaseControlModel loadCaseModel = null;
            if (Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels.Count > 0)
            {
                // Takes the first entry accepted by the filter's MatchesModel; a null result is
                // handled by the creation branch below.
                loadCaseModel =
                    Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels.Where(filter.MatchesModel).FirstOrDefault();

                if (loadCaseModel != null && !filter.model.IsGlobalModel)
                {
                    // Drops every load case whose LPID is 1000 or more, e.g. LPID 1000 goes while
                    // 999 stays.
                    loadCaseModel.LoadCases.Remove(y => y.LPID.Value >= 1000);

                    // The pressure list is copied into an ObservableCollection so the
                    // predicate-based Remove can be used, and the result is written back as a new
                    // list.
                    ObservableCollection<LoadCaseData> lstLoadCaseTemp = loadCaseModel.LstPressureLoadCase.ToObservableCollection();

                    // Both conditions must hold, so an entry with ID 1200 and MemberType 2 is
                    // kept.
                    lstLoadCaseTemp.Remove(y => y.LoadCaseID >= 1000 && y.MemberType == 1);

                    loadCaseModel.LstPressureLoadCase = lstLoadCaseTemp.ToList();
                }

                ///////////////////////////////////////////////////////
                /// GLOBAL MODEL

                if (loadCaseModel != null && filter.model.IsGlobalModel)
                {
                    var globalFilter = new GlobalLoadCaseCheck();
                    globalFilter.globalModel = filter.model;
                    // The source entry comes from a separate filter (GlobalLoadCaseCheck), not
                    // from the one that found loadCaseModel.
                    var loadCaseModelGlobal = Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels.Where(globalFilter.MatchesGlobalModelCheck).FirstOrDefault();

                    // Compared by enum name; when the source entry is set to Both, the local entry
                    // keeps its own analysis type.
                    if (loadCaseModelGlobal.AnalysisType.Value.ToString() != LDCSAnalysisType.Both.ToString())
                    {
                        // The task list is rebuilt only when the type actually changes, so an
                        // unchanged type keeps the existing LstAnalysisType.
                        if (loadCaseModel.AnalysisType.Value != loadCaseModelGlobal.AnalysisType.Value)
                        {
                            loadCaseModel.AnalysisType.Value = loadCaseModelGlobal.AnalysisType.Value;
                            loadCaseModel.LstAnalysisType.Clear();

                            Array arr = Enum.GetValues(typeof(LDCSAnalysisType));

                            // The loop skips None and stops before Both, so Strength and Fatigue
                            // get IDs 1 and 2 (the members after Both are no analysis to tick), and
                            // only the task named after the current analysis type is marked as active.
                            for (int i = 1; i < (int)LDCSAnalysisType.Both; i++)
                            {
                                var ltm = new TaskItem();

                                ltm.Name = arr.GetValue(i).ToString();

                                // At this point AnalysisType already holds the source entry's
                                // type, so that is the task marked as set.
                                if (ltm.Name == loadCaseModel.AnalysisType.Value.ToString())
                                {
                                    ltm.IsSet = true;
                                }
                                else
                                {
                                    ltm.IsSet = false;
                                }

                                ltm.Value = i;

                                loadCaseModel.LstAnalysisType.Add(ltm);
                            }
                        }
                    }

                    // Everything is reset first so that lists not refilled by
                    // ApplyGlobalAnalysisFilters stay empty or at the default filters; e.g. under
                    // Strength the fatigue cases stay empty and the fatigue patterns keep
                    // DefaultFiltersLongSpan.
                    loadCaseModel.LoadCases = new ObservableCollectionExtention<LoadCase>();
                    loadCaseModel.LoadPatterns = Constant.DefaultFiltersLongSpan;
                    loadCaseModel.FatigueLoadPatterns = Constant.DefaultFiltersLongSpan;
                    loadCaseModel.FatigueLoadCases = new ObservableCollectionExtention<LoadCase>();
                    loadCaseModel.LstPressureLoadCase = new List<LoadCaseData>();

                    // Filtering uses the possibly updated AnalysisType, so it matches the type
                    // chosen just above.
                    ApplyGlobalAnalysisFilters(loadCaseModel, loadCaseModelGlobal);

                    loadCaseModel.LstHidePattern = loadCaseModelGlobal.LstHidePattern;

                    CopyGlobalLoadCaseSettings(loadCaseModel, loadCaseModelGlobal);
                }
            }
            // Reached when the root list is empty or no entry matched; if no model is activated,
            // nothing is created and null is returned.
            if (Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels.Count <= 0 || loadCaseModel == null)
            {
                if (filter.model != null)
                {
                    loadCaseModel = new LoadCaseControlModel();

                    // Only the model id is set on the new entry; every other setting keeps
                    // whatever the LoadCaseControlModel constructor gives it.
                    loadCaseModel.ModelId.Value = filter.model.ModelId.Value;

                    if (filter.model.IsGlobalModel)
                    {
                        var globalMatch = new GlobalLoadCaseMatch();
                        globalMatch.globalModel = filter.model;
                        // A new global entry is seeded from the entry accepted by
                        // GlobalLoadCaseMatch.MatchesGlobalModelMatch.
                        var globalLoadCaseModel = Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels.Where(globalMatch.MatchesGlobalModelMatch).FirstOrDefault();

                        // Uses the analysis type the new entry already holds, since it is not
                        // copied from the global entry here.
                        ApplyGlobalAnalysisFilters(loadCaseModel, globalLoadCaseModel);

                        // Replaces the pressure list filtered just above with the global entry's
                        // own list object, so both entries refer to the same List instance.
                        loadCaseModel.LstPressureLoadCase = globalLoadCaseModel.LstPressureLoadCase;

                        CopyGlobalLoadCaseSettings(loadCaseModel, globalLoadCaseModel);
                    }

                    // Adding the entry makes the next call find it through MatchesModel instead of
                    // creating another one.
                    Container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels.Add(loadCaseModel);
                }
            }

            return loadCaseModel;
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Takes over the load cases and filters of the global model that belong to the selected analysis type.
        /// </summary>
        private static void ApplyGlobalAnalysisFilters(LoadCaseControlModel loadCaseModel, LoadCaseControlModel source)
        {
            // Branches on the type's name; any other type, such as None, matches no branch and
            // leaves the target unchanged.
            if (loadCaseModel.AnalysisType.Value.ToString() == LDCSAnalysisType.Both.ToString())
            {
                loadCaseModel.LoadCases = Constant.FilterLoadCases(loadCaseModel.AnalysisType.Value.ToString(), source.LoadCases);
                loadCaseModel.FatigueLoadCases = Constant.FilterLoadCases(loadCaseModel.AnalysisType.Value.ToString(), source.FatigueLoadCases);
                loadCaseModel.FatigueLoadPatterns = Constant.FilterAllLstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.FatigueLoadPatterns);
                loadCaseModel.LoadPatterns = Constant.FilterAllLstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.LoadPatterns);
                // Under Both, MemberType 2 pressure cases come first and MemberType 1 cases are
                // appended after them; entries of any other MemberType are never passed to the
                // filter.
                loadCaseModel.LstPressureLoadCase = Constant.LstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.LstPressureLoadCase.Where(x => x.MemberType == 2).ToList());
                loadCaseModel.LstPressureLoadCase.AddRange(Constant.LstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.LstPressureLoadCase.Where(x => x.MemberType == 1).ToList()));
            }
            else if (loadCaseModel.AnalysisType.Value.ToString() == LDCSAnalysisType.Strength.ToString())
            {
                // Strength takes only the non-fatigue load cases and patterns, plus the MemberType
                // 1 pressure cases; the fatigue fields on the target are left as they were.
                loadCaseModel.LoadCases = Constant.FilterLoadCases(loadCaseModel.AnalysisType.Value.ToString(), source.LoadCases);
                loadCaseModel.LoadPatterns = Constant.FilterAllLstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.LoadPatterns);
                loadCaseModel.LstPressureLoadCase = Constant.LstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.LstPressureLoadCase.Where(x => x.MemberType == 1).ToList());
            }
            else if (loadCaseModel.AnalysisType.Value.ToString() == LDCSAnalysisType.Fatigue.ToString())
            {
                // Fatigue takes only the fatigue patterns and cases, plus the MemberType 2
                // pressure cases; the strength fields on the target are left as they were.
                loadCaseModel.FatigueLoadPatterns = Constant.FilterAllLstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.FatigueLoadPatterns);
                loadCaseModel.FatigueLoadCases = Constant.FilterLoadCases(loadCaseModel.AnalysisType.Value.ToString(), source.FatigueLoadCases);
                loadCaseModel.LstPressureLoadCase = Constant.LstLSDirectSplitLDCSLoadCaseFilters(loadCaseModel.AnalysisType.Value.ToString(), source.LstPressureLoadCase.Where(x => x.MemberType == 2).ToList());
            }
        }

        /// <summary>
        /// Copies the pattern filters, options and inputs of the global model's load cases.
        /// </summary>
        private static void CopyGlobalLoadCaseSettings(LoadCaseControlModel loadCaseModel, LoadCaseControlModel source)
        {

            // Plain assignments, so the target ends up holding the same values or references as
            // the source for these five settings.
            loadCaseModel.LstHidePattern = source.LstHidePattern;
            loadCaseModel.SymbolMap = source.SymbolMap;

            loadCaseModel.PFilter = source.PFilter;
            loadCaseModel.PrevLdcsInput = source.PrevLdcsInput;
            loadCaseModel.LdcsHelper = source.LdcsHelper;
        }
        #endregion
    }
}
