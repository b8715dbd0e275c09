using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// This class allows us to track individual windows when they are hooked.
    /// </summary>
    internal class DocWindowSubclass : TopLevelWindowSubclass
    {
        #region private data

        /// <summary>
        /// List of all our view windows.
        /// </summary>
        internal List<ViewWindowSubclass> _viewWindows =
            new List<ViewWindowSubclass>(1);

        #endregion

        #region constructor/destructor

        /// <summary>
        /// Constructor
        /// </summary>
        internal DocWindowSubclass(
            IntPtr handle, 
            string windowIdentifier, 
            string className) :
            base(handle, windowIdentifier, "FRAME", className)
        {
        }

        #endregion

    #region public/internal methods

        /// <summary>
        /// Adds the view subclass to the view window collection.
        /// </summary>
        /// <param name="viewSubclass">View subclass to be included into
        /// the collection of view windows.</param>
        internal void AddToViewWindowCollect(ViewWindowSubclass viewSubclass)
        {
            // A null view is ignored rather than stored, so every entry in the collection can be
            // used without a null check.
            if (viewSubclass != null)
            {
                _viewWindows.Add(viewSubclass);
            }
        }

        /// <summary>
        /// Removes the view subclass from the view window collection.
        /// </summary>
        /// <param name="viewSubclass">View subclass to be removed from the
        /// collection of view windows.</param>
        internal void RemoveFromViewWindowCollect(ViewWindowSubclass viewSubclass)
        {
            if (viewSubclass != null)
            {
                // Removing a view that was never added does nothing; only the first matching entry
                // is removed if it was added twice.
                _viewWindows.Remove(viewSubclass);
            }
        }

        #endregion
    }
}
