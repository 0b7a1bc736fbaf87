/*
 * Computes corrosion additions for each strake of a section and for the stiffeners attached to it,
 * and writes the results onto the input strake and stiffener models and into the shared local
 * scantling results model. The public method loads rule settings, clears the result collections
 * and walks the strakes. For most strakes it calls the private method once per sub-strake, or once
 * on the strake itself, and keeps the values of the sub-strake with the largest total. The private
 * method returns two side values and a total through out parameters, but also passes contents and
 * totals back through fields, so it only works after the public method has set them up. Net
 * thickness is gross thickness minus the largest total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using Projection = Csrs.DataModel.Entities.CompartmentInformation;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// All working state lives in instance fields that both methods read and write, so running two
    /// sections at once on one instance would mix their state. The results model is a shared
    /// singleton whose strake and stiffener collections are emptied at the start of each run, so
    /// they hold only the most recent section's results.
    /// </summary>
    public class CorrosionAddition
    {
        #region Constructor
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public CorrosionAddition()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Corrosion addition
        /// </summary>
        /// <param name="section">Section Model</param>
        public void CalulateCorrosionAddition(SectionModel section)
        {
            // Kept outside the try so the outer catch can name the strake being processed; it
            // holds the strake name and ID separated by a tab.
            string currentStrake = string.Empty;
            try
            {
                // Every list and flag is rebuilt here because the finally block nulls most of them
                // after each run. The private method depends on them, in particular on the shared
                // totals list and on the strake list it searches for bulkhead content.
                m_contentList = new List<ContentType>();
                m_inputStrakeList = new List<StrakeModel>();
                m_subStrakeCorrosion = new List<double>();
                m_inputStiffenerList = new List<StiffenerProperty>();
                m_currentStiffenerIdList = new List<int>();
                m_stiffProperty = new StiffenerProperty();
                m_strakeOutput = new LSStrake();
                m_continousWoodenceiling = false;
                // Rule length, notation and ship type are read once here and passed unchanged into
                // every formula call for all strakes and stiffeners. A failure anywhere in this
                // setup lands in the outer catch, and then no strake is processed.
                m_apiManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
                m_ppModel = PrincipleParticularsModel.Instance;
                m_ruleLength = m_ppModel.RuleLength.Value;
                m_classType = m_ppModel.BCNotation.Value;
                m_shipType = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value.GetValueOrDefault();
                m_sectionId = section.SectionID.Value;
                m_inputStrakeList = section.StrakeList;
                m_lsOutputModel = LocalScantlingResultsModel.Instance;
                m_sectionModel = section;
                // Because both collections are cleared, a strake or stiffener only finds an
                // existing entry if it was already handled earlier in this same run.
                m_lsOutputModel.LSStrakes.Clear();
                m_lsOutputModel.LSStiffeners.Clear();

                // Calculating corrosion for each strake
                foreach (StrakeModel _inputStrakeModel in m_inputStrakeList)
                {
                    // Each strake has its own try, so a failing strake is logged and the loop
                    // moves on, possibly leaving that strake's output partly written.
                    try
                    {
                        double maxCorrosion = 0;
                        double CAThickess = 0;
                        double TC = 0;
                        // A new final list for each strake means contents from an earlier strake
                        // are never copied onto this one; the totals list is cleared for the same
                        // reason.
                        m_finalContentList = new List<ContentType>();
                        m_subStrakeCorrosion.Clear();
                        // The outer strake's member type is stored in a field, and the formula
                        // uses it for every sub-strake and attached stiffener, even when a
                        // sub-strake has its own type.
                        m_structMember = _inputStrakeModel.MemberType.Value.Value;
                        currentStrake = _inputStrakeModel.StrakeName.Value + "\t" + _inputStrakeModel.StrakeID.Value.ToString();
                        // Kitty-corner strakes, and main deck strakes on tankers or bulk carriers
                        // with hopper tanks, get a total of 0. Their net thickness therefore
                        // equals the gross thickness, and Tc1 and Tc2 stay 0.
                        if (m_structMember != StrakeTypes.INTERMEDIATE_TANK_KITTY_CORNER && !(m_structMember == StrakeTypes.MAIN_DECK && (m_shipType == ShipType.TANKER || m_shipType == ShipType.BULKCARRIERWITHHOPPERTANK)))
                        {
                            // Names beginning with AA or SS get a fixed total of 0.5, with Tc1 and
                            // Tc2 left at 0, and no stiffeners are processed for them.
                            if (_inputStrakeModel.StrakeName.Value != null && (_inputStrakeModel.StrakeName.Value.StartsWith("AA") || _inputStrakeModel.StrakeName.Value.StartsWith("SS")))
                            {
                                m_subStrakeCorrosion.Add(0.5);
                            }
                            else if (_inputStrakeModel.SubStrake != null)
                            {
                                // When SubStrake is null, nothing is added to the totals list, so
                                // the output block below is skipped and only an entry carrying the
                                // gross thickness is created.
                                double tc1 = 0;
                                double tc2 = 0;
                                double tc_ = 0;
                                // With two or more sub-strakes, each one is evaluated and the
                                // largest total wins; the strict comparison keeps the first of
                                // equal totals. With one or zero sub-strakes, the strake itself is
                                // evaluated instead.
                                if (_inputStrakeModel.SubStrake.Count() > 1)
                                {
                                    foreach (StrakeModel _subStrake in _inputStrakeModel.SubStrake)
                                    {
                                        // Each call overwrites m_contentList with this
                                        // sub-strake's contents and appends its total to
                                        // m_subStrakeCorrosion, which is why the winning contents
                                        // are copied out at once.
                                        DeductCorrosionForStrakesAndStiffeners(_subStrake, currentStrake,section,out tc1,out tc2,out tc_);
                                        if (maxCorrosion < tc_)
                                        {
                                            maxCorrosion = tc_;
                                            CAThickess = tc1;
                                            TC = tc2;
                                            if (m_finalContentList.Count > 0)
                                            {
                                                m_finalContentList.Clear();
                                            }
                                            // The contents are copied rather than referenced,
                                            // because the next call replaces m_contentList. For
                                            // example, totals of 2.0 then 3.7 leave the second
                                            // sub-strake's contents here.
                                            m_finalContentList.AddRange(m_contentList);
                                        }
                                    }
                                }
                                else
                                {
                                    DeductCorrosionForStrakesAndStiffeners(_inputStrakeModel, currentStrake, section, out tc1, out tc2, out tc_);
                                    maxCorrosion = tc_;
                                    CAThickess = tc1;
                                    TC = tc2;
                                    if (m_finalContentList.Count > 0)
                                    {
                                        m_finalContentList.Clear();
                                    }
                                    m_finalContentList.AddRange(m_contentList);
                                }
                            }
                        }
                        else
                        {
                            m_subStrakeCorrosion.Add(0);
                        }
                        // An entry already present means the same strake ID appeared earlier in
                        // this run; its gross thickness is kept, and the later values overwrite
                        // the earlier ones.
                        m_strakeOutput = m_lsOutputModel.LSStrakes.SingleOrDefault(_strake => _strake.StrakeID.Value == _inputStrakeModel.StrakeID.Value);
                        if (m_strakeOutput == null)
                        {
                            m_strakeOutput = new LSStrake();
                            m_strakeOutput.StrakeID.SetValue(_inputStrakeModel.StrakeID.Value);
                            // A null thickness becomes NaN, which then carries into the net
                            // thickness.
                            m_strakeOutput.TgrsOff.SetValue(_inputStrakeModel.Thickness.Value ?? double.NaN);
                            m_lsOutputModel.LSStrakes.Add(m_strakeOutput);
                        }

                        // The largest total becomes the corrosion addition: gross 12.0 with totals
                        // 2.0 and 3.7 gives a net of 8.3. Tc1 and Tc2 come from the same
                        // sub-strake as that total.
                        if (m_subStrakeCorrosion.Count()>0)
                        {
                            m_strakeOutput.TnetOff.SetValue((double)(m_strakeOutput.TgrsOff.Value - m_subStrakeCorrosion.Max()));
                            m_strakeOutput.CorrosionAddition.SetValue(m_subStrakeCorrosion.Max());
                            m_strakeOutput.Tc1.SetValue(CAThickess);
                            m_strakeOutput.Tc2.SetValue(TC);
                            _inputStrakeModel.CorrosionAddition.SetValue(m_strakeOutput.CorrosionAddition.Value);
                            _inputStrakeModel.Tc1.SetValue(CAThickess);
                            _inputStrakeModel.Tc2.SetValue(TC);
                            // m_contentList here is whatever the last call left, while
                            // m_finalContentList belongs to the winning sub-strake. A strake that
                            // skipped evaluation has an empty final list, so no content type is
                            // set for it.
                            if (m_contentList != null&& m_contentList.Count>0 && m_finalContentList.Count > 0)
                            {
                                // One content fills both sides, and two fill Tc1 and TC2 in order.
                                // Three or more set no content types, even though the side values
                                // were taken from the first and last entries.
                                if (m_finalContentList.Count == 1)
                                {
                                    _inputStrakeModel.Tc1ContentType.SetValue(m_finalContentList[0]);
                                    _inputStrakeModel.TC2ContentType.SetValue(m_finalContentList[0]);
                                    m_strakeOutput.Tc1ContentType.SetValue(m_finalContentList[0]);
                                    m_strakeOutput.TC2ContentType.SetValue(m_finalContentList[0]);
                                }
                                else if (m_finalContentList.Count() == 2)
                                {
                                    _inputStrakeModel.Tc1ContentType.SetValue(m_finalContentList[0]);
                                    _inputStrakeModel.TC2ContentType.SetValue(m_finalContentList[1]);
                                    m_strakeOutput.Tc1ContentType.SetValue(m_finalContentList[0]);
                                    m_strakeOutput.TC2ContentType.SetValue(m_finalContentList[1]);
                                }
                            }
                            CsrsFrameworkHelper.Log($"Strake {currentStrake} \t Corrosion ={m_strakeOutput.CorrosionAddition.Value}\n \t\t TC1 : {m_strakeOutput.Tc1.Value} \t\t TC2 : {m_strakeOutput.Tc2.Value}", EnumCategory.CSRS, EnumPriority.Low);
                        }
                    }
                    catch (Exception ex)
                    {
                        CsrsFrameworkHelper.Log("Corrosion Error", ex, EnumCategory.Development, EnumPriority.Medium);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the per-strake try, such as the setup above,
                // which stop the whole section.
                string strErrorMsg = "Corrosion deduction " + section.SectionName.Value;
                string strAddInfo = string.Format("Strake Name: {0}", currentStrake);
                CsrsFrameworkHelper.Log(strErrorMsg + strAddInfo, ex, EnumCategory.Development, EnumPriority.Medium);
            }
            finally
            {
                // Most working lists are nulled after every run, whether it succeeded or not, so
                // the private method cannot be used until the public method rebuilds them.
                // m_finalContentList, the manager and the results model are left as they are.
                m_contentList = null;
                m_subStrakeCorrosion = null;
                m_inputStrakeList = null;
                m_inputStiffenerList = null;
                m_currentStiffenerIdList = null;
                m_strakeOutput = null;
                m_stiffProperty = null;

            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Calculates the corrosion for strakes and deducts from wall/stiffened plate thicknes
        /// </summary>
        /// <param name="_subStrake">StrakeModel</param>
        /// <param name="_currentStrake">Name 0f current strake</param>
        /// <param name="section">Section Model</param>
        private void DeductCorrosionForStrakesAndStiffeners(StrakeModel _subStrake, string _currentStrake, SectionModel section, out double tc1, out double tc2, out double tc)
        {
            // Computes the two side values and the total for one strake or sub-strake, and writes
            // its contents into m_contentList and its total into m_subStrakeCorrosion. It also
            // creates results for attached stiffeners not yet handled in this run. tc1 comes from
            // the first content and tc2 from the last.
            int currentCompartmentID = 0;
            tc1 = 0;
            tc2 = 0;
            double net_thickness_Contribution = 0;
            double stiff_contribution = 0;
            double Content1Factor = 0;
            tc = 0;
            List<int> compList = new List<int>();
            List<CompartmentInformation> ProjectionList;

            // A transverse bulkhead also takes one content from the main deck strake, or from the
            // first longitudinal bulkhead when there is no main deck: COFFERDAM if present,
            // otherwise Dry, otherwise Void.
            if (_subStrake.MemberType.Value == StrakeTypes.TransverseBulkhead)
            {
                StrakeModel strake = null;
                List<ContentType> listKittyContent = null;
                ContentType contentType = ContentType.Void;
                strake = m_inputStrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.MAIN_DECK);
                if (strake == null)
                {
                    strake = m_inputStrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.LongitudinalBulkhead);
                }
                listKittyContent = m_apiManager.GetContentListByStrakeId(m_sectionId, strake);
                if (listKittyContent.Contains(ContentType.COFFERDAM))
                {
                    contentType = ContentType.COFFERDAM;
                }
                else if (listKittyContent.Contains(ContentType.Dry))
                {
                    contentType = ContentType.Dry;
                }

                // The extra content goes after the bulkhead's own contents, and Distinct keeps
                // first occurrences in order. When the extra content is new it becomes the last
                // entry and drives tc2; for example, [Ballast] plus COFFERDAM gives [Ballast,
                // COFFERDAM].
                m_contentList = m_apiManager.GetContentListByStrakeId(m_sectionId, _subStrake);
                m_contentList.Add(contentType);
                m_contentList = m_contentList.Distinct().ToList();
            }
            else
            {
                m_contentList = m_apiManager.GetContentListByStrakeId(m_sectionId, _subStrake);
            }
            // Attached compartments are looked up in the project's compartment collection in the
            // order the manager returns their IDs, and that order decides which compartment each
            // side uses.
            compList = m_apiManager.GetAttached3DCompartmentIdStarkeId(section.SectionID.Value, _subStrake.StrakeID.Value);
            ProjectionList = new List<CompartmentInformation>();
            foreach (int compId in compList)
            {
                ProjectionList.Add(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel.CompInfoColl.FirstOrDefault(c => c.CompartmentID.Value == compId));
            }
            if (m_contentList != null && m_contentList.Count() >= 1)
            {
                int count = m_contentList.Count() - 1;
                // Both starting values are replaced in every path below.
                CompartmentType compType = CompartmentType.P1;
                CompartmentType compType1 = CompartmentType.P1;

                // With two or more compartments, the first side uses the first compartment if its
                // content matches the first content, else the second; with one compartment, that
                // compartment serves both sides. Sea water, None or no compartments give NONE. For
                // example, contents [Ballast, TANK] with compartments listed TANK then Ballast
                // give the first side the second compartment's type and the last side the first's.
                if (ProjectionList.Count != 0 && m_contentList[0] != ContentType.SEA_WATER && m_contentList[0] != ContentType.None)
                {
                    compType = ProjectionList.Count > 1 ? (ProjectionList[0].ContentType.Value == m_contentList[0] ? ProjectionList[0].CompartmentType.Value : ProjectionList[1].CompartmentType.Value) : ProjectionList[0].CompartmentType.Value;
                }
                else
                {
                    compType = CompartmentType.NONE;
                }
                if (ProjectionList.Count != 0 && m_contentList[count] != ContentType.SEA_WATER && m_contentList[count] != ContentType.None)
                {
                    compType1 = ProjectionList.Count > 1 ? (ProjectionList[1].ContentType.Value == m_contentList[count] ? ProjectionList[1].CompartmentType.Value : ProjectionList[0].CompartmentType.Value) : ProjectionList[0].CompartmentType.Value;
                }
                else
                {
                    compType1 = CompartmentType.NONE;
                }
                // With a single content, count is 0, so both sides use the same content and differ
                // only if their compartment types differ.
                tc1 = CorrosionAdditionFormula.CorrosionAdditionCalculation(m_shipType, m_contentList[0], m_structMember, _subStrake.StrakeRegion.Value, m_classType, m_ruleLength, m_continousWoodenceiling, compType);
                tc2 = CorrosionAdditionFormula.CorrosionAdditionCalculation(m_shipType, m_contentList[count], m_structMember, _subStrake.StrakeRegion.Value, m_classType, m_ruleLength, m_continousWoodenceiling, compType1);
            }
            else
            {
                // Both sides stay 0 here, and All below returns true for an empty list, so the
                // total becomes max(1.5, 0.5) = 1.5.
                tc1 = tc2 = 0;
                CsrsFrameworkHelper.Log("Strake Not assigned with content " + _currentStrake, EnumCategory.Development, EnumPriority.Medium);
            }
            // When both pairs are present, the second check runs later and leaves 0.5.
            if (m_contentList.Contains(ContentType.TANK) && m_contentList.Contains(ContentType.TIGHT_TOW_COMPARTMENT))
            {
                Content1Factor = 0.7;
            }
            if (m_contentList.Contains(ContentType.TANK) && m_contentList.Contains(ContentType.MACHINERY_SPACES))
            {
                Content1Factor = 0.5;
            }

            // All-Ballast contents use a floor of 1.5 and no factor; any other mix adds the factor
            // and has a floor of 2. For example, tc1 = tc2 = 0.5 gives 1.5 for Ballast but 2
            // otherwise, and tc1 = 1.0, tc2 = 1.5 with TANK and TIGHT_TOW_COMPARTMENT gives 1.0 +
            // 1.5 + 0.7 + 0.5 = 3.7.
            if (m_contentList.All(p => p == ContentType.Ballast))
            {
                m_subStrakeCorrosion.Add(tc = Math.Max(1.5, (double)(tc1 + tc2) + 0.5));
            }
            else
            {

                m_subStrakeCorrosion.Add(tc = Math.Max((double)(tc1 + tc2 + Content1Factor) + 0.5, 2));
            }

            // Stiffeners come from the section's list, but only those the manager reports as
            // attached to this strake are processed.
            m_inputStiffenerList = section.StiffenersList;
            m_currentStiffenerIdList = m_apiManager.GetAttachedStiffnerIdsByStrakeId(m_sectionId, _subStrake.StrakeID.Value);
            foreach (int _currentStiffenerID in m_currentStiffenerIdList)
            {
                try
                {
                    m_stiffProperty = m_inputStiffenerList.Find(p => p.StiffenerID.Value == _currentStiffenerID);
                    if (m_stiffProperty != null)
                    {
                        // The member type is written on every visit, so a stiffener shared by
                        // several strakes ends with the last one's type, while its output entry
                        // keeps the type from the first visit.
                        m_stiffProperty.MemberType.SetValue(_subStrake.MemberType.Value.Value);//Strake type is assigned to Stiffener Type
                        m_currentStiffOutputModel = m_lsOutputModel.LSStiffeners.SingleOrDefault(p => p.StiffenerID.Value == _currentStiffenerID);
                        // Only the first strake or sub-strake that reaches a stiffener in this run
                        // computes its result; later visits skip it because the output entry
                        // already exists.
                        if (m_currentStiffOutputModel == null)
                        {
                            net_thickness_Contribution = 0;
                            currentCompartmentID = m_apiManager.GetAttached3DCompartmentIdByStiffenerId(m_sectionId, _currentStiffenerID);
                            Projection Projection = null;
                            // A stiffener with no compartment of its own (ID zero or less) falls
                            // back to the strake's first compartment. Otherwise, or when the
                            // strake has no compartments, it is looked up by ID, and no match
                            // gives content None and type NONE.
                            if (currentCompartmentID <= 0 && compList.Count > 0)
                            {
                                Projection = ProjectionList[0];
                            }
                            else
                            {
                                Projection = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel.CompInfoColl.FirstOrDefault(c => c.CompartmentID.Value == currentCompartmentID);
                            }
                            m_currentStiffContent = (Projection != null) ? Projection.ContentType.Value : ContentType.None;
                            m_compType = (Projection != null) ? Projection.CompartmentType.Value : CompartmentType.NONE;
                            // Fresh water uses a fixed 0.7 in place of the formula.
                            if (m_currentStiffContent == ContentType.FreshWater)
                                stiff_contribution = 0.7;
                            else
                                stiff_contribution = CorrosionAdditionFormula.CorrosionAdditionCalculation(m_shipType, m_currentStiffContent, m_structMember, _subStrake.StrakeRegion.Value, m_classType, m_ruleLength, m_continousWoodenceiling, m_compType);

                            // A stiffener in a TANK compartment, on a strake whose contents
                            // include MACHINERY_SPACES or TIGHT_TOW_COMPARTMENT, adds 0.3 to the
                            // side value before doubling. A side value of 1.0 gives 2.5 normally
                            // and 3.1 in that case.
                            if (m_currentStiffContent == ContentType.TANK && (m_contentList.Contains(ContentType.MACHINERY_SPACES) || m_contentList.Contains(ContentType.TIGHT_TOW_COMPARTMENT)))
                            {
                                net_thickness_Contribution = (double)(2 * (stiff_contribution + 0.3)) + 0.5;
                            }
                            else
                            {
                                net_thickness_Contribution = (double)(2 * stiff_contribution) + 0.5;
                            }
                            // The same total goes to the new output entry and to the input
                            // stiffener, and TC1 on the stiffener keeps the single side value.
                            m_currentStiffOutputModel = new LSStiffener();
                            m_currentStiffOutputModel.StiffenerID.SetValue(_currentStiffenerID);
                            m_currentStiffOutputModel.CorrosionAddition.SetValue(net_thickness_Contribution);
                            m_currentStiffOutputModel.MemberType.SetValue(m_stiffProperty.MemberType.Value);
                            m_lsOutputModel.LSStiffeners.Add(m_currentStiffOutputModel);
                            m_stiffProperty.CorrosionAddition.SetValue(net_thickness_Contribution);
                            m_stiffProperty.TC1.SetValue(stiff_contribution);
                            CsrsFrameworkHelper.Log(string.Format("Siffener ID: {0} ( Attached strake {1}) {2}\n", m_currentStiffOutputModel.StiffenerID.Value, _currentStrake, m_currentStiffOutputModel.CorrosionAddition.Value), EnumCategory.CSRS, EnumPriority.Low);
                        }
                    }
                    else
                    {
                        CsrsFrameworkHelper.Log(string.Format("Corrosion - Stiffener Property is null for Stiffnere ID: {0} \n Strake: {1} \n ", _currentStiffenerID, _currentStrake), EnumCategory.Development, EnumPriority.Medium);
                    }
                }
                catch (Exception ex)
                {
                    // Each stiffener has its own try, so a failure is logged and the rest still
                    // run. A failure after the output entry was added leaves that entry in place.
                    CsrsFrameworkHelper.Log("Corrosion calculation error", ex, EnumCategory.Development, EnumPriority.Medium);
                }
            }

        }

        #endregion

        #region Private Data Members

        /// <summary>
        /// enum declared for Struct Member outlined in the rules
        /// </summary>
        private StrakeTypes m_structMember = new StrakeTypes();
        /// <summary>
        /// Class declared for API Manager
        /// </summary>
        private IDataQueryAPI m_apiManager;
        /// <summary>
        /// ContentType declared
        /// </summary>
        private ContentType m_currentStiffContent;
        /// <summary>
        ///  StiffenerProperty declared
        /// </summary>
        private StiffenerProperty m_stiffProperty = null;
        /// <summary>
        /// Local Scantling Result
        /// </summary>
        private LocalScantlingResultsModel m_lsOutputModel = null;
        /// <summary>
        /// LSStiffener declared
        /// </summary>
        private LSStiffener m_currentStiffOutputModel = null;
        /// <summary>
        /// PrincipleParticularsModel declared
        /// </summary>
        private PrincipleParticularsModel m_ppModel = null;
        /// <summary>
        /// ClassType declared
        /// </summary>
        private EnumClassNotation m_classType;
        /// <summary>
        /// ShipType declared
        /// </summary>
        private ShipType m_shipType;
        /// <summary>
        /// LSStrake declared
        /// </summary>
        private LSStrake m_strakeOutput = null;
        /// <summary>
        /// ContentType List declared
        /// </summary>
        private List<ContentType> m_contentList;
        /// <summary>
        /// ContentType List declared
        /// </summary>
        private List<ContentType> m_finalContentList;
        /// <summary>
        /// Strake List declared
        /// </summary>
        private List<StrakeModel> m_inputStrakeList = null;
        /// <summary>
        /// List of doubles
        /// </summary>
        private List<double> m_subStrakeCorrosion;
        /// <summary>
        /// Stiffener Property List declared
        /// </summary>
        private List<StiffenerProperty> m_inputStiffenerList = null;
        /// <summary>
        /// List of integers
        /// </summary>
        private List<int> m_currentStiffenerIdList = null;
        /// <summary>
        /// Gets or sets Section ID
        /// </summary>
        private int m_sectionId;
        /// <summary>
        /// Rule Length
        /// </summary>
        private double m_ruleLength;
        /// <summary>
        /// Compartment Type
        /// </summary>
        private CompartmentType m_compType;
        /// <summary>
        /// Secures if the wooden chieling is continous from bow to stern
        /// </summary>
        private bool m_continousWoodenceiling;
        /// <summary>
        /// Section Mode
        /// </summary>
        private SectionModel m_sectionModel;

        #endregion
    }
}
