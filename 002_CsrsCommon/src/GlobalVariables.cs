using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;

namespace Csrs.Common
{
    /// <summary>
    /// The project set-up's globals: the ship mode, ship type and rule version are those the
    /// application state and context hold; the others are the set-up's own.
    /// </summary>
    public static class GlobalVariables
    {
        public static ShipModeTypes Stage1ShipMode { get => ApplicationStateService.ShipState; set => ApplicationStateService.ShipState = value; }

        public static ShipType Stage1ShipType { get => AppContext.Current.ShipType; set => AppContext.Current.ShipType = value; }

        public static EnumRuleVersions RuleVersion { get => AppContext.Current.RuleVersion; set => AppContext.Current.RuleVersion = value; }

        public static string ProjectName { get; set; }

        public static double ChallEnderFactor { get; set; }

        public static bool IsSdcdModel { get; set; }

        public static bool LoadDefaultValues { get; set; }
    }
}
