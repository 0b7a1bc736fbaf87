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
        CalculationOrigin_Default,
        // Members the data-model entities use.
        ALPHANUMERIC,
        AUTOCALCULATED,
        AlwaysDisplay,
        Calculation,
        ComboBox,
        DOUBLE,
        Data,
        Decimal,
        Dropdown,
        Float,
        LEN,
        LIST,
        NON_EDITABLE,
        OperatorInput,
        Optional,
        Specification,
        String,
        SuggestedOutput,
        TWoInputsInARow,
        USERDEFINED,
        // Members the 022 font colour converters map.
        NA,
        NC,
        IE,
        LM,
        IS,
        // Where a group tree value came from: the sub-modeler, the user, or both.
        SubModeler,
        SubUser,
        Mixed,
        // An element length at its default percentage of the mesh size, or set by the user.
        Percentage,
        CustomConstraints,
        // Members the modeler reads.
        Plate,
        // Members the ModelManager pieces use.
        Medium, PLC, MinMax, PARENT, Selection, Read, NONE, MakeDynamic, Software, OBM_Type, Import, INPUT_AUTO, FrameLocation_Type, CALCULATED,
        // Members the fatigue assessment uses.
        As_Welded,
        AssessedValue,
        Cal_LAB,
        CalculatedOrDefaultValue,
        Certificated,
        FromDB,
        FromSystem,
        Generic,
        LowSensitive,
        ModifiedValue,
        Post_Weld,
        SHMImport,
        USERCONFIRMED,
        UserModifiedValue,
        Warning,
        // Other spellings of the members above (last, so that they number nothing).
        Alphanumeric = ALPHANUMERIC,
        Double = DOUBLE,
        INPUT = Input,
        TEXTBOX = textbox,
        Text = TEXT,
        TextBox = textbox,
        Textbox = textbox,
        UserDefined = USERDEFINED,
        MANUAL = Manual,
        Centre = 93,
        PhysicalMeasured = 94,
        Variable = 95,
        // Where a tank's input of a load pattern comes from (the load case control): the design
        // context, the loading operation, or the user's override of an operation.
        DesignContext,
        OperationGenerated,
        OperationUserDefined,
        // A value left unset that the compartment screen shows as missing.
        Empty,
        // The tank detection grid's names: a field shown only, and one the user edits.
        // How the web frame table marks the aft frame of a zone's default row.
        HARDENEDBATH,
        // A boundary condition value the user set (explicit), or as its reset state from the hull structure gives it (HS).
        EXPLICIT, HS,
        // A value the compartment screen flags as lying outside its usual range.
        MinMaxFlag,
        // A value entered for a new compartment row by the screen (neither user defined nor calculated).
        Posted,
        // How the stiffener library's description row was given: as built (AB) or built up (BUIT).
        AB,
        BUIT,
        // A value entered in a table's grid (the web frame table's rows).
        Grid,
        // The kind a compartment's frame cells are entered as (the bulkhead frame table copies only into those).
        InputType = TWoInputsInARow,
        // A value the compartment screen gives by itself (its default).
        Predefined = Default,
        View = ReadOnly,
        Edit = Editable,
        // The batch re-run's name of a value the user overrode.
        Override = Overriden,
        // A description the stiffener library's user typed (a scantling) rather than the generated one.
        scantling = UserInput
    }
}
