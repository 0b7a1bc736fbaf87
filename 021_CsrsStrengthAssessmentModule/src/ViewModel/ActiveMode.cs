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
}
