using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class HullGirderLoads
    {
        /// <summary>The load case the hull girder loads were last set up for, and the acceleration set up with them.</summary>
        public DataAttribute<EnumLoadCase> LoadCase { get; } = new DataAttribute<EnumLoadCase>(EnumLoadCase.Unknown);
        public Acceleration Acceleration { get; set; }
    }
}
