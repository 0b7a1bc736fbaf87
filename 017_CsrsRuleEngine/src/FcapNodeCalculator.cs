using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The nodes of the model's sections: made once, when the rule manager first prepares a
    /// section, by matching the nodes of every section to its strakes.
    /// </summary>
    public class FcapNodeCalculator
    {
        private static FcapNodeCalculator sm_instance;

        private FcapNodeCalculator()
        {
            Section2NodesManager nodes = new Section2NodesManager();
            foreach (SectionModel section in LongModelinglModel.Instance.SectionList)
            {
                nodes.MatchNodes2Section(section.SectionID.Value);
            }
        }

        public static FcapNodeCalculator GetInstance()
        {
            return sm_instance ?? (sm_instance = new FcapNodeCalculator());
        }
    }
}
