using System;

using Newtonsoft.Json;

using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// ADataModelRuleCalculator
    /// </summary>
    public abstract class ADataModelRuleCalculator
    {
        #region Constructor
        /// <summary>
        /// ADataModelRuleCalculator constructor
        /// </summary>
        public ADataModelRuleCalculator()
        {
        }
        #endregion

        /// <summary>Logs a calculation that failed, with where it stood (the form the calculators call).</summary>
        protected void AddErrorLog(string message, string parameters, string location, string source, string detail, string context)
        {
            // Only message, parameters, location and source go into the entry, in the form
            // "message [parameters] location (source)". For example ("Calc failed", "x=0", "Strake
            // 3", "SF") logs "Calc failed [x=0] Strake 3 (SF)". It is always logged as a
            // high-priority error.
            CsrsFrameworkHelper.Log(string.Format("{0} [{1}] {2} ({3})", message, parameters, location, source), EnumCategory.Error, EnumPriority.High);
        }

        #region Public Methods

        /// <summary>
        /// Calculates BMModel
        /// </summary>
        /// <param name="bmModel"></param>
        public virtual void Calculate(BendingMomentModel bmModel)
        {
            
        }

        /// <summary>
        /// Calculates TotalBMOutput
        /// </summary>
        /// <param name="totalBMOutput"></param>
        public virtual void Calculate(TotalBMOutput totalBMOutput)
        {
            
        }

        /// <summary>
        /// Calculates TotalSFOutput
        /// </summary>
        /// <param name="totalSFOutput"></param>
        public virtual void Calculate(TotalSFOutput totalSFOutput)
        {
            
        }

        /// <summary>
        /// Calculates Section
        /// </summary>
        /// <param name="section"></param>
        public virtual void Calculate(SectionModel section)
        {
            
        }

        /// <summary>
        /// Calculates Stiffener
        /// </summary>
        /// <param name="stiffener"></param>
        public virtual void Calculate(StiffenerProperty stiffener)
        {
            
        }

        /// <summary>
        /// Calculates Strake
        /// </summary>
        /// <param name="strake"></param>
        public virtual void Calculate(StrakeModel strake)
        {
            
        }

        /// <summary>
        /// Calculates EPP
        /// </summary>
        /// <param name="epp"></param>
        public virtual void Calculate(EPPModel epp)
        {
            
        }

        /// <summary>
        /// Calculates LoadSet
        /// </summary>
        /// <param name="loadSet"></param>
        public virtual void Calculate(LoadSet loadSet)
        {
           
        }

        /// <summary>
        /// Calculates Intermediate LoadSet values
        /// </summary>
        /// <param name="intermediateValues"></param>
        public virtual void Calculate(IntermediateLoadSet intermediateValues)
        {
            
        }
        /// <summary>
        /// Calculates Intermediate Hull girder values
        /// </summary>
        /// <param name="intermediateHGLoads"></param>
        public virtual void Calculate(IntermediateHullGirder intermediateHGLoads)
        {
          
        }

        /// <summary>
        /// Calculates Intermediate Structural Member group
        /// </summary>
        /// <param name="intermediatelocalScantling"></param>
        public virtual void Calculate(IntermediateLocalScantling intermediatelocalScantling)
        {
           
        }

        /// <summary>
        /// Calculates Intermediate Pressure
        /// </summary>
        /// <param name="intermediatePressure"></param>
        public virtual void Calculate(IntermediatePressure intermediatePressure)
        {
           
        }

        /// <summary>
        /// Calculates draught
        /// </summary>
        /// <param name="draught"></param>
        public virtual void Calculate(Draught draught)
        {
            
        }

        /// <summary>
        /// Compartment Information
        /// </summary>
        /// <param name="compartment"></param>
        public virtual void Calculate(CompartmentInformation compartment)
        {
            
        }

        /// <summary>
        /// Calculates Material
        /// </summary>
        /// <param name="material"></param>
        public virtual void Calculate(MaterialModel material)
        {
            
        }
        /// <summary>
        /// Calculates Strake Member Type
        /// </summary>
        /// <param name="LCBModel"></param>
        public virtual void Calculate(StrakeMemberTypeModel LCBModel)
        {

        }
        /// <summary>
        /// Calculates Hull girder BM
        /// </summary>
        /// <param name="hullGirderbm"></param>
        public virtual void Calculate(HullGirderBM hullGirderbm)
        {

        }
        /// <summary>
        /// Calculates HG Section Modulus
        /// </summary>
        /// <param name="hgsectionmodulus"></param>
        public virtual void Calculate(HGSectionModulus hgsectionmodulus)
        {

        }
        /// <summary>
        /// Calculates Hull girder MI
        /// </summary>
        /// <param name="hullgirdermi"></param>
        public virtual void Calculate(HullGirderMI hullgirdermi)
        {

        }

        //LTA F4572 Residual Strength Ultimate
        /// <summary>
        /// Calculates Ultimate Residual model
        /// </summary>
        /// <param name="ultimateResidual"></param>
        public virtual void Calculate(UltimateResidualModel ultimateResidual)
        {

        }

        //LTA F0340-TX-15 CalculateSection
        /// <summary>
        /// Calculates Tanker section
        /// </summary>
        /// <param name="section"></param>
        public virtual void Calculate(TxSectionModel section)
        {

        }

        //LTA F0340-TX-15 CalculateTanker
        /// <summary>
        /// Calculates Tanker
        /// </summary>
        /// <param name="structure"></param>
        public virtual void Calculate(TxStructureModel structure)
        {

        }
        //LTA F0340-TX-15 CalculateStiffener
        /// <summary>
        /// Calculates Stiffener
        /// </summary>
        /// <param name="stiffenerProperty"></param>
        /// <param name="tpOff"></param>
        public virtual void Calculate(TxStiffProperty stiffenerProperty, double tpOff)
        {

        }

        //LTA F0340-TX-15 CalculateStiffener
        /// <summary>
        /// Calculates Stiffener
        /// </summary>
        /// <param name="stiffenerProperty"></param>
        public virtual void Calculate(TxStiffProperty stiffenerProperty)
        {

        }
        #endregion

        #region Visitor entry points
        // The names under which the entities' Accept methods and the rule manager hand an entity
        // over; each one runs the Calculate overload for that entity.
        public void Visit(SectionModel section) => Calculate(section);
        /// <summary>
        /// Execute is a second name for Visit on a section. Both run the same overload, so a
        /// section calculator only has to override Calculate(SectionModel).
        /// </summary>
        public void Execute(SectionModel section) => Calculate(section);
        /// <summary>
        /// The overload is picked at compile time from the parameter's declared type, and the call
        /// then dispatches virtually. A subclass's Calculate override therefore runs through these
        /// wrappers without the wrappers being overridden.
        /// </summary>
        public void Visit(EPPModel epp) => Calculate(epp);
        public void Visit(StrakeMemberTypeModel lcb) => Calculate(lcb);
        public void Visit(HGSectionModulus hgSectionModulus) => Calculate(hgSectionModulus);
        public void Visit(IntermediateHullGirder intermediateHGLoads) => Calculate(intermediateHGLoads);
        public void Visit(UltimateResidualModel ultimateResidual) => Calculate(ultimateResidual);
        public void Visit(TxStructureModel structure) => Calculate(structure);
        /// <summary>
        /// From here the entry names differ per entity, but each one forwards unchanged. Every base
        /// Calculate is empty, so an entity whose overload is not overridden is left untouched.
        /// </summary>
        public void DoComputations(StrakeModel strake) => Calculate(strake);
        public void RunRule(TotalSFOutput totalSFOutput) => Calculate(totalSFOutput);
        public void DoRuleSetOperation(TotalBMOutput totalBMOutput) => Calculate(totalBMOutput);
        /// <summary>
        /// These wrappers are not virtual. A subclass changes behaviour by overriding Calculate,
        /// not the entry point.
        /// </summary>
        public void ApplyCalculations(StiffenerProperty stiffener) => Calculate(stiffener);
        public void VisitLoadSet(LoadSet loadSet) => Calculate(loadSet);
        public void CalculateRule(IntermediateLoadSet intermediateValues) => Calculate(intermediateValues);
        public void VisitIntermediatePressure(IntermediatePressure intermediatePressure) => Calculate(intermediatePressure);
        public void VisitStiffenerProperties(IntermediateLocalScantling intermediateLocalScantling) => Calculate(intermediateLocalScantling);
        public void NotifyCalulator(CompartmentInformation compartment) => Calculate(compartment);
        public void CalculateOn(MaterialModel material) => Calculate(material);
        #endregion
    }
}
