/*
 * Declares the rule assessment entry points at several levels: a list of sections, one section, or
 * the strakes, EPPs and stiffeners of a given section. It also declares separate bending,
 * corrosion addition, shear flow and hull girder steps.
 */
using Csrs.DataModel.Entities;
using System.Collections.Generic;

namespace Csrs.RuleEngine
{
    public interface IRuleAssesmentManager
    {
        void Process(List<SectionModel> sectionList);
        void Process(SectionModel section);
        void Process(List<StrakeModel> strakeList, SectionModel section);
        void Process(StrakeModel strake, SectionModel section);
        void Process(List<EPPModel> eppList, SectionModel section);
        void Process(EPPModel epp, SectionModel section);
        void Process(List<StiffenerProperty> stiffenerList, SectionModel section);
        void Process(StiffenerProperty stiffener, SectionModel section);
        void ProcessSectionForBendingAssessment(SectionModel section);
        void ProcessCorrosionAddition(SectionModel section);
        /// <summary>
        /// This overload identifies strakes and the section by integer IDs rather than model
        /// objects.
        /// </summary>
        void Process(List<int> strakeID, int sectionID);
        void ProcessShearFlow(SectionModel section);
        /// <summary>
        /// Takes no section and returns three values through out parameters, so callers must supply
        /// variables to receive them.
        /// </summary>
        void ProcessMidHoldInformation(out double bh, out double bib, out double hhpl);
        void ProcessHGUlimate(SectionModel section);
        void PreAssessmentCalculations(int sectionID);
    }
}
