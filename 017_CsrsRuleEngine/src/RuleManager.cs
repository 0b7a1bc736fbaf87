/*
 * Registers rule calculation classes with the shared Unity container, each under the name of a
 * rule version. It then runs assessments by passing calculator visitors to sections, strakes,
 * stiffeners and hull girder result models, which call their Accept methods. Almost every entry
 * point sets the static CsrsFrameworkHelper.IsReadOnly and EventRaiseEnabled flags to true while
 * it calculates, then sets them back in a finally block. ProcessCorrosionAddition is the
 * exception: it restores the caller's values instead, so other steps can nest it. Corrosion
 * addition runs before the local scantling visit, and PreAssessmentCalculations runs before the
 * bending assessment. Most failures are logged and swallowed for each section, strake or EPP, so
 * one bad item does not stop the rest.
 */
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
            // The rule classes are registered under their rule version names before the facades
            // below resolve them by version; nothing else runs the registration.
            this.RegisterRuleVersion();
            this.BasicDataInfo = new BasicData(); // make sure that these classes are initialized in any case
            this.LoadsInfo = new Loads();         // already even if no any rule set loaded
            this.ModellingInfo = new Modelling(); // in the meantime
        }

        /// <summary>
        /// The constructor sets this to a new instance, but the public setter lets callers replace
        /// it. The same holds for LoadsInfo and ModellingInfo.
        /// </summary>
        public BasicData BasicDataInfo { get; set; }

        public Loads LoadsInfo { get; set; }

        public Modelling ModellingInfo { get; set; }

        /// <summary>
        /// Each call registers a type under the string form of an EnumRuleVersions value. A later
        /// Resolve with a name, such as the one in LoadCalculations using
        /// AppContext.Instance.RuleVersion.ToString(), picks the entry registered under that name.
        /// </summary>
        public void RegisterRuleVersion()
        {
            #region Register the rule version
            // In the one-type form, RegisterType<T>(name) maps T to itself. Under the BV_Common
            // name, resolving any of these types gives the base class.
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
            ContainerConfiguration.Container.RegisterType<BendingMomentInfo>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<Force>(EnumRuleVersions.BV_Common.ToString());
            ContainerConfiguration.Container.RegisterType<SectionProcedure>(EnumRuleVersions.BV_Common.ToString());
            
            // These two classes are registered only under BV_2016 and BV_2017_01 respectively, not
            // under BV_Common.
            ContainerConfiguration.Container.RegisterType<TrippingBracketProcedure>(EnumRuleVersions.BV_2016.ToString());
            ContainerConfiguration.Container.RegisterType<HullGirderUltimateStrength>(EnumRuleVersions.BV_2017_01.ToString());

            // PrincipalParticular gets the base class under BV_Common. Further down, a second
            // entry under BV_2017_01 maps it to the April2013 subclass.
            ContainerConfiguration.Container.RegisterType<PrincipalParticular>(EnumRuleVersions.BV_Common.ToString());
            // The structure a strake calculator (ShearRequirementCalculator) resolves and fills: a strake member.
            ContainerConfiguration.Container.RegisterType<IStructureType, StrakeMemberTypeModel>();

            // In the two-type form, a resolve of the base type under the BV_2017_01 name builds
            // the derived _April2013 class. A resolve of the same base type under BV_Common still
            // builds the base class.
            ContainerConfiguration.Container.RegisterType<BendingMomentInfo, BendingMomentInfo_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<StiffenerLocalScantling, StiffenerLocalScantling_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<HullGirderLoads, HullGirderLoads_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            // InternalPressure_April2013 is not built: it overrides InternalPressure.DynamicDryBulk, whose dry bulk cargo steps rest on obfuscated holders (csproj).
            ContainerConfiguration.Container.RegisterType<Force, Force_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<Acceleration, Acceleration_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            ContainerConfiguration.Container.RegisterType<ExternalPressure, ExternalPressure_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            // InternalPressure_April2013 is not built: it overrides InternalPressure.DynamicDryBulk, whose dry bulk cargo steps rest on obfuscated holders (csproj).

            ContainerConfiguration.Container.RegisterType<PrincipalParticular, PrincipalParticular_April2013>(EnumRuleVersions.BV_2017_01.ToString());
            #endregion
        }

        /// <summary>
        /// Local scantling assessment of the given sections
        /// </summary>
        /// <param name="sectionList"></param>
        public void Process(List<SectionModel> sectionList)
        {
            // One stopwatch serves the whole batch. Restart at the top of each section zeroes it,
            // so each logged time covers only that section.
            Stopwatch totalExecTime = new Stopwatch();

            try
            {
                // The flags stay on for the whole batch. The outer finally turns them off even
                // when an exception escapes the loop.
                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;

                CsrsFrameworkHelper.Log("Assessmet calculation started", EnumCategory.Other, EnumPriority.Normal);

                // A single calculator instance is built once and reused for every section in the
                // list.
                ADataModelRuleCalculator ruleCalculator = GetDataModelRuleCalculator();
                foreach (SectionModel section in sectionList)
                {
                    // Each section has its own try, so a failing section is logged and the loop
                    // goes on to the next one.
                    try
                    {
                        totalExecTime.Restart();

                        // Clear only the Regular assessment check validation msgs.
                        // Not the composite related & remove fixity related validation msgs.
                        if (ValidationManager.ErrorList.Count != 0)
                        {
                            // Removal runs only when every error has a FormKey. If any error has a
                            // null or empty FormKey, nothing is cleared, and the StartsWith call
                            // below is never reached for it.
                            if (!ValidationManager.ErrorList.Any(a => string.IsNullOrEmpty(a.FormKey)))
                            {
                                // Clear only the Electronic checks related messages
                                IEnumerable<CsrsValidationError> electronicChecksMsgs = ValidationManager.ErrorList.Where(a => a.FormKey.StartsWith(section.SectionID.Value.ToString() + "RE"));
                                if (electronicChecksMsgs != null)
                                {                                
                                    // Only errors whose FormKey starts with the section ID
                                    // followed by "RE" and whose Model names one of the three
                                    // result types are removed. For section 12, a FormKey starting
                                    // with "12RE" and Model "LSStrake" is removed. A FormKey
                                    // starting with "1RE", or one with another model name, is
                                    // kept.
                                    IEnumerable<CsrsValidationError> finalList = electronicChecksMsgs.Where(searchitem => searchitem.Model.Equals(typeof(LSStrake).Name)
                                    || searchitem.Model.Equals(typeof(LSStiffener).Name)
                                    || searchitem.Model.Equals(typeof(EPPModel).Name));

                                    // ToList copies the matches first, so the removals are not
                                    // made while the lazy query over ErrorList is still being
                                    // enumerated.
                                    foreach (CsrsValidationError message in finalList.ToList()) ValidationManager.RemoveError(message);
                                }
                            }
                        }

                        // Execute the assessment
                        Console.WriteLine(section.SectionID.Value);
                        // Corrosion addition runs before the section visit. It puts the flags back
                        // to their values from here, so both stay true for the visit.
                        this.ProcessCorrosionAddition(section);
                        section.Accept(ruleCalculator);

                        // If the assessment throws, the catch skips this Stop and the timing log,
                        // and only the failure is logged.
                        totalExecTime.Stop();

                        CsrsFrameworkHelper.Log(string.Format("For Section {0}, Local scantling assessment execution time - {1}", section.SectionID.Value.ToString(), totalExecTime.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                    }
                    catch (Exception e)
                    {
                        CsrsFrameworkHelper.Log(string.Format("For Section {0}, Local scantling assessment calculation failed", section.SectionID.Value.ToString()), e, EnumCategory.Exception, EnumPriority.Normal);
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
                // The flags are set to false rather than restored, so a caller that had them on
                // finds them off afterwards.
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        /// <param name="section"></param>
        public void Process(SectionModel section)
        {
            // This overload neither sets the flags nor catches exceptions. The visit runs with
            // whatever flag values the caller has, and errors from Accept reach the caller.
            ADataModelRuleCalculator ruleCalculator = GetDataModelRuleCalculator();
            
            this.ProcessCorrosionAddition(section);
            // start the assessment for current section
            section.Accept(ruleCalculator);
        }

        /// <param name="strakes"></param>
        /// <param name="sectionModel"></param>
        public void Process(List<StrakeModel> strakes, SectionModel sectionModel)
        {
            // One calculator built for the given section is shared by every strake. With no try
            // here, an exception stops the remaining strakes.
            ADataModelRuleCalculator ruleCalculator = GetDataModelRuleCalculator(sectionModel);
            foreach (StrakeModel Strake in strakes)
                Strake.Accept(ruleCalculator);
        }

        /// <param name="strakeID"></param>
        /// <param name="sectionID"></param>
        public void Process(List<int> strakeID, int sectionID)
        {
            // Each ID is looked up in the section's StrakeList. An unknown ID yields null, and the
            // overload below logs the exception raised by the null Accept, then the loop moves to
            // the next ID.
            SectionModel sectionModel = GetSectionModel(sectionID);

            foreach (int id in strakeID)
            {
                StrakeModel strake= sectionModel.StrakeList.FirstOrDefault(a => a.StrakeID.Value == id);
                this.Process(strake, sectionModel);
            }
        }

        /// <summary>
        /// Assessment single plate
        /// </summary>
        /// <param name="strake"></param>
        public void Process(StrakeModel strake, SectionModel sectionModel)
        {
            // Handles one strake. The calculator is built for the section passed in, and any
            // exception is logged instead of thrown.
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
                // Both flags end false whether the visit succeeded or failed.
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
            // An empty list returns at once, without building a calculator. This overload neither
            // sets the flags nor catches exceptions.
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
                // A null stiffener does nothing, but the finally block still sets both flags to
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
        

        /// <summary>
        /// PreAssessmentCalculations runs before the try. It sets and clears the flags itself, so
        /// this method turns them on again for the bending visit.
        /// </summary>
        public void ProcessSectionForBendingAssessment(SectionModel section)
        {
            this.PreAssessmentCalculations(section.SectionID.Value);

            try
            {
                Stopwatch bendingScantlingExecTime = new Stopwatch();
                bendingScantlingExecTime.Start();

                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                CsrsFrameworkHelper.Log("\r\n\r\nHullGirder Bending Assessment calculation started", EnumCategory.Other, EnumPriority.Normal);
                
                ADataModelRuleCalculator ruleCalculator = GetHullGirderRuleCalculator(section);
                // The node visited is the BendingAssessment of the hull girder results model. The
                // section is used only to build the calculator.
                HullGirderResultsModel hullGirderResults = GetHullGirderResultsModel();
                hullGirderResults.BendingAssessment.Accept(ruleCalculator);

                bendingScantlingExecTime.Stop();

                CsrsFrameworkHelper.Log(string.Format("For Section {0}, Hull Girder assessment execution time - {1}", section.SectionID.Value.ToString(), bendingScantlingExecTime.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                CsrsFrameworkHelper.Log("\r\n\r\nHullGirder Bending Assessment calculation ended", EnumCategory.Other, EnumPriority.Normal);
            }
            catch (Exception e)
            {
                // Only failures inside the try are logged here. An exception from
                // PreAssessmentCalculations' own section lookup happens before the try and reaches
                // the caller.
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Hull Girder Assessment Calculation Failed", section.SectionID.Value.ToString()), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        /// <summary>
        /// The flag values are saved before anything else, so that the finally block can restore
        /// them.
        /// </summary>
        public void ProcessCorrosionAddition(SectionModel section)
        {
            // The flags are set back to what the caller had, so an assessment that nests this call keeps them on.
            bool isReadOnly = CsrsFrameworkHelper.IsReadOnly, eventRaiseEnabled = CsrsFrameworkHelper.EventRaiseEnabled;
            try
            {
                Stopwatch corrosionAdditionCalcExecTime = new Stopwatch();
                corrosionAdditionCalcExecTime.Start();

                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                CsrsFrameworkHelper.Log("\r\n\r\nCorrosion Addition Calculation started", EnumCategory.Other, EnumPriority.Normal);
                
                ADataModelRuleCalculator ruleCalculator = GetCorrosionAdditionCalculator();
                // The calculator's Visit is called directly with the section, not through
                // section.Accept.
                ruleCalculator.Visit(section);
                
                CsrsFrameworkHelper.Log("\r\n\r\nCorrosion Addition Calculation ended", EnumCategory.Other, EnumPriority.Normal);

                corrosionAdditionCalcExecTime.Stop();

                CsrsFrameworkHelper.Log(string.Format("For Section {0}, Corrosion calculation execution time - {1}", section.SectionID.Value.ToString(), corrosionAdditionCalcExecTime.Elapsed), EnumCategory.Performance, EnumPriority.Low);
            }
            catch (Exception e)
            {
                // For section 7, the message reads "For Section:Longitudinal Assessment - 7
                // Corrosion Addition Calculation Failed".
                string name = "Longitudinal Assessment - " + section.SectionID.Value.ToString();
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Corrosion Addition Calculation Failed",name), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = isReadOnly;
                CsrsFrameworkHelper.EventRaiseEnabled = eventRaiseEnabled;
            }
        }
        
        public void ProcessShearFlow(SectionModel section)
        {
            try
            {
                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;
                // When Composite.IntermediateCalc is true, each EPP of the section is calculated
                // one by one, then a single DoAssessment runs. When it is false, the section
                // accepts the calculator as a visitor.
                ShearFlowCalculator shearflowCalc = GetShearFlowCalculatorTemp(section);
                if (Composite.IntermediateCalc)
                {
                    List<EPPModel> eppList = section.EppList;
                    foreach (EPPModel epp in eppList)
                    {
                        shearflowCalc.DoCalculation(epp);
                    }
                    // DoAssessment comes after the loop, so it runs once, after every EPP has been
                    // calculated.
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
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Hull Girder Shear Assessment Failed", section.SectionID.Value.ToString()), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                // The flags are cleared to false on both branches and on failure.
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
                
                // The ultimate strength calculator takes no section argument. The section is
                // passed in only through Accept.
                ADataModelRuleCalculator ruleCalculator = GetHullGirderUltimateCalculator();
                section.Accept(ruleCalculator);
                
                ultimateAssessmentExecTime.Stop();

                CsrsFrameworkHelper.Log("\r\n\r\nHullGirder Ultimate Assessment ended", EnumCategory.Other, EnumPriority.Normal);
            }
            catch (Exception e)
            {
                CsrsFrameworkHelper.Log(string.Format("For Section:{0} Hull Girder Ultimate Assessment Failed", section.SectionID.Value.ToString()), e, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }

        /// <summary>
        /// Writes diagnostic lines for a section in order: EPP geometry and size, then gross and
        /// net sectional properties, then each strake's and stiffener's corrosion addition from the
        /// local scantling results. Any exception ends the logging for that section with a single
        /// failure entry.
        /// </summary>
        void DoLog(int sectionID)
        {
            try
            {
                SectionModel section = null;
                section = GetSectionById(sectionID);

                foreach (EPPModel epp in section.EppList)
                {
                    CsrsFrameworkHelper.Log(string.Format("EppId:{0}, EPPFrameSystem:{1}, StartY:{2}, StartZ:{3}, EndY:{4}, EndZ:{5}",
                        epp.EPPLabel.Value,
                        epp.EPPFrameSystem.Value,
                        epp.StartY.Value,
                        epp.StartZ.Value,
                        epp.EndY.Value,
                        epp.EndZ.Value), EnumCategory.Other, EnumPriority.Extreme);

                    CsrsFrameworkHelper.Log(string.Format("EPPLength(m):{0}, EPPBreadth(mm): {1} ",
                   epp.EPPLength.n_Value, epp.EPPBreadth.n_Value), EnumCategory.Other, EnumPriority.Extreme);
                }


                //Section Model Properties Log
                CsrsFrameworkHelper.Log("\r\n\r\n Sectional Properties Logging started",EnumCategory.Other,EnumPriority.Normal);
                // Sectional properties are logged only when both the gross and net sets are
                // present. If either is null, both blocks are skipped.
                if (section.SectProp_Grs != null && section.SectProp_Net != null)
                {
                    CsrsFrameworkHelper.Log(string.Format("\r\n\r\nSectional Properties Gross Values \r\nArea:{0},\r\nNeutral axis Z:{1},\r\nNeutral axis Y:{2},\r\nMoment Of Inertia about Y axis:{3},\r\nMoment Of Inertia about Z axis:{4},\r\nMoment Of Inertia about YZ axis:{5},\r\nScetion Modulus for Top:{6},\r\nSection Modulus for Bottom:{7},\r\nSection Modulus about Y axis:{8}\r\n\r\n",
                            section.SectProp_Grs.m_Area,
                            section.SectProp_Grs.m_NAz,
                            section.SectProp_Grs.m_NAy,
                            section.SectProp_Grs.m_Iyy,
                            section.SectProp_Grs.m_Izz,
                            section.SectProp_Grs.m_Iyz,
                            section.SectProp_Grs.m_SMtop,
                            section.SectProp_Grs.m_SMbot,
                            section.SectProp_Grs.m_SMyy), EnumCategory.Other, EnumPriority.Normal);

                    CsrsFrameworkHelper.Log(string.Format("\r\n\r\nSectional Properties Net Values \r\nArea:{0},\r\nNeutral axis Z:{1},\r\nNeutral axis Y:{2},\r\nMoment Of Inertia about Y axis:{3},\r\nMoment Of Inertia about Z axis:{4},\r\nMoment Of Inertia about YZ axis:{5},\r\nScetion Modulus for Top:{6},\r\nSection Modulus for Bottom:{7},\r\nSection Modulus about Y axis:{8}\r\n\r\n",
                           section.SectProp_Net.m_Area,
                           section.SectProp_Net.m_NAz,
                           section.SectProp_Net.m_NAy,
                           section.SectProp_Net.m_Iyy,
                           section.SectProp_Net.m_Izz,
                           section.SectProp_Net.m_Iyz,
                           section.SectProp_Net.m_SMtop,
                           section.SectProp_Net.m_SMbot,
                           section.SectProp_Net.m_SMyy), EnumCategory.Other, EnumPriority.Normal);

                }
                CsrsFrameworkHelper.Log("\r\n\r\n Sectional Properties Logging Ended", EnumCategory.Other, EnumPriority.Normal);

                CsrsFrameworkHelper.Log(string.Format("\r\n\r\n Corossion Addition Logging started for section:{0}", section.SectionID.Value), EnumCategory.Other, EnumPriority.Normal);
                LocalScantlingResultsModel lsSection = GetLocalScantlingResultsModel();
                // The results model is checked for null, and so is each of its lists, so a missing
                // part only skips that part of the logging.
                if (lsSection != null)
                {
                    if (lsSection.LSStrakes != null)
                    {
                        foreach (LSStrake _lsStrake in lsSection.LSStrakes)
                        {
                            // The strake name comes from the section's StrakeList. If no strake
                            // matches the ID, the null lookup throws, and the outer catch ends the
                            // whole log for the section.
                            CsrsFrameworkHelper.Log(string.Format("StrakeId:{0}, Strake Name:{1}, Corrosion Value:{2}", _lsStrake.StrakeID.Value, section.StrakeList.FirstOrDefault(searchItem => searchItem.StrakeID.Value == _lsStrake.StrakeID.Value).StrakeName.Value, _lsStrake.CorrosionAddition.Value), EnumCategory.Other, EnumPriority.Normal);
                        }
                    }
                    if (lsSection.LSStiffeners != null)
                    {
                        StiffenerProperty stiffener = null;
                        foreach (LSStiffener _lsStiffener in lsSection.LSStiffeners)
                        {
                            // Minus one marks a stiffener that is not in the section's
                            // StiffenersList. Its coordinates are then logged as -1 instead of
                            // failing.
                            double y = -1; double z = -1;
                            stiffener = section.StiffenersList.FirstOrDefault(searchItem => searchItem.StiffenerID.Value == _lsStiffener.StiffenerID.Value);
                            if (stiffener != null)
                            {
                                y = stiffener.StiffenerY.Value;
                                z = stiffener.StiffenerZ.Value;
                            }
                            CsrsFrameworkHelper.Log(string.Format("StiffenerId:{0}, StiffenerY:{1}, StiffenerZ:{2}, Corrosion Value:{3}",
                                _lsStiffener.StiffenerID.Value, y, z, _lsStiffener.CorrosionAddition.Value), EnumCategory.Other, EnumPriority.Normal);
                        }
                    }
                }
                CsrsFrameworkHelper.Log(string.Format("Corossion Addition Logging ended for section:{0}", section.SectionID.Value), EnumCategory.Other, EnumPriority.Normal);
            }
            catch (Exception ee)
            {
                CsrsFrameworkHelper.Log(string.Format("For sectionID:{0} Log Failed", sectionID), ee, EnumCategory.Exception, EnumPriority.Low);
            }
        }

        public void LoadCalculations(SectionModel section)
        {
            // The procedure is resolved by the current rule version name. Only ship type Craft
            // runs the craft load calculation; for every other ship type the method does nothing
            // after the resolve.
            SectionProcedure sectionProcedure = ContainerConfiguration.Container.Resolve<SectionProcedure>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value == ShipType.Craft)
                sectionProcedure.LoadCalcualtionForCraft(section);
        }

        /// <summary>
        /// Every output starts at zero and stays zero when no section has IsMidShipSection set, or
        /// when the strakes each step needs are absent. Every coordinate-based result is divided by
        /// 1000.
        /// </summary>
        public void ProcessMidHoldInformation(out double bh, out double bib, out double hhpl)
        {
            double breadth_port = 0D;
            double breadth_stb = 0D;

            bh = 0D; hhpl = 0D; bib = 0D;

            SectionModel section = null;
            IDataQueryAPI api = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            section = LongModelinglModel.Instance.SectionList.FirstOrDefault(a => a.IsMidShipSection.Value);
            List<StrakeModel> midholdStrakes = null;
            if (section != null)
            {
                // The deck height is fetched before the branch, because the hhpl step after it
                // uses it on both paths.
                double deckZPosInM = api.GetDeckZPositionInM(section.SectionID.Value);

                // When IsApplicable holds for the section with argument 0, bh is the sum of the
                // port and starboard deck breadths. Otherwise bh is twice the centreline girder's
                // half-breadth.
                if(api.IsApplicable(section.SectionID.Value, 0))
                {
                    // Find Breadth
                    midholdStrakes = null;
                    midholdStrakes = section.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Deck_Stb).ToList();
                    if (midholdStrakes != null && midholdStrakes.Count > 0)
                    {
                        // The second OrderBy re-sorts the whole sequence, so EndZ is the main key
                        // and StartZ only breaks ties. The result is the starboard deck strake
                        // with the lowest EndZ.
                        StrakeModel tempStrake = midholdStrakes.OrderBy(a => a.StartZ.Value).OrderBy(a => a.EndZ.Value).FirstOrDefault();
                        if (tempStrake != null)
                        {
                            breadth_stb = Math.Max(tempStrake.StartY.Value, tempStrake.EndY.Value);
                        }
                    }

                    midholdStrakes = null;
                    midholdStrakes = section.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Deck).ToList();
                    if (midholdStrakes != null && midholdStrakes.Count > 0)
                    {
                        // Sorted the same way in descending order: the Deck strake with the
                        // highest EndZ comes first, with StartZ breaking ties.
                        StrakeModel tempStrake = midholdStrakes.OrderByDescending(a => a.StartZ.Value).OrderByDescending(a => a.EndZ.Value).FirstOrDefault();
                        if (tempStrake != null)
                        {
                            breadth_port = Math.Max(tempStrake.StartY.Value, tempStrake.EndY.Value);
                        }
                    }

                    // For example, a starboard deck strake spanning Y 0 to 4500 and a deck strake
                    // spanning Y 0 to 5000 give bh = (5000 + 4500) / 1000 = 9.5.
                    bh = ((breadth_port + breadth_stb) / 1000);
                }
                else
                {
                    // Find the breadth of centreline Girder  
                    midholdStrakes = null;
                    midholdStrakes = section.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.CenterlineGirder).ToList();
                    if (midholdStrakes != null && midholdStrakes.Count > 0)
                    {
                        StrakeModel tempStrake = midholdStrakes.FirstOrDefault();
                        if (tempStrake != null)
                        {
                            // Only the first centreline girder strake in the list is used. An end
                            // at Y 300 gives bh = 300 × 2 / 1000 = 0.6.
                            bh = Math.Max(tempStrake.StartY.Value, tempStrake.EndY.Value) * 2 / 1000;
                        }
                    }
                }

                // Find HHPL for light haul
                midholdStrakes = null;
                midholdStrakes = section.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Deck).ToList();
                if (midholdStrakes != null && midholdStrakes.Count > 0)
                {
                    // This is the same selection as the port breadth: the deck strake with the
                    // highest EndZ. Its larger end Z, minus the deck position, is divided by 1000.
                    // Z 25000 against a deck position of 20000 gives hhpl = 5.0.
                    StrakeModel lightHaulStrake = midholdStrakes.OrderByDescending(a => a.StartZ.Value).OrderByDescending(a => a.EndZ.Value).FirstOrDefault();
                    if (lightHaulStrake != null)
                    {
                        hhpl = ((Math.Max(lightHaulStrake.StartZ.Value, lightHaulStrake.EndZ.Value) - deckZPosInM) / 1000.00);
                    }
                }

                // Find BIB
                midholdStrakes = null;
                midholdStrakes = section.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.InnerBottom).ToList();
                if (midholdStrakes != null && midholdStrakes.Count > 0)
                {
                    // EndY is the main key here, with StartY breaking ties. An inner bottom strake
                    // reaching Y 8000 gives bib = 8000 × 2 / 1000 = 16.
                    StrakeModel tempStrake = midholdStrakes.OrderByDescending(a => a.StartY.Value).OrderByDescending(a => a.EndY.Value).FirstOrDefault();
                    if (tempStrake != null)
                    {
                        bib = Math.Max(tempStrake.StartY.Value, tempStrake.EndY.Value) * 2 / 1000;
                    }
                }
            }


        }

        /// <summary>
        /// Prepares a section before its assessment. It runs, in order, corrosion addition, node
        /// matching and update, M-line widths, neutral axis heights on each side, the LCP checks,
        /// and then copies strake data onto each strake's EPPs. The section lookup sits before the
        /// try, so its exceptions reach the caller.
        /// </summary>
        public void PreAssessmentCalculations(int sectionID)
        {
            SectionModel section = GetSectionById(sectionID);

            try
            {
                IDataQueryAPI modelApi = ContainerConfiguration.Container.Resolve<ModelManager>();
                INonRuleManager nrMgr = ContainerConfiguration.Container.Resolve<INonRuleManager>();
                
                CsrsFrameworkHelper.IsReadOnly = true;
                CsrsFrameworkHelper.EventRaiseEnabled = true;

                // Calculate the Nodes.
                FcapNodeCalculator.GetInstance();

                // Corrosion addition runs while the flags are already on and leaves them on,
                // because it restores the values it found.
                this.ProcessCorrosionAddition(section);

                // Both M-line values start at zero and are filled through ref. The first goes to
                // Bi and the second to Bj.
                double mLineRY = 0, mLineLY = 0;
                nrMgr.Section2NodesManager.MatchNodes2Section(section.SectionID.Value);
                nrMgr.Section2NodesManager.UpdateNodes(section.SectionID.Value);
                nrMgr.MProofFactorCalculator.CalculateMLines(ref mLineRY, ref mLineLY, section.FrameNo.Value, section.X.Value);

                section.Bi.Value = mLineRY;
                section.Bj.Value = mLineLY;

                // The call without the flag gives the port-side point, which goes to
                // NeturalAxisLen_PortSide; passing false gives the starboard point. A null point
                // leaves that side's value as it was. Otherwise Z is divided by 1000, so Z 12500
                // gives 12.5.
                Point3D lmidPoint = modelApi.GetHullGirderPMLPosition(section.SectionID.Value);
                Point3D rmidPoint = modelApi.GetHullGirderPMLPosition(section.SectionID.Value, false);
                if(lmidPoint != null)
                {
                    section.NeturalAxisLen_PortSide.Value = (lmidPoint.Z.Value / 1000.00);                    
                }
                if(rmidPoint != null)
                {
                    section.NeturalAxisLen_StbSide.Value = (rmidPoint.Z.Value / 1000.00);
                }

                // Each LCP check has its own try, so a failed EPP check is logged and the
                // stiffener check still runs.
                try
                {
                    /*EPP LCP*/
                    GlobalValidation.CheckEppLCP(section.SectionID.Value);
                }
                catch (Exception e)
                {
                    CsrsFrameworkHelper.Log(string.Format("EPP LCP calculation failed for Section:{0}", section.SectionID.Value), e, EnumCategory.Exception, EnumPriority.Low);
                }


                try
                {
                    /*Stiffener LCP*/
                    GlobalValidation.CheckStiffenerLCP(section.SectionID.Value);
                }
                catch (Exception e)
                {
                    CsrsFrameworkHelper.Log(string.Format("Stiffener LCP calculation failed for Section:{0}", section.SectionID.Value), e, EnumCategory.Exception, EnumPriority.Low);
                }

                // Each strake has its own try, so one failure skips only that strake's remaining
                // steps. FrameWeb strakes are skipped entirely and keep whatever values they had.
                foreach (StrakeModel strake in section.StrakeList)
                {
                    try
                    {
                        if (strake.MemberType.Value == StrakeTypes.FrameWeb)
                            continue;
                        strake.SectionID.Value = section.SectionID.Value;
                        MaterialModel material = GetMaterialById(strake.MaterialID.Value);
                        if (material != null)
                        {
                            strake.Material.Value = material.MaterialName.Value;
                        }
                        else
                        {
                            // When the material is missing, the strake gets an empty material name
                            // and a logged entry, and its EPPs are still processed.
                            strake.Material.Value = string.Empty;
                            CsrsFrameworkHelper.Log(string.Format("Material does not exist for Section:{0},StrakeID:{1},StrakeName:{2}", section.SectionID.Value, strake.StrakeID.Value, strake.StrakeName.Value), EnumCategory.Exception, EnumPriority.Low);
                        }

                        // The list is replaced on every run. A strake with no entry in
                        // EppIDlistForStrakeID ends with an empty list rather than the EPPs from
                        // an earlier run.
                        strake.EppList = new List<EPPModel>();
                        if (section.EppIDlistForStrakeID.ContainsKey(strake.StrakeID.Value))
                        {
                            // get list of index, then get epp objects
                            List<int> eppList = section.EppIDlistForStrakeID[strake.StrakeID.Value];
                            // EPPs are chosen by whether their ID is in the strake's ID list, and
                            // they keep the order of the section's EppList.
                            List<EPPModel> modelList = section.EppList.Where(p => eppList.Contains(p.EPPId.Value)).ToList();
                            strake.EppList = modelList;
                        }

                        // Lateral support is queried once per strake and copied to every EPP of
                        // that strake.
                        bool isLaterallySupported = modelApi.GetIsLaterallySupported(section.SectionID.Value, strake.StrakeID.Value);
                        foreach (EPPModel epp in strake.EppList)
                        {
                            try
                            {
                                epp.IsLateralySupported.Value = isLaterallySupported;
                                epp.SectionID.Value = section.SectionID.Value;
                                epp.MemberType.Value = strake.MemberType.Value.Value;
                                // Ctf takes the EPP breadth converted to double.
                                epp.Ctf.Value = Convert.ToDouble(epp.EPPBreadth.Value);
                                epp.LCP.Value = strake.LCP;
                                epp.MaterialID.Value = strake.MaterialID.Value;
                                epp.n_EPPUID = epp.EPPId.Value;

                                Point3D eppGeometryPoint = modelApi.GetEppGeometryPoint(section.SectionID.Value, epp.EPPId.Value);

                                // The point defaults to zeros. When a geometry point exists, each
                                // coordinate is divided by 1000, so (12000, 3500, 1500) becomes
                                // (12, 3.5, 1.5) in EPPPoint1InM.
                                double x = 0, y = 0, z = 0;
                                if (eppGeometryPoint != null)
                                {
                                    x = eppGeometryPoint.X.Value / 1000;
                                    y = eppGeometryPoint.Y.Value / 1000;
                                    z = eppGeometryPoint.Z.Value / 1000;
                                    if (epp.EPPPoint1InM == null)
                                    {
                                        epp.EPPPoint1InM = new Point3D();
                                    }
                                    epp.EPPPoint1InM.X.Value = x;
                                    epp.EPPPoint1InM.Y.Value = y;
                                    epp.EPPPoint1InM.Z.Value = z;
                                }
                                // X is zeroed, and Y and Z are taken from the geometry point as
                                // returned, not the divided values. When the geometry point is
                                // null, this line throws, and the per-EPP catch logs it without
                                // setting EPPPoint1YZInM.
                                double[] geometryPoint = new double[] { 0, eppGeometryPoint.Y, eppGeometryPoint.Z };
                                List<double[]> eppPMLAtXs = modelApi.GetEppPMLAtXsInM(section, epp);
                                epp.EPPPoint1YZInM = modelApi.GetPMLPointAtX(geometryPoint, eppPMLAtXs);
                            }
                            catch (Exception ee)
                            {
                                // Each EPP has its own try, so a failure is logged with its ID and
                                // label and the next EPP is still processed.
                                CsrsFrameworkHelper.Log(string.Format("PreAssessment calculation failed for Section:{0},EppID:{1},EppLabel:{2}", section.SectionID.Value, epp.EPPId.Value, epp.EPPLabel.Value), ee, EnumCategory.Exception, EnumPriority.Low);
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        CsrsFrameworkHelper.Log(string.Format("PreAssessment calculation failed for Section:{0},StrakeID:{1},StrakeName:{2}", section.SectionID.Value, strake.StrakeID.Value, strake.StrakeName.Value), ee, EnumCategory.Exception, EnumPriority.Low);
                    }
                }
            }
            catch (Exception ee)
            {
                CsrsFrameworkHelper.Log(string.Format("PreAssessment calculation failed for Section:{0}", sectionID), ee, EnumCategory.Exception, EnumPriority.Low);
            }
            finally
            {
                // Both flags end false once pre-assessment finishes, whatever their values were on
                // entry.
                CsrsFrameworkHelper.IsReadOnly = false;
                CsrsFrameworkHelper.EventRaiseEnabled = false;
            }
        }
    }

}
