/*
 * Represents one identified window as an id and a key, with an optional link to its top-level
 * window's ident, optional composite children, and its monitor builder data. A missing top link
 * marks the ident itself as top-level, which decides both its key and what the two lookup methods
 * return.
 */
using System;
using MelmeNex.WindowMonitor.Types;

namespace MelmeNex.ResourceIdentityProvider
{
    public class WindowIdent : IWindowIdent, IContainsMonitorBuilderInfo
    {
        internal WindowIdent(string key, string id, WindowIdent topWindow, IWindowIdent[] compositeChilds, IMonitorBuilderInfo monitorBldr)
        {
            // Only the ' ' character is checked; a null id throws NullReferenceException here.
            if (id.StartsWith(" ") || id.EndsWith(" "))
            {
                throw new System.ArgumentException("Id cannot begin or end with space");
            }
            m_key = key;
            this.Id = id;
            this.TopWindowIdent = topWindow;
            this.CompositeChildren = compositeChilds;
            this.MonitorBuilderInfo = monitorBldr;
        }

        /// <summary>
        /// A field ident's key is its own key followed by its top window's key; handle keys 1234
        /// and 5678 give "12345678".
        /// </summary>
        public string Key
        {
            get
            {
                string sKey = m_key;
                if (!IsTopWindow)
                {
                    sKey += TopWindowIdent.Key;
                }
                return sKey;
            }
        }

        private string m_key { get; set; }

        public string Id
        {
            get;
            private set;
        }

        public IWindowIdent TopWindowIdent
        {
            get;
            private set;
        }

        public bool IsTopWindow
        {
            get { return ( TopWindowIdent == null); }
        }

        public bool HasCompositeChildren
        {
            get { return (this.CompositeChildren != null); }
        }

        public IWindowIdent[] CompositeChildren
        {
            get;
            private set;
        }

        public IWindowIdent GetIdentOfTopMostWindow()
        {
            IWindowIdent ident = null;

            if (IsTopWindow)
            {
                ident = this;
            }
            else
            {
                ident = this.TopWindowIdent;
            }


            return ident;
        }

        /// <summary>
        /// Returns null for a top-level ident.
        /// </summary>
        public IWindowIdent GetIdentOfFieldWindow()
        {
            IWindowIdent ident = null;
            if (!IsTopWindow)
            {
                ident = this;
            }

            return ident;
        }

        #region IContainsMonitorBuilderInfo Members

        public IMonitorBuilderInfo MonitorBuilderInfo
        {
            get;
            private set;
        }

        #endregion
    }
}
