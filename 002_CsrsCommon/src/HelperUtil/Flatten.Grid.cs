using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.Common.HelperUtil
{
    /// <summary>
    /// Walks a tree (the data tree's nodes and their child nodes).
    /// </summary>
    public static class FlattenExtensions
    {
        /// <summary>
        /// The items and all their descendants, depth first: each item comes before its children.
        /// </summary>
        /// <param name="source">The top items.</param>
        /// <param name="children">The child items of an item (null for none).</param>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> children)
        {
            foreach (T item in source)
            {
                yield return item;
                IEnumerable<T> childItems = children(item);
                if (childItems != null)
                {
                    foreach (T child in childItems.Flatten(children))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// The ancestors of node among the items and their descendants: each one whose subtree
        /// holds node (the report screens keep a chosen group's parents with it).
        /// </summary>
        public static IEnumerable<T> FindAllParents<T>(this IEnumerable<T> source, T node, Func<T, IEnumerable<T>> children)
        {
            return source.Flatten(children).Where(item => (children(item) ?? Enumerable.Empty<T>()).Flatten(children).Contains(node)).Distinct();
        }
    }
}
