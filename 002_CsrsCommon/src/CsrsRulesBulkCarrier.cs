namespace Csrs.Common.Util
{
    /// <summary>
    /// Application-wide settings of the rule screens that outlive their view models.
    /// </summary>
    public static class CsrsRulesBulkCarrier
    {
        /// <summary>The tab last selected in panel definition.</summary>
        public static int PanelDefinitionSelectedTabIndex { get; set; }
    }
}
