namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Which grid of panel definition has the focus: the panels (plates) or the stiffeners.
    /// </summary>
    public enum ActiveMode
    {
        Panel,
        Stiffener
    }

    /// <summary>
    /// What a pick in Patran selects while an opening is defined: its nodes, its panels, or an
    /// opening to edit.
    /// </summary>
    public enum OpeningSelectionModes
    {
        NodeMode,
        PanelMode,
        EditMode
    }

    /// <summary>Why panel buckling reads the panels from Patran: to evaluate them, or to export the results.</summary>
    public enum BucklingReadPanelMode
    {
        None,
        EvaluationMode,
        ExcelExportMode
    }
}
