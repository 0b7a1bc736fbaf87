namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumInputType
    {
        /// <summary>
        /// UserInput is 0, so an unset value reads as user input.
        /// </summary>
        UserInput,
        Calculated,
        CalculatedNonOverridable,
        Overriden,
        Error,
        // Further members the other parts use.
        Input,
        AssessmentCalc,
        Default,
        NotAnInput,
        RuleInput,
        Ignore,
        Numeric,
        NotPermitted,
        Combo,
        Computed,
        Automatic,
        Straight,
        Manual,
        OtherInput,
        Normal,
        ReadOnly,
        TEXT,
        ReadOnlyText,
        Symbol,
        textbox,
        Interactive,
        Editable,
        DataBox,
        Copied,
        ExperimentallyMeasured,
        Pattern,
        None,
        CalculationOrigin_Default
    }
}
