/*
 * Handles a transverse structure for a section: Calculate takes a TxStructureModel, keeps its
 * stiffener list on the instance and reads the active section. Any exception is caught and written
 * to the partial log instead of reaching the caller. The constructor that takes a section fixes
 * the section named in failure messages and sets up the corrosion addition and the project model.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;

namespace Csrs.RuleEngine
{
    public class TransverseStructureCalculator : ADataModelRuleCalculator
    {
        private SectionModel m_sectionModel;
        private List<TxStiffProperty> m_stiffenerList;
        private CorrosionAddition m_corrosionAddition;
        private ProjectModel m_projectModel;

        /// <summary>
        /// This constructor sets no fields, so a failure log from this instance passes a null
        /// section to GetSectionName.
        /// </summary>
        /// <summary>The calculator of the active section's transverse structures.</summary>
        public static TransverseStructureCalculator Instance => new TransverseStructureCalculator(LongModelinglModel.Instance.ActiveSectionModel);

        /// <summary>
        /// Leaves every field null, so a failure log from such an instance shows a blank section
        /// name.
        /// </summary>
        public TransverseStructureCalculator() { }
        public TransverseStructureCalculator(SectionModel section)
        {
            m_sectionModel = section;
            m_corrosionAddition = new CorrosionAddition();
            m_projectModel = Csrs.DataModelModule.ModelManager.GetProjectModel();
        }
        public override void Calculate(TxStructureModel structureModel)
        {
            try
            {
                // A null structure is skipped without any log entry.
                if (structureModel != null)
                {
                    List<TxStrake> strakeList = new List<TxStrake>();
                    List<StiffenerProperty> stiffenerManufactureDetailsList = new List<StiffenerProperty>();
                    // The null-conditional gives null here when the structure has no stiffener
                    // list, instead of throwing.
                    TxStiffProperty txStiffProperty = structureModel.TxStiffenerList?.FirstOrDefault();
                    // Holds a reference to the structure's own list, replaced on each call, and
                    // null when the structure has none.
                    m_stiffenerList = structureModel.TxStiffenerList;
                    SectionModel currentSection = LongModelinglModel.Instance.ActiveSectionModel;
                }
            }
            catch (Exception ex)
            {
                // Exceptions stop here and are not rethrown, so the caller sees no failure. Five
                // CRITICAL entries are written in order: the section line, a header, the message,
                // a header and the stack trace.
                CsrsFrameworkHelper.Log(string.Format("For section:{0} section calculation Failed", m_sectionModel?.SectionName.Value), EnumCategory.PARTIAL_LOG, EnumPriority.CRITICAL);
                CsrsFrameworkHelper.Log("Exception Below:", EnumCategory.PARTIAL_LOG, EnumPriority.CRITICAL);
                CsrsFrameworkHelper.Log(ex.Message, EnumCategory.PARTIAL_LOG, EnumPriority.CRITICAL);
                CsrsFrameworkHelper.Log("Stack Trace Below:", EnumCategory.PARTIAL_LOG, EnumPriority.CRITICAL);
                CsrsFrameworkHelper.Log(ex.StackTrace, EnumCategory.PARTIAL_LOG, EnumPriority.CRITICAL);
            }
        }
    }
}
