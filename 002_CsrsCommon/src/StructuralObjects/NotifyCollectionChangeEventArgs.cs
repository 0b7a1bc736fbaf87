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
        /// <summary>The item's position, as the cargo tank screen's handlers name it.</summary>
        public int RowID => Index;
        public int RowIndex => Index;
        public int CurrentIndex => Index;

        /// <summary>The row that changed, and the whole number its changed cell now holds (null for another kind of value).</summary>
        public object Item { get; set; }

        public int? NewValue =>
            (Item as Csrs.Common.Base.BaseItem)?.Attributes.TryGetValue(PropertyName ?? string.Empty, out Csrs.Interfaces.IDataAttribute attribute) == true && attribute.GetValue is int number ? number : (int?)null;
    }
}
