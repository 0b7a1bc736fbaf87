namespace Csrs.Common
{
    /// <summary>
    /// Compares two objects of the same kind by value (used to compare data attributes of two
    /// copies of a model).
    /// </summary>
    public interface IObjectComparer<T>
    {
        bool IsEqual(T dest);
    }
}
