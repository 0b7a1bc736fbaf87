/*
 * Builds the pipe-delimited command string that asks the Patran sheet to show a load pattern,
 * looking up the load case and its pattern in the activated FE model's load-case model, strength
 * lists first and fatigue lists second. The command body depends on a Patran ship type derived
 * from the project model's ship and hull type, and it lists filled tanks or loaded cargo holds
 * with numeric codes. Ballast flags are classified from the pattern's selected loading-condition
 * text and the FE model type. Further helpers collect load cases by id or by strength/fatigue
 * flag, and fetch the element-attribute and fine-mesh screening models from the container-resolved
 * Root.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Events;
using System.Collections.Concurrent;
using System.ComponentModel;

using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using System.Text;
using System.Data;
using System.Linq;
using Csrs.Stage2.Common.Enumerations;

using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Create Patran Command for LoadPattern from Parameter LoadCaseId.
        /// </summary>
        /// <param name="LoadCaseId"></param>
        /// <returns></returns>
        public static string CreatePatranCallForLoadPatternByLoadCaseId(int LoadCaseId)
        {  
            // The filter object carries the requested id and, once found, the chosen case; its
            // predicate methods drive every lookup below.
            var argCreatePatranCallForLoadPatternByLoadCaseId = new LoadCasePatternFilter(); argCreatePatranCallForLoadPatternByLoadCaseId.LoadCaseId = LoadCaseId;
           LoadCase strengthLoadcase = null;
            LoadCase fatigueLoadcase = null;
            // Each null list is skipped, so a missing strength or fatigue list yields no match
            // from that side.
            if (GetLDCSModel(GetActivatedFEModel()).LoadCases != null)
            {
                strengthLoadcase = GetLDCSModel(GetActivatedFEModel()).LoadCases.Where(argCreatePatranCallForLoadPatternByLoadCaseId.IsCaseIdMatch).FirstOrDefault();
            }

            if (GetLDCSModel(GetActivatedFEModel()).FatigueLoadCases != null)
            {
                fatigueLoadcase = GetLDCSModel(GetActivatedFEModel()).FatigueLoadCases.Where(argCreatePatranCallForLoadPatternByLoadCaseId.IsCaseIdMatchAlt).FirstOrDefault();
            }
            // A strength case wins over a fatigue case with the same id; if neither matches, the
            // returned string stays empty.
            argCreatePatranCallForLoadPatternByLoadCaseId.CurrentLoadCase = (strengthLoadcase != null) ? strengthLoadcase : fatigueLoadcase;

            StringBuilder sbReturnCommand = new StringBuilder();

            if (argCreatePatranCallForLoadPatternByLoadCaseId.CurrentLoadCase != null)
            {
               LoadPattern s_Loadpatten = null;
                LoadPattern f_Loadpatten = null;

                // Pattern lookup mirrors the case lookup, strength patterns first and then
                // fatigue, using predicates on the same filter that now holds the chosen case.
                if (GetLDCSModel(GetActivatedFEModel()).LoadPatterns != null ) 
                {
                    s_Loadpatten = GetLDCSModel(GetActivatedFEModel()).LoadPatterns.Where(argCreatePatranCallForLoadPatternByLoadCaseId.IsPatternOfCase).FirstOrDefault();
                }
                if ( GetLDCSModel(GetActivatedFEModel()).FatigueLoadPatterns != null )
                {
                    f_Loadpatten = GetLDCSModel(GetActivatedFEModel()).FatigueLoadPatterns.Where(argCreatePatranCallForLoadPatternByLoadCaseId.IsPatternOfCaseAlt).FirstOrDefault();
                }
               LoadPattern lp = (s_Loadpatten != null) ? s_Loadpatten : f_Loadpatten;

                // Without a pattern nothing is appended, so callers get an empty string rather
                // than a partial header.
                if (lp != null)
                {
                    // Name of the Patran sheet is 'csrs_hull_girder'
                    sbReturnCommand.Append("csrs_hull_girder.show_pattern|");
                    // Header fields are id, name, condition and pattern description, each followed
                    // by '|'; for case 12 named X the string begins
                    // 'csrs_hull_girder.show_pattern|12|X|'.
                    sbReturnCommand.Append(argCreatePatranCallForLoadPatternByLoadCaseId.CurrentLoadCase.LoadCaseID.Value.ToString() + "|"); //'Load case id
                    sbReturnCommand.Append(argCreatePatranCallForLoadPatternByLoadCaseId.CurrentLoadCase.name + "|"); //Load case description
                    sbReturnCommand.Append(argCreatePatranCallForLoadPatternByLoadCaseId.CurrentLoadCase.condition.ToString() + "|"); //Load case condition
                    sbReturnCommand.Append(lp.Description.Value + "|"); //'Loadpattern description

                    // Wetway and dryway ship types describe tanks, and every other ship type
                    // describes cargo holds. DetermineShipTypeForPatran resolves Root on each
                    // call, so it runs twice here when the first comparison fails.
                    if (DetermineShipTypeForPatran() == PatranShipTypes.WetwayOilStorageBarges || DetermineShipTypeForPatran() == PatranShipTypes.Dryways)
                    {
                       int noOfCargoHolds = 6;
                        int intLengthRowId = 1;
                        bool hasCargoTank = false;
                        int _intZero = 0;

                        // Filled cargo tanks share a single '1|0|' prefix written before the first
                        // one, then one 'name,1|' entry per filled tank; with tanks A and C filled
                        // this yields '1|0|A,1|C,1|'. With none filled, '|0|' keeps the same two
                        // leading fields.
                        if (lp.LstCargoTanks.Any(x => x.IsFilled.Value == true))
                        {
                            foreach (var tank in lp.LstCargoTanks)
                            {
                                if (tank.IsFilled.Value == true)
                                {
                                    if (hasCargoTank != true)
                                    {
                                        sbReturnCommand.Append("1|");
                                        sbReturnCommand.Append(_intZero.ToString() + "|");
                                        hasCargoTank = true;
                                    }
                                    sbReturnCommand.Append(tank.TankName.Value + ",1|");
                                }
                            }
                        }
                        else
                        {
                            sbReturnCommand.Append("|");
                            sbReturnCommand.Append(_intZero.ToString() + "|");
                        }

                        // Each filled ballast tank writes its own '1|' before 'name,2|', unlike
                        // cargo tanks, which share one prefix; with none filled a lone '|' is
                        // appended.
                        if (lp.LstBallastTanks.Any(x => x.IsFilled.Value == true))
                        {
                            foreach (var bt in lp.LstBallastTanks)
                            {
                                if (intLengthRowId <= noOfCargoHolds && bt.IsFilled.Value == true)
                                {
                                    sbReturnCommand.Append("1|");
                                    sbReturnCommand.Append(bt.TankName.Value + ",2|");
                                }
                            }
                        }
                        else
                        {
                            sbReturnCommand.Append("|");
                        }
                    }
                    else
                    {
                        bool hasHRow = false;

                        // The hold count is written into the header row, and the count also
                        // selects the hold entry format below.
                        int cargoCnt = lp.LstCargoHolds.Count(); //count of cargoholds scalar

                        // Holds whose mass content is the string "0" count as empty and are
                        // skipped entirely.
                        if (lp.LstCargoHolds.Any(x => x.MassContent.Value != "0"))
                        {
                            foreach (var c in lp.LstCargoHolds)
                            {
                                if (c.MassContent.Value != "0")
                                {
                                    // Only the first classified loaded hold writes the header row:
                                    // code 1 for heavy contents, 2 for full, 3 for ballast,
                                    // followed by the hold count. Formula-2 partial and full
                                    // contents count as heavy or full only when the selected
                                    // loading condition text matches exactly; otherwise such a
                                    // hold writes no header but still writes its hold entry.
                                    if (c.MassContent.Value == CargoMassHoldDD.MH
                                        || (c.MassContent.Value == CargoMassHoldDD.BC_FORMULA2p && lp.SelLoadCondition.Value == "ALTLoad Partial")
                                        || (c.MassContent.Value == CargoMassHoldDD.BC_FORMULA1 || c.MassContent.Value == CargoMassHoldDD.MHD))
                                    {
                                        if (hasHRow != true)// if not has h row, first use 1(heavy)
                                        {
                                            sbReturnCommand.Append("1|");
                                            sbReturnCommand.Append(cargoCnt.ToString() + "|");
                                            hasHRow = true;
                                        }
                                    }
                                    else if (c.MassContent.Value == CargoMassHoldDD.MFULL //if it is full condition
                                                             || (c.MassContent.Value == CargoMassHoldDD.BC_FORMULA2f && lp.SelLoadCondition.Value == "ALTLoad Full")
                                                             || c.MassContent.Value == CargoMassHoldDD.HALF_MH)
                                    {
                                        if (hasHRow != true)// if not has h row, first use 2(full)
                                        {
                                            sbReturnCommand.Append("2|");
                                            sbReturnCommand.Append(cargoCnt.ToString() + "|");
                                            hasHRow = true;
                                        }
                                    }
                                    else if (c.MassContent.Value == CargoMassHoldDD.BALLAST) //for the ballast condition, first use 3(ballast)
                                    {
                                        if (hasHRow != true)
                                        {
                                            sbReturnCommand.Append("3|");
                                            sbReturnCommand.Append(cargoCnt.ToString() + "|");
                                            hasHRow = true;
                                        }
                                    }
                                    // Both formula-2 variants are reported under the single
                                    // BC_FORMULA2 value, so the partial and full forms produce the
                                    // same code in the entry.
                                    string cmb = "";
                                    if (c.MassContent.Value == CargoMassHoldDD.BC_FORMULA2f || c.MassContent.Value == CargoMassHoldDD.BC_FORMULA2p)
                                    {
                                        cmb = CargoMassHoldDD.BC_FORMULA2;
                                    }
                                    else
                                    {
                                        cmb = c.MassContent.Value;
                                    }

                                    // The entry format depends on the hold count: two holds use
                                    // ',1,', and three holds use ',3,' for HALF_MH content and
                                    // ',2,' otherwise; any other count appends no hold entries,
                                    // leaving only the header. For two holds with H1 at MFULL and
                                    // H2 at "0", the output after the header fields is '2|2|H1,1,'
                                    // plus MFULL's value and '|'.
                                    if (lp.LstCargoHolds.Count() == 2)
                                    {
                                        sbReturnCommand.Append(c.HoldName.Value + ",1," + cmb + "|");
                                    }
                                    else if (lp.LstCargoHolds.Count() == 3 && cmb == CargoMassHoldDD.HALF_MH)
                                    {
                                        sbReturnCommand.Append(c.HoldName.Value + ",3," + cmb + "|");
                                    }
                                    else if (lp.LstCargoHolds.Count() == 3)
                                    {
                                        sbReturnCommand.Append(c.HoldName.Value + ",2," + cmb + "|");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no loaded holds, an empty code plus the hold count keeps the
                            // header shape; two holds give '|2|'.
                            sbReturnCommand.Append("|");
                            sbReturnCommand.Append(cargoCnt.ToString() + "|");
                        }
                    }
                }
            }

            return sbReturnCommand.ToString();
        }

        /// <summary>
        /// Determine if the ballast tank selection is dpballast, not dpballast, or has no ballast.
        /// </summary>
        /// <param name="lp"></param>
        /// <returns></returns>
        public static int DetermineBFlag(LoadPattern lp)
        {
           int _iBFlag = 0;

            // The ballast class and FE model type map to a flag: 0 without ballast; dp ballast
            // gives 4 for sub-panel dp models, 5 for block dp models and 1 otherwise; other
            // ballast gives 3 for the listed condition names, else 6, 7 or 2 by the same model
            // split. The model type is read even when the flag ignores it.
            ModelType modelType = GetActivatedFEModel().FEModelType.Value;
            List<string> bcStrings = new List<string> { "BCA15", "BCB11" };
            switch (DetermineBallastLoadingCondition(lp))
            {
                case BallastLoadingCondition.NoBallast:
                    _iBFlag = 0;
                    break;
                case BallastLoadingCondition.DpBallast:
                    switch(modelType)
                    {
                        case ModelType.SubPanel_dpModel:
                            _iBFlag = 4;
                            break;
                        case ModelType.BlockModel_dpModel:
                            _iBFlag = 5;
                            break;
                        default:
                            _iBFlag = 1;
                            break;
                    }
                    break;
                case BallastLoadingCondition.NotDpBallast:
                    // The listed names are compared exactly and case-sensitively, and they take
                    // precedence over the model type.
                    if (bcStrings.Contains(lp.SelLoadCondition.Value.ToString()))
                    {
                        _iBFlag = 3;
                    }
                    else if( modelType == ModelType.SubPanel_dpModel)
                    {
                        _iBFlag = 6;
                    }
                    else if (modelType == ModelType.BlockModel_dpModel)
                    {
                        _iBFlag = 7;
                    }
                    else
                    {
                        _iBFlag = 2;
                    }
                    
                    break;
            }

            return _iBFlag;
        }

        /// <summary>
        /// Determine if the loadingCondName is dpBallast, ballast, or other.
        /// </summary>
        /// <param name="lp"></param>
        /// <returns></returns>
        private static BallastLoadingCondition DetermineBallastLoadingCondition(LoadPattern lp)
        {
            // Lower-casing makes both tests case-insensitive. The general 'ballast' test runs
            // first, and since 'dpballast' contains 'ballast', a name like 'DPBallast_Full' passes
            // it and is then classed as DpBallast. A null condition value would throw here.
            if (!lp.SelLoadCondition.Value.ToLower().Contains("ballast"))
            {
                return BallastLoadingCondition.NoBallast;
            }

            if (lp.SelLoadCondition.Value.ToLower().Contains("dpballast"))
            {
                return BallastLoadingCondition.DpBallast;
            }

            return BallastLoadingCondition.NotDpBallast;
        }

        /// <summary>
        /// Determines Patran Ship Type for loading cases which are not selected.
        /// </summary>
        /// <returns></returns>
        public static PatranShipTypes DetermineShipTypeForPatran()
        {
            // If no branch matches, the enum's zero value is returned.
            PatranShipTypes shipType = default(PatranShipTypes);

            // Root is resolved by name from the container on every call.
            var pm = Container.Resolve<Root>("Root").ProjectModel;
            // Checks run in order. FSPSO tankers split on hull type: a single skin maps to wetway
            // barges, and any other hull type maps to dryways, as do oil waybarges.
            if (pm.ShipType.Value == ShipType.TankerINT)
            {
                shipType = PatranShipTypes.ConventionalTanker;
            }
            else if (pm.ShipType.Value == ShipType.TankerFSPSO && pm.HullType.Value == HullType.SingleSkin)
            {
                shipType = PatranShipTypes.WetwayOilStorageBarges;
            }
            else if (pm.ShipType.Value == ShipType.OIL_WAYBARGE ||
               (pm.ShipType.Value == ShipType.TankerFSPSO && pm.HullType.Value != HullType.SingleSkin))
            {
                shipType = PatranShipTypes.Dryways;
            }

            return shipType;
        }

        /// <summary>
        /// Returns the load cases for the given ids in the order of first appearance; null or empty
        /// input gives an empty list, and ids with no match are dropped. For ids [5, 3, 5] the loop
        /// looks up 5 and then 3, so at most two cases come back.
        /// </summary>
        public static List<LoadCase> GetLoadCases(List<int> loadCaseIDs)
        {
            var ret = new List<LoadCase>();
            if (loadCaseIDs != null && loadCaseIDs.Count() > 0)
            {
                var allLoadCases = new List<LoadCase>();
                // Strength cases are added first, so FirstOrDefault prefers a strength case when
                // the predicate matches in both lists.
                allLoadCases.AddRange(GetLDCSModel(GetActivatedFEModel()).LoadCases.ToList());
                allLoadCases.AddRange(GetLDCSModel(GetActivatedFEModel()).FatigueLoadCases.ToList());

                LoadCase lc = null;
                foreach (var v in loadCaseIDs.Distinct())
                {
                    // A fresh filter per id holds that id for its predicate.
                    var argGetLoadCases = new LoadCaseFilter3(); argGetLoadCases.loadCaseID = v;
                    lc = allLoadCases.FirstOrDefault(argGetLoadCases.IsLoadCaseIdMatchAlt);
                    if (lc != null)
                        ret.Add(lc);
                }
            }

            return ret;
        }

        /// <summary>
        /// Concatenates strength cases and then fatigue cases according to the two flags; null or
        /// empty lists and cleared flags contribute nothing, so with both flags false the list is
        /// empty. The cases are the model's own objects, added to a new list.
        /// </summary>
        public static List<LoadCase> GetLoadCaseDetails(bool showStrengthLC, bool showFatigueLC)
        {
            var ret = new List<LoadCase>();

            var slcs = GetLDCSModel(GetActivatedFEModel()).LoadCases;
            var flcs = GetLDCSModel(GetActivatedFEModel()).FatigueLoadCases;

            if (showStrengthLC == true && slcs != null && slcs.Any())
            {
                ret.AddRange(slcs);
            }

            if (showFatigueLC == true && flcs != null && flcs.Any())
            {
                ret.AddRange(flcs);
            }

            return ret;
        }

        #region "ELEMENTS ATTRIBUTES"

        /// <summary>
        /// GetElemAttrModel()
        /// </summary>
        /// <returns></returns>
        public static ElementAttributesModel GetElemAttrModel()
        {
            // Resolves Root through the framework helper on each call and returns its
            // element-attributes model.
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ElementAttributesModel;
        }

        /// <summary>
        /// GetElemAttrDataModelsForActive_FEModel()
        /// </summary>
        /// <returns></returns>
        public static List<ElementAttributesDataModel> GetElemAttrDataModelsForActive_FEModel()
        {
            // Keeps the attribute data models whose ModelId equals the activated FE model's id and
            // returns them as a new list.
            var elemAttrModel = GetElemAttrModel();
            // The active FE model id is re-resolved for every element checked.
            return elemAttrModel.ElemAttrDataModels.Where(x => x.ModelId == GetActivatedFEModel().ModelId.Value).ToList();
        }

        #endregion

        #region "FINE MESH SCREENING"

        /// <summary>
        /// GetFineMeshScreeningModel()
        /// return FineMeshScreeningModel
        /// </summary>
        /// <returns></returns>
        public static FineMeshScreeningModel GetFineMeshScreeningModel()
        {
            // Resolves Root by name on each call and returns its fine-mesh screening model, so the
            // latest container instance is always used.
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FineMeshScreeningModel;
        }

        #endregion
    }
}
