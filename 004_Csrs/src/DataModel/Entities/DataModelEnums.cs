namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Component Names
    /// </summary>
    public enum ComponentNames
    {
        /// <summary>
        /// Member order sets the underlying values 0 to 9, so inserting a name shifts every later
        /// value.
        /// </summary>
        VBM,
        VSF,
        VL,
        HBM,
        HSF,
        HL,
        TM,
        AF,
        VSF_Fwd,
        VSF_Aft,
        // Members the hull girder loads screen uses: its still water and wave series, the
        // balancing targets at midship, the shear targets either side and its name of AF.
        Shear, BendingMoment, WaveShearSag, WaveBendingMomentSag, WaveBendingMomentHog,
        EnvelopeShearSag, EnvelopeBendingMomentSag, EnvelopeBendingMomentHog,
        BMTotalMidship, BMMaxMomentMidship, BMMaxSaggingMidship, BMShearPositionMidship, HSMaxVerticalPositionMidship,
        VSFPlus, VSFMinus, AFT,
    }

    /// <summary>
    /// Before/After/Target status of a component
    /// </summary>
    public enum ComponentValueType
    {
        /// <summary>
        /// Values are ordinal from zero, so reordering changes any stored number.
        /// </summary>
        Before,
        After,
        Target,
        // Members the hull girder loads screen uses: the still water (before) and balanced series,
        // balancing targets, and the actual and lower-bound curves.
        StillWater, Balanced, Balance, Actual, Lower,
    }


    /// <summary>Which load case combinations the hull girder loads plots show.</summary>
    public enum ECombinationType
    {
        All,
        Strength,
        Fatigue
    }
    /// <summary>
    /// Operations that can be executed on the group tree
    /// </summary>
    public enum GroupTreeCommand
    {
        SelectNode,
        CreateNode,
        RenameNode,
        DeleteNode,
        AddToExistingGroup,
        ReplaceExistingGroup,
        RemoveFromExistingGroup,
        RunEvaluation,
        // Members the fatigue assessment uses.
        Calculate,
        ModelDeleted
    }

    /// <summary>
    /// Status of a node in the group tree
    /// </summary>
    public enum GroupTreeNodeStatus
    {
        /// <summary>
        /// Values are ordinal from zero, so any stored status depends on this order.
        /// </summary>
        EmptyGroup,
        Normal,
        EvaluationFailed,
        EvaluationPassed,
        // A group no longer attached to the model's elements (shown gray).
        Detached,
        // A group whose import has been processed.
        Processed,
        // A node the user may not change (the original model of a local FE model).
        Lock,
        // Members the ModelManager pieces use.
        None, EXCEED,
        // Members the fatigue assessment uses.
        Calculation,
        Complete,
        GroupFailed,
        GroupSuccess,
        InProgress,
        Incomplete,
        Intialization,
        New,
        Resume,
        // A node the user may select again (the tank detection enables detected tanks' nodes).
        Enabled,
        // The strength fine-mesh screening's names of the members above.
        Empty = EmptyGroup, Failed = EvaluationFailed, Passed = EvaluationPassed,
        // The column buckling groups' names: results computed, out of sync with the group, an
        // edit pending, not evaluated.
        Computed = Processed, OutOfSync = Incomplete, EditPending = InProgress, Undetermined = Normal,
        // The batch re-run's names of a hot spot's failed and passed fatigue life.
        Red = GroupFailed, Green = GroupSuccess,
        // The local model tank detection's name of a node enabled for selection.
        POTENTIALLY_INCLUDED_NODE = Enabled
    }

    /// <summary>
    /// Plot type attribute used to map Model ID with type results
    /// </summary>
    public enum HGTPlotType
    {
        /// <summary>
        /// Numbers are fixed by hand and listed out of order; each value is the plot identifier,
        /// not the position in the list.
        /// </summary>
        VBM = 1,
        HBM = 3,
        VSF = 2,
        TORS = 4
    }
}
