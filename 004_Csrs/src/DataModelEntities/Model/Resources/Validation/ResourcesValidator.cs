/*
 * Checks one edited field of a material, stiffener, end-connection or bracket model and records
 * whether its value is acceptable. Validate takes an object array holding the control name and the
 * model, and picks a branch by the model's runtime type. For end connections it also filters by
 * RuleID, and for stiffeners and brackets by profile type, before calling per-field helpers.
 * Material failures come back as a localised message string. The other models always return N0000
 * and instead mark or clear a localised message on the field through Validate_.To and
 * Validate_.Clear. Many limits are written in terms of other dimensions, so an edit to one field
 * also re-runs the checks of fields whose bounds use it.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;

namespace Csrs.DataModelEntities.Model.Resources.Validation
{

    /// <summary>
    /// The class has no fields, so each call depends only on the array it is given, and one
    /// instance serves any number of calls.
    /// </summary>
    internal class ResourcesValidator : IValidator
    {
        #region Constructor

        public ResourcesValidator()
        {
        }
        #endregion
        #region Methods

        #region IValidator Methods

        /// <summary>
        /// _value must be an object[] with the control name at index 0 and the model at index 1. A
        /// model of none of the four handled types, or a control name that no test matches, falls
        /// through to the final N0000.
        /// </summary>
        public string Validate(object _value)
        {
            // If _value is not an object[], the as-cast yields null and the indexing on the next
            // line throws a NullReferenceException.
            var _currentvalue = _value as object[];
            // Element 0 must be a string or null: any other type makes this cast throw
            // InvalidCastException. A null control matches none of the name tests below, because
            // string.Compare and CompareOrdinal return a negative value for null against a
            // non-null string.
            var _control = (string)_currentvalue[0];

            // If element 1 is not a BaseItem, _model is null, every following "is" test is false
            // and the method returns N0000.
            var _model = _currentvalue[1] as BaseItem;
            // Material is the only branch that reports a failure through the return value rather
            // than by marking a field, so the caller gets the G00060 text back directly.
            if (_model is MaterialModel)
            {
                // message is set only immediately before a return, so this branch either returns a
                // G00060 text or falls through to N0000.
                string message = null;
                MaterialModel _material = _model as MaterialModel;

                if (string.Compare(_control, "MaterialName") == 0)
                {
                    // An empty string counts the same as a missing name. A name made only of
                    // spaces passes, because IsNullOrEmpty does not trim.
                    if (string.IsNullOrEmpty(_material.MaterialName))
                    {
                        message = Message.Localise("G00060");

                        return (message);
                    }
                }
                // Only an empty value or exactly 0.0 is rejected. A negative entry such as -5
                // passes and the call goes on to return N0000.
                if (string.Compare(_control, "TensileStrength") == 0)
                {
                    if (!_material.TensileStrength.HasValue)
                    {
                        message = Message.Localise("G00060");
                        return (message);
                    }
                    else
                    {
                        // HasValue was true, so the cast reads a present value. The test is exact
                        // equality, so a value such as 0.0001 is accepted.
                        if ((double)_material.TensileStrength == 0.0)
                        {
                            message = Message.Localise("G00060");
                            return (message);
                        }
                    }
                }
                // MaterialFactor follows the tensile rule and returns the same G00060 text, so the
                // message alone does not show the caller which material field failed.
                if (string.Compare(_control, "MaterialFactor") == 0)
                {
                    if (!_material.MaterialFactor.HasValue)
                    {
                        message = Message.Localise("G00060");
                        return (message);
                    }
                    else
                    {
                        if ((double)_material.MaterialFactor == 0.0)
                        {
                            message = Message.Localise("G00060");
                            return (message);
                        }
                    }
                }
                // YoungsModulus uses the same empty-or-exactly-zero rule with no upper limit.
                if (string.Compare(_control, "YoungsModulus") == 0)
                {
                    if (!_material.YoungsModulus.HasValue)
                    {
                        message = Message.Localise("G00060");
                        return (message);
                    }
                    else
                    {
                        if ((double)_material.YoungsModulus == 0.0)
                        {
                            message = Message.Localise("G00060");
                            return (message);
                        }
                    }
                }
                // YieldStrength is checked on its own. It is not compared with TensileStrength, so
                // a yield above the tensile value passes.
                if (string.Compare(_control, "YieldStrength") == 0)
                {
                    if (!_material.YieldStrength.HasValue)
                    {
                        message = Message.Localise("G00060");
                        return (message);
                    }
                    else
                    {
                        if ((double)_material.YieldStrength == 0.0)
                        {
                            message = Message.Localise("G00060");
                            return (message);
                        }
                    }
                }


            }
            // Stiffener checks always return N0000 and record results on the fields. Each control
            // first tests its own field, then re-runs the checks of fields whose limits use it,
            // chosen by ProfileType. For example, a new DW on a Flat profile re-checks TW (at most
            // DW) and R2 (at most DW - TW).
            if (_model is StiffenersModel)
            {
                StiffenersModel _stiffener = _model as StiffenersModel;

                if (string.CompareOrdinal(_control, "DW") == 0)
                {
                    // A missing DW, or one below 0.01, is marked with G00227 and the call returns
                    // at once, so no dependent field is re-checked against an unusable DW.
                    if ((_stiffener.DW < 0.01) || (_stiffener.DW == null))
                    {
                        Validate_.To(_stiffener.DW, Message.Localise("G00227"));
                        return ("N0000");
                    }
                    else
                    {
                        // ValidateDW applies a formula only for Triangle profiles. For every other
                        // profile it just clears DW, now that the 0.01 test has passed.
                        ValidateDW(_stiffener);
                        // For Flat, TW is bounded by DW and R2 by DW - TW. Example: with DW 100
                        // and TW 12, R2's limit is 88, so an R2 of 90 is marked.
                        if (_stiffener.ProfileType == StiffenerProfileType.Flat)
                        {
                            ValidateTW(_stiffener);
                            ValidateR2(_stiffener);
                        }
                        // For tTT and wWW, TF must not exceed DW and R2 must not exceed min(DW -
                        // TF, BF - TW), so both depend on DW.
                        if (_stiffener.ProfileType == StiffenerProfileType.tTT || _stiffener.ProfileType == StiffenerProfileType.wWW)
                        {
                            ValidateTF(_stiffener);
                            ValidateR2(_stiffener);
                        }
                        // For Bulb and IonIFlange, B1F is limited to DW - TF, so a smaller DW can
                        // push an existing B1F over its limit.
                        if (_stiffener.ProfileType == StiffenerProfileType.Bulb || _stiffener.ProfileType == StiffenerProfileType.IonIFlange)
                        {
                            ValidateB1F(_stiffener);
                        }
                    }
                }
                if (string.CompareOrdinal(_control, "TW") == 0)
                {
                    // This lower bound of 0.01 applies to every profile type. A failure marks TW
                    // with G00233 and ends the call before any type-specific check.
                    if ((_stiffener.TW < 0.01) || (_stiffener.TW == null))
                    {
                        Validate_.To(_stiffener.TW, Message.Localise("G00233"));
                        return ("N0000");
                    }
                    else
                    {
                        ValidateTW(_stiffener);
                        // These profiles use TW directly in their radius limits: Flat R1 <= TW,
                        // Flat R2 <= DW - TW, and tTT/wWW R2 <= BF - TW. So R1 and R2 are re-run
                        // after a TW change.
                        if (_stiffener.ProfileType == StiffenerProfileType.Flat || _stiffener.ProfileType == StiffenerProfileType.tTT || _stiffener.ProfileType == StiffenerProfileType.wWW)
                        {
                            ValidateR1(_stiffener);
                            ValidateR2(_stiffener);
                        }
                        // For LSection, ValidateTW has already applied the B1F rule through
                        // CheckMultiplevalidation, so that rule runs a second time here with the
                        // same inputs.
                        if (_stiffener.ProfileType == StiffenerProfileType.LSection)
                        {
                            ValidateB1F(_stiffener);
                        }
                    }
                }
                // R1 has no lower-bound test of its own; an empty R1 leaves ValidateR1 without
                // change. For Triangle, the DW minimum grows with R1 (DW >= BF/√3 + 1 + R1/√3), so
                // DW is re-checked.
                if (string.CompareOrdinal(_control, "R1") == 0)
                {
                    ValidateR1(_stiffener);
                    if (_stiffener.ProfileType == StiffenerProfileType.Triangle)
                    {
                        ValidateDW(_stiffener);
                    }
                }
                // No other field's limit in this class uses R2 or R3, so only their own checks
                // run.
                if (string.CompareOrdinal(_control, "R2") == 0)
                {
                    ValidateR2(_stiffener);
                }
                if (string.CompareOrdinal(_control, "R3") == 0)
                {
                    ValidateR3(_stiffener);
                }
                // Edge, Triangle and Flat have no TF requirement, and none of them is in the B1F
                // block below, so a TF edit on them checks nothing.
                if (string.CompareOrdinal(_control, "TF") == 0)
                {
                    if ((_stiffener.ProfileType != StiffenerProfileType.Edge) && (_stiffener.ProfileType != StiffenerProfileType.Triangle) && (_stiffener.ProfileType != StiffenerProfileType.Flat))
                    {
                        // For the remaining types, a TF below 0.01 or empty is marked with G00234
                        // and the call ends before the B1F block. Bulb and IonIFlange therefore
                        // re-check B1F only once TF is usable.
                        if ((_stiffener.TF < 0.01) || (_stiffener.TF == null))
                        {
                            Validate_.To(_stiffener.TF, Message.Localise("G00234"));
                            return ("N0000");
                        }
                        else
                        {
                            ValidateTF(_stiffener);
                            // For tTT and wWW, R1 is limited by TF and R2 by DW - TF, so both
                            // follow a TF change.
                            if (_stiffener.ProfileType == StiffenerProfileType.tTT || _stiffener.ProfileType == StiffenerProfileType.wWW)
                            {
                                ValidateR1(_stiffener);
                                ValidateR2(_stiffener);
                            }
                        }
                    }
                    // Bulb and IonIFlange limit B1F to DW - TF. Example: DW 160 and TF 20 allow
                    // B1F up to 140; raising TF to 30 lowers that limit to 130.
                    if (_stiffener.ProfileType == StiffenerProfileType.Bulb || _stiffener.ProfileType == StiffenerProfileType.IonIFlange)
                    {
                        ValidateB1F(_stiffener);
                    }
                }
                if (string.CompareOrdinal(_control, "BF") == 0)
                {
                    // Only LSection and Web get the 0.01 lower bound here. ValidateBF applies a BF
                    // > 0.01 test to the other types, except Edge and Flat, where BF is just
                    // cleared.
                    if (_stiffener.ProfileType == StiffenerProfileType.LSection || _stiffener.ProfileType == StiffenerProfileType.Web)
                    {
                        if ((_stiffener.BF < 0.01) || (_stiffener.BF == null))
                        {
                            Validate_.To(_stiffener.BF, Message.Localise("G00235"));
                            return ("N0000");
                        }
                    }
                    // ValidateBF runs before the dependent checks. For LSection and Web it also
                    // applies the B1F rule through CheckMultiplevalidation.
                    ValidateBF(_stiffener);
                    // Every Triangle limit uses BF: the DW minimum and the maxima of R1, R2 and
                    // R3, so all four are re-checked. Example: BF 30 and R1 6 give a DW minimum of
                    // 17.32 + 1 + 3.46 = 21.78.
                    if (_stiffener.ProfileType == StiffenerProfileType.Triangle)
                    {
                        ValidateDW(_stiffener);
                        ValidateR1(_stiffener);
                        ValidateR2(_stiffener);
                        ValidateR3(_stiffener);
                    }
                    // For tTT and wWW, TW must not exceed BF and R2 uses BF - TW, so both follow a
                    // BF change.
                    if (_stiffener.ProfileType == StiffenerProfileType.tTT || _stiffener.ProfileType == StiffenerProfileType.wWW)
                    {
                        ValidateTW(_stiffener);
                        ValidateR2(_stiffener);
                    }
                    // AngelBulb requires B1F <= BF. For LSection this repeats the B1F rule
                    // ValidateBF has just applied.
                    if (_stiffener.ProfileType == StiffenerProfileType.LSection || _stiffener.ProfileType == StiffenerProfileType.AngelBulb)
                    {
                        ValidateB1F(_stiffener);
                    }
                }
                // No other field's limit uses B1F or Alpha, so only their own helpers run.
                if (string.CompareOrdinal(_control, "B1F") == 0)
                {
                    ValidateB1F(_stiffener);
                }
                if (string.CompareOrdinal(_control, "Alpha") == 0)
                {
                    ValidateAlpha(_stiffener);
                }
            }
            // End-connection fields are checked only when the connection's RuleID belongs to a set
            // that uses them, and a RuleID in no set checks nothing. The blocks are independent
            // ifs, so a rule in several sets runs every matching check, and some controls reach
            // the same helper twice. The helpers read only the model, so a repeat reaches the same
            // decision.
            if (_model is EndConnectionModel)
            {
                EndConnectionModel _endConnection = _model as EndConnectionModel;
                // For these fifteen rules, DW, RH and HS each need a value of at least 0.01.
                if (_endConnection.RuleID == EnumRuleID.RuleFAFBFCFD || _endConnection.RuleID == EnumRuleID.RuleFAFBFCFDGLASSRULE || _endConnection.RuleID == EnumRuleID.FEFFFCFD || _endConnection.RuleID == EnumRuleID.RestrainedAfterFront || _endConnection.RuleID == EnumRuleID.FEFF
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeFront || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBack || _endConnection.RuleID == EnumRuleID.RestrainedAfterBack || _endConnection.RuleID == EnumRuleID.RestrainedBeforeAfter
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBeforeAfter2 || _endConnection.RuleID == EnumRuleID.RestrainedAftertAfterBefore2 || _endConnection.RuleID == EnumRuleID.RuleAFBF || _endConnection.RuleID == EnumRuleID.RuleAFBFdoubleS
                    || _endConnection.RuleID == EnumRuleID.RuleAFBFsingleS || _endConnection.RuleID == EnumRuleID.Conditionrulesfortheshipsideends)
                {
                    if (string.Compare(_control, "DW") == 0)
                    {
                        EndConnectionDW(_endConnection);
                    }
                    if (string.Compare(_control, "RH") == 0)
                    {
                        EndConnectionRH(_endConnection);
                    }
                    if (string.Compare(_control, "HS") == 0)
                    {
                        EndConnectionHS(_endConnection);
                    }
                }
                // RestrainedBeforeD1F1 checks D1 where the block above checks DW. It also belongs
                // to the L1/L2/RH/HS set further down, so an RH or HS edit for it runs that helper
                // twice.
                if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeD1F1)
                {
                    if (string.Compare(_control, "D1") == 0)
                    {
                        EndConnectionD1(_endConnection);
                    }
                    if (string.Compare(_control, "RH") == 0)
                    {
                        EndConnectionRH(_endConnection);
                    }
                    if (string.Compare(_control, "HS") == 0)
                    {
                        EndConnectionHS(_endConnection);
                    }
                }
                // LH is checked only for these six rules, with the same 0.01 lower bound as the
                // other end-connection lengths.
                if (_endConnection.RuleID == EnumRuleID.RuleFAFBFCFDGLASSRULE || _endConnection.RuleID == EnumRuleID.RestrainedAfterFront || _endConnection.RuleID == EnumRuleID.RestrainedBeforeFront
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBackGlassWallSide || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeGlassWallSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1GlassWallSide)
                {
                    if (string.Compare(_control, "LH") == 0)
                    {
                        EndConnectionLH(_endConnection);
                    }
                }
                if (_endConnection.RuleID == EnumRuleID.FEFFFCFD || _endConnection.RuleID == EnumRuleID.RestrainedAfterFront || _endConnection.RuleID == EnumRuleID.FEFF || _endConnection.RuleID == EnumRuleID.RestrainedBeforeFront
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBack || _endConnection.RuleID == EnumRuleID.RestrainedAfterBack || _endConnection.RuleID == EnumRuleID.RestrainedAftertAfterBefore2
                    || _endConnection.RuleID == EnumRuleID.RuleAFBF || _endConnection.RuleID == EnumRuleID.RuleAFBFsingleS || _endConnection.RuleID == EnumRuleID.Conditionrulesfortheshipsideends)
                {
                    // LA has a plain 0.01 lower bound, but it is also the limit that
                    // EndConnectionRA compares RA with for rules outside that method's first set.
                    if (string.Compare(_control, "LA") == 0)
                    {
                        EndConnectionLA(_endConnection);
                    }
                    // This call sits outside the LA test, so for these five rules RA is re-checked
                    // whatever control is passed with the model. For them EndConnectionRA requires
                    // RA >= LA.
                    if (_endConnection.RuleID == EnumRuleID.FEFFFCFD || _endConnection.RuleID == EnumRuleID.RestrainedAfterFront || _endConnection.RuleID == EnumRuleID.FEFF
                        || _endConnection.RuleID == EnumRuleID.RestrainedAftertAfterBefore2 || _endConnection.RuleID == EnumRuleID.RuleAFBFsingleS)
                    {
                        EndConnectionRA(_endConnection);
                    }
                }
                // HA and H2 each have a plain 0.01 lower bound for these five rules and feed no
                // other limit.
                if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeFront || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBack || _endConnection.RuleID == EnumRuleID.RestrainedAfterBack
                    || _endConnection.RuleID == EnumRuleID.RuleAFBF || _endConnection.RuleID == EnumRuleID.Conditionrulesfortheshipsideends)
                {
                    if (string.Compare(_control, "HA") == 0)
                    {
                        EndConnectionHA(_endConnection);
                    }
                    if (string.Compare(_control, "H2") == 0)
                    {
                        EndConnectionH2(_endConnection);
                    }
                }
                // H1 applies to the twenty rules listed here. A rule not listed, such as
                // RuleFAFBFCFD, never has H1 checked.
                if (_endConnection.RuleID == EnumRuleID.FEFFFCFD || _endConnection.RuleID == EnumRuleID.RestrainedAfterFront || _endConnection.RuleID == EnumRuleID.FEFF || _endConnection.RuleID == EnumRuleID.RestrainedBeforeFront
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBack || _endConnection.RuleID == EnumRuleID.RestrainedAfterBack || _endConnection.RuleID == EnumRuleID.RestrainedAftertAfterBefore2
                    || _endConnection.RuleID == EnumRuleID.RuleAFBF || _endConnection.RuleID == EnumRuleID.RuleAFBFsingleS || _endConnection.RuleID == EnumRuleID.Conditionrulesfortheshipsideends
                    || _endConnection.RuleID == EnumRuleID.RestrainedAfterBefore2 || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeGlassWallSide || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                    || _endConnection.RuleID == EnumRuleID.RestrainedAfterAfterBefore || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1 || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1GlassWallSide
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1F2 || _endConnection.RuleID == EnumRuleID.RestrainedAfterL3
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1F1)
                {
                    if (string.Compare(_control, "H1") == 0)
                    {
                        EndConnectionH1(_endConnection);
                    }
                }
                // For the five RestrainedAfter rules in this list, EndConnectionRA applies a 0.01
                // lower bound. For the other five it compares RA with LA.
                if (_endConnection.RuleID == EnumRuleID.FEFFFCFD || _endConnection.RuleID == EnumRuleID.RestrainedAfterFront || _endConnection.RuleID == EnumRuleID.FEFF
                    || _endConnection.RuleID == EnumRuleID.RestrainedAftertAfterBefore2 || _endConnection.RuleID == EnumRuleID.RuleAFBFsingleS
                    || _endConnection.RuleID == EnumRuleID.RestrainedAfterBefore2 || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeGlassWallSide || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                    || _endConnection.RuleID == EnumRuleID.RestrainedAfterAfterBefore || _endConnection.RuleID == EnumRuleID.RestrainedAfterL3)
                {
                    if (string.Compare(_control, "RA") == 0)
                    {
                        EndConnectionRA(_endConnection);
                    }
                }
                // LF, HF, H3 and H4 enter RF's lower bound 0.5·√((LF - H4)² + (HF - H3)²). So
                // after each of them changes, RF is re-checked for RestrainedBeforeAfter and
                // RuleAFBF, and for FEFF when an RF has been entered.
                if (_endConnection.RuleID == EnumRuleID.FEFF || _endConnection.RuleID == EnumRuleID.RestrainedAfterBack || _endConnection.RuleID == EnumRuleID.RestrainedBeforeAfter
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBeforeAfter2 || _endConnection.RuleID == EnumRuleID.RestrainedAftertAfterBefore2 || _endConnection.RuleID == EnumRuleID.RuleAFBF)
                {
                    if (string.Compare(_control, "LF") == 0)
                    {
                        EndConnectionLF(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeAfter || _endConnection.RuleID == EnumRuleID.RuleAFBF
                            || (_endConnection.RuleID == EnumRuleID.FEFF && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    if (string.Compare(_control, "HF") == 0)
                    {
                        EndConnectionHF(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeAfter || _endConnection.RuleID == EnumRuleID.RuleAFBF
                            || (_endConnection.RuleID == EnumRuleID.FEFF && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    if (string.Compare(_control, "H3") == 0)
                    {
                        EndConnectionH3(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeAfter || _endConnection.RuleID == EnumRuleID.RuleAFBF
                             || (_endConnection.RuleID == EnumRuleID.FEFF && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    if (string.Compare(_control, "H4") == 0)
                    {
                        EndConnectionH4(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeAfter || _endConnection.RuleID == EnumRuleID.RuleAFBF
                            || (_endConnection.RuleID == EnumRuleID.FEFF && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    // HB and R1 have plain 0.01 lower bounds and are not used in any other limit
                    // here.
                    if (string.Compare(_control, "HB") == 0)
                    {
                        EndConnectionHB(_endConnection);
                    }
                    if (string.Compare(_control, "R1") == 0)
                    {
                        EndConnectionR1(_endConnection);
                    }
                }
                // A direct RF edit for these three rules runs the RF check without re-checking LF,
                // HF, H3 or H4.
                if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeAfter || _endConnection.RuleID == EnumRuleID.RuleAFBF || _endConnection.RuleID == EnumRuleID.FEFF)
                {
                    if (string.Compare(_control, "RF") == 0)
                    {
                        EndConnectionRF(_endConnection);
                    }
                }
                // For these fifteen rules L1, L2, RH and HS each need at least 0.01. RH and HS
                // therefore run twice for the rules also in the first set, such as
                // RestrainedBeforeD1F1.
                if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeBackShellSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeBackGlassWallSide || _endConnection.RuleID == EnumRuleID.RuleFAFBFdoubleS
                    || _endConnection.RuleID == EnumRuleID.RuleFAFBFsingleS || _endConnection.RuleID == EnumRuleID.RestrainedAfterBefore2 || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeGlassWallSide
                    || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide || _endConnection.RuleID == EnumRuleID.RestrainedAfterAfterBefore || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1GlassWallSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1F2
                    || _endConnection.RuleID == EnumRuleID.Conditionrulesfortheglasswallside || _endConnection.RuleID == EnumRuleID.RestrainedAfterL3 || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1F1)
                {
                    if (string.Compare(_control, "L1") == 0)
                    {
                        EndConnectionL1(_endConnection);
                    }
                    if (string.Compare(_control, "L2") == 0)
                    {
                        EndConnectionL2(_endConnection);
                    }
                    if (string.Compare(_control, "RH") == 0)
                    {
                        EndConnectionRH(_endConnection);
                    }
                    if (string.Compare(_control, "HS") == 0)
                    {
                        EndConnectionHS(_endConnection);
                    }
                }
                // L3 is checked only for these five rules, with code G00280.
                if (_endConnection.RuleID == EnumRuleID.RestrainedAfterBefore2 || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeGlassWallSide || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                    || _endConnection.RuleID == EnumRuleID.RestrainedAfterAfterBefore || _endConnection.RuleID == EnumRuleID.RestrainedAfterL3)
                {
                    if (string.Compare(_control, "L3") == 0)
                    {
                        EndConnectionL3(_endConnection);
                    }
                }
                // This block repeats the LF/HF/H3/H4-then-RF pattern for a second rule set. Here
                // RF is re-checked for RuleFAFBFsingleS and RestrainedAfterBeforeShellSide, and
                // for RestrainedBeforeD1ShellSide only when RF is entered.
                if (_endConnection.RuleID == EnumRuleID.RuleFAFBFdoubleS || _endConnection.RuleID == EnumRuleID.RuleFAFBFsingleS || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                    || _endConnection.RuleID == EnumRuleID.RestrainedAfterAfterBefore || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1F2)
                {
                    if (string.Compare(_control, "HB") == 0)
                    {
                        EndConnectionHB(_endConnection);
                    }
                    if (string.Compare(_control, "LF") == 0)
                    {
                        EndConnectionLF(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RuleFAFBFsingleS || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                            || (_endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    if (string.Compare(_control, "HF") == 0)
                    {
                        EndConnectionHF(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RuleFAFBFsingleS || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                            || (_endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    if (string.Compare(_control, "H4") == 0)
                    {
                        EndConnectionH4(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RuleFAFBFsingleS || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                            || (_endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    if (string.Compare(_control, "H3") == 0)
                    {
                        EndConnectionH3(_endConnection);
                        if (_endConnection.RuleID == EnumRuleID.RuleFAFBFsingleS || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide
                            || (_endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide && _endConnection.RF != null))
                        {
                            EndConnectionRF(_endConnection);
                        }
                    }
                    if (string.Compare(_control, "R1") == 0)
                    {
                        EndConnectionR1(_endConnection);
                    }
                }
                // These four rules and RestrainedBeforeD1F1 are the only ones for which D1 is
                // checked.
                if (_endConnection.RuleID == EnumRuleID.RestrainedBeforeD1 || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1GlassWallSide
                    || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1F2)
                {
                    if (string.Compare(_control, "D1") == 0)
                    {
                        EndConnectionD1(_endConnection);
                    }
                }
                // A direct RF edit for these three rules runs the RF check alone.
                if (_endConnection.RuleID == EnumRuleID.RuleFAFBFsingleS || _endConnection.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide || _endConnection.RuleID == EnumRuleID.RestrainedBeforeD1ShellSide)
                {
                    if (string.Compare(_control, "RF") == 0)
                    {
                        EndConnectionRF(_endConnection);
                    }
                }
            }
            // D1, D2 and both toe heights are checked for every bracket type. The other fields are
            // checked only for the BracketTypes named in each block.
            if (_model is BracketModel)
            {
                BracketModel _bracket = _model as BracketModel;

                if (string.Compare(_control, "D1") == 0)
                {
                    BracketsD1(_bracket);
                    // R's lower bound is computed from D1, D2 and both toe heights, so a
                    // symmetrical-face bracket with an R entered is re-checked after any of them
                    // changes.
                    if (_bracket.BracketType == BracketProfileType.SymmetricalFace && _bracket.R != null)
                    {
                        BracketsR(_bracket);
                    }
                }
                // D2 also enters R's limit, as D2 - ToeHeightF1, so R is re-checked for
                // SymmetricalFace once an R has been entered.
                if (string.Compare(_control, "D2") == 0)
                {
                    BracketsD2(_bracket);
                    if (_bracket.BracketType == BracketProfileType.SymmetricalFace && _bracket.R != null)
                    {
                        BracketsR(_bracket);
                    }
                }
                // BracketsF1 has no limit and only removes a mark. A toe-height edit matters
                // through R, whose limit subtracts ToeHeightF1 from D2 and ToeHeightF2 from D1.
                if (string.Compare(_control, "ToeHeightF1") == 0)
                {
                    BracketsF1(_bracket);
                    if (_bracket.BracketType == BracketProfileType.SymmetricalFace && _bracket.R != null)
                    {
                        BracketsR(_bracket);
                    }
                }
                if (string.Compare(_control, "ToeHeightF2") == 0)
                {
                    BracketsF2(_bracket);
                    if (_bracket.BracketType == BracketProfileType.SymmetricalFace && _bracket.R != null)
                    {
                        BracketsR(_bracket);
                    }
                }

                // R is checked on its own edit only for the two face types. For AsymmetricalFace
                // an empty R is accepted but a zero R is not.
                if (_bracket.BracketType == BracketProfileType.SymmetricalFace || _bracket.BracketType == BracketProfileType.AsymmetricalFace)
                {
                    if (string.Compare(_control, "R") == 0)
                    {
                        BracketsR(_bracket);
                    }
                }
                // D3 and D4 apply to SymmetricalFlange and to both asymmetrical types, but not to
                // SymmetricalFace.
                if (_bracket.BracketType == BracketProfileType.SymmetricalFlange || _bracket.BracketType == BracketProfileType.AsymmetricalFace || _bracket.BracketType == BracketProfileType.AsymmetricalFlange)
                {
                    if (string.Compare(_control, "D3") == 0)
                    {
                        BracketsD3(_bracket);
                    }
                    if (string.Compare(_control, "D4") == 0)
                    {
                        BracketsD4(_bracket);
                    }
                }
                // R1 and R2 are bracket fields checked only for the two flange types, each
                // rejected when zero or empty.
                if (_bracket.BracketType == BracketProfileType.SymmetricalFlange || _bracket.BracketType == BracketProfileType.AsymmetricalFlange)
                {
                    if (string.Compare(_control, "R1") == 0)
                    {
                        BracketsR1(_bracket);
                    }
                    if (string.Compare(_control, "R2") == 0)
                    {
                        BracketsR2(_bracket);
                    }
                }
                // D5 and D6 are checked only for AsymmetricalFlange.
                if (_bracket.BracketType == BracketProfileType.AsymmetricalFlange)
                {
                    if (string.Compare(_control, "D5") == 0)
                    {
                        BracketsD5(_bracket);
                    }
                    if (string.Compare(_control, "D6") == 0)
                    {
                        BracketsD6(_bracket);
                    }
                }
            }
            // Stiffener, end-connection and bracket calls end here whether or not a field was
            // marked, so for them the marks set through Validate_ carry the outcome, not this
            // return value.
            return ("N0000");
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Stiffener DW Validation
        /// </summary>
        private string ValidateDW(StiffenersModel m_model)
        {
            // Only Triangle has a DW formula: DW >= BF/√3 + (1 + R1/√3). Example: BF 30 and R1 6
            // give 17.32 + 1 + 3.46 = 21.78, so a DW of 20 is marked with G00236 and a DW of 25 is
            // cleared.
            if (m_model.ProfileType == StiffenerProfileType.Triangle)
            {
                bool isValid = ((double)m_model.DW >= (1.0 / System.Math.Sqrt(3.0)) * (double)m_model.BF + (1d + 1d / System.Math.Sqrt(3.0) * (double)m_model.R1));
                if (!isValid)
                {
                    Validate_.To(m_model.DW, Message.Localise("G00236"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.DW);
                    return ("N0000");
                }
            }
            // Other profiles have no DW limit here; their only DW check is the 0.01 test in
            // Validate.
            Validate_.Clear(m_model.DW);
            return ("N0000");
        }
        /// <summary>
        /// Stiffener TW Validation
        /// </summary>
        private string ValidateTW(StiffenersModel m_model)
        {
            bool isValid;
            // LSection and Web have no TW limit of their own. With TW present, TW is cleared and
            // the B1F rule runs; an empty TW falls through to the final Clear.
            if (m_model.ProfileType == StiffenerProfileType.LSection
                    || m_model.ProfileType == StiffenerProfileType.Web)
            {
                if (m_model.TW != null)
                {
                    Validate_.Clear(m_model.TW);
                    isValid = ((double)m_model.B1F >= (double)m_model.BF - (double)m_model.TW) && (m_model.BF != null) && (m_model.B1F != null);
                    CheckMultiplevalidation(isValid, m_model);
                    return ("N0000");
                }
            }
            if (m_model.ProfileType == StiffenerProfileType.tTT
               || m_model.ProfileType == StiffenerProfileType.wWW)
            {
                // An empty TW returns without clearing, so any earlier mark on TW stays in place.
                if (m_model.TW == null)
                    return ("N0000");
                // tTT and wWW need 0.01 < TW <= BF. With BF 80, a TW of 80 is accepted and 81 is
                // marked with G00237.
                isValid = ((double)m_model.TW > 0.01)
                && ((double)m_model.TW <= (double)m_model.BF);
                if (!isValid)
                {
                    Validate_.To(m_model.TW, Message.Localise("G00237"));
                    return ("N0000");
                }
                Validate_.Clear(m_model.TW);
                return ("N0000");
            }
            if (m_model.ProfileType == StiffenerProfileType.Flat)
            {
                if (m_model.TW == null)
                    return ("N0000");
                // Flat needs 0.01 < TW <= DW, with G00238 otherwise. Unlike the Validate test, TW
                // equal to exactly 0.01 fails here.
                isValid = ((double)m_model.TW > 0.01)
                && ((double)m_model.TW <= (double)m_model.DW);
                if (!isValid)
                {
                    Validate_.To(m_model.TW, Message.Localise("G00238"));
                    return ("N0000");
                }

                Validate_.Clear(m_model.TW);
                return ("N0000");
            }
            // This is reached by Edge, Triangle, Bulb, IonIFlange and AngelBulb, and by LSection
            // or Web with an empty TW.
            Validate_.Clear(m_model.TW);
            return ("N0000");
        }

        /// <summary>
        /// Stiffener R1 Validation
        /// </summary>
        private string ValidateR1(StiffenersModel m_model)
        {
            // An empty R1 returns without clearing, keeping any earlier mark.
            if (m_model.R1 == null)
                return ("N0000");
            bool isValid;
            if (m_model.ProfileType == StiffenerProfileType.Flat)
            {
                // Flat requires R1 <= TW. An R1 of 6 with a TW of 5 is marked with G00239.
                isValid = ((double)m_model.R1 <= ((double)m_model.TW));
                if (!isValid)
                {
                    Validate_.To(m_model.R1, Message.Localise("G00239"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.R1);
                    return ("N0000");
                }
            }
            if (m_model.ProfileType == StiffenerProfileType.tTT
                || m_model.ProfileType == StiffenerProfileType.wWW)
            {
                // tTT and wWW require R1 <= TF, with G00240 otherwise.
                isValid = ((double)m_model.R1 <= ((double)m_model.TF));
                if (!isValid)
                {
                    Validate_.To(m_model.R1, Message.Localise("G00240"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.R1);
                    return ("N0000");
                }
            }
            if (m_model.ProfileType == StiffenerProfileType.Triangle)
            {
                // Triangle requires R1 <= BF, with G00241 otherwise.
                isValid = ((double)m_model.R1 <= ((double)m_model.BF));
                if (!isValid)
                {
                    Validate_.To(m_model.R1, Message.Localise("G00241"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.R1);
                    return ("N0000");
                }
            }
            // Profiles without an R1 rule clear any mark on R1.
            Validate_.Clear(m_model.R1);
            return ("N0000");
        }

        /// <summary>
        /// Stiffener R2 Validation
        /// </summary>
        private string ValidateR2(StiffenersModel m_model)
        {
            // An empty R2 returns without clearing, keeping any earlier mark.
            if (m_model.R2 == null)
                return ("N0000");
            bool isValid;
            if (m_model.ProfileType == StiffenerProfileType.tTT
                || m_model.ProfileType == StiffenerProfileType.wWW)
            {
                // The limit is the smaller of DW - TF and BF - TW. Example: DW 200, TF 12, BF 100
                // and TW 10 give min(188, 90) = 90, so an R2 of 95 is marked with G00242.
                isValid = ((double)m_model.R2 <= System.Math.Min((double)m_model.DW - (double)m_model.TF, (double)m_model.BF - (double)m_model.TW));
                if (!isValid)
                {
                    Validate_.To(m_model.R2, Message.Localise("G00242"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.R2);
                    return ("N0000");
                }
            }
            if (m_model.ProfileType == StiffenerProfileType.Flat)
            {
                // Flat requires R2 <= DW - TW. With DW 100 and TW 10, the limit is 90.
                isValid = ((double)m_model.R2 <= ((double)m_model.DW - (double)m_model.TW));
                if (!isValid)
                {
                    Validate_.To(m_model.R2, Message.Localise("G00243"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.R2);
                    return ("N0000");
                }
            }
            if (m_model.ProfileType == StiffenerProfileType.Triangle)
            {
                // Triangle requires R2 <= BF, with G00244 otherwise.
                isValid = ((double)m_model.R2 <= ((double)m_model.BF));
                if (!isValid)
                {
                    Validate_.To(m_model.R2, Message.Localise("G00244"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.R2);
                    return ("N0000");
                }
            }
            Validate_.Clear(m_model.R2);
            return ("N0000");
        }

        /// <summary>
        /// Stiffener R3 Validation
        /// </summary>
        private string ValidateR3(StiffenersModel m_model)
        {
            // An empty R3 returns without clearing, keeping any earlier mark.
            if (m_model.R3 == null)
                return ("N0000");
            bool isValid;
            if (m_model.ProfileType == StiffenerProfileType.Triangle)
            {
                // Only Triangle limits R3, to BF, with G00255 otherwise; every other profile
                // clears R3.
                isValid = ((double)m_model.R3 <= ((double)m_model.BF));
                if (!isValid)
                {
                    Validate_.To(m_model.R3, Message.Localise("G00255"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.R3);
                    return ("N0000");
                }
            }
            Validate_.Clear(m_model.R3);
            return ("N0000");
        }
        /// <summary>
        /// Stiffener TF Validation
        /// </summary>
        private string ValidateTF(StiffenersModel m_model)
        {
            if (m_model.ProfileType == StiffenerProfileType.tTT
                || m_model.ProfileType == StiffenerProfileType.wWW)
            {
                if (m_model.TF == null)
                    return ("N0000");
                // A TF equal to DW is accepted; a larger TF is marked with G00256.
                bool isValid = ((m_model.TF != null) && ((double)m_model.TF <= (double)m_model.DW));
                if (!isValid)
                {
                    Validate_.To(m_model.TF, Message.Localise("G00256"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.TF);
                    return ("N0000");
                }
            }
            // Other profiles clear TF; their TF lower bound is tested in Validate.
            Validate_.Clear(m_model.TF);
            return ("N0000");
        }
        /// <summary>
        /// Stiffener  BF Validation
        /// </summary>
        private string ValidateBF(StiffenersModel m_model)
        {
            bool isValid;
            if (m_model.ProfileType == StiffenerProfileType.LSection
                || m_model.ProfileType == StiffenerProfileType.Web)
            {
                // For LSection and Web a present BF is cleared, because its 0.01 bound is tested
                // in Validate, and then the B1F rule runs. An empty BF for these types falls into
                // the next block and is marked with G00257.
                if (m_model.BF != null)
                {
                    Validate_.Clear(m_model.BF);
                    isValid = ((double)m_model.B1F >= (double)m_model.BF - (double)m_model.TW) && (m_model.TW != null) && (m_model.B1F != null);
                    CheckMultiplevalidation(isValid, m_model);
                    return ("N0000");
                }
            }
            if (m_model.ProfileType != StiffenerProfileType.Edge
                && m_model.ProfileType != StiffenerProfileType.Flat)
            {
                // BF must be present and strictly above 0.01. A BF of exactly 0.01 is marked with
                // G00257, while 0.02 is cleared.
                isValid = ((m_model.BF != null) && ((double)m_model.BF > 0.01));
                if (!isValid)
                {
                    Validate_.To(m_model.BF, Message.Localise("G00257"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.BF);
                    return ("N0000");
                }
            }
            // Edge and Flat have no BF requirement, so any mark on BF is removed.
            Validate_.Clear(m_model.BF);
            return ("N0000");
        }

        private string ValidateB1F(StiffenersModel m_model)
        {
            // An empty B1F returns without clearing, keeping any earlier mark.
            if (m_model.B1F == null)
                return ("N0000");
            bool validateB1F;
            if (m_model.ProfileType == StiffenerProfileType.LSection
                || m_model.ProfileType == StiffenerProfileType.Web)
            {
                // The flag is true when B1F >= BF - TW and all three values are present, and
                // CheckMultiplevalidation then marks B1F. Example: BF 100 and TW 10 give 90, so a
                // B1F of 95 is marked with G00260 and 80 is cleared.
                validateB1F = ((double)m_model.B1F >= (double)m_model.BF - (double)m_model.TW) && (m_model.TW != null) && (m_model.BF != null) && (m_model.B1F != null);
                CheckMultiplevalidation(validateB1F, m_model);
                return ("N0000");
            }
            if (m_model.ProfileType == StiffenerProfileType.Bulb
                || m_model.ProfileType == StiffenerProfileType.IonIFlange)
            {
                // Bulb and IonIFlange need B1F <= DW - TF, with G00258 otherwise.
                validateB1F = ((double)m_model.B1F <= (double)m_model.DW - (double)m_model.TF);
                if (!validateB1F)
                {
                    Validate_.To(m_model.B1F, Message.Localise("G00258"));
                    return ("N0000");
                }
                Validate_.Clear(m_model.B1F);
                return ("N0000");
            }
            if (m_model.ProfileType == StiffenerProfileType.AngelBulb)
            {
                // AngelBulb needs B1F <= BF, with G00259 otherwise.
                validateB1F = ((double)m_model.B1F <= (double)m_model.BF);
                if (!validateB1F)
                {
                    Validate_.To(m_model.B1F, Message.Localise("G00259"));
                    return ("N0000");
                }
                Validate_.Clear(m_model.B1F);
                return ("N0000");
            }
            Validate_.Clear(m_model.B1F);
            return ("N0000");
        }
        /// <summary>
        /// Shared by ValidateTW, ValidateBF and ValidateB1F for LSection and Web. A true argument
        /// marks B1F with G00260; a false one clears B1F.
        /// </summary>
        private string CheckMultiplevalidation(bool _validateB1F, StiffenersModel m_model)
        {
            if (_validateB1F)
            {
                Validate_.To(m_model.B1F, Message.Localise("G00260"));
                return "N0000";
            }
            else
            {
                Validate_.Clear(m_model.B1F);
                return "N0000";
            }
        }

        /// <summary>
        /// Stiffener Alpha Validation
        /// </summary>
        private string ValidateAlpha(StiffenersModel m_model)
        {
            // An empty Alpha keeps any earlier mark. Bulb and AngelBulb allow Alpha up to and
            // including 180, so 181 is marked with G00261; every other profile clears Alpha.
            if (m_model.Alpha == null)
                return ("N0000");
            bool isValid;
            if (m_model.ProfileType == StiffenerProfileType.Bulb
                || m_model.ProfileType == StiffenerProfileType.AngelBulb)
            {
                isValid = ((double)m_model.Alpha <= 180);
                if (!isValid)
                {
                    Validate_.To(m_model.Alpha, Message.Localise("G00261"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.Alpha);
                    return ("N0000");
                }
            }
            Validate_.Clear(m_model.Alpha);
            return ("N0000");
        }
        /// <summary>
        /// End Connection DW Validation
        /// </summary>
        private string EndConnectionDW(EndConnectionModel m_model)
        {
            // This is the plain lower-bound pattern most end-connection helpers share: an empty
            // value or one below 0.01 marks the field with its own code, here G00262. Anything
            // from 0.01 up is cleared, with no upper limit.
            if ((m_model.DW < 0.01) || (m_model.DW == null))
            {
                Validate_.To(m_model.DW, Message.Localise("G00262"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.DW);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection HS Validation
        /// </summary>
        private string EndConnectionHS(EndConnectionModel m_model)
        {
            // HS is reached through three rule blocks in Validate, all using this one helper and
            // code G00263.
            if ((m_model.HS < 0.01) || (m_model.HS == null))
            {
                Validate_.To(m_model.HS, Message.Localise("G00263"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.HS);
                return ("N0000");
            }
        }

        /// <summary>
        /// End Connection RH Validation
        /// </summary>
        private string EndConnectionRH(EndConnectionModel m_model)
        {
            // RH is reached through three rule blocks in Validate, each calling this helper with
            // code G00264.
            if ((m_model.RH < 0.01) || (m_model.RH == null))
            {
                Validate_.To(m_model.RH, Message.Localise("G00264"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.RH);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection LH Validation
        /// </summary>
        private string EndConnectionLH(EndConnectionModel m_model)
        {
            // LH follows the same 0.01 pattern with code G00265 and is used only by the six rules
            // of its block.
            if ((m_model.LH < 0.01) || (m_model.LH == null))
            {
                Validate_.To(m_model.LH, Message.Localise("G00265"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.LH);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection LA Validation
        /// </summary>
        private string EndConnectionLA(EndConnectionModel m_model)
        {
            // LA is marked with G00266 when empty or below 0.01. Its value is also the lower limit
            // RA must reach for rules outside EndConnectionRA's first set.
            if ((m_model.LA < 0.01) || (m_model.LA == null))
            {
                Validate_.To(m_model.LA, Message.Localise("G00266"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.LA);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection HA Validation
        /// </summary>
        private string EndConnectionHA(EndConnectionModel m_model)
        {
            // HA is marked with G00267 when empty or below 0.01.
            if ((m_model.HA < 0.01) || (m_model.HA == null))
            {
                Validate_.To(m_model.HA, Message.Localise("G00267"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.HA);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection  H1 Validation
        /// </summary>
        private string EndConnectionH1(EndConnectionModel m_model)
        {
            // H1 is marked with G00268 when empty or below 0.01.
            if ((m_model.H1 < 0.01) || (m_model.H1 == null))
            {
                Validate_.To(m_model.H1, Message.Localise("G00268"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.H1);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection H2 Validation
        /// </summary>
        private string EndConnectionH2(EndConnectionModel m_model)
        {
            // H2 is marked with G00269 when empty or below 0.01.
            if ((m_model.H2 < 0.01) || (m_model.H2 == null))
            {
                Validate_.To(m_model.H2, Message.Localise("G00269"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.H2);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection RA Validation
        /// </summary>
        private string EndConnectionRA(EndConnectionModel m_model)
        {
            // These five rules give RA a plain 0.01 lower bound with G00270, and LA plays no part.
            // For any other rule an empty RA returns without clearing, keeping an earlier mark.
            if (m_model.RuleID == EnumRuleID.RestrainedAfterBefore2 || m_model.RuleID == EnumRuleID.RestrainedAfterBeforeGlassWallSide
                || m_model.RuleID == EnumRuleID.RestrainedAfterBeforeShellSide || m_model.RuleID == EnumRuleID.RestrainedAfterAfterBefore
                || m_model.RuleID == EnumRuleID.RestrainedAfterL3)
            {
                if ((m_model.RA < 0.01) || (m_model.RA == null))
                {
                    Validate_.To(m_model.RA, Message.Localise("G00270"));
                    return ("N0000");
                }
                else
                {
                    Validate_.Clear(m_model.RA);

                    return ("N0000");
                }
            }
            else if (m_model.RA == null)
                return ("N0000");

            else if ((double)m_model.RA == 0.0)
            {
                // An RA of exactly 0.0 gets the same G00270 as the lower-bound failure above.
                Validate_.To(m_model.RA, Message.Localise("G00270"));
                return ("N0000");
            }
            else if ((double)m_model.RA < (double)m_model.LA)
            {
                // Otherwise RA may not be smaller than LA. With LA 150, an RA of 120 is marked
                // with GE00258 and an RA of 150 is cleared.
                Validate_.To(m_model.RA, Message.Localise("GE00258"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.RA);

                return "N0000";
            }
        }
        /// <summary>
        /// End Connection LF Validation
        /// </summary>
        private string EndConnectionLF(EndConnectionModel m_model)
        {
            // LF is marked with G00271 when empty or below 0.01. It is also one of the four inputs
            // to RF's limit.
            if ((m_model.LF < 0.01) || (m_model.LF == null))
            {
                Validate_.To(m_model.LF, Message.Localise("G00271"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.LF);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection HF Validation
        /// </summary>
        private string EndConnectionHF(EndConnectionModel m_model)
        {
            // HF is marked with G00272 when empty or below 0.01. It is also one of the four inputs
            // to RF's limit.
            if ((m_model.HF < 0.01) || (m_model.HF == null))
            {
                Validate_.To(m_model.HF, Message.Localise("G00272"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.HF);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection RF Validation
        /// </summary>
        private string EndConnectionRF(EndConnectionModel m_model)
        {
            // An empty RF returns with no change, so an RF that was never entered is not marked. A
            // zero RF gets G00273.
            if (m_model.RF == null)
                return ("N0000");
            else if ((double)m_model.RF == 0.0)
            {
                Validate_.To(m_model.RF, Message.Localise("G00273"));
                return ("N0000");
            }
            else if ((double)m_model.RF < System.Math.Sqrt(System.Math.Pow((double)m_model.LF - (double)m_model.H4, 2) + System.Math.Pow((double)m_model.HF - (double)m_model.H3, 2)) * 0.5)
            {
                // The lower bound is half the distance between (H4, H3) and (LF, HF). LF 300, H4
                // 60, HF 200 and H3 20 give √(240² + 180²) = 300, so RF must be at least 150, and
                // an RF of 140 is marked with GE00259.
                Validate_.To(m_model.RF, Message.Localise("GE00259"));
                return ("N0000");
            }
            Validate_.Clear(m_model.RF);
            return ("N0000");
        }
        /// <summary>
        /// End Connection H3 Validation
        /// </summary>
        private string EndConnectionH3(EndConnectionModel m_model)
        {
            // H3 is marked with G00274 when empty or below 0.01. It is subtracted from HF in RF's
            // limit.
            if ((m_model.H3 < 0.01) || (m_model.H3 == null))
            {
                Validate_.To(m_model.H3, Message.Localise("G00274"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.H3);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection H4 Validation
        /// </summary>
        private string EndConnectionH4(EndConnectionModel m_model)
        {
            // H4 is marked with G00275 when empty or below 0.01. It is subtracted from LF in RF's
            // limit, which is why Validate re-runs RF after an H4 edit for some rules.
            if ((m_model.H4 < 0.01) || (m_model.H4 == null))
            {
                Validate_.To(m_model.H4, Message.Localise("G00275"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.H4);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection HB Validation
        /// </summary>
        private string EndConnectionHB(EndConnectionModel m_model)
        {
            // HB is marked with G00276 when empty or below 0.01.
            if ((m_model.HB < 0.01) || (m_model.HB == null))
            {
                Validate_.To(m_model.HB, Message.Localise("G00276"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.HB);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection R1 Validation
        /// </summary>
        private string EndConnectionR1(EndConnectionModel m_model)
        {
            // The end-connection R1 is marked with G00277 when empty or below 0.01, unlike the
            // stiffener R1, which has only upper limits.
            if ((m_model.R1 < 0.01) || (m_model.R1 == null))
            {
                Validate_.To(m_model.R1, Message.Localise("G00277"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.R1);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection L1 Validation
        /// </summary>
        private string EndConnectionL1(EndConnectionModel m_model)
        {
            // L1 is marked with G00278 when empty or below 0.01.
            if ((m_model.L1 < 0.01) || (m_model.L1 == null))
            {
                Validate_.To(m_model.L1, Message.Localise("G00278"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.L1);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection L3 Validation
        /// </summary>
        private string EndConnectionL3(EndConnectionModel m_model)
        {
            // L3 is marked with G00280 when empty or below 0.01.
            if ((m_model.L3 < 0.01) || (m_model.L3 == null))
            {
                Validate_.To(m_model.L3, Message.Localise("G00280"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.L3);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection L2 Validation
        /// </summary>
        private string EndConnectionL2(EndConnectionModel m_model)
        {
            // L2 is marked with G00279 when empty or below 0.01.
            if ((m_model.L2 < 0.01) || (m_model.L2 == null))
            {
                Validate_.To(m_model.L2, Message.Localise("G00279"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.L2);
                return ("N0000");
            }
        }
        /// <summary>
        /// End Connection D1 Validation
        /// </summary>
        private string EndConnectionD1(EndConnectionModel m_model)
        {
            // D1 is marked with G00281 when empty or below 0.01. It is used by
            // RestrainedBeforeD1F1 and the four RestrainedBeforeD1 rules.
            if ((m_model.D1 < 0.01) || (m_model.D1 == null))
            {
                Validate_.To(m_model.D1, Message.Localise("G00281"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.D1);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket F2 Validation
        /// </summary>
        private string BracketsF2(BracketModel m_model)
        {
            // ToeHeightF2 has no limit, so this only removes any mark. Its value matters to
            // BracketsR, where it is subtracted from D1.
            Validate_.Clear(m_model.ToeHeightF2);
            return ("N0000");
        }
        /// <summary>
        /// Bracket F1 Validation
        /// </summary>
        private string BracketsF1(BracketModel m_model)
        {
            // ToeHeightF1 has no limit, so this only removes any mark. Its value matters to
            // BracketsR, where it is subtracted from D2.
            Validate_.Clear(m_model.ToeHeightF1);
            return ("N0000");
        }
        /// <summary>
        /// Bracket D2 Validation
        /// </summary>
        private string BracketsD2(BracketModel m_model)
        {
            // Bracket dimensions are rejected only when zero or empty, not with the 0.01 bound
            // used for stiffener and end-connection fields. GE00250 marks D2.
            if ((m_model.D2 == 0) || (m_model.D2 == null))
            {
                Validate_.To(m_model.D2, Message.Localise("GE00250"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.D2);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket D1 Validation
        /// </summary>
        private string BracketsD1(BracketModel m_model)
        {
            // D1 is marked with GE00249 when zero or empty. It is one of the inputs to R's limit
            // for SymmetricalFace.
            if ((m_model.D1 == 0) || (m_model.D1 == null))
            {
                Validate_.To(m_model.D1, Message.Localise("GE00249"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.D1);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket D3 Validation
        /// </summary>
        private string BracketsD3(BracketModel m_model)
        {
            // D3 is marked with GE00251 when zero or empty.
            if ((m_model.D3 == 0) || (m_model.D3 == null))
            {
                Validate_.To(m_model.D3, Message.Localise("GE00251"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.D3);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket D4 Validation
        /// </summary>
        private string BracketsD4(BracketModel m_model)
        {
            // D4 is marked with GE00252 when zero or empty.
            if ((m_model.D4 == 0) || (m_model.D4 == null))
            {
                Validate_.To(m_model.D4, Message.Localise("GE00252"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.D4);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket D5 Validation
        /// </summary>
        private string BracketsD5(BracketModel m_model)
        {
            // D5 is marked with GE00253 when zero or empty, and is reached only for
            // AsymmetricalFlange.
            if ((m_model.D5 == 0) || (m_model.D5 == null))
            {
                Validate_.To(m_model.D5, Message.Localise("GE00253"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.D5);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket D6 Validation
        /// </summary>
        private string BracketsD6(BracketModel m_model)
        {
            // D6 is marked with GE00254 when zero or empty, and is reached only for
            // AsymmetricalFlange.
            if ((m_model.D6 == 0) || (m_model.D6 == null))
            {
                Validate_.To(m_model.D6, Message.Localise("GE00254"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.D6);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket R Validation
        /// </summary>
        private string BracketsR(BracketModel m_model)
        {
            // An empty R is allowed only for AsymmetricalFace. For any other type an empty R
            // reads as 0 in the casts below.
            if ((m_model.R.Nvalue == null) && m_model.BracketType == BracketProfileType.AsymmetricalFace)
            {
                Validate_.Clear(m_model.R);
                return ("N0000");
            }
            else if (((double)m_model.R == 0.0) && m_model.BracketType == BracketProfileType.AsymmetricalFace)
            {
                // An AsymmetricalFace R of exactly zero gets GE00257. A nonzero R for that type
                // reaches the final Clear, because the distance bound below applies only to
                // SymmetricalFace.
                Validate_.To(m_model.R, Message.Localise("GE00257"));
                return ("N0000");
            }
            else if (((double)m_model.R > 0.0)
                && ((double)m_model.R < System.Math.Sqrt(System.Math.Pow((double)m_model.D2 - (double)m_model.ToeHeightF1, 2) + System.Math.Pow((double)m_model.D1 - (double)m_model.ToeHeightF2, 2)) * 0.5)
            && (m_model.BracketType == BracketProfileType.SymmetricalFace))
            {
                // For SymmetricalFace a positive R must be at least half of √((D2 - F1)² + (D1 -
                // F2)²). D2 320, F1 20, D1 450 and F2 50 give √(300² + 400²) = 500, a limit of
                // 250, so an R of 200 is marked with GE00260 and an R of 250 is cleared. A zero R
                // fails the > 0 test and is cleared.
                Validate_.To(m_model.R, Message.Localise("GE00260"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.R);
                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket R1 Validation
        /// </summary>
        private string BracketsR1(BracketModel m_model)
        {
            // The flange-bracket R1 is marked with GE00255 when zero or empty.
            if ((m_model.R1 == 0) || (m_model.R1 == null))
            {
                Validate_.To(m_model.R1, Message.Localise("GE00255"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.R1);

                return ("N0000");
            }
        }
        /// <summary>
        /// Bracket R2 Validation
        /// </summary>
        private string BracketsR2(BracketModel m_model)
        {
            // The flange-bracket R2 is marked with GE00256 when zero or empty.
            if ((m_model.R2 == 0) || (m_model.R2 == null))
            {
                Validate_.To(m_model.R2, Message.Localise("GE00256"));
                return ("N0000");
            }
            else
            {
                Validate_.Clear(m_model.R2);
                return ("N0000");
            }
        }
        #endregion 
        #endregion
    }
}
