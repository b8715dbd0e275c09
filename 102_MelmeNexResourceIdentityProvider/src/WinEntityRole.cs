/*
 * Records one identified window level: its entity, role, id, pattern adapter and value reader
 * names, plus flags set during the parent walk.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public class WinEntityRole
    {
        public WinEntityRole(WinEntity entity, string roleName, string winId, string pattern, string valueRdr)
        {
            this.Entity = entity;
            this.RoleName = roleName;
            this.WinId = winId;
            this.PatternAdapterName = pattern;
            this.ValueReaderName = valueRdr;
        }

        /// <summary>
        /// Set on the first role recorded in a walk and on every top-window record; merging keeps
        /// only records that are root or composite.
        /// </summary>
        internal bool IsRoot
        {
            get;
            set;
        }

        internal bool IsCompositeParent
        {
            get;
            set;
        }

        public WinEntity Entity
        {
            get;
            private set;
        }

        public string RoleName
        {
            get;
            private set;
        }

        public string WinId
        {
            get;
            private set;
        }

        public string PatternAdapterName
        {
            get;
            private set;
        }

        public string ValueReaderName
        {
            get;
            private set;
        }
    }
}
