/*
 * Keeps each item's Parent set to this collection while the item is inside it: insert and replace
 * set the incoming item's Parent, while replace, remove and clear reset the outgoing items' Parent
 * to null.
 */
using System.Collections.ObjectModel;

namespace Csrs.Common.HelperUtil
{
    /// <summary>
    /// A list whose items have the list as their parent while they are in it.
    /// </summary>
    public class HasParentObservableCollection<T> : ObservableCollection<T> where T : IHasParent
    {
        protected override void InsertItem(int index, T item)
        {
            item.Parent = this;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            // The outgoing item has to be read before base.SetItem overwrites its slot, since
            // after that it can no longer be reached.
            this[index].Parent = null;
            item.Parent = this;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
                item.Parent = null;
            base.ClearItems();
        }
    }
}
