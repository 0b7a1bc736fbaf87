using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Common.Validation;
using Csrs.DataModelModule;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.Base;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This class object is created when RE module is loaded. It is singleton
    /// This is the  single point of contact between RE Module and external world
    /// This class handles all the requests to and from RE module
    /// </summary>
    public partial class RuleManager : IRuleManager, IRuleAssesmentManager
    {
        /// <summary>
        /// RuleManager constructor. 
        /// </summary>
        public RuleManager()
        {
            // These three are created up front so the properties are never null, even before any
            // rule set is loaded.
            this.BasicDataInfo = new BasicData(); // make sure that these classes are initialized in any case
            this.LoadsInfo = new Loads();         // already even if no any rule set loaded
            this.ModellingInfo = new Modelling(); // in the meantime
        }

        public BasicData BasicDataInfo { get; set; }

        public Loads LoadsInfo { get; set; }

        public Modelling ModellingInfo { get; set; }

        public void RegisterRuleVersion()
        {
            #region Register the rule version
            // Each calculation type is registered under a rule version name. Callers resolve by
            // that name, for example through IRuleVersion.ToString().
            ContainerConfiguration.Container.RegisterType<CorrosionAddition>(EnumRuleVersions.BV_Common.ToString());

            ContainerConfiguration.Container.RegisterType<Acceleration>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<PlateLocalScantling>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<StiffenerLocalScantling>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<BendingMomentInfo>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<ShearForce>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<Sloshingpressure>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<ExternalPressure>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<LoadSetApplicability>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<Pressure>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<LoadCombinationFactor>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<HullGirderLoads>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<InternalPressure>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<MaterialGradeProcedure>(EnumRuleVersions.BV_Common.ToString());
            // Registering the same type under the same name again replaces the earlier mapping
            // with an identical one.
            ContainerConfiguration.Container.RegisterType<BendingMomentInfo>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<Force>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<SectionProcedure>(EnumRuleVersions.BV_Common.ToString());
            
            // These two types are registered only under their own version names. Resolving them
            // under BV_Common finds no named mapping.
            ContainerConfiguration.Container.RegisterType<TrippingBracketProcedure>(EnumRuleVersions.BV_2016.ToString());
            ContainerConfiguration.Container.RegisterType<HullGirderUltimateStrength>(EnumRuleVersions.BV_2017_01.ToString());

            ContainerConfiguration.Container.RegisterType<PrincipalParticular>(EnumRuleVersions.BV_Common.ToString());

            // Under BV_2017_01 the base types map to their April2013 subclasses. Resolving a base
            // type with that version name returns the subclass.
            ContainerConfiguration.Container.RegisterType<BendingMomentInfo, BendingMomentInfo_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<StiffenerLocalScantling, StiffenerLocalScantling_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<HullGirderLoads, HullGirderLoads_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<InternalPressure, InternalPressure_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<Force, Force_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<Acceleration, Acceleration_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<ExternalPressure, ExternalPressure_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<InternalPressure, InternalPressure_April2013>(EnumRuleVersions.BV_2017_01.ToString());

            ContainerConfiguration.Container.RegisterType<PrincipalParticular, PrincipalParticular_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            #endregion
        }

        /// <summary>
        /// Local scantling assessment of the given sections
        /// </summary>
        /// <param name="sectionList"></param>
        public void Process(List<SectionModel> sectionList)
        {
            Stopwatch totalExecTime = new Stopwatch();

            try
            {
                // Read-only mode and event raising are switched on together for the run. The
                // finally block always switches both off, even when an exception escapes.
                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;

                CsrsFrameworkHelper.Log("Assessmet calculation started", EnumCategory.Other, EnumPriority.Normal);

                // One calculator instance is shared by every section in the list.
                ADataModelRuleCalculator ruleCalculator = GetDataModelRuleCalculator();
                foreach (SectionModel section in sectionList)
                {
                    try
                    {
                        // Restart resets the stopwatch per section, so each logged time covers one
                        // section only.
                        totalExecTime.Restart();

                        // Clear only the Regular assessment check validation msgs.
                        // Not the composite related & remove fixity related validation msgs.
                        if (Global.Instance.TheValidationMsgDictionary.Count != 0)
                        {
                            // Clearing runs only when every message has a non-empty FormKey. This
                            // keeps the StartsWith call below from meeting a null key. If any
                            // message lacks a key, nothing is cleared for this section.
                            if (!Global.Instance.TheValidationMsgDictionary.Any(a => string.IsNullOrEmpty(a.FormKey)))
                            {
                                // Clear only the Electronic checks related messages
                                IEnumerable<CsrsValidationError> electronicChecksMsgs = Global.Instance.TheValidationMsgDictionary.Where(a => a.FormKey.StartsWith(section.n_id.ToString() + "RE"));
                                if (electronicChecksMsgs != null)
                                {                                
                                    // Of those, only the plate, stiffener and EPP local scantling
                                    // messages are removed. Other electronic check messages stay.
                                    IEnumerable<CsrsValidationError> finalList = electronicChecksMsgs.Where(searchitem => searchitem.Rule.Equals(typeof(LocalScantlingPlate).Name)
                                    || searchitem.Rule.Equals(typeof(LocalScantlingStiffener).Name)
                                    || searchitem.Rule.Equals(typeof(LocalScantlingEPP).Name));

                                    GlobalValidation.ClearValidationMessages(finalList);
                                }
                            }
                        }

                        // Execute the assessment
                        Console.WriteLine(section.n_id);
                        // Corrosion additions are computed before the section visit, so the
                        // scantling calculator works on the current corrosion values.
                        this.ProcessCorrosionAddition(section);
                        section.Accept(ruleCalculator);

                        totalExecTime.Stop();

                        CsrsFrameworkHelper.Log(string.Format("For Section {0}, Local scantling assessment execution time - {1}", section.n_id.ToString(), totalExecTime.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                    }
                    catch (Exception e)
                    {
                        CsrsFrameworkHelper.Log(string.Format("For Section {0}, Local scantling assessment calculation failed", section.n_id.ToString()), e, EnumCategory.Exception, EnumPriority.Normal);
                    }
                }
                CsrsFrameworkHelper.Log("Assessmet calculation Ended", EnumCategory.Other, EnumPriority.Normal);
            }
            catch (Exception ee)
            {
                CsrsFrameworkHelper.Log("Local scantling assessment, Exception ", ee, EnumCategory.Exception, EnumPriority.Normal);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        /// <param name="section"></param>
        public void Process(SectionModel section)
        {
            ADataModelRuleCalculator ruleCalculator = GetDataModelRuleCalculator();
            
            this.ProcessCorrosionAddition(section);
            // start the assessment for current section
            section.Accept(ruleCalculator);
        }

        /// <param name="strakes"></param>
        /// <param name="sectionModel"></param>
        public void Process(List<StrakeModel> strakes, SectionModel sectionModel)
        {
            // The calculator is built once for the given section and reused for every strake. An
            // empty list visits nothing.
            ADataModelRuleCalculator ruleCalculator = GetDataModelRuleCalculator(sectionModel);
            foreach (StrakeModel Strake in strakes)
                Strake.Accept(ruleCalculator);
        }

        /// <param name="strakeID"></param>
        /// <param name="sectionID"></param>
        public void Process(List<int> strakeID, int sectionID)
        {
            // The section is looked up once for all strake ids.
            SectionModel sectionModel = GetSectionModel(sectionID);

            foreach (int id in strakeID)
            {
                // An id not found in the section yields null. Visiting null then throws inside
                // Process, where it is logged, and the remaining ids still run.
                StrakeModel strake= sectionModel.LStrakeModel.FirstOrDefault(a => a.n_id == id);
                this.Process(strake, sectionModel);
            }
        }

        /// <summary>
        /// Assessment single plate
        /// </summary>
        /// <param name="strake"></param>
        public void Process(StrakeModel strake, SectionModel sectionModel)
        {
            try
            {
                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                ADataModelRuleCalculator ruleCalculator = GetDataModelRuleCalculator(sectionModel);
                strake.Accept(ruleCalculator);
            }
            catch (Exception exx)
            {
                CsrsFrameworkHelper.Log("detail tree exception", exx, EnumCategory.Exception, EnumPriority.Normal);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        public void Process(List<EPPModel> eppList, SectionModel sectionModel)
        {
        }

        public void Process(EPPModel epp, SectionModel sectionModel)
        {
        }
        
        /// <summary>
        /// Assessment of all secondary stiffener in current Section Model
        /// </summary>
        /// <param name="sectionModel"></param>
        public void Process(List<StiffenerProperty> stiffenerList, SectionModel sectionModel)
        {
            // An empty list returns without building a calculator.
            if(stiffenerList.Count > 0)
            {
                ADataModelRuleCalculator ruleCalculator = GetStiffenerRuleCalculator(sectionModel);
                for (int i = 0; i < stiffenerList.Count; i++)
                {
                    stiffenerList[i].Accept(ruleCalculator);
                }
            }
        }

        /// <summary>
        /// Assessment single stiffener
        /// </summary>
        /// <param name="stiffener"></param>
        public void Process(StiffenerProperty stiffener, SectionModel sectionModel)
        {
            try
            {
                // A null stiffener does nothing, but the finally block still resets both flags to
                // false.
                if (stiffener != null)
                {
                    CsrsFrameworkHelper.IsReadOnly = true;
                    CsrsFrameworkHelper.EventRaiseEnabled = true;
                    ADataModelRuleCalculator ruleCalculator = GetStiffenerRuleCalculator(sectionModel);
                    stiffener.Accept(ruleCalculator);
                }
            }
            catch (Exception exx)
            {
                CsrsFrameworkHelper.Log("stiffener detail tree exception", exx, EnumCategory.Exception, EnumPriority.Normal);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }
        

        public void ProcessSectionForBendingAssessment(SectionModel section)
        {
            // Nodes, corrosion additions, materials and EPP geometry are prepared before the
            // bending assessment visits the results model.
            this.PreAssessmentCalculations(section.n_id);

            try
            {
                Stopwatch bendingScantlingExecTime = new Stopwatch();
                bendingScantlingExecTime.Start();

                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                CsrsFrameworkHelper.Log("\r\n\r\nHullGirder Bending Assessment calculation started", EnumCategory.Other, EnumPriority.Normal);
                
                ADataModelRuleCalculator ruleCalculator = GetHullGirderRuleCalculator(section);
                HullGirderResultsModel hullGirderResults = GetHullGirderResultsModel();
                // The bending assessment visits the shared hull girder results model, not the
                // section itself. The calculator carries the section.
                hullGirderResults.BendingAssessment.Accept(ruleCalculator);

                bendingScantlingExecTime.Stop();

                CsrsFrameworkHelper.Log(string.Format("For Section {0}, Hull Girder assessment execution time - {1}", section.n_id.ToString(), bendingScantlingExecTime.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                CsrsFrameworkHelper.Log("\r\n\r\nHullGirder Bending Assessment calculation ended", EnumCategory.Other, EnumPriority.Normal);
            }
            catch (Exception e)
            {
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Hull Girder Assessment Calculation Failed", section.n_id.ToString()), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        public void ProcessCorrosionAddition(SectionModel section)
        {
            try
            {
                Stopwatch corrosionAdditionCalcExecTime = new Stopwatch();
                corrosionAdditionCalcExecTime.Start();

                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                CsrsFrameworkHelper.Log("\r\n\r\nCorrosion Addition Calculation started", EnumCategory.Other, EnumPriority.Normal);
                
                ADataModelRuleCalculator ruleCalculator = GetCorrosionAdditionCalculator();
                // Visit is called directly on the section instead of going through Accept.
                ruleCalculator.Visit(section);
                
                CsrsFrameworkHelper.Log("\r\n\r\nCorrosion Addition Calculation ended", EnumCategory.Other, EnumPriority.Normal);

                corrosionAdditionCalcExecTime.Stop();

                CsrsFrameworkHelper.Log(string.Format("For Section {0}, Corrosion calculation execution time - {1}", section.n_id.ToString(), corrosionAdditionCalcExecTime.Elapsed), EnumCategory.Performance, EnumPriority.Low);
            }
            catch (Exception e)
            {
                // The label written to the log is the section id prefixed with "Longitudinal
                // Assessment - ".
                string name = "Longitudinal Assessment - " + section.n_id.ToString();
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Corrosion Addition Calculation Failed",name), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }
        
        public void ProcessShearFlow(SectionModel section)
        {
            try
            {
                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                ShearFlowCalculator shearflowCalc = GetShearFlowCalculatorTemp(section);
                // With intermediate calculation on, each EPP is calculated one by one before a
                // single assessment. Otherwise the section is visited as a whole.
                if (Composite.IntermediateCalc)
                {
                    // An empty EPP list still reaches DoAssessment.
                    List<EPPModel> eppList = section.LEPPModel;
                    foreach (EPPModel epp in eppList)
                    {
                        shearflowCalc.DoCalculation(epp);
                    }
                    shearflowCalc.DoAssessment();
                }
                else
                {
                    CsrsFrameworkHelper.Log("\r\n\r\n HullGirder Shear Assessment started", EnumCategory.Other, EnumPriority.Normal);
                    section.Accept(shearflowCalc);
                    CsrsFrameworkHelper.Log("\r\n\r\n HullGirder Shear Assessment ended", EnumCategory.Other, EnumPriority.Normal);
                }
            }
            catch (Exception e)
            {
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Hull Girder Shear Assessment Failed", section.n_id.ToString()), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        /// <param name="section"></param>
        public void ProcessHGUlimate(SectionModel section)
        {
            try
            {
                Stopwatch ultimateAssessmentExecTime = new Stopwatch();
                ultimateAssessmentExecTime.Start();

                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                CsrsFrameworkHelper.Log("\r\n\r\nHullGirder Ultimate Assessment started", EnumCategory.Other, EnumPriority.Normal);
                
                ADataModelRuleCalculator ruleCalculator = GetHullGirderUltimateCalculator();
                section.Accept(ruleCalculator);
                
                ultimateAssessmentExecTime.Stop();

                CsrsFrameworkHelper.Log("\r\n\r\nHullGirder Ultimate Assessment ended", EnumCategory.Other, EnumPriority.Normal);
            }
            catch (Exception e)
            {
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Hull Girder Ultimate Assessment Failed", section.n_id.ToString()), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        void DoLog(int sectionID)
        {
            try
            {
                SectionModel section = null;
                section = GetSectionById(sectionID);

                foreach (EPPModel epp in section.LEPPModel)
                {
                    CsrsFrameworkHelper.Log(string.Format("EppId:{0}, EPPFrameSystem:{1}, StartY:{2}, StartZ:{3}, EndY:{4}, EndZ:{5}",
                        epp.s_label,
                        epp.s_EPPFrameSystem,
                        epp.EPPStartPointYInM.n_Value,
                        epp.EPPStartPointZInM.n_Value,
                        epp.EPPEndPointYInM.n_Value,
                        epp.EPPEndPointZInM.n_Value), EnumCategory.Other, EnumPriority.Extreme);

                    CsrsFrameworkHelper.Log(string.Format("EPPLength(m):{0}, EPPBreadth(mm): {1} ",
                   epp.EPPLength.n_Value, epp.EPPBreadth.n_Value), EnumCategory.Other, EnumPriority.Extreme);
                }


                //Section Model Properties Log
                CsrsFrameworkHelper.Log("\r\n\r\n Sectional Properties Logging started",EnumCategory.Other,EnumPriority.Normal);
                // Sectional properties are logged only when both the gross and the net sets exist.
                if (section.GrossProperties != null && section.NetProperties != null)
                {
                    CsrsFrameworkHelper.Log(string.Format("\r\n\r\nSectional Properties Gross Values \r\nArea:{0},\r\nNeutral axis Z:{1},\r\nNeutral axis Y:{2},\r\nMoment Of Inertia about Y axis:{3},\r\nMoment Of Inertia about Z axis:{4},\r\nMoment Of Inertia about YZ axis:{5},\r\nScetion Modulus for Top:{6},\r\nSection Modulus for Bottom:{7},\r\nSection Modulus about Y axis:{8}\r\n\r\n",
                            section.GrossProperties.m_Area,
                            section.GrossProperties.m_NAz,
                            section.GrossProperties.m_NAy,
                            section.GrossProperties.m_Iyy,
                            section.GrossProperties.m_Izz,
                            section.GrossProperties.m_Iyz,
                            section.GrossProperties.m_SMtop,
                            section.GrossProperties.m_SMbot,
                            section.GrossProperties.m_SMyy), EnumCategory.Other, EnumPriority.Normal);

                    CsrsFrameworkHelper.Log(string.Format("\r\n\r\nSectional Properties Net Values \r\nArea:{0},\r\nNeutral axis Z:{1},\r\nNeutral axis Y:{2},\r\nMoment Of Inertia about Y axis:{3},\r\nMoment Of Inertia about Z axis:{4},\r\nMoment Of Inertia about YZ axis:{5},\r\nScetion Modulus for Top:{6},\r\nSection Modulus for Bottom:{7},\r\nSection Modulus about Y axis:{8}\r\n\r\n",
                           section.NetProperties.m_Area,
                           section.NetProperties.m_NAz,
                           section.NetProperties.m_NAy,
                           section.NetProperties.m_Iyy,
                           section.NetProperties.m_Izz,
                           section.NetProperties.m_Iyz,
                           section.NetProperties.m_SMtop,
                           section.NetProperties.m_SMbot,
                           section.NetProperties.m_SMyy), EnumCategory.Other, EnumPriority.Normal);

                }
                CsrsFrameworkHelper.Log("\r\n\r\n Sectional Properties Logging Ended", EnumCategory.Other, EnumPriority.Normal);

                CsrsFrameworkHelper.Log(string.Format("\r\n\r\n Corossion Addition Logging started for section:{0}", section.n_id), EnumCategory.Other, EnumPriority.Normal);
                LocalScantlingResultsModel lsSection = GetLocalScantlingResultsModel();
                if (lsSection != null)
                {
                    if (lsSection.LsStrakeItems != null)
                    {
                        foreach (LSStrake _lsStrake in lsSection.LsStrakeItems)
                        {
                            // A strake id with no matching strake makes FirstOrDefault return
                            // null. Reading s_name then throws, which ends the logging through the
                            // outer catch.
                            CsrsFrameworkHelper.Log(string.Format("StrakeId:{0}, Strake Name:{1}, Corrosion Value:{2}", _lsStrake.n_StrakeID, section.LStrakeModel.FirstOrDefault(searchItem => searchItem.n_id == _lsStrake.n_StrakeID).s_name, _lsStrake.n_CorrAddition), EnumCategory.Other, EnumPriority.Normal);
                        }
                    }
                    if (lsSection.LsStiffenerItems != null)
                    {
                        StiffenerProperty stiffener = null;
                        foreach (LSStiffener _lsStiffener in lsSection.LsStiffenerItems)
                        {
                            // The value -1 marks a stiffener id not found in the section, so it is
                            // still logged with placeholder coordinates.
                            double y = -1; double z = -1;
                            stiffener = section.LStiffenerProperty.FirstOrDefault(searchItem => searchItem.n_id == _lsStiffener.n_StiffenerID);
                            if (stiffener != null)
                            {
                                y = stiffener.n_YposInMM;
                                z = stiffener.n_ZposInMM;
                            }
                            CsrsFrameworkHelper.Log(string.Format("StiffenerId:{0}, StiffenerY:{1}, StiffenerZ:{2}, Corrosion Value:{3}",
                                _lsStiffener.n_StiffenerID, y, z, _lsStiffener.n_CorrAddition), EnumCategory.Other, EnumPriority.Normal);
                        }
                    }
                }
                CsrsFrameworkHelper.Log(string.Format("Corossion Addition Logging ended for section:{0}", section.n_id), EnumCategory.Other, EnumPriority.Normal);
            }
            catch (Exception ee)
            {
                CsrsFrameworkHelper.Log(string.Format("For sectionID:{0} Log Failed", sectionID), ee, EnumCategory.Exception, EnumPriority.Low);
            }
        }

        public void LoadCalculations(SectionModel section)
        {
            // The procedure is resolved under the current section's rule version. Only craft ship
            // types load anything.
            SectionProcedure sectionProcedure = ContainerConfiguration.Container.Resolve<SectionProcedure>(GlobalHelper.CurrentSection.IRuleVersion.ToString());
            if (GlobalHelper.CurrentSection.ShipType == ShipType.Craft)
                sectionProcedure.LoadCalcualtionForCraft(section);
        }

        public void ProcessMidHoldInformation(out double bh, out double bib, out double hhpl)
        {
            double breadth_port = 0D;
            double breadth_stb = 0D;

            // All three outputs start at 0. They stay 0 when no section is flagged as assessed, or
            // when no strake of the needed type exists.
            bh = 0D; hhpl = 0D; bib = 0D;

            SectionModel section = null;
            IDataQueryAPI api = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // Only the first section with IsAssessedSection set is used. Any other flagged
            // sections are ignored.
            section = Global.Instance.LSectionModel.FirstOrDefault(a => a.IsAssessedSection);
            List<StrakeModel> midholdStrakes = null;
            if (section != null)
            {
                double deckZPosInM = api.GetDeckZPositionInM(section.n_id);

                // The second argument 0 is passed as it stands. The result chooses between
                // deck-based breadths and the centreline girder breadth.
                if(api.IsApplicable(section.n_id, 0))
                {
                    // Find Breadth
                    midholdStrakes = null;
                    midholdStrakes = section.LStrakeModel.Where(a => a.n_StrakeType == StrakeTypes.Deck_Stb).ToList();
                    if (midholdStrakes != null && midholdStrakes.Count > 0)
                    {
                        // OrderBy applied twice is a stable re-sort, so the end Z becomes the
                        // primary key and the start Z only breaks ties. The starboard deck strake
                        // picked is the one with the lowest end Z.
                        StrakeModel tempStrake = midholdStrakes.OrderBy(a => a.n_DefaultZPosition).OrderBy(a => a.n_DefaultZEndPosition).FirstOrDefault();
                        if (tempStrake != null)
                        {
                            breadth_stb = Math.Max(tempStrake.n_DefaultYPosition, tempStrake.n_DefaultYEndPosition);
                        }
                    }

                    midholdStrakes = null;
                    midholdStrakes = section.LStrakeModel.Where(a => a.n_StrakeType == StrakeTypes.Deck).ToList();
                    if (midholdStrakes != null && midholdStrakes.Count > 0)
                    {
                        // Same stable double sort as the starboard case, but descending. The deck
                        // strake with the highest end Z wins, with ties broken by the highest
                        // start Z.
                        StrakeModel tempStrake = midholdStrakes.OrderByDescending(a => a.n_DefaultZPosition).OrderByDescending(a => a.n_DefaultZEndPosition).FirstOrDefault();
                        if (tempStrake != null)
                        {
                            breadth_port = Math.Max(tempStrake.n_DefaultYPosition, tempStrake.n_DefaultYEndPosition);
                        }
                    }

                    // Both breadths are in mm and are summed, then converted to metres. For
                    // example, a port breadth of 12000 and a starboard breadth of 11500 give bh =
                    // 23.5.
                    bh = ((breadth_port + breadth_stb) / 1000);
                }
                else
                {
                    // Find the breadth of centreline Girder  
                    midholdStrakes = null;
                    midholdStrakes = section.LStrakeModel.Where(a => a.n_StrakeType == StrakeTypes.CenterlineGirder).ToList();
                    if (midholdStrakes != null && midholdStrakes.Count > 0)
                    {
                        StrakeModel tempStrake = midholdStrakes.FirstOrDefault();
                        if (tempStrake != null)
                        {
                            // The centreline girder's largest Y is doubled to give the full
                            // breadth, then converted from mm to metres. For example, 1500 gives
                            // bh = 3.0.
                            bh = Math.Max(tempStrake.n_DefaultYPosition, tempStrake.n_DefaultYEndPosition) * 2 / 1000;
                        }
                    }
                }

                // Find HHPL for light haul
                midholdStrakes = null;
                midholdStrakes = section.LStrakeModel.Where(a => a.n_StrakeType == StrakeTypes.Deck).ToList();
                if (midholdStrakes != null && midholdStrakes.Count > 0)
                {
                    // This picks the topmost Deck strake, ordered by end Z and then by start Z. It
                    // is the same choice as the port breadth lookup above.
                    StrakeModel lightHaulStrake = midholdStrakes.OrderByDescending(a => a.n_DefaultZPosition).OrderByDescending(a => a.n_DefaultZEndPosition).FirstOrDefault();
                    if (lightHaulStrake != null)
                    {
                        // The strake's highest Z minus the deck Z, divided by 1000. A section with
                        // no Deck strake leaves hhpl at 0.
                        hhpl = ((Math.Max(lightHaulStrake.n_DefaultZPosition, lightHaulStrake.n_DefaultZEndPosition) - deckZPosInM) / 1000.00);
                    }
                }

                // Find BIB
                midholdStrakes = null;
                midholdStrakes = section.LStrakeModel.Where(a => a.n_StrakeType == StrakeTypes.InnerBottom).ToList();
                if (midholdStrakes != null && midholdStrakes.Count > 0)
                {
                    // This picks the Inner_Bottom strake that reaches furthest outboard, ordered
                    // by end Y and then by start Y. Its largest Y is doubled and converted from mm
                    // to metres.
                    StrakeModel tempStrake = midholdStrakes.OrderByDescending(a => a.n_DefaultYPosition).OrderByDescending(a => a.n_DefaultYEndPosition).FirstOrDefault();
                    if (tempStrake != null)
                    {
                        bib = Math.Max(tempStrake.n_DefaultYPosition, tempStrake.n_DefaultYEndPosition) * 2 / 1000;
                    }
                }
            }


        }

        public void PreAssessmentCalculations(int sectionID)
        {
            // The section lookup sits outside the try, so a failure here propagates to the caller.
            SectionModel section = GetSectionById(sectionID);

            try
            {
                IDataQueryAPI modelApi = ContainerConfiguration.Container.Resolve<ModelManager>();
                INonRuleManager nrMgr = ContainerConfiguration.Container.Resolve<INonRuleManager>();
                
                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;

                // Calculate the Nodes.
                FcapNodeCalculator.GetInstance();

                // Corrosion additions are set before nodes are matched and EPP data is filled in.
                this.ProcessCorrosionAddition(section);

                double mLineRY = 0, mLineLY = 0;
                nrMgr.Section2NodesManager.MatchNodes2Section(section.n_id);
                nrMgr.Section2NodesManager.UpdateNodes(section.n_id);
                // Both m-line values start at 0 and are filled by reference. The right value goes
                // to Bi and the left value goes to Bj.
                nrMgr.MProofFactorCalculator.CalculateMLines(ref mLineRY, ref mLineLY, section.n_FrameNumber, section.n_XLocation.n_Value.Value);

                section.Bi.n_Value = mLineRY;
                section.Bj.n_Value = mLineLY;

                Point3D lmidPoint = modelApi.GetHullGirderPMLPosition(section.n_id);
                // Passing false returns the starboard position; the default call returns the port
                // position.
                Point3D rmidPoint = modelApi.GetHullGirderPMLPosition(section.n_id, false);
                if(lmidPoint != null)
                {
                    // Z is converted from mm to metres. A null point leaves the existing neutral
                    // axis value unchanged.
                    section.NeturalAxisLen_PortSide.n_Value = (lmidPoint.Z / 1000.00);                    
                }
                if(rmidPoint != null)
                {
                    section.NeturalAxisLen_StbSide.n_Value = (rmidPoint.Z / 1000.00);
                }

                // Each LCP check has its own try. A failure in one does not skip the other or the
                // strake loop.
                try
                {
                    /*EPP LCP*/
                    GlobalValidation.CheckEppLCP(section.n_id);
                }
                catch (Exception e)
                {
                    CsrsFrameworkHelper.Log(string.Format("EPP LCP calculation failed for Section:{0}", section.n_id), e, EnumCategory.Exception, EnumPriority.Low);
                }


                try
                {
                    /*Stiffener LCP*/
                    GlobalValidation.CheckStiffenerLCP(section.n_id);
                }
                catch (Exception e)
                {
                    CsrsFrameworkHelper.Log(string.Format("Stiffener LCP calculation failed for Section:{0}", section.n_id), e, EnumCategory.Exception, EnumPriority.Low);
                }

                foreach (StrakeModel strake in section.LStrakeModel)
                {
                    try
                    {
                        // Frame web strakes are skipped entirely. They keep their section id,
                        // material grade and EPP list as they were.
                        if (strake.n_StrakeType == StrakeTypes.FrameWeb)
                            continue;
                        strake.n_SectionID = section.n_id;
                        MaterialModel material = GetMaterialById(strake.MaterialID);
                        if (material != null)
                        {
                            strake.s_MaterialGrade = material.s_MaterialGrade.n_Value;
                        }
                        else
                        {
                            // A missing material leaves an empty grade and is logged, and the
                            // strake is still processed.
                            strake.s_MaterialGrade = string.Empty;
                            CsrsFrameworkHelper.Log(string.Format("Material does not exist for Section:{0},StrakeID:{1},StrakeName:{2}", section.n_id, strake.n_id, strake.s_name), EnumCategory.Exception, EnumPriority.Low);
                        }

                        // The list is reset first, so a strake with no EPP index entry ends with
                        // an empty list rather than a stale one.
                        strake.EPPModelList = new List<EPPModel>();
                        if (section.EPPIndexToProps.ContainsKey(strake.n_id))
                        {
                            // get list of index, then get epp objects
                            List<int> eppList = section.EPPIndexToProps[strake.n_id];
                            // The EPPs are kept in the order of LEPPModel, not the order of the
                            // index list.
                            List<EPPModel> modelList = section.LEPPModel.Where(p => eppList.Contains(p.n_id)).ToList();
                            strake.EPPModelList = modelList;
                        }

                        // Lateral support is read once per strake and copied to every EPP on it.
                        bool isLaterallySupported = modelApi.GetIsLaterallySupported(section.n_id, strake.n_id);
                        foreach (EPPModel epp in strake.EPPModelList)
                        {
                            // Failures are caught per EPP and per strake, so one bad item does not
                            // stop the rest of the section.
                            try
                            {
                                epp.IsLateralySupported.n_Value = isLaterallySupported;
                                epp.n_SectionID = section.n_id;
                                // The strake type is cast to nullable and unwrapped to fit the
                                // EPP's StrakeType value.
                                epp.StrakeType.n_Value = ((StrakeTypes?)strake.n_StrakeType).Value;
                                epp.Ctf.n_Value = Convert.ToDouble(epp.EPPBreadth.n_Value);
                                epp.LCP.n_Value = strake.LCP;
                                epp.MaterialID.n_Value = strake.MaterialID;
                                // The EPP unique id is set equal to its own id.
                                epp.n_EPPUID = epp.n_id;

                                Point3D eppGeometryPoint = modelApi.GetEppGeometryPoint(section.n_id, epp.n_id);

                                double x = 0, y = 0, z = 0;
                                if (eppGeometryPoint != null)
                                {
                                    // The geometry point coordinates are converted to metres
                                    // before being copied into EPPPoint1InM. The point is created
                                    // when it is absent.
                                    eppGeometryPoint.X.GetValueIn("m", ref x);
                                    eppGeometryPoint.Y.GetValueIn("m", ref y);
                                    eppGeometryPoint.Z.GetValueIn("m", ref z);
                                    if (epp.EPPPoint1InM == null)
                                    {
                                        epp.EPPPoint1InM = new Point3D();
                                    }
                                    epp.EPPPoint1InM.X.n_Value = x;
                                    epp.EPPPoint1InM.Y.n_Value = y;
                                    epp.EPPPoint1InM.Z.n_Value = z;
                                }
                                // This line reads eppGeometryPoint even when it is null. In that
                                // case it throws, and the per-EPP catch logs the failure and moves
                                // to the next EPP. X is always 0 here.
                                double[] geometryPoint = new double[] { 0, eppGeometryPoint.Y, eppGeometryPoint.Z };
                                List<double[]> eppPMLAtXs = modelApi.GetEppPMLAtXsInM(section, epp);
                                // The YZ point is taken on the EPP's PML at the section's X, using
                                // the geometry point's Y and Z.
                                epp.EPPPoint1YZInM = modelApi.GetPMLPointAtX(geometryPoint, eppPMLAtXs);
                            }
                            catch (Exception ee)
                            {
                                CsrsFrameworkHelper.Log(string.Format("PreAssessment calculation failed for Section:{0},EppID:{1},EppLabel:{2}", section.n_id, epp.n_id, epp.s_label), ee, EnumCategory.Exception, EnumPriority.Low);
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        CsrsFrameworkHelper.Log(string.Format("PreAssessment calculation failed for Section:{0},StrakeID:{1},StrakeName:{2}", section.n_id, strake.n_id, strake.s_name), ee, EnumCategory.Exception, EnumPriority.Low);
                    }
                }
            }
            catch (Exception ee)
            {
                CsrsFrameworkHelper.Log(string.Format("PreAssessment calculation failed for Section:{0}", sectionID), ee, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }
    }

}
