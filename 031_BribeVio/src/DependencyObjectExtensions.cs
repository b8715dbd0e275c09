using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BribeVio
{
    static class DependencyObjectExtensions
    {
        /// <summary>
        /// Walks depth-first and lazily, yielding each match before its own descendants. A null
        /// source yields nothing, and matches nested inside other matches are returned too.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject source) where T : DependencyObject
        {
            if (source != null)
            {
                var childs = GetChildObjects(source);
                foreach (DependencyObject child in childs)
                {
                    //analyze if children match the requested type
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    //recurse tree
                    foreach (T descendant in FindChildren<T>(child))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        /// <summary>
        /// This method is an alternative to WPF's
        /// <see cref="VisualTreeHelper.GetChild"/> method, which also
        /// supports content elements. Keep in mind that for content element,
        /// this method falls back to the logical tree of the element.
        /// </summary>
        /// <param name="parent"> A parent element of children to look for.</param>
        /// <returns> The child of the parent element. If an element isn't found,
        /// returns an empty collection. </returns>
        public static IEnumerable<DependencyObject> GetChildObjects(this DependencyObject parent)
        {
            // Uses the logical tree for ContentElement and FrameworkElement, so template-generated
            // visuals of framework elements are not reached. Other objects use the visual tree.
            // Logical children that are not DependencyObjects, such as plain strings, are skipped.
            if (parent == null) yield break;

            if (parent is ContentElement || parent is FrameworkElement)
            {
                //use the logical tree for content / framework elements
                foreach (object obj in LogicalTreeHelper.GetChildren(parent))
                {
                    var depObj = obj as DependencyObject;
                    if (depObj != null) yield return (DependencyObject)obj;
                }
            }
            else
            {
                //use the visual tree per default
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
            }
        }
    }
}
