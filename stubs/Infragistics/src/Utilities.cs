// Stand-in for Infragistics.Windows.Utilities: the element tree helper the program calls.
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows
{
    public static class Utilities
    {
        /// <summary>
        /// The element itself or its nearest ancestor (visual tree, else logical tree) of the type:
        /// exactly that type, or also a subclass when allowSubclasses is true; null when none.
        /// </summary>
        public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowSubclasses)
        {
            for (var element = descendant; element != null; element = Parent(element))
            {
                if (element.GetType() == type || (allowSubclasses && type.IsInstanceOfType(element)))
                    return element;
            }
            return null;
        }

        private static DependencyObject Parent(DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                var parent = VisualTreeHelper.GetParent(element);
                if (parent != null) return parent;
            }
            return LogicalTreeHelper.GetParent(element);
        }
    }
}
