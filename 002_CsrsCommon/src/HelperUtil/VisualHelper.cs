/*
 * Searches a WPF visual tree depth first for the first descendant of type T whose Name equals
 * childName, or for the first T of any name when childName is null or empty. The parent itself is
 * never tested, and the search returns null when nothing matches or parent is null.
 */
using System.Windows;
using System.Windows.Media;

namespace Csrs.Common.HelperUtil 
{
    public static class VisualHelper
    {
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            T foundChild = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                T childType = child as T;
                if (childType == null)
                {
                    // A child of another type is searched in full before its later siblings, which
                    // keeps the order depth first.
                    foundChild = FindChild<T>(child, childName);

                    if (foundChild != null)
                    {
                        break;
                    }
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    FrameworkElement frameworkElement = child as FrameworkElement;
                    // Name is a FrameworkElement property, so a T that is not a FrameworkElement
                    // never matches by name and only has its children searched.
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                    else
                    {
                        // A T with the wrong name still has its children searched; a match there
                        // stops the loop, while a miss moves on to the next sibling.
                        foundChild = FindChild<T>(child, childName);

                        if (foundChild != null)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // With no name given, the first T met in this depth-first order is returned.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

    }
}
