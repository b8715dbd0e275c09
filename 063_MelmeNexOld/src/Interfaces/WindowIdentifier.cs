using System;
using System.Xml;
using System.Xml.Serialization;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Structure that uniquely identifies a host window using the window class name and window id.
    /// </summary>
    [System.Serializable()]
    public class WindowIdentifier
    {
        /// <summary>
        /// Empty is one shared instance; since its properties have public setters, changing it
        /// would affect every user of Empty.
        /// </summary>
        private static WindowIdentifier ms_empty;

        #region empty

        /// <summary>
        /// Class constructor.
        /// </summary>
        static WindowIdentifier()
        {
            // Both parts are string.Empty, so Empty equals any freshly built default
            // WindowIdentifier.
            ms_empty = new WindowIdentifier(string.Empty, string.Empty);
        }

        #endregion

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowIdentifier()
        {
            this.HostWindowId = String.Empty;
            this.ControlId = String.Empty;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowIdentifier(WindowIdentifier wndId)
        {
            // This copies the two ids but not HostWindowIdIsPattern, so a copy of a pattern
            // identifier is not a pattern.
            this.HostWindowId = wndId.HostWindowId;
            this.ControlId = wndId.ControlId;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowIdentifier(string hostWindowId, string controlId)
        {
            // Null arguments are stored as given; Equals and GetHashCode then throw on this
            // instance.
            this.HostWindowId = hostWindowId;
            this.ControlId = controlId;
        }

        #endregion

        #region Schema version code

        /// <summary>
        /// Setting Version to any other value throws, which rejects identifiers serialized under
        /// another schema.
        /// </summary>
        private const uint SCHEMA_VERSION = 2;

        /// <summary>
        /// Schema version, kept up to date automatically
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// HostWindowId identifies the main top-level window in the host application.  This supports
        /// both regular and XXX windows.
        /// </summary>
        public string HostWindowId { get; set; }

        /// <summary>
        /// ControlId identifies the field or child window within the Host application.  For a field
        /// element this supports details such as:
        ///
        /// For a data window: criteria | findlist | displaylist | 'first' | 'last' | 'prev' | 'next' |
        ///                    add | delete | save 
        /// For an input window: existing field name
        ///
        /// If the ControlId is specified and the HostWindowId is empty, then the ControlId is what determines
        /// the message to be shown.
        /// </summary>
        public string ControlId { get; set; }

        /// <summary>
        /// This flag determines whether or not the HostWindowId field represents a window identifier or a pattern.  If true, the
        /// host window id represents a pattern to compare to a host window identifier.
        /// This flag is useful to deal with top level windows that do not have a window identifier; instead it helps
        /// to identify the host window based on a *partial* window title.
        /// </summary>
        public bool HostWindowIdIsPattern { get; set; }

        /// <summary>
        /// An empty window id instance; used to signal loading the advisor engine file in legacy mode.
        /// </summary>
        static public WindowIdentifier Empty { get { return ms_empty; } }

        #endregion

        #region operators

        /// <summary>
        /// != operator
        /// </summary>
        public static bool operator !=(WindowIdentifier a, WindowIdentifier b)
        {
            return !(a == b);
        }

        /// <summary>
        /// == operator
        /// </summary>
        public static bool operator ==(WindowIdentifier a, WindowIdentifier b)
        {
            // Compare for nulls first, which could result in a NullReferenceException.
            if (!Object.ReferenceEquals(a, null))
            {
                // When a is not null, equality is delegated to Equals, which also handles a null
                // b.
                return a.Equals(b);
            }

            // Two nulls are equal; a null a against a non-null b falls through to b.Equals(a),
            // which returns false.
            return Object.ReferenceEquals(b, null) ? true : b.Equals(a);
        }

        #endregion

        #region overridden methods

        /// <summary>
        /// Overriden Equals method.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool areEqual = Object.ReferenceEquals(this, obj);
            if (areEqual == false)
            {
                if (obj != null && obj is WindowIdentifier)
                {
                    WindowIdentifier other = obj as WindowIdentifier;
                    // The comparison is ordinal and case-sensitive, and HostWindowIdIsPattern is
                    // ignored, so a pattern and a literal id with the same text are equal.
                    areEqual = HostWindowId.Equals(other.HostWindowId) && ControlId.Equals(other.ControlId);
                }
            }
            return areEqual;
        }

        /// <summary>
        /// Overriden GetHashCode method.
        /// </summary>
        public override int GetHashCode()
        {
            // Equal ids give equal hashes. The sum wraps on overflow, and a null id throws here.
            int hashCode = HostWindowId.GetHashCode() + ControlId.GetHashCode();
            return hashCode;
        }

        #endregion
    }
}
