using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The model forms SectionCalculator calls: the section's strake and stiffener calculators, its
    /// stiffeners, the transverse section's structures, and the calculators' visits.
    /// </summary>
    internal static class SectionCalculatorForms
    {
        /// <summary>The strake (plate) local scantling calculator of the section.</summary>
        public static ADataModelRuleCalculator RcCalc(this SectionModel section) => new StrakeCalculator(section);

        /// <summary>The stiffener local scantling calculator of the section.</summary>
        public static ADataModelRuleCalculator BfCalc(this SectionModel section) => StiffenerCalculator.ForSection(section);

        public static List<StiffenerProperty> Stiffeners(this SectionModel section) => section.StiffenersList;

        public static int ShellIndex(this SectionModel section) => section.SectionID.Value;

        public static int ShellIndex(this StrakeModel strake) => strake.StrakeID.Value;

        public static void DoNonRuleCalculation(this StrakeModel strake, ADataModelRuleCalculator calculator) => strake.Accept(calculator);

        public static void DoNonRuleCalculation(this StiffenerProperty stiffener, ADataModelRuleCalculator calculator) => stiffener.Accept(calculator);

        public static void DoNonRuleCalculation(this TxStructureModel structure, ADataModelRuleCalculator calculator) => structure.Accept(calculator);

        public static Dictionary<int, TxStructureModel> TransverseStructures(this TxSectionModel section) => section.TxStructures;

        public static StructCapabilitiesEnum StructCapabilities(this TxStructureModel structure) => structure.Capabilities;

        public static List<TxStructureModel> Components(this TxStructureModel structure) => structure.SubStructureList;
    }

    /// <summary>The calculation messages of the rule engine, in the program's log.</summary>
    internal sealed class MessageService
    {
        public static MessageService Instance { get; } = new MessageService();

        public void SendMessages(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);

        public void SendMessages(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
    }
}
