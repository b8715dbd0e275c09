namespace MelmeNex.Core.MsgMonitorTypes
{
    /// <summary>
    /// Represents Window Id and Window Key for a window identification.
    /// Holds toplevel window's Id and window Key if exists
    /// </summary>
    public class WindowIdKeyDescription : IWindowIdKeyDescription
    {
        /// <summary>
        /// Creates WindowIdKeyDescription
        /// </summary>
        /// <param name="key">Window Key</param>
        /// <param name="id">Window Id</param>
        /// <param name="topIdKeyDesc">Top level WindowIdKeyDescription</param>
        public WindowIdKeyDescription(string key, string id, WindowIdKeyDescription topIdKeyDesc)
        {
            // Pass null as topIdKeyDesc to make this the top-level window. A non-null parent makes
            // it a field window.
            this.Key = key;
            this.Id = id;
            this.TopWindowIdKey = topIdKeyDesc;
        }

        /// <summary>
        /// Gets window key
        /// </summary>
        public string Key
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets window id
        /// </summary>
        public string Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets top level window Id and Key
        /// </summary>
        public IWindowIdKeyDescription TopWindowIdKey
        {
            get;
            private set;
        }

        /// <summary>
        /// True if Id and Key are for top level window
        /// </summary>
        public bool IsTopWindow
        {
            get
            {
                // A window is top-level exactly when it has no parent description.
                return (this.TopWindowIdKey == null);
            }
        }

        /// <summary>
        /// Gets top level window Key
        /// </summary>
        public string GetKeyOfTopMostWindow()
        {
            // Example: a field with key "F" under a top window with key "T" returns "T", while a
            // top window returns its own key.
            string sTopWindowKey = null;
            if (this.IsTopWindow)
            {
                sTopWindowKey = this.Key;
            }
            else
            {
                sTopWindowKey = this.TopWindowIdKey.Key;
            }
            return sTopWindowKey;
        }

        /// <summary>
        /// Gets top level window Id
        /// </summary>
        public string GetIdOfTopMostWindow()
        {
            string sTopWindowId = null;
            if (this.IsTopWindow)
            {
                sTopWindowId = this.Id;
            }
            else
            {
                sTopWindowId = this.TopWindowIdKey.Id;
            }
            return sTopWindowId;
        }

        /// <summary>
        /// Gets field Key if exists, else null
        /// </summary>
        public string GetKeyOfFieldWindow()
        {
            // Returns null for a top-level window, because a field key exists only below a top
            // window.
            string sFieldKey = null;
            if (!this.IsTopWindow)
            {
                sFieldKey = this.Key;
            }
            return sFieldKey;
        }

        /// <summary>
        /// Gets field Id if exists, else null
        /// </summary>
        public string GetIdOfFieldWindow()
        {
            string sFieldId = null;
            if (!this.IsTopWindow)
            {
                sFieldId = this.Id;
            }
            return sFieldId;
        }
    }

    /// <summary>
    /// Represents Window ID
    /// </summary>
    public class WindowIdDescription : IWindowIdDescription
    {
        /// <summary>
        /// Creates Window ID
        /// </summary>
        /// <param name="id">Window Id</param>
        /// <param name="topIdDesc">Top level window id</param>
        public WindowIdDescription(string id, WindowIdDescription topIdDesc)
        {
            // Same rule as above: a null topIdDesc marks the top-level window.
            this.Id = id;
            this.TopWindowId = topIdDesc;
        }

        /// <summary>
        /// Gets window Id
        /// </summary>
        public string Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets top level window Id
        /// </summary>
        public IWindowIdDescription TopWindowId
        {
            get;
            private set;
        }

        /// <summary>
        /// True if Id is for top level window
        /// </summary>
        public bool IsTopWindow
        {
            get
            {
                return (this.TopWindowId == null);
            }
        }

        /// <summary>
        /// Gets top level window Id
        /// </summary>
        public string GetIdOfTopMostWindow()
        {
            // A field window resolves to its parent's Id, and the top window resolves to its own.
            string sTopWindowId = null;
            if (this.IsTopWindow)
            {
                sTopWindowId = this.Id;
            }
            else
            {
                sTopWindowId = TopWindowId.Id;
            }
            return sTopWindowId;
        }

        /// <summary>
        /// Gets field Id if exists, else null
        /// </summary>
        public string GetIdOfFieldWindow()
        {
            // Returns null when this is a top-level window.
            string sFieldId = null;
            if (!this.IsTopWindow)
            {
                sFieldId = Id;
            }
            return sFieldId;
        }
    }
}
