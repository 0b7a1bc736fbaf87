using System.ComponentModel;

namespace Csrs.Common.StructuralObjects
{
    /// <summary>
    /// Property-change notification that also carries the position of the changed item in its
    /// collection.
    /// </summary>
    public class NotifyCollectionChangeEventArgs : PropertyChangedEventArgs
    {
        public NotifyCollectionChangeEventArgs(int index, string propertyName) : base(propertyName)
        {
            Index = index;
        }
        public int Index { get; set; }
    }
}
