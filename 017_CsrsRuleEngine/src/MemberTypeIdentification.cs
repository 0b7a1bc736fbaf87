/*
 * Fills in member types for one section: the MemberType of its strakes and of the EPPs inside
 * them, with all the work done by the constructor. The section is loaded and Validate checks that
 * the required strake types exist, reporting any that are missing as a validation error. The
 * strake rules then run in a fixed order, followed by the EPP rules. Rules select strakes by
 * StrakeType and write only MemberType values or, for the hatch coaming, material IDs, so one
 * rule's output never changes which strakes a later rule selects. _resultStrake and _resultStrakes
 * are scratch slots that each rule overwrites, and exceptions are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.Validation;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Exposes nothing but its constructor; creating an instance changes the section model returned
    /// by LongModelinglModel.Instance as a side effect.
    /// </summary>
    public class MemberTypeIdentification
    {
        private SectionModel m_sectionModel;
        /// <summary>
        /// Refers to m_sectionModel.StrakeList and stays null when the section lookup fails.
        /// </summary>
        private List<StrakeModel> _strakes;
        /// <summary>
        /// Scratch holder for the single strake picked by the current rule; no rule reads a value
        /// left by an earlier one.
        /// </summary>
        private StrakeModel _resultStrake = null;
        private List<StrakeModel> _resultStrakes = null;

        /// <summary>
        /// Resolved under the container name "ModelManager" and used for freeboard deck, EPP
        /// geometry and attached-stiffener lookups.
        /// </summary>
        private IDataQueryAPI m_queryAPI = null;

        public MemberTypeIdentification(int sectionID)
        {
            try
            {
                // get the model manager from the container.
                m_queryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

                // get section model.
                m_sectionModel = LongModelinglModel.Instance.GetSection(sectionID);

                // An unknown section ID ends construction quietly, with no log entry or validation
                // error.
                if (m_sectionModel == null)
                {
                    return;
                }

                _strakes = m_sectionModel.StrakeList;

                // If validation fails, neither pass runs. The EPP pass runs even when the strake
                // pass returns early for lack of bulkheads.
                if (Validate())
                {
                    IdentifyStrakeMembers();
                    IdentifyEppMembers();
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after a critical log, so member types assigned before
                // the failure stay in place.
                CsrsFrameworkHelper.Log("Automated Memeber Type: Exception: ", ex,
                    EnumCategory.Calculation, EnumPriority.Critical);
            }
        }

        /// <summary>
        /// Collects every missing required type before reporting, so the user sees all gaps in one
        /// error instead of one per run.
        /// </summary>
        private bool Validate()
        {
            StringBuilder memberType = new StringBuilder();
            if (!(CheckMemberType(StrakeTypes.Bottom)))
            {
                memberType.Append("Bottom, ");
            }
            if (!(CheckMemberType(StrakeTypes.SideShell)))
            {
                memberType.Append("SideShell, ");
            }
            if (!(CheckMemberType(StrakeTypes.Deck)))
            {
                memberType.Append("Deck, ");
            }
            if (!(CheckMemberType(StrakeTypes.InnerBottom)))
            {
                memberType.Append("InnerBottom, ");
            }
            // InnerHull is required only when the section has at least one hopper strake of either
            // kind.
            if ((CheckMemberType(StrakeTypes.HopperInInnerHull) || CheckMemberType(StrakeTypes.HopperInInnerBottom)))
            {
                if (!(CheckMemberType(StrakeTypes.InnerHull)))
                {
                    memberType.Append("InnerHull, ");
                }
            }
            if (memberType.Length > 0)
            {
                // Drops the trailing ", " from the last entry, e.g. "Deck, InnerBottom, " becomes
                // "Deck, InnerBottom".
                memberType.Remove(memberType.Length - 2, 2);
                var sectionName = "Longitudinal Assessment - " + m_sectionModel.SectionName.Value;
                string msg = string.Format("Please define missing member type: {0} ", memberType.ToString());
                string description = string.Format("SectionName:{0}", sectionName);

                // Added to ValidationManager rather than thrown; the false return is what stops
                // the identification.
                ValidationManager.AddError(new CsrsValidationError(description, string.Empty, msg, sectionName, true, EnumErrorType.DataError, EnumErrorCategory.BusinessRulesValidation, null, null, 0, 0));
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool CheckMemberType(StrakeTypes strakeType)
        {
            // Reads the section's list directly and returns false for an empty list.
            return (m_sectionModel.StrakeList.Any(p => p.StrakeType.Value == strakeType));
        }

        private void IdentifyStrakeMembers()
        {
            // Sorted by ascending location, so index 0 is the lowest bulkhead location and the
            // last index the highest.
            List<Bulkhead> _bulkHeads = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").Bulkeads
                .OrderBy(p => p.Location.Value).ToList();

            if (_bulkHeads == null)
            {
                return;
            }

            // At least two bulkheads are needed because the hopper rules read _bulkHeads[1] as
            // well as the last entry.
            if (_bulkHeads.Count < 2)
            {
                return;
            }

            // Each rule checks its own guard, so a rule that finds nothing to do does not stop the
            // rules after it.
            Keel(_bulkHeads);
            SheerStrakeInSideShell();
            SheerStrakeInDeck();
            HopperInInnerBottom(_bulkHeads);
            HopperInInnerHull(_bulkHeads);
            HatchCoaming();
        }

        private void IdentifyEppMembers()
        {
            Point3D point = null;
            bool isKeelPresent = false;
            // The presence of any ER_Keel strake decides both which strakes are scanned and the
            // flag passed to the freeboard deck lookup.
            if (_strakes.Any(p => p.StrakeType.Value == StrakeTypes.ER_Keel))
            {
                _resultStrakes = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.ER_Keel);
                point = m_queryAPI.GetZFreeboardDeckAtSideBySectionId(m_sectionModel.SectionID.Value, true);
                isKeelPresent = true;
            }
            else
            {
                point = m_queryAPI.GetZFreeboardDeckAtSideBySectionId(m_sectionModel.SectionID.Value, false);
                _resultStrakes = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.ER_Deck);
            }

            // Without a reference height no EPP can be compared, so both EPP rules are skipped,
            // including the ER_InnerBottom rule below.
            if (point == null)
            {
                CsrsFrameworkHelper.Log("Z- Intersection not found for Deck & Sideshell", EnumCategory.Calculation, EnumPriority.Normal);
                return;
            }

            foreach (StrakeModel _resultStrake in _resultStrakes)
            {
                foreach (EPPModel _resultEppModel in _resultStrake.EppList)
                {
                    EPPModel eppModel = _resultEppModel;
                    Point3D epppoint = m_queryAPI.GetEppGeometryPoint(m_sectionModel.SectionID.Value, eppModel.EPPId.Value);

                    double tempDistanceInMeter = 0;
                    // Both heights are divided by the same 1000, so the comparison gives the same
                    // result as on the raw Z values.
                    tempDistanceInMeter = epppoint.Z.Value / 1000;

                    // Only EPPs strictly above the reference point are retyped. Example: EPP Z
                    // 18500 against a point Z of 18000 gives 18.5 > 18, so the EPP gets ER_Keel or
                    // Deck; an equal Z is left as it was.
                    if (tempDistanceInMeter > point.Z.Value / 1000)
                    {
                        if (isKeelPresent)
                        {
                            eppModel.MemberType.Value = StrakeTypes.ER_Keel;
                        }
                        else
                        {
                            eppModel.MemberType.Value = StrakeTypes.Deck;
                        }

                        CsrsFrameworkHelper.Log(string.Format("Automated Membertype Identified - {0}, Strake ID: {1}, EPP ID: {2}", eppModel.MemberType.Value, _resultStrake.StrakeID.Value, eppModel.EPPId.Value), EnumCategory.General, EnumPriority.Normal);
                    }
                }
            }

            // This second rule does not depend on the first; it reuses the scratch list for
            // ER_InnerBottom strakes.
            _resultStrakes = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.ER_InnerBottom);

            foreach (StrakeModel _resultStrake in _resultStrakes)
            {
                foreach (EPPModel _resultEppModel in _resultStrake.EppList)
                {
                    // An EPP with constant Y becomes InnerHull.
                    if (_resultEppModel.StartY.Value == _resultEppModel.EndY.Value)
                    {
                        _resultEppModel.MemberType.Value = StrakeTypes.InnerHull;
                    }

                    // A constant Z gives InnerBottom. Because this check comes second, an EPP that
                    // matches both tests ends up as InnerBottom.
                    if (_resultEppModel.StartZ.Value == _resultEppModel.EndZ.Value)
                    {
                        _resultEppModel.MemberType.Value = StrakeTypes.InnerBottom;
                    }

                    // Logged for every EPP of these strakes, including ones whose member type
                    // neither test changed.
                    CsrsFrameworkHelper.Log(string.Format("Automated Membertype Identified - {0}, Strake ID: {1}, EPP ID: {2}", _resultEppModel.MemberType.Value, _resultStrake.StrakeID.Value, _resultEppModel.EPPId.Value), EnumCategory.General, EnumPriority.Normal);
                }
            }
        }

        private void Keel(List<Bulkhead> _bulkHeads)
        {
            // Runs only when no strake is already typed Keel and the section's X lies between the
            // first and last bulkhead locations, both ends included.
            if (!_strakes.Any(p => p.StrakeType.Value == StrakeTypes.Keel) && (_bulkHeads[0].Location.Value <= m_sectionModel.X.Value) && (_bulkHeads[_bulkHeads.Count - 1].Location.Value >= m_sectionModel.X.Value))
            {
                // Takes the first Bottom strake in list order with CofxMax or CofxMin equal to 0
                // and both CofyMax and CofyMin equal to 0; if none matches, nothing changes.
                _resultStrake = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.Bottom).Find(k => (k.CofxMax.Value == 0 || k.CofxMin.Value == 0) && (k.CofyMax.Value == 0 && k.CofyMin.Value == 0));

                if (_resultStrake != null)
                {
                    _resultStrake.MemberType.Value = StrakeTypes.Keel;
                    CsrsFrameworkHelper.Log("Automated Membertype Identified for keel, Strake ID: " + _resultStrake.StrakeID.Value, EnumCategory.General, EnumPriority.Normal);
                }
            }
        }

        private void SheerStrakeInSideShell()
        {
            if (!_strakes.Any(p => p.StrakeType.Value == StrakeTypes.SideShell))
            {
                if (!(_strakes.Any(p => p.StrakeType.Value == StrakeTypes.ER_Deck)))
                {
                    _resultStrake = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.SideShell).OrderByDescending(k => k.CofyMax.Value).FirstOrDefault();

                    if (_resultStrake != null)
                    {
                        if (_resultStrake.Pall.Value > 0)
                        {
                            _resultStrake.MemberType.Value = StrakeTypes.ER_Deck;
                        }
                        else
                        {
                            _resultStrake.MemberType.Value = StrakeTypes.SideShell;
                        }

                        CsrsFrameworkHelper.Log(string.Format("Automated Membertype Identified for {0}, Strake ID: {1}", _resultStrake.StrakeType.Value, _resultStrake.StrakeID.Value), EnumCategory.General, EnumPriority.Normal);
                    }
                }
            }
        }

        private void SheerStrakeInDeck()
        {
            // Runs only when no strake is already typed ER_Deck. ER_Keel strakes, if any, take
            // priority over Deck strakes.
            if (!_strakes.Any(p => p.StrakeType.Value == StrakeTypes.ER_Deck))
            {
                List<StrakeModel> listSocketModelSide = new List<StrakeModel>();
                List<StrakeModel> listSocketModelDeck = new List<StrakeModel>();

                listSocketModelSide = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.ER_Keel);
                listSocketModelDeck = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.Deck);

                if (listSocketModelSide.Count > 0)
                {
                    // Picks the ER_Keel strake with the largest CofxMax; OrderByDescending is
                    // stable, so ties keep list order.
                    _resultStrake = listSocketModelSide.OrderByDescending(k => k.CofxMax.Value).FirstOrDefault();

                    if ((_resultStrake != null) && (_resultStrake.Pall.Value > 0))
                    {
                        // A positive Pall makes the top strake ER_Deck, and the runner-up by the
                        // same ordering becomes ER_Keel. With Pall of zero or less, nothing in
                        // this branch is assigned.
                        _resultStrake.MemberType.Value = StrakeTypes.ER_Deck;

                        if (listSocketModelSide.Count > 1)
                        {
                            listSocketModelSide.OrderByDescending(k => k.CofxMax.Value).ToList()[1]
                                .MemberType.Value = StrakeTypes.ER_Keel;
                        }

                        // The log shows the strake's StrakeType, not the MemberType just assigned.
                        CsrsFrameworkHelper.Log(string.Format("Automated Membertype Identified for {0}, Strake ID: {1}", _resultStrake.StrakeType.Value, _resultStrake.StrakeID.Value), EnumCategory.General, EnumPriority.Normal);
                        // Returning here keeps the Deck branch from running; that branch is only
                        // reached when no ER_Keel strake exists anyway.
                        return;
                    }
                }
                else
                {
                    // With no ER_Keel strakes, the Deck strake with the largest CofxMax is chosen
                    // instead.
                    _resultStrake = listSocketModelDeck.OrderByDescending(k => k.CofxMax.Value).FirstOrDefault();

                    if (_resultStrake != null)
                    {
                        if (_resultStrake.Pall.Value > 0)
                        {
                            _resultStrake.MemberType.Value = StrakeTypes.ER_Deck;

                            if (listSocketModelDeck.Count > 1)
                            {
                                // The second Deck strake is explicitly set back to Deck only when
                                // the top one was promoted to ER_Deck.
                                listSocketModelDeck.OrderByDescending(k => k.CofxMax.Value).ToList()[1]
                                    .MemberType.Value = StrakeTypes.Deck;
                            }
                        }
                        else
                        {
                            // A non-positive Pall keeps the top Deck strake typed as Deck.
                            _resultStrake.MemberType.Value = StrakeTypes.Deck;
                        }

                        CsrsFrameworkHelper.Log(string.Format("Automated Membertype Identified for {0}, Strake ID: {1}", _resultStrake.StrakeType.Value, _resultStrake.StrakeID.Value), EnumCategory.General, EnumPriority.Normal);
                    }
                }
            }
        }

        private void HopperInInnerBottom(List<Bulkhead> _bulkHeads)
        {
            if (!_strakes.Any(p => p.StrakeType.Value == StrakeTypes.ER_InnerBottom))
            {
                // InnerBottom strakes are sorted by CofyMax descending. Each qualifying strake is
                // processed, so the order only affects the order of log entries.
                _resultStrakes = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.InnerBottom).OrderByDescending(k => k.CofyMax.Value).ToList();

                // Unlike the keel rule, the lower bound here is the second bulkhead, so X must lie
                // between _bulkHeads[1] and the last bulkhead.
                if (_bulkHeads[1].Location.Value <= m_sectionModel.X.Value && _bulkHeads[_bulkHeads.Count - 1].Location.Value >= m_sectionModel.X.Value)
                {
                    if (_resultStrakes != null)
                    {
                        foreach (var strake in _resultStrakes)
                        {
                            // Only strakes whose CofyMin is below half the hopper top height
                            // qualify. Example: a height of 3000 gives a threshold of 1500, so
                            // CofyMin 1200 qualifies and 1600 does not.
                            if (strake.CofyMin.Value < PrincipleParticularsModel.Instance.HopperTopheight.Value / 2)
                            {
                                // A strake with differing CofyMax and CofyMin becomes
                                // ER_InnerBottom; one with a single Cofy value stays InnerBottom.
                                if (strake.CofyMax.Value != strake.CofyMin.Value)
                                {
                                    strake.MemberType.Value = StrakeTypes.ER_InnerBottom;
                                }
                                else
                                {
                                    strake.MemberType.Value = StrakeTypes.InnerBottom;
                                }

                                CsrsFrameworkHelper.Log(string.Format("Automated Membertype Identified for {0}, Strake ID: {1}", strake.StrakeType.Value, strake.StrakeID.Value), EnumCategory.General, EnumPriority.Normal);
                            }
                        }
                    }
                }
            }
        }

        private void HopperInInnerHull(List<Bulkhead> _bulkHeads)
        {
            // The guard reads StrakeType, so assignments made by HopperInInnerBottom do not affect
            // it.
            if (!_strakes.Any(p => p.StrakeType.Value == StrakeTypes.ER_InnerBottom))
            {
                _resultStrakes = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.InnerHull).OrderByDescending(k => k.CofyMax.Value).ToList();

                if (_bulkHeads[1].Location.Value <= m_sectionModel.X.Value && _bulkHeads[_bulkHeads.Count - 1].Location.Value >= m_sectionModel.X.Value)
                {
                    if (_resultStrakes != null)
                    {
                        foreach (var strake in _resultStrakes)
                        {
                            if (strake.CofyMin.Value < PrincipleParticularsModel.Instance.HopperTopheight.Value / 2)
                            {
                                // Same threshold as the inner-bottom rule, but the slope test uses
                                // Cofx: differing CofxMax and CofxMin give ER_InnerBottom, equal
                                // values keep InnerHull.
                                if (strake.CofxMax.Value != strake.CofxMin.Value)
                                {
                                    strake.MemberType.Value = StrakeTypes.ER_InnerBottom;
                                }
                                else
                                {
                                    strake.MemberType.Value = StrakeTypes.InnerHull;
                                }

                                CsrsFrameworkHelper.Log(string.Format("Automated Membertype Identified for {0}, Strake ID: {1}", strake.StrakeType.Value, strake.StrakeID.Value), EnumCategory.General, EnumPriority.Normal);
                            }
                        }
                    }
                }
            }
        }

        private void HatchCoaming()
        {
            if (_strakes.Any(p => p.StrakeType.Value == StrakeTypes.HatchCoaming))
            {
                // Only the hatch coaming strake with the highest CofyMax is considered.
                _resultStrake = _strakes.FindAll(p => p.StrakeType.Value == StrakeTypes.HatchCoaming).OrderByDescending(k => k.CofyMax.Value).FirstOrDefault();

                if (_resultStrake != null)
                {
                    List<int> _stiffners = m_queryAPI.GetAttachedStiffnerIdsByStrakeId(_resultStrake.SectionID.Value, _resultStrake.StrakeID.Value);
                    StiffenerProperty stiffenerModel = null;

                    if (_stiffners.Count >= 1)
                    {
                        // Among the attached stiffeners found in the section's list, the one with
                        // the thickest flange is compared. IDs missing from the list are ignored,
                        // leaving stiffenerModel null.
                        stiffenerModel = m_sectionModel.StiffenersList.FindAll(p => _stiffners.Contains(p.StiffenerID.Value)).OrderByDescending(k => k.FlangeThickness.Value).FirstOrDefault();
                    }

                    if (stiffenerModel != null)
                    {
                        MaterialModel srfcMat = ModelManager.GetMaterial(_resultStrake.MaterialID.Value);
                        MaterialModel stiffMat = ModelManager.GetMaterial(stiffenerModel.MaterialID.Value);

                        // The weaker of the two takes the stronger one's material ID, so both end
                        // up with the higher yield strength. Example: 315 against 355 gives the
                        // strake the stiffener's material. Equal strengths leave both unchanged.
                        if (stiffMat.YieldStrength.Value > srfcMat.YieldStrength.Value) _resultStrake.MaterialID.Value = stiffMat.MaterialID.Value;
                        else if (stiffMat.YieldStrength.Value < srfcMat.YieldStrength.Value) stiffenerModel.MaterialID.Value = srfcMat.MaterialID.Value;
                    }
                }
            }
        }
    }
}
