/*
 * Presents a top-level window subclass through two identification interfaces by forwarding each
 * property and request to the subclass it holds, doing no work of its own. Subclass must be set
 * before use, since all members except TopWindowIdentification dereference it.
 */
using System;

using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.Advisor.Hook
{
    public class TopWindowInformation : ITopLevelWindowIdentification, IWindowIdentification
    {
        internal TopLevelWindowSubclass Subclass { get; set; }

        #region ITopLevelWindowIdentification Members

        public string WindowIdentifierSubtype
        {
            get { return Subclass.WindowIdentifierSubtype; }
        }

        public string WindowIdentifier
        {
            get { return Subclass.WindowIdentifier; }
        }

        public string ClassName
        {
            get { return Subclass.ClassName; }
        }

        public ITopLevelWindowIdentification TopWindowIdentification
        {
            // Returns this object, which serves as its own top-level identification; it is the
            // only member that works while Subclass is null.
            get { return this; }
        }

        public IntPtr WindowHandle
        {
            get { return Subclass.WindowHandle; }
        }

        #endregion

        #region IWindowIdentification Members

        /// <summary>
        /// Both request methods pass the ids and callback through unchanged, so when the callback
        /// runs is up to the subclass.
        /// </summary>
        public void RequestChildWindowForTracking(string childWindowId, string topWindowId, FieldTrackingRequestCallback callback)
        {
            Subclass.RequestChildWindowForTracking(childWindowId, topWindowId, callback);
        }

        public void RequestChildWindowForRead(string childWindowId, string topWindowId, FieldReadRequestCallback callback)
        {
            Subclass.RequestChildWindowForRead(childWindowId, topWindowId, callback);
        }

        public IHookProvider GetIHookProvider()
        {
            return Subclass.HookProvider;
        }
        #endregion
    }
}
