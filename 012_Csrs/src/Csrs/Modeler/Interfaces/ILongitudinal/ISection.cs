namespace Csrs.Modeler.Interfaces.ILongitudinal
{
    /// <summary>
    /// Common base of the sections held by the sketchers.
    /// </summary>
    public interface ISection
    {
    }
}
