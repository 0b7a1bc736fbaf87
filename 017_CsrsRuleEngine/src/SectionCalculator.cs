namespace Csrs.RuleEngine {
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The class holds the calculations used for performing the section calcualtions.
    /// </summary>
    public class SectionCalculator : ADataModelRuleCalculator {
        /// <summary>
        /// The strake calculator
        /// </summary>
        private ADataModelRuleCalculator m_strakeCalculator;

        /// <summary>
        /// The stiffener calculator
        /// </summary>
        private ADataModelRuleCalculator m_stiffenerCalculator;

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionCalculator"/> class.
        /// </summary>
        public SectionCalculator() {
        }

        /// <summary>
        /// Calculates the specified section.
        /// </summary>
        /// <param name="section">The section.</param>
        public override void Calculate(SectionModel section) {
            try {
                this.m_strakeCalculator = section.RcCalc();
                this.m_stiffenerCalculator = section.BfCalc();
                // Strakes run in descending order of the text form of ShellIndex, so "9" comes
                // before "10"; the list is materialised before any strake calculation runs.
                foreach (var strake in section.Strakes.OrderByDescending(p => p.ShellIndex().ToString()).ToList<StrakeModel>()) {
                    strake.DoNonRuleCalculation(this.m_strakeCalculator);
                }

                foreach (var stiffener in section.Stiffeners()) {
                    stiffener.DoNonRuleCalculation(this.m_stiffenerCalculator);
                }

                // Stiffener group totals only become averages after every stiffener above has
                // added its share, so this loop has to follow the stiffener loop.
                var average = LocalScantlingResultsModel.Instance;
                foreach (var group in average.StiffenerGroups) {
                    // Dividing by the stiffener count turns the accumulated sum into a mean, e.g.
                    // 1800 over 3 stiffeners gives 600. A group with no stiffeners is divided by
                    // zero.
                    group.ZGrpAvg.Value = group.ZGrpAvg.Value / group.StiffIds.Count();
                    group.MaxNetZ.Value = 0.9 * group.ZGrpMax;
                    // The group's required net section modulus is the larger of the average and 0.9
                    // of the maximum, e.g. maximum 700 gives 630, so 630 wins over 600.
                    group.ZGrpNet.Value = Math.Max(group.ZGrpAvg.Value, group.MaxNetZ.Value);
                    group.TwGrpAvg.Value = group.TwGrpAvg.Value / group.StiffIds.Count();
                    group.MaxNetTw.Value = 0.9 * group.TwGrpMax.Value;
                    // The web thickness likewise: the larger of the average and 0.9 of the maximum.
                    group.TwGrpNet.Value = Math.Max(group.TwGrpAvg.Value, group.MaxNetTw.Value);
                }
            }
            catch (Exception exception) {
                // One failure ends the whole section pass, and groups already changed keep their
                // new values.
                MessageService.Instance.SendMessages($"For section:{section.ShellIndex()} section calculation Failed", exception, EnumCategory.Exception, EnumPriority.High);
            }
        }

        /// <summary>
        /// Calculates the specified Tx Section model.
        /// </summary>
        /// <param name="section">The Tx section.</param>
        public override void Calculate(TxSectionModel section) {
            try {
                if (section != null && section.TransverseStructures().Count > 0) {
                    var structures = section.TransverseStructures().Values.ToList();
                    var calc = TransverseStructureCalculator.Instance;
                    foreach (var structure in structures) {
                        // A slot structure is not calculated itself; only its components are
                        // calculated.
                        if (structure.StructCapabilities() == StructCapabilitiesEnum.Slot) {
                            var componentList = new List<TxStructureModel>();
                            componentList = structure.Components();
                            foreach (var component in componentList) {
                                component.DoNonRuleCalculation(calc);
                            }

                            continue;
                        }

                        structure.DoNonRuleCalculation(calc);
                    }
                }
            }
            catch (Exception exception) {
                MessageService.Instance.SendMessages($"For section:{section.TransverseStructures()} section calculation Failed", EnumCategory.Exception, EnumPriority.High);
                MessageService.Instance.SendMessages($"Exception Below:", EnumCategory.Exception, EnumPriority.High);
                MessageService.Instance.SendMessages(exception.Message, EnumCategory.Exception, EnumPriority.High);
                MessageService.Instance.SendMessages($"Stack Trace Below:", EnumCategory.Exception, EnumPriority.High);
                MessageService.Instance.SendMessages(exception.StackTrace, EnumCategory.Exception, EnumPriority.High);
            }
        }
    }
}
